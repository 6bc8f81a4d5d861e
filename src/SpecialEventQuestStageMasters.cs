/*
 * Builds special event quest stage objects from a received response dictionary. ConvertToModel
 * reads the list stored under the stage masters key and turns each entry into one object in
 * received order. ConvertToModelSingle reads one dictionary under the same key. Both copy the same
 * keys into the same fields, so a change to one must be repeated in the other. Every field written
 * here is declared on BaseStageMasters, because this class declares none of its own; it adds only
 * the two static converters.
 */
using System.Collections;

public class SpecialEventQuestStageMasters : BaseStageMasters
{

	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static SpecialEventQuestStageMasters[] ConvertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.SPECIAL_EVENT_QUEST_STAGE_MASTERS);
		// A null list makes the method return null rather than an empty array. Callers must
		// therefore tell an absent list (null) apart from a present but empty one (a zero-length
		// array).
		if(body_list == null) return null;

		int body_count = body_list.Count;
		// The array is sized to the list count before the loop and then filled by index, so
		// models[i] always comes from body_list[i]. For a list of 3 entries the loop runs idx = 0,
		// 1, 2 and returns a length-3 array in the received order.
		SpecialEventQuestStageMasters[] models = new SpecialEventQuestStageMasters[body_count];

		for(int idx = 0; idx < body_count; idx++) 
		{
			// The as cast yields null instead of throwing when an entry is not a dictionary. That
			// null is then passed to every getter below, so what such an entry turns into rests on
			// how the WWWReceivedBaseModel getters treat a null body.
			IDictionary body = body_list[idx] as IDictionary;

			// A new object is created for each entry, so no two array slots share the same
			// instance.
			SpecialEventQuestStageMasters m = new SpecialEventQuestStageMasters();
			m.m_id								= WWWReceivedBaseModel.GetInteger(body, AI_.ID);
			// The field m_quest_area_masters_id is filled from the
			// AI_.SPECIAL_EVENT_QUEST_AREA_MASTERS_ID key; the field name and the key name do not
			// match word for word.
			m.m_quest_area_masters_id			= WWWReceivedBaseModel.GetInteger(body, AI_.SPECIAL_EVENT_QUEST_AREA_MASTERS_ID);
			m.m_stage_client_id					= WWWReceivedBaseModel.GetInteger(body, AI_.STAGE_CLIENT_ID);
			m.m_name							= WWWReceivedBaseModel.GetString(body, AI_.NAME);
			m.m_stage_number					= WWWReceivedBaseModel.GetInteger(body, AI_.STAGE_NUMBER);
			// This key is a string literal rather than an AI_ constant, as are
			// thumbnail_switch_flag, quest_unit_attribute_masters_id and the three
			// *_directive__directive_masters_id keys. ConvertToModelSingle repeats the same
			// literals, so renaming a key means editing both places by hand.
			m.m_enemy_unit_masters_id			= WWWReceivedBaseModel.GetInteger(body, "enemy_unit_masters_id");
			m.m_boss_enemy_icon					= WWWReceivedBaseModel.GetInteger(body, AI_.BOSS_ENEMY_ICON);
			// Flags such as this one are read with GetInteger and stored as ints, not bools, so
			// callers compare them against numbers.
			m.m_thumbnail_switch_flag			= WWWReceivedBaseModel.GetInteger(body, "thumbnail_switch_flag");
			// The five panel-type use flags are read one per numbered key, 01 to 05, and each
			// lands in its own field with no check tying them together.
			m.m_panel_type_masters_id_01_use_flag	= WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_01_USE_FLAG);
			m.m_panel_type_masters_id_02_use_flag	= WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_02_USE_FLAG);
			m.m_panel_type_masters_id_03_use_flag	= WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_03_USE_FLAG);
			m.m_panel_type_masters_id_04_use_flag	= WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_04_USE_FLAG);
			m.m_panel_type_masters_id_05_use_flag	= WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_05_USE_FLAG);
			m.m_quest_unit_attribute_masters_id	= WWWReceivedBaseModel.GetInteger(body, "quest_unit_attribute_masters_id");
			m.m_background_client_id			= WWWReceivedBaseModel.GetInteger(body, AI_.BACKGROUND_CLIENT_ID);
			m.m_stage_bgm_client_id				= WWWReceivedBaseModel.GetInteger(body, AI_.STAGE_BGM_CLIENT_ID);
			m.m_boss_bgm_client_id				= WWWReceivedBaseModel.GetInteger(body, AI_.BOSS_BGM_CLIENT_ID);
			m.m_spend_stamina					= WWWReceivedBaseModel.GetInteger(body, AI_.SPEND_STAMINA);
			m.m_grant_experience_point			= WWWReceivedBaseModel.GetInteger(body, AI_.GRANT_EXPERIENCE_POINT);
			m.m_difficulty_magnification		= WWWReceivedBaseModel.GetInteger(body, AI_.DIFFICULTY_MAGNIFICATION);
			// Reward data comes in triples of item category, masters id and reward value. There is
			// one triple for first clear, one for each of the three directives and one for
			// directive completion. Each directive triple is preceded by its own directive masters
			// id, read from a literal key.
			m.m_first_clear__item_category_type_masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_CLEAR__ITEM_CATEGORY_TYPE_MASTERS_ID);
			m.m_first_clear__masters_id			= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_CLEAR__MASTERS_ID);
			m.m_first_clear_reward_value		= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_CLEAR_REWARD_VALUE);
			m.m_first_directive__directive_masters_id		= WWWReceivedBaseModel.GetInteger(body, "first_directive__directive_masters_id");
			m.m_first_directive__item_category_type_masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_DIRECTIVE__ITEM_CATEGORY_TYPE_MASTERS_ID);
			m.m_first_directive__masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_DIRECTIVE__MASTERS_ID);
			m.m_first_directive_reward_value	= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_DIRECTIVE_REWARD_VALUE);
			m.m_second_directive__directive_masters_id		= WWWReceivedBaseModel.GetInteger(body, "second_directive__directive_masters_id");
			m.m_second_directive__item_category_type_masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.SECOND_DIRECTIVE__ITEM_CATEGORY_TYPE_MASTERS_ID);
			m.m_second_directive__masters_id	= WWWReceivedBaseModel.GetInteger(body, AI_.SECOND_DIRECTIVE__MASTERS_ID);
			m.m_second_directive_reward_value	= WWWReceivedBaseModel.GetInteger(body, AI_.SECOND_DIRECTIVE_REWARD_VALUE);
			m.m_third_directive__directive_masters_id		= WWWReceivedBaseModel.GetInteger(body, "third_directive__directive_masters_id");
			m.m_third_directive__item_category_type_masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.THIRD_DIRECTIVE__ITEM_CATEGORY_TYPE_MASTERS_ID);
			m.m_third_directive__masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.THIRD_DIRECTIVE__MASTERS_ID);
			m.m_third_directive_reward_value	= WWWReceivedBaseModel.GetInteger(body, AI_.THIRD_DIRECTIVE_REWARD_VALUE);
			m.m_directive_complete__item_category_type_masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.DIRECTIVE_COMPLETE__ITEM_CATEGORY_TYPE_MASTERS_ID);
			m.m_directive_complete__masters_id			= WWWReceivedBaseModel.GetInteger(body, AI_.DIRECTIVE_COMPLETE__MASTERS_ID);
			m.m_directive_complete_reward_value	= WWWReceivedBaseModel.GetInteger(body, AI_.DIRECTIVE_COMPLETE_REWARD_VALUE);
			// The three candidate tips numbers are stored as separate ints in first, second, third
			// order; nothing here chooses among them.
			m.m_first_candidate_tips_no			= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_CANDIDATE_TIPS_NO);
			m.m_second_candidate_tips_no		= WWWReceivedBaseModel.GetInteger(body, AI_.SECOND_CANDIDATE_TIPS_NO);
			m.m_third_candidate_tips_no			= WWWReceivedBaseModel.GetInteger(body, AI_.THIRD_CANDIDATE_TIPS_NO);
			m.m_cancel_flag						= WWWReceivedBaseModel.GetInteger(body, AI_.CANCEL_FLAG);
			// Name and description are the only values read with GetString; every other field of
			// this record goes through GetInteger.
			m.m_description						= WWWReceivedBaseModel.GetString(body, AI_.DESCRIPTION);

			models[idx] = m;
		}
		// Once the list was found the returned array is never null, though its length is zero for
		// an empty list.
		return models;
  	}

	//--------------------------------------
	public static SpecialEventQuestStageMasters ConvertToModelSingle(IDictionary dict)
	{
		// Reads the same key as ConvertToModel but expects a single dictionary there instead of a
		// list; a null result makes the method return null.
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, M_.SPECIAL_EVENT_QUEST_STAGE_MASTERS);
		if(body == null) return null;

		// The object initializer sets the same fields from the same keys as the loop body in
		// ConvertToModel. A field added to only one of the two places would make objects from the
		// list path and the single path differ.
		SpecialEventQuestStageMasters models = new SpecialEventQuestStageMasters
		{
			m_id = WWWReceivedBaseModel.GetInteger(body, AI_.ID),
			m_quest_area_masters_id = WWWReceivedBaseModel.GetInteger(body, AI_.SPECIAL_EVENT_QUEST_AREA_MASTERS_ID),
			m_stage_client_id	= WWWReceivedBaseModel.GetInteger(body, AI_.STAGE_CLIENT_ID),
			m_name				= WWWReceivedBaseModel.GetString(body, AI_.NAME),
			m_stage_number		= WWWReceivedBaseModel.GetInteger(body, AI_.STAGE_NUMBER),
			m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(body, "enemy_unit_masters_id"),
			m_boss_enemy_icon		= WWWReceivedBaseModel.GetInteger(body, AI_.BOSS_ENEMY_ICON),
			m_thumbnail_switch_flag = WWWReceivedBaseModel.GetInteger(body, "thumbnail_switch_flag"),
			m_panel_type_masters_id_01_use_flag = WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_01_USE_FLAG),
			m_panel_type_masters_id_02_use_flag = WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_02_USE_FLAG),
			m_panel_type_masters_id_03_use_flag = WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_03_USE_FLAG),
			m_panel_type_masters_id_04_use_flag = WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_04_USE_FLAG),
			m_panel_type_masters_id_05_use_flag = WWWReceivedBaseModel.GetInteger(body, AI_.PANEL_TYPE_MASTERS_ID_05_USE_FLAG),
			m_quest_unit_attribute_masters_id = WWWReceivedBaseModel.GetInteger(body, "quest_unit_attribute_masters_id"),
			m_background_client_id		= WWWReceivedBaseModel.GetInteger(body, AI_.BACKGROUND_CLIENT_ID),
			m_stage_bgm_client_id		= WWWReceivedBaseModel.GetInteger(body, AI_.STAGE_BGM_CLIENT_ID),
			m_boss_bgm_client_id		= WWWReceivedBaseModel.GetInteger(body, AI_.BOSS_BGM_CLIENT_ID),
			m_spend_stamina				= WWWReceivedBaseModel.GetInteger(body, AI_.SPEND_STAMINA),
			m_grant_experience_point	= WWWReceivedBaseModel.GetInteger(body, AI_.GRANT_EXPERIENCE_POINT),
			m_difficulty_magnification	= WWWReceivedBaseModel.GetInteger(body, AI_.DIFFICULTY_MAGNIFICATION),
			m_first_clear__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_CLEAR__ITEM_CATEGORY_TYPE_MASTERS_ID),
			m_first_clear__masters_id	= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_CLEAR__MASTERS_ID),
			m_first_clear_reward_value	= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_CLEAR_REWARD_VALUE),
			m_first_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(body, "first_directive__directive_masters_id"),
			m_first_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_DIRECTIVE__ITEM_CATEGORY_TYPE_MASTERS_ID),
			m_first_directive__masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_DIRECTIVE__MASTERS_ID),
			m_first_directive_reward_value	= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_DIRECTIVE_REWARD_VALUE),
			m_second_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(body, "second_directive__directive_masters_id"),
			m_second_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, AI_.SECOND_DIRECTIVE__ITEM_CATEGORY_TYPE_MASTERS_ID),
			m_second_directive__masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.SECOND_DIRECTIVE__MASTERS_ID),
			m_second_directive_reward_value	= WWWReceivedBaseModel.GetInteger(body, AI_.SECOND_DIRECTIVE_REWARD_VALUE),
			m_third_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(body, "third_directive__directive_masters_id"),
			m_third_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, AI_.THIRD_DIRECTIVE__ITEM_CATEGORY_TYPE_MASTERS_ID),
			m_third_directive__masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.THIRD_DIRECTIVE__MASTERS_ID),
			m_third_directive_reward_value	= WWWReceivedBaseModel.GetInteger(body, AI_.THIRD_DIRECTIVE_REWARD_VALUE),
			m_directive_complete__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, AI_.DIRECTIVE_COMPLETE__ITEM_CATEGORY_TYPE_MASTERS_ID),
			m_directive_complete__masters_id	= WWWReceivedBaseModel.GetInteger(body, AI_.DIRECTIVE_COMPLETE__MASTERS_ID),
			m_directive_complete_reward_value	= WWWReceivedBaseModel.GetInteger(body, AI_.DIRECTIVE_COMPLETE_REWARD_VALUE),
			m_first_candidate_tips_no	= WWWReceivedBaseModel.GetInteger(body, AI_.FIRST_CANDIDATE_TIPS_NO),
			m_second_candidate_tips_no	= WWWReceivedBaseModel.GetInteger(body, AI_.SECOND_CANDIDATE_TIPS_NO),
			m_third_candidate_tips_no	= WWWReceivedBaseModel.GetInteger(body, AI_.THIRD_CANDIDATE_TIPS_NO),
			m_cancel_flag	= WWWReceivedBaseModel.GetInteger(body, AI_.CANCEL_FLAG),
			m_description	= WWWReceivedBaseModel.GetString(body, AI_.DESCRIPTION),
		};

		// Despite its name, the variable holds a single object.
		return models;
	}
	#endregion
}
