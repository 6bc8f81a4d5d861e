/*
 * Turns the "main_quest_stage_masters" section of a received dictionary into MainQuestStageMasters
 * records, either as an array from a list or as one record from a single object. Unlike the other
 * record types, this class declares no fields or properties of its own. Instead, it extends
 * BaseStageMasters and writes that base class's fields directly. Each record takes 41 integers,
 * one float and two strings from the entry. Both converters read the same keys into the same
 * fields, so any column change has to be made in both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


/// <summary>
/// Adds only construction logic on top of BaseStageMasters; the stored values, and any accessors
/// for them, belong to the base class.
/// </summary>
public class MainQuestStageMasters : BaseStageMasters
{
	/// <summary>
	/// Until a converter assigns them, the inherited fields keep whatever values BaseStageMasters
	/// gives them on construction.
	/// </summary>
	public MainQuestStageMasters() {}
	
	/// <summary>
	/// Returns null exactly when GetList returns null, and a zero-length array for an empty list; a
	/// list of n entries gives n records in list order.
	/// </summary>
	public static MainQuestStageMasters[] ConvertToModel(IDictionary dict)
	{
		IList data_list = WWWReceivedBaseModel.GetList(dict, "main_quest_stage_masters");
		if (data_list == null)
			return null;
		
		int data_count = data_list.Count;
		MainQuestStageMasters[] return_instances = new MainQuestStageMasters[data_count];
		for(int i=0; i<data_count; ++i)
		{
			// An element that is not an IDictionary becomes null through as, and that null is
			// passed to every getter below.
			IDictionary data_dict = data_list[i] as IDictionary;
			MainQuestStageMasters master_instance = new MainQuestStageMasters ();
			// These assignments compile only if the base fields are protected, internal or public;
			// for protected fields, C# permits access from a derived class only through a variable
			// of the derived type, which master_instance is.
			master_instance.m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id");
			master_instance.m_main_quest_world_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_world_masters_id");
			// This is the one field whose name differs from its key: m_quest_area_masters_id is
			// filled from "main_quest_area_masters_id", so a rename on either side must keep this
			// pairing.
			master_instance.m_quest_area_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_area_masters_id");
			master_instance.m_stage_client_id = WWWReceivedBaseModel.GetInteger(data_dict, "stage_client_id");
			// The name is read with GetString, like the description at the end; all other columns
			// except difficulty_magnification use GetInteger.
			master_instance.m_name = WWWReceivedBaseModel.GetString(data_dict, "name");
			master_instance.m_stage_number = WWWReceivedBaseModel.GetInteger(data_dict, "stage_number");
			master_instance.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "enemy_unit_masters_id");
			master_instance.m_boss_enemy_icon = WWWReceivedBaseModel.GetInteger(data_dict, "boss_enemy_icon");
			master_instance.m_thumbnail_switch_flag = WWWReceivedBaseModel.GetInteger(data_dict, "thumbnail_switch_flag");
			// The five panel-type use flags are separate columns numbered 01 to 05; each key is
			// written out in full rather than built in a loop.
			master_instance.m_panel_type_masters_id_01_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_01_use_flag");
			master_instance.m_panel_type_masters_id_02_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_02_use_flag");
			master_instance.m_panel_type_masters_id_03_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_03_use_flag");
			master_instance.m_panel_type_masters_id_04_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_04_use_flag");
			master_instance.m_panel_type_masters_id_05_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_05_use_flag");
			master_instance.m_quest_unit_attribute_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "quest_unit_attribute_masters_id");
			master_instance.m_background_client_id = WWWReceivedBaseModel.GetInteger(data_dict, "background_client_id");
			master_instance.m_stage_bgm_client_id = WWWReceivedBaseModel.GetInteger(data_dict, "stage_bgm_client_id");
			master_instance.m_boss_bgm_client_id = WWWReceivedBaseModel.GetInteger(data_dict, "boss_bgm_client_id");
			master_instance.m_spend_stamina = WWWReceivedBaseModel.GetInteger(data_dict, "spend_stamina");
			master_instance.m_grant_experience_point = WWWReceivedBaseModel.GetInteger(data_dict, "grant_experience_point");
			// This is the only value in the record read with GetFloat; every other number goes
			// through GetInteger.
			master_instance.m_difficulty_magnification = WWWReceivedBaseModel.GetFloat(data_dict, "difficulty_magnification");
			// Keys with a double underscore, such as "first_clear__masters_id", are matched
			// character for character, and the field names repeat that double underscore.
			master_instance.m_first_clear__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_clear__item_category_type_masters_id");
			master_instance.m_first_clear__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_clear__masters_id");
			master_instance.m_first_clear_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "first_clear_reward_value");
			// Each of the first, second and third directives reads the same four columns: a
			// directive id, an item category type id, a masters id and a reward value. The
			// directive_complete set that follows has the last three columns but no directive id.
			master_instance.m_first_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_directive__directive_masters_id");
			master_instance.m_first_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_directive__item_category_type_masters_id");
			master_instance.m_first_directive__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_directive__masters_id");
			master_instance.m_first_directive_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "first_directive_reward_value");
			master_instance.m_second_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "second_directive__directive_masters_id");
			master_instance.m_second_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "second_directive__item_category_type_masters_id");
			master_instance.m_second_directive__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "second_directive__masters_id");
			master_instance.m_second_directive_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "second_directive_reward_value");
			master_instance.m_third_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "third_directive__directive_masters_id");
			master_instance.m_third_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "third_directive__item_category_type_masters_id");
			master_instance.m_third_directive__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "third_directive__masters_id");
			master_instance.m_third_directive_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "third_directive_reward_value");
			master_instance.m_directive_complete__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "directive_complete__item_category_type_masters_id");
			master_instance.m_directive_complete__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "directive_complete__masters_id");
			master_instance.m_directive_complete_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "directive_complete_reward_value");
			// The three tip numbers are separate integer columns, read in order from first to
			// third.
			master_instance.m_first_candidate_tips_no = WWWReceivedBaseModel.GetInteger(data_dict, "first_candidate_tips_no");
			master_instance.m_second_candidate_tips_no = WWWReceivedBaseModel.GetInteger(data_dict, "second_candidate_tips_no");
			master_instance.m_third_candidate_tips_no = WWWReceivedBaseModel.GetInteger(data_dict, "third_candidate_tips_no");
			master_instance.m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag");
			master_instance.m_description = WWWReceivedBaseModel.GetString(data_dict, "description");
			// Storing at index i keeps the records in the same order as the list.
			return_instances[i] = master_instance;
		}
		return return_instances;
	}

	/// <summary>
	/// Single-object variant: it reads one object under the same key through GetDictionary, and
	/// returns null exactly when that call returns null.
	/// </summary>
	public static MainQuestStageMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary data_dict = WWWReceivedBaseModel.GetDictionary(dict, "main_quest_stage_masters");
		if (data_dict == null)
			return null;

		// The object initializer sets the inherited fields under the same access rule as the loop.
		// Its key list matches ConvertToModel line for line, including the
		// "main_quest_area_masters_id" mapping and the GetFloat read.
		MainQuestStageMasters return_instance = new MainQuestStageMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id"),
			m_main_quest_world_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_world_masters_id"),
			m_quest_area_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_area_masters_id"),
			m_stage_client_id = WWWReceivedBaseModel.GetInteger(data_dict, "stage_client_id"),
			m_name = WWWReceivedBaseModel.GetString(data_dict, "name"),
			m_stage_number = WWWReceivedBaseModel.GetInteger(data_dict, "stage_number"),
			m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "enemy_unit_masters_id"),
			m_boss_enemy_icon = WWWReceivedBaseModel.GetInteger(data_dict, "boss_enemy_icon"),
			m_thumbnail_switch_flag = WWWReceivedBaseModel.GetInteger(data_dict, "thumbnail_switch_flag"),
			m_panel_type_masters_id_01_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_01_use_flag"),
			m_panel_type_masters_id_02_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_02_use_flag"),
			m_panel_type_masters_id_03_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_03_use_flag"),
			m_panel_type_masters_id_04_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_04_use_flag"),
			m_panel_type_masters_id_05_use_flag = WWWReceivedBaseModel.GetInteger(data_dict, "panel_type_masters_id_05_use_flag"),
			m_quest_unit_attribute_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "quest_unit_attribute_masters_id"),
			m_background_client_id = WWWReceivedBaseModel.GetInteger(data_dict, "background_client_id"),
			m_stage_bgm_client_id = WWWReceivedBaseModel.GetInteger(data_dict, "stage_bgm_client_id"),
			m_boss_bgm_client_id = WWWReceivedBaseModel.GetInteger(data_dict, "boss_bgm_client_id"),
			m_spend_stamina = WWWReceivedBaseModel.GetInteger(data_dict, "spend_stamina"),
			m_grant_experience_point = WWWReceivedBaseModel.GetInteger(data_dict, "grant_experience_point"),
			m_difficulty_magnification = WWWReceivedBaseModel.GetFloat(data_dict, "difficulty_magnification"),
			m_first_clear__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_clear__item_category_type_masters_id"),
			m_first_clear__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_clear__masters_id"),
			m_first_clear_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "first_clear_reward_value"),
			m_first_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_directive__directive_masters_id"),
			m_first_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_directive__item_category_type_masters_id"),
			m_first_directive__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "first_directive__masters_id"),
			m_first_directive_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "first_directive_reward_value"),
			m_second_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "second_directive__directive_masters_id"),
			m_second_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "second_directive__item_category_type_masters_id"),
			m_second_directive__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "second_directive__masters_id"),
			m_second_directive_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "second_directive_reward_value"),
			m_third_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "third_directive__directive_masters_id"),
			m_third_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "third_directive__item_category_type_masters_id"),
			m_third_directive__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "third_directive__masters_id"),
			m_third_directive_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "third_directive_reward_value"),
			m_directive_complete__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "directive_complete__item_category_type_masters_id"),
			m_directive_complete__masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "directive_complete__masters_id"),
			m_directive_complete_reward_value = WWWReceivedBaseModel.GetInteger(data_dict, "directive_complete_reward_value"),
			m_first_candidate_tips_no = WWWReceivedBaseModel.GetInteger(data_dict, "first_candidate_tips_no"),
			m_second_candidate_tips_no = WWWReceivedBaseModel.GetInteger(data_dict, "second_candidate_tips_no"),
			m_third_candidate_tips_no = WWWReceivedBaseModel.GetInteger(data_dict, "third_candidate_tips_no"),
			m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag"),
			m_description = WWWReceivedBaseModel.GetString(data_dict, "description"),
		};
		return return_instance;
	}
}
