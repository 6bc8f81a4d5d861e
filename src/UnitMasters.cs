/*
 * Turns the "unit_masters" part of a decoded server response into UnitMasters objects, one per
 * unit row. ConvertToModel reads that entry as a list of row maps, and ConvertToModelSingle reads
 * it as a single map. Both copy each named key into a private field through WWWReceivedBaseModel's
 * typed getters. The public properties only read those fields, and only this class's own static
 * methods assign them, so a converted object keeps its values for its whole lifetime. Both
 * converters expect the top-level response dictionary that holds the "unit_masters" key, not a row
 * map.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// No constructor is declared, so the compiler supplies a public parameterless one. An instance
/// created with new outside the two converters has 0 in every int field and null in Name and
/// Description.
/// </summary>
public class UnitMasters : IMasters {

		/// <summary>
		/// Set only from the row's "id" key. ConvertToModel does not check for repeated ids, so two
		/// rows with the same id become two separate array elements.
		/// </summary>
		private int m_id;
 		public int Id {
			get {
				return m_id;
			}
		}
		private string m_name;
 		public string Name {
			get {
				return m_name;
			}
		}
		/// <summary>
		/// Fields ending in MastersId or GroupId hold integer keys into other master tables. This
		/// class stores the number as received and looks nothing up, so any lookup and any handling
		/// of a missing target is the caller's job.
		/// </summary>
		private int m_attribute_masters_id;
 		public int AttributeMastersId {
			get {
				return m_attribute_masters_id;
			}
		}
		private int m_unit_attack_type_masters_id;
 		public int UnitAttackTypeMastersId {
			get {
				return m_unit_attack_type_masters_id;
			}
		}
		/// <summary>
		/// The response key has a double underscore ("tribe01__unit_tribe_type_masters_id"), but
		/// this field and its property use a single one. The key string in both converters must
		/// keep the exact server spelling, or the value is read from a key that is not there.
		/// </summary>
		private int m_tribe01_unit_tribe_type_masters_id;
 		public int Tribe01UnitTribeTypeMastersId {
			get {
				return m_tribe01_unit_tribe_type_masters_id;
			}
		}
		private int m_tribe02_unit_tribe_type_masters_id;
 		public int Tribe02UnitTribeTypeMastersId {
			get {
				return m_tribe02_unit_tribe_type_masters_id;
			}
		}
		private int m_unit_rarity_masters_id;
 		public int UnitRarityMastersId {
			get {
				return m_unit_rarity_masters_id;
			}
		}
		/// <summary>
		/// Cost and the numbered fields after it (graphics, effect, album) are plain integers
		/// copied straight from their keys, with no range check or conversion.
		/// </summary>
		private int m_cost;
 		public int Cost {
			get {
				return m_cost;
			}
		}
		private int m_graphics_no;
 		public int GraphicsNo {
			get {
				return m_graphics_no;
			}
		}
		private int m_effect_no;
 		public int EffectNo {
			get {
				return m_effect_no;
			}
		}
		private int m_album_no;
 		public int AlbumNo {
			get {
				return m_album_no;
			}
		}
		/// <summary>
		/// MaxLv and MaxExp are stored as received. Nothing in this class ties them to each other
		/// or to the min/max stat pairs below.
		/// </summary>
		private int m_max_lv;
 		public int MaxLv {
			get {
				return m_max_lv;
			}
		}
		private int m_max_exp;
 		public int MaxExp {
			get {
				return m_max_exp;
			}
		}
		private int m_disposal_value;
 		public int DisposalValue {
			get {
				return m_disposal_value;
			}
		}
		private int m_bond_point;
 		public int BondPoint {
			get {
				return m_bond_point;
			}
		}
		private int m_unit_disposal_masters_group_id;
 		public int UnitDisposalMastersGroupId {
			get {
				return m_unit_disposal_masters_group_id;
			}
		}
		private int m_unit_enhance_cost_masters_group_id;
 		public int UnitEnhanceCostMastersGroupId {
			get {
				return m_unit_enhance_cost_masters_group_id;
			}
		}
		/// <summary>
		/// HP, attack, recovery and soul power each come as a min/max pair. Each half is read from
		/// its own key, and nothing here compares or orders the two halves.
		/// </summary>
		private int m_min_hp;
 		public int MinHp {
			get {
				return m_min_hp;
			}
		}
		private int m_max_hp;
 		public int MaxHp {
			get {
				return m_max_hp;
			}
		}
		private int m_min_attack;
 		public int MinAttack {
			get {
				return m_min_attack;
			}
		}
		private int m_max_attack;
 		public int MaxAttack {
			get {
				return m_max_attack;
			}
		}
		private int m_min_recovery;
 		public int MinRecovery {
			get {
				return m_min_recovery;
			}
		}
		private int m_max_recovery;
 		public int MaxRecovery {
			get {
				return m_max_recovery;
			}
		}
		private int m_min_soul_power;
 		public int MinSoulPower {
			get {
				return m_min_soul_power;
			}
		}
		private int m_max_soul_power;
 		public int MaxSoulPower {
			get {
				return m_max_soul_power;
			}
		}
		/// <summary>
		/// Active, soul and passive skill references are three independent ids. PassiveSkillSlot is
		/// a separate integer read from its own key, not derived from PassiveSkillMastersId.
		/// </summary>
		private int m_active_skill_masters_id;
 		public int ActiveSkillMastersId {
			get {
				return m_active_skill_masters_id;
			}
		}
		private int m_soul_skill_masters_id;
 		public int SoulSkillMastersId {
			get {
				return m_soul_skill_masters_id;
			}
		}
		private int m_passive_skill_masters_id;
 		public int PassiveSkillMastersId {
			get {
				return m_passive_skill_masters_id;
			}
		}
		private int m_passive_skill_slot;
 		public int PassiveSkillSlot {
			get {
				return m_passive_skill_slot;
			}
		}
		/// <summary>
		/// EvolutionGroupNumber, EvolutionStage and DestinationUnitMastersId are each read on their
		/// own. Any link between a unit and the unit it evolves into has to be resolved by callers
		/// through DestinationUnitMastersId.
		/// </summary>
		private int m_evolution_group_number;
 		public int EvolutionGroupNumber {
			get {
				return m_evolution_group_number;
			}
		}
		private int m_evolution_stage;
 		public int EvolutionStage {
			get {
				return m_evolution_stage;
			}
		}
		/// <summary>
		/// The field name keeps the double underscore of its key "destination__unit_masters_id",
		/// while the property name drops it.
		/// </summary>
		private int m_destination__unit_masters_id;
 		public int DestinationUnitMastersId {
			get {
				return m_destination__unit_masters_id;
			}
		}
		private int m_spend_coin_evolution;
 		public int SpendCoinEvolution {
			get {
				return m_spend_coin_evolution;
			}
		}
		/// <summary>
		/// The five target album numbers are five separate fields read from keys numbered 01 to 05,
		/// not an array. Adding a sixth slot means a new field, a new property and a new line in
		/// each converter.
		/// </summary>
		private int m_target_01__enemy_unit_masters_album_no;
 		public int Target01EnemyUnitMastersAlbumNo {
			get {
				return m_target_01__enemy_unit_masters_album_no;
			}
		}
		private int m_target_02__enemy_unit_masters_album_no;
 		public int Target02EnemyUnitMastersAlbumNo {
			get {
				return m_target_02__enemy_unit_masters_album_no;
			}
		}
		private int m_target_03__enemy_unit_masters_album_no;
 		public int Target03EnemyUnitMastersAlbumNo {
			get {
				return m_target_03__enemy_unit_masters_album_no;
			}
		}
		private int m_target_04__enemy_unit_masters_album_no;
 		public int Target04EnemyUnitMastersAlbumNo {
			get {
				return m_target_04__enemy_unit_masters_album_no;
			}
		}
		private int m_target_05__enemy_unit_masters_album_no;
 		public int Target05EnemyUnitMastersAlbumNo {
			get {
				return m_target_05__enemy_unit_masters_album_no;
			}
		}
		private int m_spend_coin_combine;
 		public int SpendCoinCombine {
			get {
				return m_spend_coin_combine;
			}
		}
		/// <summary>
		/// Description is the second string field besides Name. Both come from GetString, while
		/// every other field here comes from GetInteger.
		/// </summary>
		private string m_description;
 		public string Description {
			get {
				return m_description;
			}
		}

		/// <summary>
		/// Returns null only when GetList finds no usable list under "unit_masters". An empty list
		/// gives a zero-length array. For example, a list of three row maps gives an array of
		/// length 3, and lst[2] is built from list[2].
		/// </summary>
		public static UnitMasters[] ConvertToModel(IDictionary dict) {
			IList list = WWWReceivedBaseModel.GetList(dict, "unit_masters");
			if(list == null) {
				return null;
			}
			int count = list.Count;
			UnitMasters[] lst = new UnitMasters[count];
			for(int i = 0; i < count; i++) {
				// The as cast yields null for an element that is not an IDictionary. That null is
				// then passed to every getter below, so the getters' own handling decides what
				// that row ends up holding.
				IDictionary map = list [i] as IDictionary;
				UnitMasters obj = new UnitMasters();
				obj.m_id = WWWReceivedBaseModel.GetInteger(map, "id");
				obj.m_name = WWWReceivedBaseModel.GetString(map, "name");
				obj.m_attribute_masters_id = WWWReceivedBaseModel.GetInteger(map, "attribute_masters_id");
				obj.m_unit_attack_type_masters_id = WWWReceivedBaseModel.GetInteger(map, "unit_attack_type_masters_id");
				obj.m_tribe01_unit_tribe_type_masters_id = WWWReceivedBaseModel.GetInteger(map, "tribe01__unit_tribe_type_masters_id");
				obj.m_tribe02_unit_tribe_type_masters_id = WWWReceivedBaseModel.GetInteger(map, "tribe02__unit_tribe_type_masters_id");
				obj.m_unit_rarity_masters_id = WWWReceivedBaseModel.GetInteger(map, "unit_rarity_masters_id");
				obj.m_cost = WWWReceivedBaseModel.GetInteger(map, "cost");
				obj.m_graphics_no = WWWReceivedBaseModel.GetInteger(map, "graphics_no");
				obj.m_effect_no = WWWReceivedBaseModel.GetInteger(map, "effect_no");
				obj.m_album_no = WWWReceivedBaseModel.GetInteger(map, "album_no");
				obj.m_max_lv = WWWReceivedBaseModel.GetInteger(map, "max_lv");
				obj.m_max_exp = WWWReceivedBaseModel.GetInteger(map, "max_exp");
				obj.m_disposal_value = WWWReceivedBaseModel.GetInteger(map, "disposal_value");
				obj.m_bond_point = WWWReceivedBaseModel.GetInteger(map, "bond_point");
				obj.m_unit_disposal_masters_group_id = WWWReceivedBaseModel.GetInteger(map, "unit_disposal_masters_group_id");
				obj.m_unit_enhance_cost_masters_group_id = WWWReceivedBaseModel.GetInteger(map, "unit_enhance_cost_masters_group_id");
				obj.m_min_hp = WWWReceivedBaseModel.GetInteger(map, "min_hp");
				obj.m_max_hp = WWWReceivedBaseModel.GetInteger(map, "max_hp");
				obj.m_min_attack = WWWReceivedBaseModel.GetInteger(map, "min_attack");
				obj.m_max_attack = WWWReceivedBaseModel.GetInteger(map, "max_attack");
				obj.m_min_recovery = WWWReceivedBaseModel.GetInteger(map, "min_recovery");
				obj.m_max_recovery = WWWReceivedBaseModel.GetInteger(map, "max_recovery");
				obj.m_min_soul_power = WWWReceivedBaseModel.GetInteger(map, "min_soul_power");
				obj.m_max_soul_power = WWWReceivedBaseModel.GetInteger(map, "max_soul_power");
				obj.m_active_skill_masters_id = WWWReceivedBaseModel.GetInteger(map, "active_skill_masters_id");
				obj.m_soul_skill_masters_id = WWWReceivedBaseModel.GetInteger(map, "soul_skill_masters_id");
				obj.m_passive_skill_masters_id = WWWReceivedBaseModel.GetInteger(map, "passive_skill_masters_id");
				obj.m_passive_skill_slot = WWWReceivedBaseModel.GetInteger(map, "passive_skill_slot");
				obj.m_evolution_group_number = WWWReceivedBaseModel.GetInteger(map, "evolution_group_number");
				obj.m_evolution_stage = WWWReceivedBaseModel.GetInteger(map, "evolution_stage");
				obj.m_destination__unit_masters_id = WWWReceivedBaseModel.GetInteger(map, "destination__unit_masters_id");
				obj.m_spend_coin_evolution = WWWReceivedBaseModel.GetInteger(map, "spend_coin_evolution");
				obj.m_target_01__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_01__enemy_unit_masters_album_no");
				obj.m_target_02__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_02__enemy_unit_masters_album_no");
				obj.m_target_03__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_03__enemy_unit_masters_album_no");
				obj.m_target_04__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_04__enemy_unit_masters_album_no");
				obj.m_target_05__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_05__enemy_unit_masters_album_no");
				obj.m_spend_coin_combine = WWWReceivedBaseModel.GetInteger(map, "spend_coin_combine");
				obj.m_description = WWWReceivedBaseModel.GetString(map, "description");
				// Writing by index keeps the array in the same order as the server list, which
				// callers may depend on when they pair entries by position.
				lst[i] = obj;
			}
			return lst;
		}

		/// <summary>
		/// Reads the same "unit_masters" key, but as one dictionary rather than a list. The field
		/// mapping below copies ConvertToModel's mapping line for line, so a new or renamed column
		/// must be changed in both methods or the two results will differ.
		/// </summary>
		public static UnitMasters ConvertToModelSingle(IDictionary dict) {
			IDictionary map = WWWReceivedBaseModel.GetDictionary(dict, "unit_masters"); 
			// A null from GetDictionary, such as when the key holds a list instead of a map,
			// returns null rather than an empty object.
			if(map == null) {
				return null;
			}
			UnitMasters obj = new UnitMasters();
			obj.m_id = WWWReceivedBaseModel.GetInteger(map, "id");
			obj.m_name = WWWReceivedBaseModel.GetString(map, "name");
			obj.m_attribute_masters_id = WWWReceivedBaseModel.GetInteger(map, "attribute_masters_id");
			obj.m_unit_attack_type_masters_id = WWWReceivedBaseModel.GetInteger(map, "unit_attack_type_masters_id");
			obj.m_tribe01_unit_tribe_type_masters_id = WWWReceivedBaseModel.GetInteger(map, "tribe01__unit_tribe_type_masters_id");
			obj.m_tribe02_unit_tribe_type_masters_id = WWWReceivedBaseModel.GetInteger(map, "tribe02__unit_tribe_type_masters_id");
			obj.m_unit_rarity_masters_id = WWWReceivedBaseModel.GetInteger(map, "unit_rarity_masters_id");
			obj.m_cost = WWWReceivedBaseModel.GetInteger(map, "cost");
			obj.m_graphics_no = WWWReceivedBaseModel.GetInteger(map, "graphics_no");
			obj.m_effect_no = WWWReceivedBaseModel.GetInteger(map, "effect_no");
			obj.m_album_no = WWWReceivedBaseModel.GetInteger(map, "album_no");
			obj.m_max_lv = WWWReceivedBaseModel.GetInteger(map, "max_lv");
			obj.m_max_exp = WWWReceivedBaseModel.GetInteger(map, "max_exp");
			obj.m_disposal_value = WWWReceivedBaseModel.GetInteger(map, "disposal_value");
			obj.m_bond_point = WWWReceivedBaseModel.GetInteger(map, "bond_point");
			obj.m_unit_disposal_masters_group_id = WWWReceivedBaseModel.GetInteger(map, "unit_disposal_masters_group_id");
			obj.m_unit_enhance_cost_masters_group_id = WWWReceivedBaseModel.GetInteger(map, "unit_enhance_cost_masters_group_id");
			obj.m_min_hp = WWWReceivedBaseModel.GetInteger(map, "min_hp");
			obj.m_max_hp = WWWReceivedBaseModel.GetInteger(map, "max_hp");
			obj.m_min_attack = WWWReceivedBaseModel.GetInteger(map, "min_attack");
			obj.m_max_attack = WWWReceivedBaseModel.GetInteger(map, "max_attack");
			obj.m_min_recovery = WWWReceivedBaseModel.GetInteger(map, "min_recovery");
			obj.m_max_recovery = WWWReceivedBaseModel.GetInteger(map, "max_recovery");
			obj.m_min_soul_power = WWWReceivedBaseModel.GetInteger(map, "min_soul_power");
			obj.m_max_soul_power = WWWReceivedBaseModel.GetInteger(map, "max_soul_power");
			obj.m_active_skill_masters_id = WWWReceivedBaseModel.GetInteger(map, "active_skill_masters_id");
			obj.m_soul_skill_masters_id = WWWReceivedBaseModel.GetInteger(map, "soul_skill_masters_id");
			obj.m_passive_skill_masters_id = WWWReceivedBaseModel.GetInteger(map, "passive_skill_masters_id");
			obj.m_passive_skill_slot = WWWReceivedBaseModel.GetInteger(map, "passive_skill_slot");
			obj.m_evolution_group_number = WWWReceivedBaseModel.GetInteger(map, "evolution_group_number");
			obj.m_evolution_stage = WWWReceivedBaseModel.GetInteger(map, "evolution_stage");
			obj.m_destination__unit_masters_id = WWWReceivedBaseModel.GetInteger(map, "destination__unit_masters_id");
			obj.m_spend_coin_evolution = WWWReceivedBaseModel.GetInteger(map, "spend_coin_evolution");
			obj.m_target_01__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_01__enemy_unit_masters_album_no");
			obj.m_target_02__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_02__enemy_unit_masters_album_no");
			obj.m_target_03__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_03__enemy_unit_masters_album_no");
			obj.m_target_04__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_04__enemy_unit_masters_album_no");
			obj.m_target_05__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(map, "target_05__enemy_unit_masters_album_no");
			obj.m_spend_coin_combine = WWWReceivedBaseModel.GetInteger(map, "spend_coin_combine");
			obj.m_description = WWWReceivedBaseModel.GetString(map, "description");
			return obj;
		}

}
