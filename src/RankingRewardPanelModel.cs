/*
 * Holds a ranking reward panel: point and ranking plates with achievement texts, a badge, anchor
 * buttons, unit and item anchors, and item value entries, each a root with text meshes.
 */
using UnityEngine;

[System.Serializable]
public class ItemValueModel
{
	public GameObject Root;
	public tk2dTextMesh[] Text;
}

public class RankingRewardPanelModel : MonoBehaviour {
	
	public GameObject PointPlateRoot;
	public tk2dTextMesh PointAchivementText;
	public GameObject RankingPlate;
	public tk2dTextMesh RankingAchivementText;
	public GameObject PointAchievementBadge;
	public tk2dButton[] AnchorButtons;
	public GameObject[] UnitAnchors;
	public GameObject[] ItemAnchors;
	public ItemValueModel[] ItemValueModel;
}
