using UnityEngine;

/// <summary>
/// Unity serializes this by value inside HomeInnerModel and HomeInnerModel_Move, so each element is
/// an independent copy in the inspector.
/// </summary>
[System.Serializable]
public class HomeInnerUIStatusValueModel
{
	/// <summary>
	/// ステータス表示のイメージ表示物
	/// </summary>
	public GameObject ValueObject;
	/// <summary>
	/// 見た目のパラメトリックを変えるフラッグ
	/// </summary>
	public bool SetParam;
	/// <summary>
	/// ステータスのパラメトリック
	/// </summary>
	public PlayerInfoManager.UIStatusParameter Param;
	/// <summary>
	/// 移動可能のフラッグ
	/// </summary>
	public bool ScrollMoveFlg;
	/// <summary>
	/// スクロールのバー
	/// </summary>
	public GameObject ScrollBarRoot;
	/// <summary>
	/// 移動するオブジェクト
	/// </summary>
	public GameObject MoveRoot;
	/// <summary>
	/// スクロールのための透明な当たり判定
	/// </summary>
	public BoxCollider ScrollCollider;
	/// <summary>
	/// スワイプような透明な当たり判定
	/// </summary>
	public BoxCollider SwipeCollider;
	/// <summary>
	/// 移動可能な最大の距離
	/// </summary>
	public float MoveMaxLength;
}

/// <summary>
/// Describes one button and what pressing or holding it triggers.
/// </summary>
[System.Serializable]
public class HomeInnerTransitionModel
{
	public tk2dButton Button;
	/// <summary>
	/// ボタン押した時のスペシャルコマンド
	/// </summary>
	public int DownButtonSpecialCommandID = -1;
	/// <summary>
	/// ボタン押した時のスペシャルコマンドのためのデータバック
	/// </summary>
	public int[] DownButtonSpecialArguments;
	/// <summary>
	/// スペシャルコマンドのID
	/// </summary>
	public HomeFactory.HomeScreenType DownType;
	/// <summary>
	/// ボタン押し続けた時のスペシャルコマンド
	/// </summary>
	public int HoldButtonSpecialCommandID = -1;
	/// <summary>
	/// ボタン押し続けた時のスペシャルコマンドのためのデータバック
	/// </summary>
	public int[] HoldButtonSpecialArguments;
	/// <summary>
	/// ボタン押し続けた時のスペシャルコマンドのID
	/// </summary>
	public HomeFactory.HomeScreenType HoldType;
	/// <summary>
	/// ボタン押した時の音のための設定
	/// </summary>
	public int DownStateID = -1;
	public int DownSoundID = -1;
	/// <summary>
	///  ボタン押し続けた時の音のための設定
	/// </summary>
	public int HoldStateID = -1;
	public int HoldSoundID = -1;
}
	
/// <summary>
/// Configuration for one inner home screen.
/// </summary>
public class HomeInnerModel : HomeInnerModel_View
{
	/// <summary>
	/// HideInInspector hides this from the inspector, but Unity still serializes the value.
	/// </summary>
	[HideInInspector]
	public string ParamSearchText;
	[HideInInspector]
	public int SelectParamIndex;
	/// <summary>
	/// Arguments for this command come from SpecialArguments.
	/// </summary>
	public int StartUpSpecialCommand;
	public int[] SpecialArguments;
	/// <summary>
	/// This is an int, unlike WindowPosition, which is a Vector3.
	/// </summary>
	public int WindowSize;

	public GameObject InnnerRoot;
	public GameObject ScreenRoot;
	public Vector3 WindowPosition;	
	public bool BeforeBarKeep;
	public bool PlayerStatusInfoBar;
	public bool TranslationUnderBar;
	public bool Swipe;
	public bool BeforeScreenLeave;
	public bool BaseKeep_BeforeClose;
	public bool BackButtonClose;
}
