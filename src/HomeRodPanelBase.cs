/*
 * Holds a rod panel's two roots, name, series and skill info texts, thumbnail anchor, power text,
 * rank up object and button.
 */
using UnityEngine;

public class HomeRodPanelBase : MonoBehaviour {
	
	public GameObject Root1;
	public GameObject Root2;
	public tk2dTextMesh[] RodNameText;
	public GameObject RodThumbAnchor;
	public tk2dTextMesh RodPower;
	public GameObject RankUpObject;
	public tk2dButton Collider;
	public tk2dTextMesh[] SeriesNameText;
	public tk2dTextMesh[] SkillInfoText;
}
