/*
 * Converts the "special_event_quest_enemies_masters" entry of a decoded server response into
 * SpecialEventQuestEnemiesMasters records. Each record carries 27 values: identifiers, placement
 * (level, size and two coordinates), a boss flag, drop lottery priorities, unit and item slot
 * priorities, plus-priority values, two group ids kept as strings, and a cancel flag.
 * ConvertToModel builds one record per list element in list order, and ConvertToModelSingle builds
 * one from a nested dictionary under the same key. Nothing here validates or combines the numbers,
 * so rate and priority totals are the caller's concern.
 */
using System.Collections;




public class SpecialEventQuestEnemiesMasters : IMasters
{
	private int m_id;
	public	int	 Id { get{ return	this.m_id; } }

	/// <summary>
	/// GroupId is read as its own integer; records that share a group are not collected together
	/// here, so grouping happens wherever the array is used.
	/// </summary>
	private int m_group_id;
	public	int	 GroupId { get{ return	this.m_group_id; } }

	/// <summary>
	/// AppearanceRate is kept as the integer sent; this class neither sums rates within a group nor
	/// checks a range.
	/// </summary>
	private int m_appearance_rate;
	public	int	 AppearanceRate { get{ return	this.m_appearance_rate; } }

	private int m_enemy_unit_masters_id;
	public	int	 EnemyUnitMastersId { get{ return	this.m_enemy_unit_masters_id; } }

	private int m_level;
	public	int	 Level { get{ return	this.m_level; } }

	private int m_size;
	public	int	 Size { get{ return	this.m_size; } }

	/// <summary>
	/// The two coordinates are integers from separate keys, coordinate_longitudinal and
	/// coordinate_beside, stored without conversion to any position type.
	/// </summary>
	private int m_coordinate_longitudinal;
	public	int	 CoordinateLongitudinal { get{ return	this.m_coordinate_longitudinal; } }

	private int m_coordinate_beside;
	public	int	 CoordinateBeside { get{ return	this.m_coordinate_beside; } }

	/// <summary>
	/// Flags such as BossFlag and CancelFlag stay integers rather than bool, so any zero or nonzero
	/// test is up to the reader of the record.
	/// </summary>
	private int m_boss_flag;
	public	int	 BossFlag { get{ return	this.m_boss_flag; } }

	/// <summary>
	/// DropUnitLotteryPriority comes from "drop_unit_lottery_priority", while the next three come
	/// from keys starting "drop_lottery_priority_"; the similar names map to distinct keys and must
	/// not be swapped when editing.
	/// </summary>
	private int m_drop_unit_lottery_priority;
	public	int	 DropUnitLotteryPriority { get{ return	this.m_drop_unit_lottery_priority; } }

	private int m_drop_lottery_priority_unit;
	public	int	 DropLotteryPriorityUnit { get{ return	this.m_drop_lottery_priority_unit; } }

	private int m_drop_lottery_priority_item;
	public	int	 DropLotteryPriorityItem { get{ return	this.m_drop_lottery_priority_item; } }

	/// <summary>
	/// The unit, item and blank priorities are three separate integers, and no total is formed
	/// here: values 6, 3 and 1 are stored as given, and no sum of 10 is computed.
	/// </summary>
	private int m_drop_lottery_priority_blank;
	public	int	 DropLotteryPriorityBlank { get{ return	this.m_drop_lottery_priority_blank; } }

	/// <summary>
	/// The four numbered unit slot priorities, 01 to 04, are each read from their own key, and only
	/// these four keys are looked up.
	/// </summary>
	private int m_priority_unit_slot01;
	public	int	 PriorityUnitSlot01 { get{ return	this.m_priority_unit_slot01; } }

	private int m_priority_unit_slot02;
	public	int	 PriorityUnitSlot02 { get{ return	this.m_priority_unit_slot02; } }

	private int m_priority_unit_slot03;
	public	int	 PriorityUnitSlot03 { get{ return	this.m_priority_unit_slot03; } }

	private int m_priority_unit_slot04;
	public	int	 PriorityUnitSlot04 { get{ return	this.m_priority_unit_slot04; } }

	/// <summary>
	/// The four plus-priority values, for hp, attack, recovery and blank, are read by key name
	/// rather than by index.
	/// </summary>
	private int m_plus_priority_hp;
	public	int	 PlusPriorityHp { get{ return	this.m_plus_priority_hp; } }

	private int m_plus_priority_attack;
	public	int	 PlusPriorityAttack { get{ return	this.m_plus_priority_attack; } }

	private int m_plus_priority_recovery;
	public	int	 PlusPriorityRecovery { get{ return	this.m_plus_priority_recovery; } }

	private int m_plus_priority_blank;
	public	int	 PlusPriorityBlank { get{ return	this.m_plus_priority_blank; } }

	/// <summary>
	/// Item slots stop at three, unlike the four unit slots above, so a fourth item slot key in the
	/// payload would not be read.
	/// </summary>
	private int m_priority_item_slot01;
	public	int	 PriorityItemSlot01 { get{ return	this.m_priority_item_slot01; } }

	private int m_priority_item_slot02;
	public	int	 PriorityItemSlot02 { get{ return	this.m_priority_item_slot02; } }

	private int m_priority_item_slot03;
	public	int	 PriorityItemSlot03 { get{ return	this.m_priority_item_slot03; } }

	/// <summary>
	/// These two group ids are strings read with GetString, unlike the integer masters id fields,
	/// so callers that need a number must parse them.
	/// </summary>
	private string m_enemy_unit_renewal_point_group_masters_id;
	public	string	 EnemyUnitRenewalPointGroupMastersId { get{ return	this.m_enemy_unit_renewal_point_group_masters_id; } }

	private string m_enemy_unit_accumulation_point_group_masters_id;
	public	string	 EnemyUnitAccumulationPointGroupMastersId { get{ return	this.m_enemy_unit_accumulation_point_group_masters_id; } }

	private int m_cancel_flag;
	public	int	 CancelFlag { get{ return	this.m_cancel_flag; } }

	public static SpecialEventQuestEnemiesMasters[] ConvertToModel(IDictionary dict)
	{
		// A missing list returns null, and an empty list returns a zero-length array.
		IList api_list = WWWReceivedBaseModel.GetList(dict, "special_event_quest_enemies_masters");
		if(api_list == null)
			return null;

		// The array is sized once from the list count and filled by index, so result[i] always
		// corresponds to api_list[i].
		int count = api_list.Count;
		SpecialEventQuestEnemiesMasters[] result = new SpecialEventQuestEnemiesMasters[count];
		
		for(int i = 0;i < count;++i)
		{
			// An element that is not a dictionary becomes null through as and is then passed to
			// each of the 27 getter calls.
			IDictionary special_event_quest_enemies_masters_dict = api_list[i] as IDictionary;
			SpecialEventQuestEnemiesMasters data = new SpecialEventQuestEnemiesMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"id");
			data.m_group_id = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"group_id");
			data.m_appearance_rate = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"appearance_rate");
			data.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"enemy_unit_masters_id");
			data.m_level = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"level");
			data.m_size = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"size");
			data.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"coordinate_longitudinal");
			data.m_coordinate_beside = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"coordinate_beside");
			data.m_boss_flag = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"boss_flag");
			data.m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"drop_unit_lottery_priority");
			data.m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"drop_lottery_priority_unit");
			data.m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"drop_lottery_priority_item");
			data.m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"drop_lottery_priority_blank");
			data.m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_unit_slot01");
			data.m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_unit_slot02");
			data.m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_unit_slot03");
			data.m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_unit_slot04");
			data.m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"plus_priority_hp");
			data.m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"plus_priority_attack");
			data.m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"plus_priority_recovery");
			data.m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"plus_priority_blank");
			data.m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_item_slot01");
			data.m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_item_slot02");
			data.m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_item_slot03");
			// These two use GetString to match the string field types; reading them with
			// GetInteger would also require changing the field and property types.
			data.m_enemy_unit_renewal_point_group_masters_id = WWWReceivedBaseModel.GetString(special_event_quest_enemies_masters_dict,"enemy_unit_renewal_point_group_masters_id");
			data.m_enemy_unit_accumulation_point_group_masters_id = WWWReceivedBaseModel.GetString(special_event_quest_enemies_masters_dict,"enemy_unit_accumulation_point_group_masters_id");
			data.m_cancel_flag = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"cancel_flag");

			result[i] = data;
		}
		return result;
	}

	public static SpecialEventQuestEnemiesMasters ConvertToModelSingle(IDictionary dict)
	{
		// Reads the same key as ConvertToModel, but as one dictionary; null means no record, and
		// nothing else is read.
		IDictionary special_event_quest_enemies_masters_dict = WWWReceivedBaseModel.GetDictionary(dict,"special_event_quest_enemies_masters");
		if(special_event_quest_enemies_masters_dict == null)
			return null;

		SpecialEventQuestEnemiesMasters result = new SpecialEventQuestEnemiesMasters();

		// Mirrors the 27 assignments in ConvertToModel in the same order; a field left out here
		// would keep its default, 0 or null, in single records only.
		result.m_id = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"id");
		result.m_group_id = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"group_id");
		result.m_appearance_rate = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"appearance_rate");
		result.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"enemy_unit_masters_id");
		result.m_level = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"level");
		result.m_size = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"size");
		result.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"coordinate_longitudinal");
		result.m_coordinate_beside = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"coordinate_beside");
		result.m_boss_flag = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"boss_flag");
		result.m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"drop_unit_lottery_priority");
		result.m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"drop_lottery_priority_unit");
		result.m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"drop_lottery_priority_item");
		result.m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"drop_lottery_priority_blank");
		result.m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_unit_slot01");
		result.m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_unit_slot02");
		result.m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_unit_slot03");
		result.m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_unit_slot04");
		result.m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"plus_priority_hp");
		result.m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"plus_priority_attack");
		result.m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"plus_priority_recovery");
		result.m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"plus_priority_blank");
		result.m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_item_slot01");
		result.m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_item_slot02");
		result.m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"priority_item_slot03");
		result.m_enemy_unit_renewal_point_group_masters_id = WWWReceivedBaseModel.GetString(special_event_quest_enemies_masters_dict,"enemy_unit_renewal_point_group_masters_id");
		result.m_enemy_unit_accumulation_point_group_masters_id = WWWReceivedBaseModel.GetString(special_event_quest_enemies_masters_dict,"enemy_unit_accumulation_point_group_masters_id");
		result.m_cancel_flag = WWWReceivedBaseModel.GetInteger(special_event_quest_enemies_masters_dict,"cancel_flag");
		return result;
	}
}
