/// <summary>
/// マスターデータの項目名
/// </summary>
public static class AI_
{
	/// <summary>
	/// Each constant's value is the snake_case form of its name, and code looks columns up by that
	/// exact string, so changing a value changes which column is read. The constants are kept in
	/// sorted order of their names.
	/// </summary>
	public const string ARGS_01 = "args_01";
	public const string ARGS_02 = "args_02";
	public const string ARGS_03 = "args_03";
	public const string ASSURANCE_INFORMATION_TEXT = "assurance_information_text";
	public const string BACKGROUND_CLIENT_ID = "background_client_id";
	public const string BOSS_BGM_CLIENT_ID = "boss_bgm_client_id";
	public const string BOSS_ENEMY_ICON = "boss_enemy_icon";
	public const string CANCEL_FLAG = "cancel_flag";
	public const string CLIENT_FLAG = "client_flag";
	public const string COMMAND_TYPE = "command_type";
	public const string DESCRIPTION = "description";
	public const string DIFFICULTY_MAGNIFICATION = "difficulty_magnification";
	/// <summary>
	/// Rewards come in sets of three keys per trigger (directive complete, first clear, and first,
	/// second and third directive): a _reward_value, an __item_category_type_masters_id and a
	/// __masters_id. The double underscore is part of the key string and must stay.
	/// </summary>
	public const string DIRECTIVE_COMPLETE_REWARD_VALUE = "directive_complete_reward_value";
	public const string DIRECTIVE_COMPLETE__ITEM_CATEGORY_TYPE_MASTERS_ID = "directive_complete__item_category_type_masters_id";
	public const string DIRECTIVE_COMPLETE__MASTERS_ID = "directive_complete__masters_id";
	/// <summary>
	/// FIRST_, SECOND_ and THIRD_CANDIDATE_TIPS_NO are three parallel columns, split apart only by
	/// the sorted order.
	/// </summary>
	public const string FIRST_CANDIDATE_TIPS_NO = "first_candidate_tips_no";
	public const string FIRST_CLEAR_REWARD_VALUE = "first_clear_reward_value";
	public const string FIRST_CLEAR__ITEM_CATEGORY_TYPE_MASTERS_ID = "first_clear__item_category_type_masters_id";
	public const string FIRST_CLEAR__MASTERS_ID = "first_clear__masters_id";
	public const string FIRST_DIRECTIVE_REWARD_VALUE = "first_directive_reward_value";
	public const string FIRST_DIRECTIVE__ITEM_CATEGORY_TYPE_MASTERS_ID = "first_directive__item_category_type_masters_id";
	public const string FIRST_DIRECTIVE__MASTERS_ID = "first_directive__masters_id";
	public const string GRANT_EXPERIENCE_POINT = "grant_experience_point";
	public const string GROUP_ID = "group_id";
	public const string HIGH_RARITY_ASSURANCE_COUNT = "high_rarity_assurance_count";
	/// <summary>
	/// ID, LEVEL, NAME and TYPE are shared generic column names, used by more than one table.
	/// </summary>
	public const string ID = "id";
	public const string LEVEL = "level";
	public const string MAGNIFICATION = "magnification";
	public const string MESSAGE = "message";
	public const string MULTIPLE_SPEND_VALUE = "multiple_spend_value";
	public const string NAME = "name";
	public const string NEW_FLAG = "new_flag";
	public const string ORDEAL_CONTENT = "ordeal_content";
	/// <summary>
	/// Five parallel use flags, numbered with two digits from 01 to 05. A sixth would follow the
	/// same pattern, panel_type_masters_id_06_use_flag.
	/// </summary>
	public const string PANEL_TYPE_MASTERS_ID_01_USE_FLAG = "panel_type_masters_id_01_use_flag";
	public const string PANEL_TYPE_MASTERS_ID_02_USE_FLAG = "panel_type_masters_id_02_use_flag";
	public const string PANEL_TYPE_MASTERS_ID_03_USE_FLAG = "panel_type_masters_id_03_use_flag";
	public const string PANEL_TYPE_MASTERS_ID_04_USE_FLAG = "panel_type_masters_id_04_use_flag";
	public const string PANEL_TYPE_MASTERS_ID_05_USE_FLAG = "panel_type_masters_id_05_use_flag";
	public const string PROGRESS_NUMBER = "progress_number";
	public const string QUEST_EVENT_MASTERS_ID = "quest_event_masters_id";
	public const string SECOND_CANDIDATE_TIPS_NO = "second_candidate_tips_no";
	public const string SECOND_DIRECTIVE_REWARD_VALUE = "second_directive_reward_value";
	public const string SECOND_DIRECTIVE__ITEM_CATEGORY_TYPE_MASTERS_ID = "second_directive__item_category_type_masters_id";
	public const string SECOND_DIRECTIVE__MASTERS_ID = "second_directive__masters_id";
	public const string SPECIAL_EVENT_QUEST_AREA_MASTERS_ID = "special_event_quest_area_masters_id";
	public const string SPECIAL_EVENT_QUEST_STAGE_MASTERS_ID = "special_event_quest_stage_masters_id";
	public const string SPEND_COIN = "spend_coin";
	public const string SPEND_STAMINA = "spend_stamina";
	public const string STAGE_BGM_CLIENT_ID = "stage_bgm_client_id";
	public const string STAGE_CLIENT_ID = "stage_client_id";
	public const string STAGE_NUMBER = "stage_number";
	public const string STEP_INFORMATION_TEXT = "step_information_text";
	public const string STEP_NUMBER = "step_number";
	public const string THIRD_CANDIDATE_TIPS_NO = "third_candidate_tips_no";
	public const string THIRD_DIRECTIVE_REWARD_VALUE = "third_directive_reward_value";
	public const string THIRD_DIRECTIVE__ITEM_CATEGORY_TYPE_MASTERS_ID = "third_directive__item_category_type_masters_id";
	public const string THIRD_DIRECTIVE__MASTERS_ID = "third_directive__masters_id";
	/// <summary>
	/// TYPE is a generic key, separate from COMMAND_TYPE above.
	/// </summary>
	public const string TYPE = "type";
	public const string USER_UNITS_NUMBER = "user_units_number";
	public const string WAVE_INDEX = "wave_index";
}
