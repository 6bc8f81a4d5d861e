/*
 * Turns the "main_quest_enemies_masters" section of a received dictionary into read-only
 * MainQuestEnemiesMasters records. ConvertToModel handles a list payload and returns an array, and
 * ConvertToModelSingle reads a single object under the same key. Each record is a flat set of 25
 * integers and one description string, copied field by field through the WWWReceivedBaseModel
 * getters. The private fields are written only by these two static converters and the public
 * properties only read them, so a record keeps its values once built. Both converters list the
 * same keys in the same order, so a new column has to be added to both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


/// <summary>
/// Holds one enemy row; its state lives in private fields that only this class's own static methods
/// can assign.
/// </summary>
public class MainQuestEnemiesMasters : IMasters
{
	/// <summary>
	/// Each field mirrors one key of the entry dictionary under the same name with an m_ prefix;
	/// for example m_boss_flag holds the value read from "boss_flag".
	/// </summary>
	private int m_id;
	private int m_group_id;
	private int m_appearance_rate;
	private int m_enemy_unit_masters_id;
	private int m_level;
	private int m_size;
	private int m_coordinate_longitudinal;
	private int m_coordinate_beside;
	private int m_boss_flag;
	private int m_drop_unit_lottery_priority;
	private int m_drop_lottery_priority_unit;
	private int m_drop_lottery_priority_item;
	private int m_drop_lottery_priority_blank;
	/// <summary>
	/// The four unit slots, the hp/attack/recovery/blank values and the three item slots are
	/// independent integers, stored exactly as received with no range or sum check applied here.
	/// </summary>
	private int m_priority_unit_slot01;
	private int m_priority_unit_slot02;
	private int m_priority_unit_slot03;
	private int m_priority_unit_slot04;
	private int m_plus_priority_hp;
	private int m_plus_priority_attack;
	private int m_plus_priority_recovery;
	private int m_plus_priority_blank;
	private int m_priority_item_slot01;
	private int m_priority_item_slot02;
	private int m_priority_item_slot03;
	private int m_cancel_flag;
	/// <summary>
	/// The only column that is not an integer; it is filled through GetString rather than
	/// GetInteger.
	/// </summary>
	private string m_description;
	
	/// <summary>
	/// Leaves every int at 0 and m_description at null until a converter assigns them; since no
	/// property has a setter, an instance built with this constructor outside the class keeps those
	/// defaults.
	/// </summary>
	public MainQuestEnemiesMasters() {}
	
	/// <summary>
	/// Every property is a plain getter over its field, with no setter and no computation, so
	/// reading a value never changes the record.
	/// </summary>
	public int Id {get {return m_id;}}
	
	public int GroupId {get {return m_group_id;}}
	
	public int AppearanceRate {get {return m_appearance_rate;}}
	
	public int EnemyUnitMastersId {get {return m_enemy_unit_masters_id;}}
	
	public int Level {get {return m_level;}}
	
	public int Size {get {return m_size;}}
	
	public int CoordinateLongitudinal {get {return m_coordinate_longitudinal;}}
	
	public int CoordinateBeside {get {return m_coordinate_beside;}}
	
	public int BossFlag {get {return m_boss_flag;}}
	
	public int DropUnitLotteryPriority {get {return m_drop_unit_lottery_priority;}}
	
	public int DropLotteryPriorityUnit {get {return m_drop_lottery_priority_unit;}}
	
	public int DropLotteryPriorityItem {get {return m_drop_lottery_priority_item;}}
	
	public int DropLotteryPriorityBlank {get {return m_drop_lottery_priority_blank;}}
	
	public int PriorityUnitSlot01 {get {return m_priority_unit_slot01;}}
	
	public int PriorityUnitSlot02 {get {return m_priority_unit_slot02;}}
	
	public int PriorityUnitSlot03 {get {return m_priority_unit_slot03;}}
	
	public int PriorityUnitSlot04 {get {return m_priority_unit_slot04;}}
	
	public int PlusPriorityHp {get {return m_plus_priority_hp;}}
	
	public int PlusPriorityAttack {get {return m_plus_priority_attack;}}
	
	public int PlusPriorityRecovery {get {return m_plus_priority_recovery;}}
	
	public int PlusPriorityBlank {get {return m_plus_priority_blank;}}
	
	public int PriorityItemSlot01 {get {return m_priority_item_slot01;}}
	
	public int PriorityItemSlot02 {get {return m_priority_item_slot02;}}
	
	public int PriorityItemSlot03 {get {return m_priority_item_slot03;}}
	
	public int CancelFlag {get {return m_cancel_flag;}}
	
	public string Description {get {return m_description;}}
	
	
	/// <summary>
	/// Builds one record per element of the list stored under "main_quest_enemies_masters", keeping
	/// list order.
	/// </summary>
	public static MainQuestEnemiesMasters[] ConvertToModel(IDictionary dict)
	{
		IList data_list = WWWReceivedBaseModel.GetList(dict, "main_quest_enemies_masters");
		// Null is returned exactly when GetList returns null; an empty list still reaches the loop
		// and yields a zero-length array, so callers can tell a null result apart from an empty
		// one.
		if (data_list == null)
			return null;
		
		// The array is sized once from the list, so slot i of the result always comes from element
		// i; for a list of 3 entries the loop fills slots 0, 1 and 2 and no slot stays null.
		int data_count = data_list.Count;
		MainQuestEnemiesMasters[] return_instances = new MainQuestEnemiesMasters[data_count];
		for(int i=0; i<data_count; ++i)
		{
			// The as cast gives null for an element that is not an IDictionary, and that null is
			// handed to every getter below rather than skipped.
			IDictionary data_dict = data_list[i] as IDictionary;
			// A fresh instance is made for each element, so no two records share state.
			MainQuestEnemiesMasters master_instance = new MainQuestEnemiesMasters ();
			// Writing the private fields of master_instance is allowed because this code sits
			// inside the same class; this and the initializer in ConvertToModelSingle are the only
			// places these fields get values.
			master_instance.m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id");
			master_instance.m_group_id = WWWReceivedBaseModel.GetInteger(data_dict, "group_id");
			master_instance.m_appearance_rate = WWWReceivedBaseModel.GetInteger(data_dict, "appearance_rate");
			master_instance.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "enemy_unit_masters_id");
			master_instance.m_level = WWWReceivedBaseModel.GetInteger(data_dict, "level");
			master_instance.m_size = WWWReceivedBaseModel.GetInteger(data_dict, "size");
			master_instance.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(data_dict, "coordinate_longitudinal");
			master_instance.m_coordinate_beside = WWWReceivedBaseModel.GetInteger(data_dict, "coordinate_beside");
			master_instance.m_boss_flag = WWWReceivedBaseModel.GetInteger(data_dict, "boss_flag");
			master_instance.m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(data_dict, "drop_unit_lottery_priority");
			master_instance.m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(data_dict, "drop_lottery_priority_unit");
			master_instance.m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(data_dict, "drop_lottery_priority_item");
			master_instance.m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(data_dict, "drop_lottery_priority_blank");
			master_instance.m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_unit_slot01");
			master_instance.m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_unit_slot02");
			master_instance.m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_unit_slot03");
			master_instance.m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_unit_slot04");
			master_instance.m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(data_dict, "plus_priority_hp");
			master_instance.m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(data_dict, "plus_priority_attack");
			master_instance.m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(data_dict, "plus_priority_recovery");
			master_instance.m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(data_dict, "plus_priority_blank");
			master_instance.m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_item_slot01");
			master_instance.m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_item_slot02");
			master_instance.m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_item_slot03");
			master_instance.m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag");
			// The description is read last, matching the order in which the fields are declared
			// above.
			master_instance.m_description = WWWReceivedBaseModel.GetString(data_dict, "description");
			// Each record is stored at the same index it was read from, so the result preserves
			// the order of the list.
			return_instances[i] = master_instance;
		}
		return return_instances;
	}

	/// <summary>
	/// Reads one object under the same "main_quest_enemies_masters" key through GetDictionary
	/// instead of GetList, and returns null exactly when GetDictionary returns null.
	/// </summary>
	public static MainQuestEnemiesMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary data_dict = WWWReceivedBaseModel.GetDictionary(dict, "main_quest_enemies_masters");
		if (data_dict == null)
			return null;
		
		// The object initializer assigns the same fields from the same keys, in the same order, as
		// the loop in ConvertToModel; keeping the two key lists identical makes both methods build
		// equal records from equal entries.
		MainQuestEnemiesMasters return_instance = new MainQuestEnemiesMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id"),
			m_group_id = WWWReceivedBaseModel.GetInteger(data_dict, "group_id"),
			m_appearance_rate = WWWReceivedBaseModel.GetInteger(data_dict, "appearance_rate"),
			m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "enemy_unit_masters_id"),
			m_level = WWWReceivedBaseModel.GetInteger(data_dict, "level"),
			m_size = WWWReceivedBaseModel.GetInteger(data_dict, "size"),
			m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(data_dict, "coordinate_longitudinal"),
			m_coordinate_beside = WWWReceivedBaseModel.GetInteger(data_dict, "coordinate_beside"),
			m_boss_flag = WWWReceivedBaseModel.GetInteger(data_dict, "boss_flag"),
			m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(data_dict, "drop_unit_lottery_priority"),
			m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(data_dict, "drop_lottery_priority_unit"),
			m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(data_dict, "drop_lottery_priority_item"),
			m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(data_dict, "drop_lottery_priority_blank"),
			m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_unit_slot01"),
			m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_unit_slot02"),
			m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_unit_slot03"),
			m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_unit_slot04"),
			m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(data_dict, "plus_priority_hp"),
			m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(data_dict, "plus_priority_attack"),
			m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(data_dict, "plus_priority_recovery"),
			m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(data_dict, "plus_priority_blank"),
			m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_item_slot01"),
			m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_item_slot02"),
			m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(data_dict, "priority_item_slot03"),
			m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag"),
			m_description = WWWReceivedBaseModel.GetString(data_dict, "description"),
		};
		// Unlike ConvertToModel, this returns a single record rather than a one-element array.
		return return_instance;
	}
}
