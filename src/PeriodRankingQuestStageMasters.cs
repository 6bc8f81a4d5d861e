/*
 * Builds PeriodRankingQuestStageMasters objects from a decoded response dictionary, using the
 * entry under the key period_ranking_quest_stage_masters. ConvertToModel reads that entry as a
 * list of records, and ConvertToModelSingle reads it as one record. Both methods copy each value
 * into the m_ fields inherited from BaseStageMasters, using the WWWReceivedBaseModel helpers
 * GetList, GetDictionary, GetInteger and GetString, which are imported with using static. Every
 * value except name and description is read as an integer. The two methods repeat the same
 * key-to-field mapping line for line, so a key added or renamed in one must be changed in the
 * other too.
 */
using System.Collections;
using static WWWReceivedBaseModel;

/// <summary>
/// Declares nothing beyond a constructor and two static factories; every m_ field assigned below is
/// inherited from BaseStageMasters, which must keep those fields reachable from this subclass for
/// the assignments to compile.
/// </summary>
public class PeriodRankingQuestStageMasters : BaseStageMasters {

	/// <summary>
	/// Leaves every inherited field as BaseStageMasters sets it; the factories fill the fields one
	/// by one right after calling this.
	/// </summary>
	public PeriodRankingQuestStageMasters() {
	}

	/// <summary>
	/// Reads the list stored under period_ranking_quest_stage_masters and returns one model per
	/// element, in list order; for example, a list of three dictionaries yields a three-element
	/// array whose entry 0 comes from the first dictionary.
	/// </summary>
	public static PeriodRankingQuestStageMasters[] ConvertToModel(IDictionary dict) {
		IList dict_list = GetList(dict, "period_ranking_quest_stage_masters");
		// A null result from GetList makes the whole call return null rather than an empty array,
		// so callers must check for null before using the result.
		if(null == dict_list) {
			return null;
		}
		// The array is sized from Count up front, so an empty list yields a zero-length array
		// rather than null, and the loop fills each slot in turn.
		int count = dict_list.Count;
		PeriodRankingQuestStageMasters[] array = new PeriodRankingQuestStageMasters[count];
		for(int i=0; i<count; i++) {
			// The as cast gives null instead of throwing when an element is not an IDictionary,
			// and that null is then passed to each Get helper below.
			IDictionary dict2 = dict_list[i] as IDictionary;
			PeriodRankingQuestStageMasters model = new PeriodRankingQuestStageMasters();
			model.m_id = GetInteger(dict2, "id");
			// The field name drops the period_ranking_ prefix that the key carries, so searching
			// for the field name will not find this key.
			model.m_quest_area_masters_id = GetInteger(dict2, "period_ranking_quest_area_masters_id");
			model.m_stage_client_id = GetInteger(dict2, "stage_client_id");
			model.m_name = GetString(dict2, "name");
			model.m_stage_number = GetInteger(dict2, "stage_number");
			model.m_enemy_unit_masters_id = GetInteger(dict2, "enemy_unit_masters_id");
			model.m_boss_enemy_icon = GetInteger(dict2, "boss_enemy_icon");
			model.m_thumbnail_switch_flag = GetInteger(dict2, "thumbnail_switch_flag");
			// Each of the five panel_type_masters_id flags, from 01 to 05, is read into its own
			// integer field; no loop or array covers them.
			model.m_panel_type_masters_id_01_use_flag = GetInteger(dict2, "panel_type_masters_id_01_use_flag");
			model.m_panel_type_masters_id_02_use_flag = GetInteger(dict2, "panel_type_masters_id_02_use_flag");
			model.m_panel_type_masters_id_03_use_flag = GetInteger(dict2, "panel_type_masters_id_03_use_flag");
			model.m_panel_type_masters_id_04_use_flag = GetInteger(dict2, "panel_type_masters_id_04_use_flag");
			model.m_panel_type_masters_id_05_use_flag = GetInteger(dict2, "panel_type_masters_id_05_use_flag");
			model.m_quest_unit_attribute_masters_id = GetInteger(dict2, "quest_unit_attribute_masters_id");
			model.m_background_client_id = GetInteger(dict2, "background_client_id");
			model.m_stage_bgm_client_id = GetInteger(dict2, "stage_bgm_client_id");
			model.m_boss_bgm_client_id = GetInteger(dict2, "boss_bgm_client_id");
			model.m_spend_stamina = GetInteger(dict2, "spend_stamina");
			model.m_grant_experience_point = GetInteger(dict2, "grant_experience_point");
			model.m_difficulty_magnification = GetInteger(dict2, "difficulty_magnification");
			// Keys with a double underscore, such as first_clear__masters_id, must be matched
			// character for character, including both underscores.
			model.m_first_clear__item_category_type_masters_id = GetInteger(dict2, "first_clear__item_category_type_masters_id");
			model.m_first_clear__masters_id = GetInteger(dict2, "first_clear__masters_id");
			model.m_first_clear_reward_value = GetInteger(dict2, "first_clear_reward_value");
			model.m_first_directive__directive_masters_id = GetInteger(dict2, "first_directive__directive_masters_id");
			model.m_first_directive__item_category_type_masters_id = GetInteger(dict2, "first_directive__item_category_type_masters_id");
			model.m_first_directive__masters_id = GetInteger(dict2, "first_directive__masters_id");
			model.m_first_directive_reward_value = GetInteger(dict2, "first_directive_reward_value");
			model.m_second_directive__directive_masters_id = GetInteger(dict2, "second_directive__directive_masters_id");
			model.m_second_directive__item_category_type_masters_id = GetInteger(dict2, "second_directive__item_category_type_masters_id");
			model.m_second_directive__masters_id = GetInteger(dict2, "second_directive__masters_id");
			model.m_second_directive_reward_value = GetInteger(dict2, "second_directive_reward_value");
			model.m_third_directive__directive_masters_id = GetInteger(dict2, "third_directive__directive_masters_id");
			model.m_third_directive__item_category_type_masters_id = GetInteger(dict2, "third_directive__item_category_type_masters_id");
			model.m_third_directive__masters_id = GetInteger(dict2, "third_directive__masters_id");
			model.m_third_directive_reward_value = GetInteger(dict2, "third_directive_reward_value");
			model.m_directive_complete__item_category_type_masters_id = GetInteger(dict2, "directive_complete__item_category_type_masters_id");
			model.m_directive_complete__masters_id = GetInteger(dict2, "directive_complete__masters_id");
			model.m_directive_complete_reward_value = GetInteger(dict2, "directive_complete_reward_value");
			// The three candidate tips numbers go into separate fields in first, second, third
			// order.
			model.m_first_candidate_tips_no = GetInteger(dict2, "first_candidate_tips_no");
			model.m_second_candidate_tips_no = GetInteger(dict2, "second_candidate_tips_no");
			model.m_third_candidate_tips_no = GetInteger(dict2, "third_candidate_tips_no");
			model.m_cancel_flag = GetInteger(dict2, "cancel_flag");
			model.m_description = GetString(dict2, "description");
			array[i] = model;
		}
		return array;
	}

	/// <summary>
	/// Reads one record stored as a dictionary under the same period_ranking_quest_stage_masters
	/// key that ConvertToModel reads as a list, so the shape expected under that key depends on
	/// which method is called.
	/// </summary>
	public static PeriodRankingQuestStageMasters ConvertToModelSingle(IDictionary dict) {
		IDictionary dict2 = GetDictionary(dict, "period_ranking_quest_stage_masters");
		// Returns null when GetDictionary yields null for the key; this method does not fall back
		// to the list form.
		if(null == dict2) {
			return null;
		}
		PeriodRankingQuestStageMasters model = new PeriodRankingQuestStageMasters();
		model.m_id = GetInteger(dict2, "id");
		// Uses the same prefix-dropping mapping as ConvertToModel: the key
		// period_ranking_quest_area_masters_id fills m_quest_area_masters_id.
		model.m_quest_area_masters_id = GetInteger(dict2, "period_ranking_quest_area_masters_id");
		model.m_stage_client_id = GetInteger(dict2, "stage_client_id");
		model.m_name = GetString(dict2, "name");
		model.m_stage_number = GetInteger(dict2, "stage_number");
		model.m_enemy_unit_masters_id = GetInteger(dict2, "enemy_unit_masters_id");
		model.m_boss_enemy_icon = GetInteger(dict2, "boss_enemy_icon");
		model.m_thumbnail_switch_flag = GetInteger(dict2, "thumbnail_switch_flag");
		model.m_panel_type_masters_id_01_use_flag = GetInteger(dict2, "panel_type_masters_id_01_use_flag");
		model.m_panel_type_masters_id_02_use_flag = GetInteger(dict2, "panel_type_masters_id_02_use_flag");
		model.m_panel_type_masters_id_03_use_flag = GetInteger(dict2, "panel_type_masters_id_03_use_flag");
		model.m_panel_type_masters_id_04_use_flag = GetInteger(dict2, "panel_type_masters_id_04_use_flag");
		model.m_panel_type_masters_id_05_use_flag = GetInteger(dict2, "panel_type_masters_id_05_use_flag");
		model.m_quest_unit_attribute_masters_id = GetInteger(dict2, "quest_unit_attribute_masters_id");
		model.m_background_client_id = GetInteger(dict2, "background_client_id");
		model.m_stage_bgm_client_id = GetInteger(dict2, "stage_bgm_client_id");
		model.m_boss_bgm_client_id = GetInteger(dict2, "boss_bgm_client_id");
		model.m_spend_stamina = GetInteger(dict2, "spend_stamina");
		model.m_grant_experience_point = GetInteger(dict2, "grant_experience_point");
		model.m_difficulty_magnification = GetInteger(dict2, "difficulty_magnification");
		model.m_first_clear__item_category_type_masters_id = GetInteger(dict2, "first_clear__item_category_type_masters_id");
		model.m_first_clear__masters_id = GetInteger(dict2, "first_clear__masters_id");
		model.m_first_clear_reward_value = GetInteger(dict2, "first_clear_reward_value");
		model.m_first_directive__directive_masters_id = GetInteger(dict2, "first_directive__directive_masters_id");
		model.m_first_directive__item_category_type_masters_id = GetInteger(dict2, "first_directive__item_category_type_masters_id");
		model.m_first_directive__masters_id = GetInteger(dict2, "first_directive__masters_id");
		model.m_first_directive_reward_value = GetInteger(dict2, "first_directive_reward_value");
		model.m_second_directive__directive_masters_id = GetInteger(dict2, "second_directive__directive_masters_id");
		model.m_second_directive__item_category_type_masters_id = GetInteger(dict2, "second_directive__item_category_type_masters_id");
		model.m_second_directive__masters_id = GetInteger(dict2, "second_directive__masters_id");
		model.m_second_directive_reward_value = GetInteger(dict2, "second_directive_reward_value");
		model.m_third_directive__directive_masters_id = GetInteger(dict2, "third_directive__directive_masters_id");
		model.m_third_directive__item_category_type_masters_id = GetInteger(dict2, "third_directive__item_category_type_masters_id");
		model.m_third_directive__masters_id = GetInteger(dict2, "third_directive__masters_id");
		model.m_third_directive_reward_value = GetInteger(dict2, "third_directive_reward_value");
		model.m_directive_complete__item_category_type_masters_id = GetInteger(dict2, "directive_complete__item_category_type_masters_id");
		model.m_directive_complete__masters_id = GetInteger(dict2, "directive_complete__masters_id");
		model.m_directive_complete_reward_value = GetInteger(dict2, "directive_complete_reward_value");
		model.m_first_candidate_tips_no = GetInteger(dict2, "first_candidate_tips_no");
		model.m_second_candidate_tips_no = GetInteger(dict2, "second_candidate_tips_no");
		model.m_third_candidate_tips_no = GetInteger(dict2, "third_candidate_tips_no");
		model.m_cancel_flag = GetInteger(dict2, "cancel_flag");
		model.m_description = GetString(dict2, "description");
		return model;
	}
}
