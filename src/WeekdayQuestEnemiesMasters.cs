/*
 * Turns the "weekday_quest_enemies_masters" entry of a decoded response into enemy placement
 * records. Each record names an enemy unit id, its level, size, board coordinates, boss and cancel
 * flags, and a set of drop-lottery weights and slot values. ConvertToModel builds an array from a
 * list of row maps, and ConvertToModelSingle builds one object from a single map. Fields are
 * filled only by these two methods, through WWWReceivedBaseModel's typed getters.
 */
using UnityEngine;
using System.Collections;

public class WeekdayQuestEnemiesMasters : IMasters {

		private int m_id;
 		public int Id {
			get {
				return m_id;
			}
		}
		/// <summary>
		/// Several rows can share a GroupId. Grouping, and any choice between rows by
		/// AppearanceRate, is left to callers, because this class only stores the values.
		/// </summary>
		private int m_group_id;
 		public int GroupId {
			get {
				return m_group_id;
			}
		}
		/// <summary>
		/// Stored as the raw integer from "appearance_rate", with no scaling or normalisation.
		/// </summary>
		private int m_appearance_rate;
 		public int AppearanceRate {
			get {
				return m_appearance_rate;
			}
		}
		private int m_enemy_unit_masters_id;
 		public int EnemyUnitMastersId {
			get {
				return m_enemy_unit_masters_id;
			}
		}
		private int m_level;
 		public int Level {
			get {
				return m_level;
			}
		}
		private int m_size;
 		public int Size {
			get {
				return m_size;
			}
		}
		/// <summary>
		/// The two coordinate fields are independent integers from "coordinate_longitudinal" and
		/// "coordinate_beside". No bounds are applied here.
		/// </summary>
		private int m_coordinate_longitudinal;
 		public int CoordinateLongitudinal {
			get {
				return m_coordinate_longitudinal;
			}
		}
		private int m_coordinate_beside;
 		public int CoordinateBeside {
			get {
				return m_coordinate_beside;
			}
		}
		/// <summary>
		/// BossFlag stays an int rather than a bool, so callers must compare it with a specific
		/// value. Any nonzero value the server sends is kept as it is.
		/// </summary>
		private int m_boss_flag;
 		public int BossFlag {
			get {
				return m_boss_flag;
			}
		}
		/// <summary>
		/// "drop_unit_lottery_priority" and "drop_lottery_priority_unit" are two different keys
		/// mapped to two different fields, so the near-identical names should not be merged. The
		/// unit, item and blank priorities that follow are each read from their own key.
		/// </summary>
		private int m_drop_unit_lottery_priority;
 		public int DropUnitLotteryPriority {
			get {
				return m_drop_unit_lottery_priority;
			}
		}
		private int m_drop_lottery_priority_unit;
 		public int DropLotteryPriorityUnit {
			get {
				return m_drop_lottery_priority_unit;
			}
		}
		private int m_drop_lottery_priority_item;
 		public int DropLotteryPriorityItem {
			get {
				return m_drop_lottery_priority_item;
			}
		}
		private int m_drop_lottery_priority_blank;
 		public int DropLotteryPriorityBlank {
			get {
				return m_drop_lottery_priority_blank;
			}
		}
		/// <summary>
		/// The four unit slots, the four plus-priority values and the three item slots are each a
		/// separate field read from its own numbered key. Changing how many there are means editing
		/// the fields, the properties and both converters.
		/// </summary>
		private int m_priority_unit_slot01;
 		public int PriorityUnitSlot01 {
			get {
				return m_priority_unit_slot01;
			}
		}
		private int m_priority_unit_slot02;
 		public int PriorityUnitSlot02 {
			get {
				return m_priority_unit_slot02;
			}
		}
		private int m_priority_unit_slot03;
 		public int PriorityUnitSlot03 {
			get {
				return m_priority_unit_slot03;
			}
		}
		private int m_priority_unit_slot04;
 		public int PriorityUnitSlot04 {
			get {
				return m_priority_unit_slot04;
			}
		}
		private int m_plus_priority_hp;
 		public int PlusPriorityHp {
			get {
				return m_plus_priority_hp;
			}
		}
		private int m_plus_priority_attack;
 		public int PlusPriorityAttack {
			get {
				return m_plus_priority_attack;
			}
		}
		private int m_plus_priority_recovery;
 		public int PlusPriorityRecovery {
			get {
				return m_plus_priority_recovery;
			}
		}
		private int m_plus_priority_blank;
 		public int PlusPriorityBlank {
			get {
				return m_plus_priority_blank;
			}
		}
		private int m_priority_item_slot01;
 		public int PriorityItemSlot01 {
			get {
				return m_priority_item_slot01;
			}
		}
		private int m_priority_item_slot02;
 		public int PriorityItemSlot02 {
			get {
				return m_priority_item_slot02;
			}
		}
		private int m_priority_item_slot03;
 		public int PriorityItemSlot03 {
			get {
				return m_priority_item_slot03;
			}
		}
		/// <summary>
		/// Unlike the other id fields, these two group ids are read with GetString and kept as
		/// strings. Callers must parse them before using them as numeric keys.
		/// </summary>
		private string m_enemy_unit_renewal_point_group_masters_id;
 		public string EnemyUnitRenewalPointGroupMastersId {
			get {
				return m_enemy_unit_renewal_point_group_masters_id;
			}
		}
		private string m_enemy_unit_accumulation_point_group_masters_id;
 		public string EnemyUnitAccumulationPointGroupMastersId {
			get {
				return m_enemy_unit_accumulation_point_group_masters_id;
			}
		}
		/// <summary>
		/// Like BossFlag, CancelFlag keeps the raw integer from "cancel_flag". This class neither
		/// filters out nor marks cancelled rows.
		/// </summary>
		private int m_cancel_flag;
 		public int CancelFlag {
			get {
				return m_cancel_flag;
			}
		}
		private string m_description;
 		public string Description {
			get {
				return m_description;
			}
		}

		/// <summary>
		/// Returns null only when GetList returns null. An empty list gives a zero-length array,
		/// and a list of four rows gives four objects in the same order.
		/// </summary>
		public static WeekdayQuestEnemiesMasters[] ConvertToModel(IDictionary dict) {
			IList list = WWWReceivedBaseModel.GetList(dict, "weekday_quest_enemies_masters");
			if(list == null) {
				return null;
			}
			int count = list.Count;
			WeekdayQuestEnemiesMasters[] lst = new WeekdayQuestEnemiesMasters[count];
			for(int i = 0; i < count; i++) {
				// A list element that is not an IDictionary becomes null through as, and that null
				// is passed to each getter in turn.
				IDictionary map = list [i] as IDictionary;
				WeekdayQuestEnemiesMasters obj = new WeekdayQuestEnemiesMasters();
				obj.m_id = WWWReceivedBaseModel.GetInteger(map, "id");
				obj.m_group_id = WWWReceivedBaseModel.GetInteger(map, "group_id");
				obj.m_appearance_rate = WWWReceivedBaseModel.GetInteger(map, "appearance_rate");
				obj.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(map, "enemy_unit_masters_id");
				obj.m_level = WWWReceivedBaseModel.GetInteger(map, "level");
				obj.m_size = WWWReceivedBaseModel.GetInteger(map, "size");
				obj.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(map, "coordinate_longitudinal");
				obj.m_coordinate_beside = WWWReceivedBaseModel.GetInteger(map, "coordinate_beside");
				obj.m_boss_flag = WWWReceivedBaseModel.GetInteger(map, "boss_flag");
				obj.m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(map, "drop_unit_lottery_priority");
				obj.m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(map, "drop_lottery_priority_unit");
				obj.m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(map, "drop_lottery_priority_item");
				obj.m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(map, "drop_lottery_priority_blank");
				obj.m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(map, "priority_unit_slot01");
				obj.m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(map, "priority_unit_slot02");
				obj.m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(map, "priority_unit_slot03");
				obj.m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(map, "priority_unit_slot04");
				obj.m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(map, "plus_priority_hp");
				obj.m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(map, "plus_priority_attack");
				obj.m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(map, "plus_priority_recovery");
				obj.m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(map, "plus_priority_blank");
				obj.m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(map, "priority_item_slot01");
				obj.m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(map, "priority_item_slot02");
				obj.m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(map, "priority_item_slot03");
				obj.m_enemy_unit_renewal_point_group_masters_id = WWWReceivedBaseModel.GetString(map, "enemy_unit_renewal_point_group_masters_id");
				obj.m_enemy_unit_accumulation_point_group_masters_id = WWWReceivedBaseModel.GetString(map, "enemy_unit_accumulation_point_group_masters_id");
				obj.m_cancel_flag = WWWReceivedBaseModel.GetInteger(map, "cancel_flag");
				obj.m_description = WWWReceivedBaseModel.GetString(map, "description");
				lst[i] = obj;
			}
			return lst;
		}

		/// <summary>
		/// Reads the same key as a single map and repeats ConvertToModel's field mapping, so both
		/// mappings must change together. It returns null when GetDictionary returns null.
		/// </summary>
		public static WeekdayQuestEnemiesMasters ConvertToModelSingle(IDictionary dict) {
			IDictionary map = WWWReceivedBaseModel.GetDictionary(dict, "weekday_quest_enemies_masters"); 
			if(map == null) {
				return null;
			}
			WeekdayQuestEnemiesMasters obj = new WeekdayQuestEnemiesMasters();
			obj.m_id = WWWReceivedBaseModel.GetInteger(map, "id");
			obj.m_group_id = WWWReceivedBaseModel.GetInteger(map, "group_id");
			obj.m_appearance_rate = WWWReceivedBaseModel.GetInteger(map, "appearance_rate");
			obj.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(map, "enemy_unit_masters_id");
			obj.m_level = WWWReceivedBaseModel.GetInteger(map, "level");
			obj.m_size = WWWReceivedBaseModel.GetInteger(map, "size");
			obj.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(map, "coordinate_longitudinal");
			obj.m_coordinate_beside = WWWReceivedBaseModel.GetInteger(map, "coordinate_beside");
			obj.m_boss_flag = WWWReceivedBaseModel.GetInteger(map, "boss_flag");
			obj.m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(map, "drop_unit_lottery_priority");
			obj.m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(map, "drop_lottery_priority_unit");
			obj.m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(map, "drop_lottery_priority_item");
			obj.m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(map, "drop_lottery_priority_blank");
			obj.m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(map, "priority_unit_slot01");
			obj.m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(map, "priority_unit_slot02");
			obj.m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(map, "priority_unit_slot03");
			obj.m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(map, "priority_unit_slot04");
			obj.m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(map, "plus_priority_hp");
			obj.m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(map, "plus_priority_attack");
			obj.m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(map, "plus_priority_recovery");
			obj.m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(map, "plus_priority_blank");
			obj.m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(map, "priority_item_slot01");
			obj.m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(map, "priority_item_slot02");
			obj.m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(map, "priority_item_slot03");
			obj.m_enemy_unit_renewal_point_group_masters_id = WWWReceivedBaseModel.GetString(map, "enemy_unit_renewal_point_group_masters_id");
			obj.m_enemy_unit_accumulation_point_group_masters_id = WWWReceivedBaseModel.GetString(map, "enemy_unit_accumulation_point_group_masters_id");
			obj.m_cancel_flag = WWWReceivedBaseModel.GetInteger(map, "cancel_flag");
			obj.m_description = WWWReceivedBaseModel.GetString(map, "description");
			return obj;
		}

}
