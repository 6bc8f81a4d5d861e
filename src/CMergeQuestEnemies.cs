/// <summary>
/// Reads "merge_quest_enemies" entries into read-only enemy placement records. Each record holds a
/// wave, ids, a level, two grid coordinates, boss and size values, drop amounts and slot numbers,
/// three plus flags and an EnemyUnitMasters object. ConvertToModel builds one record per list
/// element in list order, and ConvertToModelSingle builds one record from a dictionary under the
/// same key. The EnemyUnitMasters part comes from handing the same element dictionary to
/// EnemyUnitMasters.ConvertToModelSingle, so that nested data is looked up inside each enemy entry
/// rather than at the top of the response.
/// </summary>
public class CMergeQuestEnemies
{
	private int m_wave;
	public int Wave {
		get {
			return this.m_wave;
		}
	}

	private int m_quest_enemies_masters_id;
	public int QuestEnemiesMastersId {
		get {
			return this.m_quest_enemies_masters_id;
		}
	}

	private int m_enemy_unit_masters_id;
	public int EnemyUnitMastersId {
		get {
			return this.m_enemy_unit_masters_id;
		}
	}

	private int m_level;
	public int Level {
		get {
			return this.m_level;
		}
	}

	/// <summary>
	/// CoordinateLongitudinal and CoordinateBeside are copied as given. Nothing here checks their
	/// range or relates them to Size.
	/// </summary>
	private int m_coordinate_longitudinal;
	public int CoordinateLongitudinal {
		get {
			return this.m_coordinate_longitudinal;
		}
	}

	private int m_coordinate_beside;
	public int CoordinateBeside {
		get {
			return this.m_coordinate_beside;
		}
	}

	/// <summary>
	/// BossFlag, PlusHpFlag, PlusAttackFlag and PlusRecoveryFlag are kept as raw integers. No value
	/// is mapped to a bool here, so what counts as set is decided wherever they are read.
	/// </summary>
	private int m_boss_flag;
	public int BossFlag {
		get {
			return this.m_boss_flag;
		}
	}

	private int m_size;
	public int Size {
		get {
			return this.m_size;
		}
	}

	private int m_drop_value;
	public int DropValue {
		get {
			return this.m_drop_value;
		}
	}

	private int m_drop_coin;
	public int DropCoin {
		get {
			return this.m_drop_coin;
		}
	}

	private int m_drop_unit_slot_number;
	public int DropUnitSlotNumber {
		get {
			return this.m_drop_unit_slot_number;
		}
	}

	private int m_drop_item_slot_number;
	public int DropItemSlotNumber {
		get {
			return this.m_drop_item_slot_number;
		}
	}

	private int m_plus_hp_flag;
	public int PlusHpFlag {
		get {
			return this.m_plus_hp_flag;
		}
	}

	private int m_plus_attack_flag;
	public int PlusAttackFlag {
		get {
			return this.m_plus_attack_flag;
		}
	}

	private int m_plus_recovery_flag;
	public int PlusRecoveryFlag {
		get {
			return this.m_plus_recovery_flag;
		}
	}

	/// <summary>
	/// Holds whatever EnemyUnitMasters.ConvertToModelSingle returns for the element, stored with no
	/// null check here. EnemyUnitMastersId is a separate integer read from the same element.
	/// </summary>
	private EnemyUnitMasters m_enemy_unit_master;
	public EnemyUnitMasters EnemyUnitMaster {
		get {
			return this.m_enemy_unit_master;
		}
	}

	public static CMergeQuestEnemies[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "merge_quest_enemies");
		if (list == null) {
			return null;
		}
		// A null list returns null and an empty list returns a zero-length array. The sixteen
		// fields of each record are filled from the same element dictionary before the record is
		// stored at index i.
		int count = list.Count;
		CMergeQuestEnemies[] model = new CMergeQuestEnemies[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CMergeQuestEnemies _model = new CMergeQuestEnemies ();
			_model.m_wave = WWWReceivedBaseModel.GetInteger (_dict, "wave");
			_model.m_quest_enemies_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "quest_enemies_masters_id");
			_model.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "enemy_unit_masters_id");
			_model.m_level = WWWReceivedBaseModel.GetInteger (_dict, "level");
			_model.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger (_dict, "coordinate_longitudinal");
			_model.m_coordinate_beside = WWWReceivedBaseModel.GetInteger (_dict, "coordinate_beside");
			_model.m_boss_flag = WWWReceivedBaseModel.GetInteger (_dict, "boss_flag");
			_model.m_size = WWWReceivedBaseModel.GetInteger (_dict, "size");
			_model.m_drop_value = WWWReceivedBaseModel.GetInteger (_dict, "drop_value");
			_model.m_drop_coin = WWWReceivedBaseModel.GetInteger (_dict, "drop_coin");
			_model.m_drop_unit_slot_number = WWWReceivedBaseModel.GetInteger (_dict, "drop_unit_slot_number");
			_model.m_drop_item_slot_number = WWWReceivedBaseModel.GetInteger (_dict, "drop_item_slot_number");
			_model.m_plus_hp_flag = WWWReceivedBaseModel.GetInteger (_dict, "plus_hp_flag");
			_model.m_plus_attack_flag = WWWReceivedBaseModel.GetInteger (_dict, "plus_attack_flag");
			_model.m_plus_recovery_flag = WWWReceivedBaseModel.GetInteger (_dict, "plus_recovery_flag");
			// Passes the element itself rather than a sub-dictionary, so whatever key
			// EnemyUnitMasters reads is looked up inside this enemy entry.
			_model.m_enemy_unit_master = EnemyUnitMasters.ConvertToModelSingle (_dict);
			model [i] = _model;
		}
		return model;
	}

	public static CMergeQuestEnemies ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "merge_quest_enemies");
		if (_dict == null) {
			return null;
		}
		CMergeQuestEnemies model = new CMergeQuestEnemies ();
		model.m_wave = WWWReceivedBaseModel.GetInteger (_dict, "wave");
		model.m_quest_enemies_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "quest_enemies_masters_id");
		model.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "enemy_unit_masters_id");
		model.m_level = WWWReceivedBaseModel.GetInteger (_dict, "level");
		model.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger (_dict, "coordinate_longitudinal");
		model.m_coordinate_beside = WWWReceivedBaseModel.GetInteger (_dict, "coordinate_beside");
		model.m_boss_flag = WWWReceivedBaseModel.GetInteger (_dict, "boss_flag");
		model.m_size = WWWReceivedBaseModel.GetInteger (_dict, "size");
		model.m_drop_value = WWWReceivedBaseModel.GetInteger (_dict, "drop_value");
		model.m_drop_coin = WWWReceivedBaseModel.GetInteger (_dict, "drop_coin");
		model.m_drop_unit_slot_number = WWWReceivedBaseModel.GetInteger (_dict, "drop_unit_slot_number");
		model.m_drop_item_slot_number = WWWReceivedBaseModel.GetInteger (_dict, "drop_item_slot_number");
		model.m_plus_hp_flag = WWWReceivedBaseModel.GetInteger (_dict, "plus_hp_flag");
		model.m_plus_attack_flag = WWWReceivedBaseModel.GetInteger (_dict, "plus_attack_flag");
		model.m_plus_recovery_flag = WWWReceivedBaseModel.GetInteger (_dict, "plus_recovery_flag");
		// Mirrors the list path: the nested master is read from the single dictionary found under
		// "merge_quest_enemies", not from the outer dict.
		model.m_enemy_unit_master = EnemyUnitMasters.ConvertToModelSingle (_dict);
		return model;
	}
}
