/*
 * Holds a sub rod panel's two roots, rank up, rank base and rank series objects, name, series and
 * skill info texts, rank and power texts, thumbnail anchor and button.
 */
using UnityEngine;

public class HomeRodPanelSub : MonoBehaviour {
	
	public GameObject Root1;
	public GameObject Root2;
	public GameObject RankUpObject;
	public tk2dTextMesh[] RodNameText;
	public GameObject RankBaseObject;
	public GameObject RankSeriesObject;
	public tk2dTextMesh RankText;
	public tk2dTextMesh PowerText;
	public tk2dTextMesh[] SeriesNameText;
	public tk2dTextMesh[] SkillInfoText;
	public GameObject RodThumbAnchor;
	public tk2dButton Collider;
	
}
