/*
 * Holds UI part prefab references in PartsObject and an enum naming the parts.
 */
using UnityEngine;

public class HomePartsPfefabsModel : MonoBehaviour {
	
	/// <summary>
	/// Values count from 0 (UnitSaleParts) to 22 (StonePlate) in declaration order, so inserting a
	/// name renumbers every later one.
	/// </summary>
	public enum PartsName
	{
		UnitSaleParts,
		WorldAreaParts,
		WorldQuestParts,		
		WorldDifficultyParts,
		RodPanelBaseParts,
		RodPanelSubParts,
		HelperPanelParts,
		FriendPanelParts,
		NewsPanelBaseParts,
		NewsPanelBannerParts,
		ShopPanelParts,
		GatyaDetailPanelParts,
		ItemsBase,
		EventAreaParts,			//!< イベント
		EventQuestParts,		//!< イベント
		RankingPanel,
		RankingRewardPanel,
		PresentMailPanel,
		PassiveIconSub,
		PassiveDescriptionRoot,
		TrialBase,
		PeriodRanking,
		StonePlate,
	}
	
	public GameObject[] PartsObject;
	
}
