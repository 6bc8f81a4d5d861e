/// <summary>
/// マスターデータのテーブル名
/// </summary>
public static class M_
{
	/// <summary>
	/// Each constant is the lower-case form of its own name, for example TIPS_MASTERS is
	/// "tips_masters". Const values are copied into the code that uses them, so other assemblies
	/// see a changed value only after they are rebuilt.
	/// </summary>
	public const string SPECIAL_EVENT_QUEST_STAGE_MASTERS = "special_event_quest_stage_masters";
	public const string SPECIAL_EVENT_QUEST_WAVE_MASTERS = "special_event_quest_wave_masters";
	public const string STEP_UP_GACHA_MASTERS = "step_up_gacha_masters";
	public const string STEP_UP_GACHA_PRIZE_MASTERS = "step_up_gacha_prize_masters";
	public const string TIPS_MASTERS = "tips_masters";
	public const string TRIAL_MASTERS = "trial_masters";
	public const string UNIT_ATTACK_TYPE_MASTERS = "unit_attack_type_masters";
	public const string UNIT_ATTRIBUTE_TYPE_MASTERS = "unit_attribute_type_masters";
	public const string UNIT_DISPOSAL_MASTERS = "unit_disposal_masters";
	public const string UNIT_ENHANCE_COST_MASTERS = "unit_enhance_cost_masters";
}
