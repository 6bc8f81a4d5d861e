/*
 * Holds one set of game-wide settings taken from a received dictionary, turning the entry under
 * the key "constant_masters" into read-only values. Two static factories build instances.
 * ConvertToModel reads that key as a list and yields one object per element, while
 * ConvertToModelSingle reads it as a single dictionary. Both copy the same keys into the same
 * private fields, each key being the field name without its m_ prefix, and nothing changes a field
 * after construction because no property has a setter. Every value is an integer except the reward
 * coin magnification, which is a float.
 */
using System.Collections;

/// <summary>
/// No constructor is declared, so the compiler supplies a public parameterless one. An instance
/// made with it outside the two factories keeps every field at 0, or 0.0f for the float, and has no
/// way to change them afterwards.
/// </summary>
public class ConstantMasters : IMasters
{
	/// <summary>
	/// Copied from "id" with no uniqueness check, so two payload rows with the same id both end up
	/// in the array returned by ConvertToModel.
	/// </summary>
	private int m_id;
	private int m_operation_mode_type;
	/// <summary>
	/// Like every field in this class, it is a raw number from the payload. No clamping or range
	/// check happens here, so a zero or negative value reaches callers unchanged.
	/// </summary>
	private int m_present_box_max;
	private int m_present_box_period_unopened;
	private int m_present_box_period_opened;
	private int m_information_period;
	private int m_friend_request_period;
	private int m_default_stone_free;
	private int m_default_coin;
	private int m_default_user_unit_max;
	/// <summary>
	/// Stored exactly as received with no unit conversion. A caller that needs a TimeSpan or
	/// milliseconds must convert it itself.
	/// </summary>
	private int m_stamina_recovery_seconds;
	private int m_user_rank_cap;
	private int m_team_max;
	/// <summary>
	/// Stone, coin and friend point limits are independent reads. The class does not compare one
	/// limit with another or check any of them against the default amounts above.
	/// </summary>
	private int m_stone_max_all;
	private int m_stone_max_compensation;
	private int m_coin_max;
	private int m_friend_point_max;
	private int m_plus_max;
	private int m_spend_stone_stamina_recovery;
	private int m_spend_stone_continue;
	private int m_spend_stone_inventory_extension;
	private int m_user_unit_incremental;
	private int m_user_card_max;
	private int m_user_card_exceed;
	/// <summary>
	/// The field, the property and the lookup key all share this exact spelling. Because the
	/// factories look the value up by the literal key string, editing that string alone would make
	/// them read a different key.
	/// </summary>
	private int m_creel_bonus_ccumulation_seconds;
	private int m_model_change_parameter_retention_seconds;
	private int m_item_par_type_max;
	/// <summary>
	/// This is the only float field. It is filled by GetFloat rather than GetInteger, so changing
	/// its type means changing the field, the property and both reads together.
	/// </summary>
	private float m_adjust_magnification_reward_coin;
	private int m_grant_bonds_point_friend;
	private int m_grant_bonds_point_not_friend;
	private int m_active_skill_lv_up_rate;
	private int m_base_magnification_combine;
	/// <summary>
	/// Held as a plain integer id. This class does not resolve it to any other master row.
	/// </summary>
	private int m_first_gift_rod_masters_id;
	/// <summary>
	/// Friend and non-friend variants are separate fields read from separate keys. Nothing here
	/// links the two values or requires one to be larger than the other.
	/// </summary>
	private int m_helper_wait_second_friend;
	private int m_helper_wait_second_not_friend;
	private int m_help_last_login_second_friend;
	private int m_help_last_login_second_not_friend;
	private int m_event_trial_reward_receivable_limit_seconds;
	/// <summary>
	/// The wait and limit values are read independently. The code does not check that the wait is
	/// shorter than the limit.
	/// </summary>
	private int m_ranking_reward_receivable_wait_seconds;
	private int m_ranking_reward_receivable_limit_seconds;
	private int m_weekday_quest_open_spend_stone_value;
	private int m_weekday_quest_open_limit_seconds;

	/// <summary>
	/// A read-only accessor. Like every property below it, it returns the field set by a factory
	/// with no computation or caching.
	/// </summary>
	public int Id
	{
		get
		{
			return m_id;
		}
	}

	public int OperationModeType
	{
		get
		{
			return m_operation_mode_type;
		}
	}

	public int PresentBoxMax
	{
		get
		{
			return m_present_box_max;
		}
	}

	public int PresentBoxPeriodUnopened
	{
		get
		{
			return m_present_box_period_unopened;
		}
	}

	public int PresentBoxPeriodOpened
	{
		get
		{
			return m_present_box_period_opened;
		}
	}

	public int InformationPeriod
	{
		get
		{
			return m_information_period;
		}
	}

	public int FriendRequestPeriod
	{
		get
		{
			return m_friend_request_period;
		}
	}

	public int DefaultStoneFree
	{
		get
		{
			return m_default_stone_free;
		}
	}

	public int DefaultCoin
	{
		get
		{
			return m_default_coin;
		}
	}

	public int DefaultUserUnitMax
	{
		get
		{
			return m_default_user_unit_max;
		}
	}

	public int StaminaRecoverySeconds
	{
		get
		{
			return m_stamina_recovery_seconds;
		}
	}

	public int UserRankCap
	{
		get
		{
			return m_user_rank_cap;
		}
	}

	public int TeamMax
	{
		get
		{
			return m_team_max;
		}
	}

	public int StoneMaxAll
	{
		get
		{
			return m_stone_max_all;
		}
	}

	public int StoneMaxCompensation
	{
		get
		{
			return m_stone_max_compensation;
		}
	}

	public int CoinMax
	{
		get
		{
			return m_coin_max;
		}
	}

	public int FriendPointMax
	{
		get
		{
			return m_friend_point_max;
		}
	}

	public int PlusMax
	{
		get
		{
			return m_plus_max;
		}
	}

	public int SpendStoneStaminaRecovery
	{
		get
		{
			return m_spend_stone_stamina_recovery;
		}
	}

	public int SpendStoneContinue
	{
		get
		{
			return m_spend_stone_continue;
		}
	}

	public int SpendStoneInventoryExtension
	{
		get
		{
			return m_spend_stone_inventory_extension;
		}
	}

	public int UserUnitIncremental
	{
		get
		{
			return m_user_unit_incremental;
		}
	}

	public int UserCardMax
	{
		get
		{
			return m_user_card_max;
		}
	}

	public int UserCardExceed
	{
		get
		{
			return m_user_card_exceed;
		}
	}

	public int CreelBonusCcumulationSeconds
	{
		get
		{
			return m_creel_bonus_ccumulation_seconds;
		}
	}

	public int ModelChangeParameterRetentionSeconds
	{
		get
		{
			return m_model_change_parameter_retention_seconds;
		}
	}

	public int ItemParTypeMax
	{
		get
		{
			return m_item_par_type_max;
		}
	}

	/// <summary>
	/// Unlike its neighbours, this property returns a float, so integer arithmetic at a call site
	/// needs an explicit cast.
	/// </summary>
	public float AdjustMagnificationRewardCoin
	{
		get
		{
			return m_adjust_magnification_reward_coin;
		}
	}

	public int GrantBondsPointFriend
	{
		get
		{
			return m_grant_bonds_point_friend;
		}
	}

	public int GrantBondsPointNotFriend
	{
		get
		{
			return m_grant_bonds_point_not_friend;
		}
	}

	public int ActiveSkillLvUpRate
	{
		get
		{
			return m_active_skill_lv_up_rate;
		}
	}

	public int BaseMagnificationCombine
	{
		get
		{
			return m_base_magnification_combine;
		}
	}

	public int FirstGiftRodMastersId
	{
		get
		{
			return m_first_gift_rod_masters_id;
		}
	}

	public int HelperWaitSecondFriend
	{
		get
		{
			return m_helper_wait_second_friend;
		}
	}

	public int HelperWaitSecondNotFriend
	{
		get
		{
			return m_helper_wait_second_not_friend;
		}
	}

	public int HelpLastLoginSecondFriend
	{
		get
		{
			return m_help_last_login_second_friend;
		}
	}

	public int HelpLastLoginSecondNotFriend
	{
		get
		{
			return m_help_last_login_second_not_friend;
		}
	}

	public int EventTrialRewardReceivableLimitSeconds
	{
		get
		{
			return m_event_trial_reward_receivable_limit_seconds;
		}
	}

	public int RankingRewardReceivableWaitSeconds
	{
		get
		{
			return m_ranking_reward_receivable_wait_seconds;
		}
	}

	public int RankingRewardReceivableLimitSeconds
	{
		get
		{
			return m_ranking_reward_receivable_limit_seconds;
		}
	}

	public int WeekdayQuestOpenSpendStoneValue
	{
		get
		{
			return m_weekday_quest_open_spend_stone_value;
		}
	}

	public int WeekdayQuestOpenLimitSeconds
	{
		get
		{
			return m_weekday_quest_open_limit_seconds;
		}
	}

	/// <summary>
	/// Builds one ConstantMasters per element of the list stored under "constant_masters" in dict,
	/// with array[i] built from list[i]. Returns null, not an empty array, when GetList yields
	/// null. An empty list gives a zero-length array. For example, a list of three dictionaries
	/// gives an array of length three with no empty slots.
	/// </summary>
	public static ConstantMasters[] ConvertToModel(IDictionary dict)
	{
		// Reads the key as a list. ConvertToModelSingle reads the same key as a dictionary, so
		// each factory suits a different payload shape for the same data.
		IList list = WWWReceivedBaseModel.GetList(dict, "constant_masters");
		// Callers must treat this null separately from the zero-length array returned for an empty
		// list.
		if (null == list)
		{
			return null;
		}
		// Count is read once and sizes the array, so the loop fills every slot exactly once and no
		// slot stays null.
		int count = list.Count;
		ConstantMasters[] array = new ConstantMasters[count];
		for (int i = 0; i < count; i++)
		{
			// The as cast gives null for an element that is not an IDictionary. That null is
			// passed unchecked to every getter below, and the resulting object is still created
			// and stored.
			IDictionary dictionary = list[i] as IDictionary;
			// A new object is created for each element, so array entries never share field values
			// by reference.
			ConstantMasters constantMasters = new ConstantMasters();
			// Each read below maps one payload key to the field of the same name. The same set of
			// keys appears in ConvertToModelSingle, and the two must be kept in step when a field
			// is added or removed.
			constantMasters.m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id");
			constantMasters.m_operation_mode_type = WWWReceivedBaseModel.GetInteger(dictionary, "operation_mode_type");
			constantMasters.m_present_box_max = WWWReceivedBaseModel.GetInteger(dictionary, "present_box_max");
			constantMasters.m_present_box_period_unopened = WWWReceivedBaseModel.GetInteger(dictionary, "present_box_period_unopened");
			constantMasters.m_present_box_period_opened = WWWReceivedBaseModel.GetInteger(dictionary, "present_box_period_opened");
			constantMasters.m_information_period = WWWReceivedBaseModel.GetInteger(dictionary, "information_period");
			constantMasters.m_friend_request_period = WWWReceivedBaseModel.GetInteger(dictionary, "friend_request_period");
			constantMasters.m_default_stone_free = WWWReceivedBaseModel.GetInteger(dictionary, "default_stone_free");
			constantMasters.m_default_coin = WWWReceivedBaseModel.GetInteger(dictionary, "default_coin");
			constantMasters.m_default_user_unit_max = WWWReceivedBaseModel.GetInteger(dictionary, "default_user_unit_max");
			constantMasters.m_stamina_recovery_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "stamina_recovery_seconds");
			constantMasters.m_user_rank_cap = WWWReceivedBaseModel.GetInteger(dictionary, "user_rank_cap");
			constantMasters.m_team_max = WWWReceivedBaseModel.GetInteger(dictionary, "team_max");
			constantMasters.m_stone_max_all = WWWReceivedBaseModel.GetInteger(dictionary, "stone_max_all");
			constantMasters.m_stone_max_compensation = WWWReceivedBaseModel.GetInteger(dictionary, "stone_max_compensation");
			constantMasters.m_coin_max = WWWReceivedBaseModel.GetInteger(dictionary, "coin_max");
			constantMasters.m_friend_point_max = WWWReceivedBaseModel.GetInteger(dictionary, "friend_point_max");
			constantMasters.m_plus_max = WWWReceivedBaseModel.GetInteger(dictionary, "plus_max");
			constantMasters.m_spend_stone_stamina_recovery = WWWReceivedBaseModel.GetInteger(dictionary, "spend_stone_stamina_recovery");
			constantMasters.m_spend_stone_continue = WWWReceivedBaseModel.GetInteger(dictionary, "spend_stone_continue");
			constantMasters.m_spend_stone_inventory_extension = WWWReceivedBaseModel.GetInteger(dictionary, "spend_stone_inventory_extension");
			constantMasters.m_user_unit_incremental = WWWReceivedBaseModel.GetInteger(dictionary, "user_unit_incremental");
			constantMasters.m_user_card_max = WWWReceivedBaseModel.GetInteger(dictionary, "user_card_max");
			constantMasters.m_user_card_exceed = WWWReceivedBaseModel.GetInteger(dictionary, "user_card_exceed");
			constantMasters.m_creel_bonus_ccumulation_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "creel_bonus_ccumulation_seconds");
			constantMasters.m_model_change_parameter_retention_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "model_change_parameter_retention_seconds");
			constantMasters.m_item_par_type_max = WWWReceivedBaseModel.GetInteger(dictionary, "item_par_type_max");
			// The single GetFloat call in this loop. Every other field is read with GetInteger.
			constantMasters.m_adjust_magnification_reward_coin = WWWReceivedBaseModel.GetFloat(dictionary, "adjust_magnification_reward_coin");
			constantMasters.m_grant_bonds_point_friend = WWWReceivedBaseModel.GetInteger(dictionary, "grant_bonds_point_friend");
			constantMasters.m_grant_bonds_point_not_friend = WWWReceivedBaseModel.GetInteger(dictionary, "grant_bonds_point_not_friend");
			constantMasters.m_active_skill_lv_up_rate = WWWReceivedBaseModel.GetInteger(dictionary, "active_skill_lv_up_rate");
			constantMasters.m_base_magnification_combine = WWWReceivedBaseModel.GetInteger(dictionary, "base_magnification_combine");
			constantMasters.m_first_gift_rod_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "first_gift_rod_masters_id");
			constantMasters.m_helper_wait_second_friend = WWWReceivedBaseModel.GetInteger(dictionary, "helper_wait_second_friend");
			constantMasters.m_helper_wait_second_not_friend = WWWReceivedBaseModel.GetInteger(dictionary, "helper_wait_second_not_friend");
			constantMasters.m_help_last_login_second_friend = WWWReceivedBaseModel.GetInteger(dictionary, "help_last_login_second_friend");
			constantMasters.m_help_last_login_second_not_friend = WWWReceivedBaseModel.GetInteger(dictionary, "help_last_login_second_not_friend");
			constantMasters.m_event_trial_reward_receivable_limit_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "event_trial_reward_receivable_limit_seconds");
			constantMasters.m_ranking_reward_receivable_wait_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "ranking_reward_receivable_wait_seconds");
			constantMasters.m_ranking_reward_receivable_limit_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "ranking_reward_receivable_limit_seconds");
			constantMasters.m_weekday_quest_open_spend_stone_value = WWWReceivedBaseModel.GetInteger(dictionary, "weekday_quest_open_spend_stone_value");
			constantMasters.m_weekday_quest_open_limit_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "weekday_quest_open_limit_seconds");
			// Stored at the same index as its source element, so the array keeps payload order and
			// is neither sorted nor deduplicated.
			array[i] = constantMasters;
		}
		return array;
	}

	/// <summary>
	/// Builds a single ConstantMasters from the dictionary under "constant_masters", returning null
	/// when GetDictionary yields null. It fills the same fields from the same keys as
	/// ConvertToModel. A field added to only one factory would stay at 0 in objects built by the
	/// other.
	/// </summary>
	public static ConstantMasters ConvertToModelSingle(IDictionary dict)
	{
		// Uses the same key as ConvertToModel, but reads it as a dictionary instead of a list.
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "constant_masters");
		if (null == dictionary)
		{
			return null;
		}
		// The object initializer can assign private fields because it runs inside the class. The
		// fields are listed in declaration order and all read from the same dictionary, which
		// keeps the list easy to compare with the loop body in ConvertToModel.
		return new ConstantMasters
		{
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"),
			m_operation_mode_type = WWWReceivedBaseModel.GetInteger(dictionary, "operation_mode_type"),
			m_present_box_max = WWWReceivedBaseModel.GetInteger(dictionary, "present_box_max"),
			m_present_box_period_unopened = WWWReceivedBaseModel.GetInteger(dictionary, "present_box_period_unopened"),
			m_present_box_period_opened = WWWReceivedBaseModel.GetInteger(dictionary, "present_box_period_opened"),
			m_information_period = WWWReceivedBaseModel.GetInteger(dictionary, "information_period"),
			m_friend_request_period = WWWReceivedBaseModel.GetInteger(dictionary, "friend_request_period"),
			m_default_stone_free = WWWReceivedBaseModel.GetInteger(dictionary, "default_stone_free"),
			m_default_coin = WWWReceivedBaseModel.GetInteger(dictionary, "default_coin"),
			m_default_user_unit_max = WWWReceivedBaseModel.GetInteger(dictionary, "default_user_unit_max"),
			m_stamina_recovery_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "stamina_recovery_seconds"),
			m_user_rank_cap = WWWReceivedBaseModel.GetInteger(dictionary, "user_rank_cap"),
			m_team_max = WWWReceivedBaseModel.GetInteger(dictionary, "team_max"),
			m_stone_max_all = WWWReceivedBaseModel.GetInteger(dictionary, "stone_max_all"),
			m_stone_max_compensation = WWWReceivedBaseModel.GetInteger(dictionary, "stone_max_compensation"),
			m_coin_max = WWWReceivedBaseModel.GetInteger(dictionary, "coin_max"),
			m_friend_point_max = WWWReceivedBaseModel.GetInteger(dictionary, "friend_point_max"),
			m_plus_max = WWWReceivedBaseModel.GetInteger(dictionary, "plus_max"),
			m_spend_stone_stamina_recovery = WWWReceivedBaseModel.GetInteger(dictionary, "spend_stone_stamina_recovery"),
			m_spend_stone_continue = WWWReceivedBaseModel.GetInteger(dictionary, "spend_stone_continue"),
			m_spend_stone_inventory_extension = WWWReceivedBaseModel.GetInteger(dictionary, "spend_stone_inventory_extension"),
			m_user_unit_incremental = WWWReceivedBaseModel.GetInteger(dictionary, "user_unit_incremental"),
			m_user_card_max = WWWReceivedBaseModel.GetInteger(dictionary, "user_card_max"),
			m_user_card_exceed = WWWReceivedBaseModel.GetInteger(dictionary, "user_card_exceed"),
			m_creel_bonus_ccumulation_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "creel_bonus_ccumulation_seconds"),
			m_model_change_parameter_retention_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "model_change_parameter_retention_seconds"),
			m_item_par_type_max = WWWReceivedBaseModel.GetInteger(dictionary, "item_par_type_max"),
			m_adjust_magnification_reward_coin = WWWReceivedBaseModel.GetFloat(dictionary, "adjust_magnification_reward_coin"),
			m_grant_bonds_point_friend = WWWReceivedBaseModel.GetInteger(dictionary, "grant_bonds_point_friend"),
			m_grant_bonds_point_not_friend = WWWReceivedBaseModel.GetInteger(dictionary, "grant_bonds_point_not_friend"),
			m_active_skill_lv_up_rate = WWWReceivedBaseModel.GetInteger(dictionary, "active_skill_lv_up_rate"),
			m_base_magnification_combine = WWWReceivedBaseModel.GetInteger(dictionary, "base_magnification_combine"),
			m_first_gift_rod_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "first_gift_rod_masters_id"),
			m_helper_wait_second_friend = WWWReceivedBaseModel.GetInteger(dictionary, "helper_wait_second_friend"),
			m_helper_wait_second_not_friend = WWWReceivedBaseModel.GetInteger(dictionary, "helper_wait_second_not_friend"),
			m_help_last_login_second_friend = WWWReceivedBaseModel.GetInteger(dictionary, "help_last_login_second_friend"),
			m_help_last_login_second_not_friend = WWWReceivedBaseModel.GetInteger(dictionary, "help_last_login_second_not_friend"),
			m_event_trial_reward_receivable_limit_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "event_trial_reward_receivable_limit_seconds"),
			m_ranking_reward_receivable_wait_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "ranking_reward_receivable_wait_seconds"),
			m_ranking_reward_receivable_limit_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "ranking_reward_receivable_limit_seconds"),
			m_weekday_quest_open_spend_stone_value = WWWReceivedBaseModel.GetInteger(dictionary, "weekday_quest_open_spend_stone_value"),
			m_weekday_quest_open_limit_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "weekday_quest_open_limit_seconds")
		};
	}
}
