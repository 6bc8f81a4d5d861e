/*
 * Turns decoded server data about daily ranking quest stages into DailyRankingQuestStageMasters
 * objects. It can build an array from a list, or one object from a single dictionary, and both
 * read the same key, "daily_ranking_quest_stage_masters". Each entry's values are fetched one by
 * one through the WWWReceivedBaseModel getters and written into fields this class inherits from
 * BaseStageMasters, since it declares none of its own. The two converters repeat the same
 * key-to-field mapping, so a server column that is added or renamed must be changed in both
 * places. Otherwise stages loaded from a list and stages loaded singly would differ. Neither
 * method keeps state between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Declares no fields of its own, so every m_ field assigned below lives in BaseStageMasters, and
/// any other class deriving from that base carries the same field set.
/// </summary>
public class DailyRankingQuestStageMasters : BaseStageMasters
{
	/// <summary>
	/// Only chains to the base constructor. The converters fill every field afterwards, so an
	/// instance created here directly keeps whatever defaults the base gives.
	/// </summary>
	public DailyRankingQuestStageMasters ()
		: base ()
	{
	}

	/// <summary>
	/// Returns null when GetList yields null for the key. Otherwise it returns an array with one
	/// object per list element, in the same order. An empty list gives a zero-length array rather
	/// than null, so callers can tell a missing list apart from a list with no stages.
	/// </summary>
	public static DailyRankingQuestStageMasters[] ConvertToModel ( IDictionary dict )
	{
		IList listQuestStage = WWWReceivedBaseModel.GetList( dict, "daily_ranking_quest_stage_masters" );
		// The null passes straight up to the caller, which has to check it before indexing or
		// taking a length.
		if (listQuestStage == null) {
			return null;
		}

		// The array is sized from the list count up front. For example, three received entries
		// give an array of length 3, filled at indexes 0, 1 and 2 by the loop.
		int listCount = listQuestStage.Count;
		DailyRankingQuestStageMasters[] questStage = new DailyRankingQuestStageMasters[listCount];
		
		for (int i = 0; i < listCount; i++) {
			// An element that is not a dictionary becomes null through the as cast, and that null
			// is still handed to every getter below; nothing here skips such an element.
			IDictionary categoryDict = listQuestStage [i] as IDictionary;
			DailyRankingQuestStageMasters categoryModel = new DailyRankingQuestStageMasters ();
			
			// Each field is read independently by its literal key, so the order of these
			// assignments carries no meaning, but every key string must match the server column
			// name exactly.
			categoryModel.m_id = WWWReceivedBaseModel.GetInteger( categoryDict, "id" );
			// The server key carries the daily_ranking_ prefix while the field name does not, so a
			// rename on either side has to keep this pairing by hand.
			categoryModel.m_quest_area_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "daily_ranking_quest_area_masters_id" );
			categoryModel.m_stage_client_id = WWWReceivedBaseModel.GetInteger( categoryDict, "stage_client_id" );
			// name is the only text column in this mapping; every other column here goes through
			// GetInteger.
			categoryModel.m_name = WWWReceivedBaseModel.GetString( categoryDict, "name" );
			categoryModel.m_stage_number = WWWReceivedBaseModel.GetInteger( categoryDict, "stage_number" );
			categoryModel.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "enemy_unit_masters_id" );
			categoryModel.m_boss_enemy_icon = WWWReceivedBaseModel.GetInteger( categoryDict, "boss_enemy_icon" );
			categoryModel.m_thumbnail_switch_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "thumbnail_switch_flag" );
			// The five panel use flags are separate integer fields under keys that differ only in
			// the 01 to 05 suffix. A sixth flag would need a new field in the base class as well
			// as a line here and in ConvertToModelSingle.
			categoryModel.m_panel_type_masters_id_01_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_01_use_flag" );
			categoryModel.m_panel_type_masters_id_02_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_02_use_flag" );
			categoryModel.m_panel_type_masters_id_03_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_03_use_flag" );
			categoryModel.m_panel_type_masters_id_04_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_04_use_flag" );
			categoryModel.m_panel_type_masters_id_05_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_05_use_flag" );
			categoryModel.m_quest_unit_attribute_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "quest_unit_attribute_masters_id" );
			categoryModel.m_background_client_id = WWWReceivedBaseModel.GetInteger( categoryDict, "background_client_id" );
			categoryModel.m_stage_bgm_client_id = WWWReceivedBaseModel.GetInteger( categoryDict, "stage_bgm_client_id" );
			categoryModel.m_boss_bgm_client_id = WWWReceivedBaseModel.GetInteger( categoryDict, "boss_bgm_client_id" );
			categoryModel.m_spend_stamina = WWWReceivedBaseModel.GetInteger( categoryDict, "spend_stamina" );
			categoryModel.m_grant_experience_point = WWWReceivedBaseModel.GetInteger( categoryDict, "grant_experience_point" );
			categoryModel.m_difficulty_magnification = WWWReceivedBaseModel.GetInteger( categoryDict, "difficulty_magnification" );
			// The reward columns come in sets of item category type masters id, masters id and
			// reward value. There is one set for first clear, one per directive slot (first,
			// second, third, each with an extra directive masters id) and one for completing the
			// directives.
			categoryModel.m_first_clear__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_clear__item_category_type_masters_id" );
			categoryModel.m_first_clear__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_clear__masters_id" );
			categoryModel.m_first_clear_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "first_clear_reward_value" );
			categoryModel.m_first_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_directive__directive_masters_id" );
			categoryModel.m_first_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_directive__item_category_type_masters_id" );
			categoryModel.m_first_directive__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_directive__masters_id" );
			categoryModel.m_first_directive_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "first_directive_reward_value" );
			// The double underscores in these keys are part of the server column names and must be
			// copied exactly, since lookup is by the literal string.
			categoryModel.m_second_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "second_directive__directive_masters_id" );
			categoryModel.m_second_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "second_directive__item_category_type_masters_id" );
			categoryModel.m_second_directive__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "second_directive__masters_id" );
			categoryModel.m_second_directive_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "second_directive_reward_value" );
			categoryModel.m_third_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "third_directive__directive_masters_id" );
			categoryModel.m_third_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "third_directive__item_category_type_masters_id" );
			categoryModel.m_third_directive__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "third_directive__masters_id" );
			categoryModel.m_third_directive_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "third_directive_reward_value" );
			categoryModel.m_directive_complete__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "directive_complete__item_category_type_masters_id" );
			categoryModel.m_directive_complete__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "directive_complete__masters_id" );
			categoryModel.m_directive_complete_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "directive_complete_reward_value" );
			// The three candidate tips numbers are stored as separate integers; nothing in this
			// method chooses among them.
			categoryModel.m_first_candidate_tips_no = WWWReceivedBaseModel.GetInteger( categoryDict, "first_candidate_tips_no" );
			categoryModel.m_second_candidate_tips_no = WWWReceivedBaseModel.GetInteger( categoryDict, "second_candidate_tips_no" );
			categoryModel.m_third_candidate_tips_no = WWWReceivedBaseModel.GetInteger( categoryDict, "third_candidate_tips_no" );
			
			// Storing at index i keeps the output array in the same order as the server list.
			questStage[i] = categoryModel;
		}

		return questStage;
	}

	/// <summary>
	/// Reads the same key as ConvertToModel but expects one dictionary instead of a list. It
	/// returns null when GetDictionary yields null, and otherwise returns one fully mapped stage.
	/// </summary>
	public static DailyRankingQuestStageMasters ConvertToModelSingle ( IDictionary dict )
	{
		IDictionary categoryDict = WWWReceivedBaseModel.GetDictionary( dict, "daily_ranking_quest_stage_masters" );
		if (categoryDict == null) {
			return null;
		}
		// From here the mapping repeats ConvertToModel line for line, so both blocks must be kept
		// in step when a column changes.
		DailyRankingQuestStageMasters categoryModel = new DailyRankingQuestStageMasters ();
		
		categoryModel.m_id = WWWReceivedBaseModel.GetInteger( categoryDict, "id" );
		// Same prefix mismatch as in ConvertToModel: the key includes daily_ranking_ and the field
		// does not.
		categoryModel.m_quest_area_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "daily_ranking_quest_area_masters_id" );
		categoryModel.m_stage_client_id = WWWReceivedBaseModel.GetInteger( categoryDict, "stage_client_id" );
		categoryModel.m_name = WWWReceivedBaseModel.GetString( categoryDict, "name" );
		categoryModel.m_stage_number = WWWReceivedBaseModel.GetInteger( categoryDict, "stage_number" );
		categoryModel.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "enemy_unit_masters_id" );
		categoryModel.m_boss_enemy_icon = WWWReceivedBaseModel.GetInteger( categoryDict, "boss_enemy_icon" );
		categoryModel.m_thumbnail_switch_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "thumbnail_switch_flag" );
		categoryModel.m_panel_type_masters_id_01_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_01_use_flag" );
		categoryModel.m_panel_type_masters_id_02_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_02_use_flag" );
		categoryModel.m_panel_type_masters_id_03_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_03_use_flag" );
		categoryModel.m_panel_type_masters_id_04_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_04_use_flag" );
		categoryModel.m_panel_type_masters_id_05_use_flag = WWWReceivedBaseModel.GetInteger( categoryDict, "panel_type_masters_id_05_use_flag" );
		categoryModel.m_quest_unit_attribute_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "quest_unit_attribute_masters_id" );
		categoryModel.m_background_client_id = WWWReceivedBaseModel.GetInteger( categoryDict, "background_client_id" );
		categoryModel.m_stage_bgm_client_id = WWWReceivedBaseModel.GetInteger( categoryDict, "stage_bgm_client_id" );
		categoryModel.m_boss_bgm_client_id = WWWReceivedBaseModel.GetInteger( categoryDict, "boss_bgm_client_id" );
		categoryModel.m_spend_stamina = WWWReceivedBaseModel.GetInteger( categoryDict, "spend_stamina" );
		categoryModel.m_grant_experience_point = WWWReceivedBaseModel.GetInteger( categoryDict, "grant_experience_point" );
		categoryModel.m_difficulty_magnification = WWWReceivedBaseModel.GetInteger( categoryDict, "difficulty_magnification" );
		categoryModel.m_first_clear__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_clear__item_category_type_masters_id" );
		categoryModel.m_first_clear__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_clear__masters_id" );
		categoryModel.m_first_clear_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "first_clear_reward_value" );
		categoryModel.m_first_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_directive__directive_masters_id" );
		categoryModel.m_first_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_directive__item_category_type_masters_id" );
		categoryModel.m_first_directive__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "first_directive__masters_id" );
		categoryModel.m_first_directive_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "first_directive_reward_value" );
		categoryModel.m_second_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "second_directive__directive_masters_id" );
		categoryModel.m_second_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "second_directive__item_category_type_masters_id" );
		categoryModel.m_second_directive__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "second_directive__masters_id" );
		categoryModel.m_second_directive_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "second_directive_reward_value" );
		categoryModel.m_third_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "third_directive__directive_masters_id" );
		categoryModel.m_third_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "third_directive__item_category_type_masters_id" );
		categoryModel.m_third_directive__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "third_directive__masters_id" );
		categoryModel.m_third_directive_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "third_directive_reward_value" );
		categoryModel.m_directive_complete__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "directive_complete__item_category_type_masters_id" );
		categoryModel.m_directive_complete__masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "directive_complete__masters_id" );
		categoryModel.m_directive_complete_reward_value = WWWReceivedBaseModel.GetInteger( categoryDict, "directive_complete_reward_value" );
		categoryModel.m_first_candidate_tips_no = WWWReceivedBaseModel.GetInteger( categoryDict, "first_candidate_tips_no" );
		categoryModel.m_second_candidate_tips_no = WWWReceivedBaseModel.GetInteger( categoryDict, "second_candidate_tips_no" );
		categoryModel.m_third_candidate_tips_no = WWWReceivedBaseModel.GetInteger( categoryDict, "third_candidate_tips_no" );
		
		return categoryModel;
	}
}
