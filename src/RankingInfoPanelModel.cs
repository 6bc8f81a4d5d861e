/*
 * Holds a ranking entry's crowns, point, order, rank and player name texts, unit anchor, base
 * panel sprite with a color list, and MyRankingRoot object.
 */
using UnityEngine;

public class RankingInfoPanelModel : MonoBehaviour {
	
	public GameObject[] Crowns;
	public tk2dTextMesh[] PointText;
	public tk2dTextMesh PointValueText;
	public tk2dTextMesh[] OrderText;
	public tk2dTextMesh[] RankText;
	public tk2dTextMesh[] PlayerNameText;
	public GameObject UnitAnchor;
	public tk2dTiledSprite BasePanelSprite;
	public Color[] BasePanelColor;
	public GameObject MyRankingRoot;
}
