/*
 * Holds the gacha detail reply: ConvertToModel, given the response body dictionary, fills eight
 * protected fields by handing that same body to each model type's converter, and the read-only
 * properties return those fields as they are. Most converters take only the body, but the regular
 * and step-up prize master lists share the GachaPrizeMastersCommon type and are told apart by an
 * explicit key. The compensation manager is read as one object rather than an array.
 */
using System.Collections;

public class GachaGetDetailReceived : WWWReceivedBaseModel
{
	protected GachaMasters[] gacha_master;						//ガチャマスター情報
	protected CGachaPrizeUnitList[] gacha_prize_unit_list;				//ガチャ景品ユニット リスト情報
	protected GachaPrizeMastersCommon[] gacha_prize_master_common;			//ガチャ景品マスター情報
	protected CUserCompensationGachaManagers user_compensation_gacha_manager;	//ユーザ補償ガチャ管理情報
	protected CMergeUserQuestProgresses[] merge_user_quest_progresses;		//ターン進行状況情報(ユーザ＋クエスト進行状況＋ステージ進行状況)
	protected GachaRecommendedUnitMasters[] gacha_recommended_unit_master;		//ガチャユニットお勧めマスター情報
	protected CStepUpGachaPrizeUnitList[] step_up_gacha_prize_unit_list;		// STEPガチャ景品ユニット リスト情報
	protected GachaPrizeMastersCommon[] step_up_gacha_prize_masters;		// STEPガチャ景品マスター情報

	public GachaMasters[] GachaMaster {
	   get { return gacha_master; }
	}

	public CGachaPrizeUnitList[] GachaPrizeUnitList {
	   get { return gacha_prize_unit_list; }
	}

	public GachaPrizeMastersCommon[] GachaPrizeMasterCommon {
	   get { return gacha_prize_master_common; }
	}

	public CUserCompensationGachaManagers UserCompensationGachaManager {
	   get { return user_compensation_gacha_manager; }
	}

	public CMergeUserQuestProgresses[] MergeUserQuestProgresses {
	   get { return merge_user_quest_progresses; }
	}

	public GachaRecommendedUnitMasters[] GachaRecommendedUnitMaster {
	   get { return gacha_recommended_unit_master; }
	}

	public CStepUpGachaPrizeUnitList[] StepUpGachaPrizeUnitList {
	   get { return step_up_gacha_prize_unit_list; }
	}

	public GachaPrizeMastersCommon[] StepUpGachaPrizeMaster {
	   get { return step_up_gacha_prize_masters; }
	}


	/// <summary>
	/// Every field is reassigned here, so a second call replaces all eight results with data from
	/// the new body.
	/// </summary>
	protected override void ConvertToModel( IDictionary body ) {
		gacha_master = GachaMasters.ConvertToModel(body);
		gacha_prize_unit_list = CGachaPrizeUnitList.ConvertToModel(body);
		// This key picks the regular prize masters; the step-up prize masters further down use the
		// same converter with their own key.
		gacha_prize_master_common = GachaPrizeMastersCommon.ConvertToModel(body, "gacha_prize_masters");
		// Read with ConvertToModelSingle, so the property holds one manager object rather than an
		// array.
		user_compensation_gacha_manager = CUserCompensationGachaManagers.ConvertToModelSingle(body);
		merge_user_quest_progresses = CMergeUserQuestProgresses.ConvertToModel(body);
		gacha_recommended_unit_master = GachaRecommendedUnitMasters.ConvertToModel(body);
		step_up_gacha_prize_unit_list = CStepUpGachaPrizeUnitList.ConvertToModel(body);
		step_up_gacha_prize_masters = GachaPrizeMastersCommon.ConvertToModel(body, "step_up_gacha_prize_masters");
	}
}
