/*
 * Holds scene references for the tutorial overlay: a covering button, arrow objects, and the
 * filter and button roots.
 */
using UnityEngine;


/// <summary>
/// チュートリアル用UI
/// </summary>
public class TutorialUIScreenModel : MonoBehaviour {
	
	public tk2dButton OverWrapButton;
	
	public GameObject[] InstArrow;

	public GameObject FilterRoot;

	public GameObject Filter;

    public GameObject ButtonRoot;
}
