/*
 * Turns the entries under "daily_ranking_quest_enemies_masters" in a received dictionary into
 * read-only enemy placement records. Each record carries a group id, an appearance rate, an enemy
 * unit id with its level, size and two coordinates, a boss flag, and sets of priority weights for
 * drops, unit slots, plus values and item slots. ConvertToModel reads the key as a list and
 * returns one record per element in list order, while ConvertToModelSingle reads it as one
 * dictionary, and both must list the same keys. Every field is an int read with GetInteger except
 * the renewal point group id, which is a string read with GetString.
 */
using System.Collections;

public class DailyRankingQuestEnemiesMasters : IMasters
{
	private int m_id;
	/// <summary>
	/// Stored raw. Many rows may carry the same value, and this class does no grouping or lookup by
	/// it.
	/// </summary>
	private int m_group_id;
	/// <summary>
	/// Kept as the integer received. The class does not normalise rates within a group or check
	/// them against any total.
	/// </summary>
	private int m_appearance_rate;
	private int m_enemy_unit_masters_id;
	private int m_level;
	/// <summary>
	/// Size and the two coordinates are plain integers with no range check, so any value in the
	/// payload passes through.
	/// </summary>
	private int m_size;
	private int m_coordinate_longitudinal;
	private int m_coordinate_beside;
	/// <summary>
	/// Held as an int rather than a bool, so callers decide how to interpret it. Any value,
	/// including one other than 0 or 1, passes through unchanged.
	/// </summary>
	private int m_boss_flag;
	private int m_drop_unit_lottery_priority;
	/// <summary>
	/// These drop weights are read independently. Nothing here requires them to be non-negative or
	/// to sum to a particular total.
	/// </summary>
	private int m_drop_lottery_priority_unit;
	private int m_drop_lottery_priority_item;
	private int m_drop_lottery_priority_blank;
	/// <summary>
	/// Four unit slot priorities, numbered 01 to 04, each read from its own key. They are not
	/// stored in an array, so adding a fifth slot means adding a new field, a new property and a
	/// read in both factories.
	/// </summary>
	private int m_priority_unit_slot01;
	private int m_priority_unit_slot02;
	private int m_priority_unit_slot03;
	private int m_priority_unit_slot04;
	/// <summary>
	/// The plus priorities are split into hp, attack, recovery and blank as four independent
	/// integers.
	/// </summary>
	private int m_plus_priority_hp;
	private int m_plus_priority_attack;
	private int m_plus_priority_recovery;
	private int m_plus_priority_blank;
	/// <summary>
	/// Three item slot priorities, numbered 01 to 03, stored the same way as the unit slots.
	/// </summary>
	private int m_priority_item_slot01;
	private int m_priority_item_slot02;
	private int m_priority_item_slot03;
	/// <summary>
	/// The only string field in this class. It is read with GetString, so callers compare it as
	/// text even though the accumulation group id below is an int.
	/// </summary>
	private string m_enemy_unit_renewal_point_group_masters_id;
	private int m_enemy_unit_accumulation_point_group_masters_id;

	public int Id
	{
		get
		{
			return m_id;
		}
	}

	public int GroupId
	{
		get
		{
			return m_group_id;
		}
	}

	public int AppearanceRate
	{
		get
		{
			return m_appearance_rate;
		}
	}

	public int EnemyUnitMastersId
	{
		get
		{
			return m_enemy_unit_masters_id;
		}
	}

	public int Level
	{
		get
		{
			return m_level;
		}
	}

	public int Size
	{
		get
		{
			return m_size;
		}
	}

	public int CoordinateLongitudinal
	{
		get
		{
			return m_coordinate_longitudinal;
		}
	}

	public int CoordinateBeside
	{
		get
		{
			return m_coordinate_beside;
		}
	}

	public int BossFlag
	{
		get
		{
			return m_boss_flag;
		}
	}

	public int DropUnitLotteryPriority
	{
		get
		{
			return m_drop_unit_lottery_priority;
		}
	}

	public int DropLotteryPriorityUnit
	{
		get
		{
			return m_drop_lottery_priority_unit;
		}
	}

	public int DropLotteryPriorityItem
	{
		get
		{
			return m_drop_lottery_priority_item;
		}
	}

	public int DropLotteryPriorityBlank
	{
		get
		{
			return m_drop_lottery_priority_blank;
		}
	}

	public int PriorityUnitSlot01
	{
		get
		{
			return m_priority_unit_slot01;
		}
	}

	public int PriorityUnitSlot02
	{
		get
		{
			return m_priority_unit_slot02;
		}
	}

	public int PriorityUnitSlot03
	{
		get
		{
			return m_priority_unit_slot03;
		}
	}

	public int PriorityUnitSlot04
	{
		get
		{
			return m_priority_unit_slot04;
		}
	}

	public int PlusPriorityHp
	{
		get
		{
			return m_plus_priority_hp;
		}
	}

	public int PlusPriorityAttack
	{
		get
		{
			return m_plus_priority_attack;
		}
	}

	public int PlusPriorityRecovery
	{
		get
		{
			return m_plus_priority_recovery;
		}
	}

	public int PlusPriorityBlank
	{
		get
		{
			return m_plus_priority_blank;
		}
	}

	public int PriorityItemSlot01
	{
		get
		{
			return m_priority_item_slot01;
		}
	}

	public int PriorityItemSlot02
	{
		get
		{
			return m_priority_item_slot02;
		}
	}

	public int PriorityItemSlot03
	{
		get
		{
			return m_priority_item_slot03;
		}
	}

	/// <summary>
	/// Returns a string, so a caller joining it to an integer id must convert one side first.
	/// </summary>
	public string EnemyUnitRenewalPointGroupMastersId
	{
		get
		{
			return m_enemy_unit_renewal_point_group_masters_id;
		}
	}

	public int EnemyUnitAccumulationPointGroupMastersId
	{
		get
		{
			return m_enemy_unit_accumulation_point_group_masters_id;
		}
	}

	/// <summary>
	/// Returns null when GetList yields null, and a zero-length array for an empty list. Otherwise
	/// it returns an array the same length as the list, with slot i built from element i. Rows with
	/// duplicate ids or shared group ids are all kept.
	/// </summary>
	public static DailyRankingQuestEnemiesMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "daily_ranking_quest_enemies_masters");
		if (null == list)
		{
			return null;
		}
		int count = list.Count;
		DailyRankingQuestEnemiesMasters[] array = new DailyRankingQuestEnemiesMasters[count];
		for (int i = 0; i < count; i++)
		{
			// The as cast gives null for an element that is not a dictionary. The getters below
			// receive that null as is, and the record is still added to the array.
			IDictionary dictionary = list[i] as IDictionary;
			DailyRankingQuestEnemiesMasters dailyRankingQuestEnemiesMasters = new DailyRankingQuestEnemiesMasters();
			dailyRankingQuestEnemiesMasters.m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id");
			dailyRankingQuestEnemiesMasters.m_group_id = WWWReceivedBaseModel.GetInteger(dictionary, "group_id");
			dailyRankingQuestEnemiesMasters.m_appearance_rate = WWWReceivedBaseModel.GetInteger(dictionary, "appearance_rate");
			dailyRankingQuestEnemiesMasters.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "enemy_unit_masters_id");
			dailyRankingQuestEnemiesMasters.m_level = WWWReceivedBaseModel.GetInteger(dictionary, "level");
			dailyRankingQuestEnemiesMasters.m_size = WWWReceivedBaseModel.GetInteger(dictionary, "size");
			dailyRankingQuestEnemiesMasters.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(dictionary, "coordinate_longitudinal");
			dailyRankingQuestEnemiesMasters.m_coordinate_beside = WWWReceivedBaseModel.GetInteger(dictionary, "coordinate_beside");
			dailyRankingQuestEnemiesMasters.m_boss_flag = WWWReceivedBaseModel.GetInteger(dictionary, "boss_flag");
			dailyRankingQuestEnemiesMasters.m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(dictionary, "drop_unit_lottery_priority");
			dailyRankingQuestEnemiesMasters.m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(dictionary, "drop_lottery_priority_unit");
			dailyRankingQuestEnemiesMasters.m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(dictionary, "drop_lottery_priority_item");
			dailyRankingQuestEnemiesMasters.m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(dictionary, "drop_lottery_priority_blank");
			dailyRankingQuestEnemiesMasters.m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_unit_slot01");
			dailyRankingQuestEnemiesMasters.m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_unit_slot02");
			dailyRankingQuestEnemiesMasters.m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_unit_slot03");
			dailyRankingQuestEnemiesMasters.m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_unit_slot04");
			dailyRankingQuestEnemiesMasters.m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(dictionary, "plus_priority_hp");
			dailyRankingQuestEnemiesMasters.m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(dictionary, "plus_priority_attack");
			dailyRankingQuestEnemiesMasters.m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(dictionary, "plus_priority_recovery");
			dailyRankingQuestEnemiesMasters.m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(dictionary, "plus_priority_blank");
			dailyRankingQuestEnemiesMasters.m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_item_slot01");
			dailyRankingQuestEnemiesMasters.m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_item_slot02");
			dailyRankingQuestEnemiesMasters.m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_item_slot03");
			// GetString is used here and GetInteger on the next line. Each call's return type must
			// match its field's type or the assignment will not compile.
			dailyRankingQuestEnemiesMasters.m_enemy_unit_renewal_point_group_masters_id = WWWReceivedBaseModel.GetString(dictionary, "enemy_unit_renewal_point_group_masters_id");
			dailyRankingQuestEnemiesMasters.m_enemy_unit_accumulation_point_group_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "enemy_unit_accumulation_point_group_masters_id");
			// Placed at the same index as its source element, so the array keeps payload order.
			array[i] = dailyRankingQuestEnemiesMasters;
		}
		return array;
	}

	/// <summary>
	/// Reads the same key as one dictionary and returns null when GetDictionary yields null.
	/// Otherwise it fills every field in a single object initializer.
	/// </summary>
	public static DailyRankingQuestEnemiesMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "daily_ranking_quest_enemies_masters");
		if (null == dictionary)
		{
			return null;
		}
		// The initializer follows field order and the read order in ConvertToModel, so the two key
		// lists can be compared line by line when fields change.
		return new DailyRankingQuestEnemiesMasters
		{
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"),
			m_group_id = WWWReceivedBaseModel.GetInteger(dictionary, "group_id"),
			m_appearance_rate = WWWReceivedBaseModel.GetInteger(dictionary, "appearance_rate"),
			m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "enemy_unit_masters_id"),
			m_level = WWWReceivedBaseModel.GetInteger(dictionary, "level"),
			m_size = WWWReceivedBaseModel.GetInteger(dictionary, "size"),
			m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(dictionary, "coordinate_longitudinal"),
			m_coordinate_beside = WWWReceivedBaseModel.GetInteger(dictionary, "coordinate_beside"),
			m_boss_flag = WWWReceivedBaseModel.GetInteger(dictionary, "boss_flag"),
			m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(dictionary, "drop_unit_lottery_priority"),
			m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(dictionary, "drop_lottery_priority_unit"),
			m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(dictionary, "drop_lottery_priority_item"),
			m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(dictionary, "drop_lottery_priority_blank"),
			m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_unit_slot01"),
			m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_unit_slot02"),
			m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_unit_slot03"),
			m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_unit_slot04"),
			m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(dictionary, "plus_priority_hp"),
			m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(dictionary, "plus_priority_attack"),
			m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(dictionary, "plus_priority_recovery"),
			m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(dictionary, "plus_priority_blank"),
			m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_item_slot01"),
			m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_item_slot02"),
			m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(dictionary, "priority_item_slot03"),
			m_enemy_unit_renewal_point_group_masters_id = WWWReceivedBaseModel.GetString(dictionary, "enemy_unit_renewal_point_group_masters_id"),
			m_enemy_unit_accumulation_point_group_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "enemy_unit_accumulation_point_group_masters_id")
		};
	}
}
