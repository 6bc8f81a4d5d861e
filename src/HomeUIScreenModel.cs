/*
 * Configures the home UI screen: root, status bar, under bar and base objects, button transitions,
 * a background, a screen collider and five cameras. Each transition ties a tk2dButton to a screen
 * type and a state ID, can add overlay windows that carry their own type and state ID, and has an
 * event icon object.
 */
using UnityEngine;

[System.Serializable]
public class HomeUITransitionAddWindowModel
{
	/// <summary>
	/// 直接サブウィンドウを出したりする時の設定
	/// </summary>
	public HomeFactory.HomeScreenType Type;
	/// <summary>
	/// ページの状態変更するステートID
	/// </summary>
	public int StateID;
}

[System.Serializable]
public class HomeUITransitionModel {
	public tk2dButton Button;
	public HomeFactory.HomeScreenType Type;
	/// <summary>
	/// ページの状態変更するステートID
	/// </summary>
	public int StateID;
	/// <summary>
	/// UIオーバーウィンド出す際の設定
	/// </summary>
	public HomeUITransitionAddWindowModel[] AdsWindows;
	public GameObject ButtonEventIcon;
}
	
public class HomeUIScreenModel : MonoBehaviour {
	/// <summary>
	/// The initializer gives 1 only for a newly added component; a value saved in the scene or
	/// prefab replaces it.
	/// </summary>
	public int DungeonStateIDPoint = 1; // <<ダンジョンのボタン
	public GameObject HomeScreenRootAnchor;
	public GameObject PlayerStatusInfoBar;
	public GameObject TranslationUnderBar;
	public GameObject HomeBaseRoot;
	public HomeUITransitionModel[] Transition;
	public GameObject ThroughBG;
	public BoxCollider ScreenCollider;
	public Camera HomeActionCamera;
	public Camera HomeBaseCamera;
	public Camera HomeOverCamera;
	public Camera HomeBase2Camera; //!< <<Home2デバック用アクティブ
	public Camera HomeOver2Camera; //!< <<Home2デバック用アクティブ
}
