/*
 * Describes a home screen by type and a list of transitions, each giving root objects, an inner
 * screen type, a state ID and the UI button transitions that apply.
 */
using UnityEngine;

[System.Serializable]
public class HomeTransitionModel
{
	public GameObject[] Roots;
	/// <summary>
	/// page先ではない場合の設定
	/// </summary>
	public HomeFactory.HomeScreenType InnerType;
	/// <summary>
	/// ページ別でsetstateのためのID
	/// </summary>
	public int StateID;
	/// <summary>
	/// そのときにボタンが消えるとかにかかわる設定
	/// </summary>
	public HomeUITransitionModel[] Transition;
}

public class HomeScreenModel : MonoBehaviour {
	
	public HomeFactory.HomeScreenType Type;
	public HomeTransitionModel[] Transition;
}
