/*
 * Holds old and new value texts for rank, stamina, team cost and friend maximum, plus an OK
 * button.
 */
using UnityEngine;

public class HomeQuestRankUpModel : MonoBehaviour {
	
	public tk2dTextMesh RankTextOld;
	public tk2dTextMesh RankTextNew;
	public tk2dTextMesh StaminaTextOld;
	public tk2dTextMesh StaminaTextNew;
	public tk2dTextMesh TeamCostTextOld;
	public tk2dTextMesh TeamCostTextNew;
	public tk2dTextMesh FriendMaxOld;
	public tk2dTextMesh FriendMaxNew;
	public tk2dButton OkButton;
}
