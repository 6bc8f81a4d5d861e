/// <summary>
/// Holds one quest stage's settings as protected fields behind get-only properties, so only this
/// class and its subclasses can fill them. The parameterless constructor leaves every field at its
/// default value, for a subclass to set. The second constructor copies values from a
/// CXxxQuestStageMasters object plus an area id. That copy covers only part of the fields: the
/// world id, thumbnail flag, unit attribute id, experience points, first-clear reward,
/// directive-complete reward, cancel flag and description stay at 0 or null afterwards.
/// </summary>
public class BaseStageMasters : IMasters
{
	#region Member
	protected int m_id;

	protected int m_main_quest_world_masters_id;

	protected int m_quest_area_masters_id;

	protected int m_stage_client_id;

	protected string m_name;

	protected int m_stage_number;

	protected int m_enemy_unit_masters_id;

	protected int m_boss_enemy_icon;

	protected int m_thumbnail_switch_flag;

	protected int m_panel_type_masters_id_01_use_flag;

	protected int m_panel_type_masters_id_02_use_flag;

	protected int m_panel_type_masters_id_03_use_flag;

	protected int m_panel_type_masters_id_04_use_flag;

	protected int m_panel_type_masters_id_05_use_flag;

	protected int m_quest_unit_attribute_masters_id;

	protected int m_background_client_id;

	protected int m_stage_bgm_client_id;

	protected int m_boss_bgm_client_id;

	protected int m_spend_stamina;

	protected int m_grant_experience_point;

	protected float m_difficulty_magnification;

	protected int m_first_clear__item_category_type_masters_id;

	protected int m_first_clear__masters_id;

	protected int m_first_clear_reward_value;

	protected int m_first_directive__directive_masters_id;

	protected int m_first_directive__item_category_type_masters_id;

	protected int m_first_directive__masters_id;

	protected int m_first_directive_reward_value;

	protected int m_second_directive__directive_masters_id;

	protected int m_second_directive__item_category_type_masters_id;

	protected int m_second_directive__masters_id;

	protected int m_second_directive_reward_value;

	protected int m_third_directive__directive_masters_id;

	protected int m_third_directive__item_category_type_masters_id;

	protected int m_third_directive__masters_id;

	protected int m_third_directive_reward_value;

	protected int m_directive_complete__item_category_type_masters_id;

	protected int m_directive_complete__masters_id;

	protected int m_directive_complete_reward_value;

	protected int m_first_candidate_tips_no;

	protected int m_second_candidate_tips_no;

	protected int m_third_candidate_tips_no;

	protected int m_cancel_flag;

	protected string m_description;
	#endregion
	/// <summary>
	/// Leaves every field at 0, 0f or null, so an object built this way carries meaningful values
	/// only if a subclass assigns the protected fields.
	/// </summary>
	public BaseStageMasters()
	{
	}

	/// <summary>
	/// The area id comes from the caller rather than from master, so the same master copied with
	/// two different ids gives two stages that differ only in QuestAreaMastersId.
	/// </summary>
	public BaseStageMasters(int areaId, CXxxQuestStageMasters master)
	{
		m_id = master.Id;
		m_quest_area_masters_id = areaId;
		// The client id and the stage number are both taken from master.StageNumber, so
		// StageClientId equals StageNumber for any object built here; for example, a master with
		// StageNumber 3 yields 3 for both.
		m_stage_client_id = master.StageNumber;
		m_name = master.Name;
		m_stage_number = master.StageNumber;
		m_enemy_unit_masters_id = master.EnemyUnitMastersId;
		// The five panel use flags are copied as plain ints in matching order, 01 to 05, with no
		// range check.
		m_panel_type_masters_id_01_use_flag = master.PanelTypeMastersId01UseFlag;
		m_panel_type_masters_id_02_use_flag = master.PanelTypeMastersId02UseFlag;
		m_panel_type_masters_id_03_use_flag = master.PanelTypeMastersId03UseFlag;
		m_panel_type_masters_id_04_use_flag = master.PanelTypeMastersId04UseFlag;
		m_panel_type_masters_id_05_use_flag = master.PanelTypeMastersId05UseFlag;
		m_background_client_id = master.BackgroundClientId;
		m_stage_bgm_client_id = master.StageBgmClientId;
		m_boss_bgm_client_id = master.BossBgmClientId;
		m_spend_stamina = master.SpendStamina;
		// The float is copied unchanged; no scaling or rounding is applied here.
		m_difficulty_magnification = master.DifficultyMagnification;
		// Each of the three directive groups copies four values (directive id, item category type
		// id, masters id and reward value) into the matching first, second or third slot.
		m_first_directive__directive_masters_id = master.FirstDirectiveDirectiveMastersId;
		m_first_directive__item_category_type_masters_id = master.FirstDirectiveItemCategoryTypeMastersId;
		m_first_directive__masters_id = master.FirstDirectiveMastersId;
		m_first_directive_reward_value = master.FirstDirectiveRewardValue;
		m_second_directive__directive_masters_id = master.SecondDirectiveDirectiveMastersId;
		m_second_directive__item_category_type_masters_id = master.SecondDirectiveItemCategoryTypeMastersId;
		m_second_directive__masters_id = master.SecondDirectiveMastersId;
		m_second_directive_reward_value = master.SecondDirectiveRewardValue;
		m_third_directive__directive_masters_id = master.ThirdDirectiveDirectiveMastersId;
		m_third_directive__item_category_type_masters_id = master.ThirdDirectiveItemCategoryTypeMastersId;
		m_third_directive__masters_id = master.ThirdDirectiveMastersId;
		m_third_directive_reward_value = master.ThirdDirectiveRewardValue;
		// These last four assignments are independent of the ones above, so their position in the
		// constructor has no effect on the result.
		m_boss_enemy_icon = master.BossEnemyIcon;
		m_first_candidate_tips_no = master.FirstCandidateTipsNo;
		m_second_candidate_tips_no = master.SecondCandidateTipsNo;
		m_third_candidate_tips_no = master.ThirdCandidateTipsNo;
	}

	/// <summary>
	/// Like every property in this class, this only returns its field; none of them validates or
	/// computes anything.
	/// </summary>
	public int Id
	{
		get
		{
			return m_id;
		}
	}

	/// <summary>
	/// Stays 0 for objects made by the copying constructor, which never assigns it.
	/// </summary>
	public int MainQuestWorldMastersId
	{
		get
		{
			return m_main_quest_world_masters_id;
		}
	}

	public int QuestAreaMastersId
	{
		get
		{
			return m_quest_area_masters_id;
		}
	}

	public int StageClientId
	{
		get
		{
			return m_stage_client_id;
		}
	}

	public string Name
	{
		get
		{
			return m_name;
		}
	}

	public int StageNumber
	{
		get
		{
			return m_stage_number;
		}
	}

	public int EnemyUnitMastersId
	{
		get
		{
			return m_enemy_unit_masters_id;
		}
	}

	public int BossEnemyIcon
	{
		get
		{
			return m_boss_enemy_icon;
		}
	}

	public int ThumbnailSwitchFlag
	{
		get
		{
			return m_thumbnail_switch_flag;
		}
	}

	public int PanelTypeMastersId01UseFlag
	{
		get
		{
			return m_panel_type_masters_id_01_use_flag;
		}
	}

	public int PanelTypeMastersId02UseFlag
	{
		get
		{
			return m_panel_type_masters_id_02_use_flag;
		}
	}

	public int PanelTypeMastersId03UseFlag
	{
		get
		{
			return m_panel_type_masters_id_03_use_flag;
		}
	}

	public int PanelTypeMastersId04UseFlag
	{
		get
		{
			return m_panel_type_masters_id_04_use_flag;
		}
	}

	public int PanelTypeMastersId05UseFlag
	{
		get
		{
			return m_panel_type_masters_id_05_use_flag;
		}
	}

	/// <summary>
	/// Not assigned by the copying constructor, so it reads 0 unless a subclass sets it.
	/// </summary>
	public int QuestUnitAttributeMastersId
	{
		get
		{
			return m_quest_unit_attribute_masters_id;
		}
	}

	public int BackgroundClientId
	{
		get
		{
			return m_background_client_id;
		}
	}

	public int StageBgmClientId
	{
		get
		{
			return m_stage_bgm_client_id;
		}
	}

	public int BossBgmClientId
	{
		get
		{
			return m_boss_bgm_client_id;
		}
	}

	public int SpendStamina
	{
		get
		{
			return m_spend_stamina;
		}
	}

	/// <summary>
	/// Not assigned by the copying constructor, so it reads 0 there.
	/// </summary>
	public int GrantExperiencePoint
	{
		get
		{
			return m_grant_experience_point;
		}
	}

	public float DifficultyMagnification
	{
		get
		{
			return m_difficulty_magnification;
		}
	}

	/// <summary>
	/// All three first-clear properties read 0 for objects from the copying constructor, which sets
	/// none of them.
	/// </summary>
	public int FirstClearItemCategoryTypeMastersId
	{
		get
		{
			return m_first_clear__item_category_type_masters_id;
		}
	}

	public int FirstClearMastersId
	{
		get
		{
			return m_first_clear__masters_id;
		}
	}

	public int FirstClearRewardValue
	{
		get
		{
			return m_first_clear_reward_value;
		}
	}

	public int FirstDirectiveDirectiveMastersId
	{
		get
		{
			return m_first_directive__directive_masters_id;
		}
	}

	public int FirstDirectiveItemCategoryTypeMastersId
	{
		get
		{
			return m_first_directive__item_category_type_masters_id;
		}
	}

	public int FirstDirectiveMastersId
	{
		get
		{
			return m_first_directive__masters_id;
		}
	}

	public int FirstDirectiveRewardValue
	{
		get
		{
			return m_first_directive_reward_value;
		}
	}

	public int SecondDirectiveDirectiveMastersId
	{
		get
		{
			return m_second_directive__directive_masters_id;
		}
	}

	public int SecondDirectiveItemCategoryTypeMastersId
	{
		get
		{
			return m_second_directive__item_category_type_masters_id;
		}
	}

	public int SecondDirectiveMastersId
	{
		get
		{
			return m_second_directive__masters_id;
		}
	}

	public int SecondDirectiveRewardValue
	{
		get
		{
			return m_second_directive_reward_value;
		}
	}

	public int ThirdDirectiveDirectiveMastersId
	{
		get
		{
			return m_third_directive__directive_masters_id;
		}
	}

	/// <summary>
	/// Returns the third directive's item category type id, but its name is spelled differently
	/// from the first and second counterparts, which use ItemCategoryType, so callers must use this
	/// exact spelling.
	/// </summary>
	public int ThirdDirectiveItemcategoryMastersId
	{
		get
		{
			return m_third_directive__item_category_type_masters_id;
		}
	}

	public int ThirdDirectiveMastersId
	{
		get
		{
			return m_third_directive__masters_id;
		}
	}

	public int ThirdDirectiveRewardValue
	{
		get
		{
			return m_third_directive_reward_value;
		}
	}

	/// <summary>
	/// All three directive-complete properties also stay 0 after the copying constructor.
	/// </summary>
	public int DirectiveCompleteItemCategoryTypeMastersId
	{
		get
		{
			return m_directive_complete__item_category_type_masters_id;
		}
	}

	public int DirectiveCompleteMastersId
	{
		get
		{
			return m_directive_complete__masters_id;
		}
	}

	public int DirectiveCompleteRewardValue
	{
		get
		{
			return m_directive_complete_reward_value;
		}
	}

	public int FirstCandidateTipsNo
	{
		get
		{
			return m_first_candidate_tips_no;
		}
	}

	public int SecondCandidateTipsNo
	{
		get
		{
			return m_second_candidate_tips_no;
		}
	}

	public int ThirdCandidateTipsNo
	{
		get
		{
			return m_third_candidate_tips_no;
		}
	}

	/// <summary>
	/// Not set by the copying constructor, so it reads 0 there.
	/// </summary>
	public int CancelFlag
	{
		get
		{
			return m_cancel_flag;
		}
	}

	/// <summary>
	/// Null for objects from either constructor unless a subclass assigns m_description.
	/// </summary>
	public string Description
	{
		get
		{
			return m_description;
		}
	}
}
