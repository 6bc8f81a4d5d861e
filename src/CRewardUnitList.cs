/*
 * Turns "reward_unit_list" entries of a response into reward unit records. Each record has a unit
 * master id, a user unit number, a level, three stat bonus values and an active skill level.
 * ConvertToModel yields one record per list element at the same index, and ConvertToModelSingle
 * reads one object under the same key. Every field is an int read with GetInteger and is assigned
 * only in these converters, so records do not change afterwards.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// リワードユニットリスト
/// </summary>
public class CRewardUnitList
{
	private int m_unit_masters_id;		/// ユニットマスターID
	/// <summary>
	/// Kept apart from m_unit_masters_id, since one key holds the master id and the other the user
	/// unit number.
	/// </summary>
	private int m_user_units_number;		/// ユーザーユニット番号
	private int m_level;		/// レベル
	/// <summary>
	/// This field and the next two bonus fields are stored as received; nothing here adds them to
	/// base stats.
	/// </summary>
	private int m_plus_hp;		/// HP強化値
	private int m_plus_attack;		/// 攻撃力強化値
	private int m_plus_recovery;		/// リカバリー強化値
	private int m_active_skill_lv;		/// アクティブスキルレベル

	/// <summary>
	/// ユニットマスターIDのプロパティ
	/// </summary>
	public int UnitMastersId {
		get {
			return this.m_unit_masters_id;
		}
	}

	/// <summary>
	/// ユーザーユニット番号のプロパティ
	/// </summary>
	public int UserUnitsNumber {
		get {
			return this.m_user_units_number;
		}
	}

	/// <summary>
	/// レベルのプロパティ
	/// </summary>
	public int Level {
		get {
			return this.m_level;
		}
	}

	/// <summary>
	/// HP強化値のプロパティ
	/// </summary>
	public int PlusHp {
		get {
			return this.m_plus_hp;
		}
	}

	/// <summary>
	/// 攻撃力強化値のプロパティ
	/// </summary>
	public int PlusAttack {
		get {
			return this.m_plus_attack;
		}
	}

	/// <summary>
	/// リカバリー強化値のプロパティ
	/// </summary>
	public int PlusRecovery {
		get {
			return this.m_plus_recovery;
		}
	}

	/// <summary>
	/// アクティブスキルレベルのプロパティ
	/// </summary>
	public int ActiveSkillLv {
		get {
			return this.m_active_skill_lv;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CRewardUnitList[]</returns>
    public static CRewardUnitList[] ConvertToModel(IDictionary dict)
    {
		IList reward_unit_list = WWWReceivedBaseModel.GetList(dict, "reward_unit_list");
		if (reward_unit_list == null) {
			// Returns null when no list is present; an empty list gives a zero-length array.
			return null;
		}

		int count = reward_unit_list.Count;

		CRewardUnitList[] models = new CRewardUnitList[count];
		for (int i = 0; i < count; i++) {
			// The `as` cast turns a non-dictionary element into null, which is still passed to
			// each getter.
			IDictionary _data = reward_unit_list[i] as IDictionary;
			CRewardUnitList model = new CRewardUnitList();
			model.m_unit_masters_id = WWWReceivedBaseModel.GetInteger(_data, "unit_masters_id");
			model.m_user_units_number = WWWReceivedBaseModel.GetInteger(_data, "user_units_number");
			model.m_level = WWWReceivedBaseModel.GetInteger(_data, "level");
			model.m_plus_hp = WWWReceivedBaseModel.GetInteger(_data, "plus_hp");
			model.m_plus_attack = WWWReceivedBaseModel.GetInteger(_data, "plus_attack");
			model.m_plus_recovery = WWWReceivedBaseModel.GetInteger(_data, "plus_recovery");
			// The key is the short form "active_skill_lv", and the string must match the response
			// exactly.
			model.m_active_skill_lv = WWWReceivedBaseModel.GetInteger(_data, "active_skill_lv");

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CRewardUnitList</returns>
    public static CRewardUnitList ConvertToModelSingle(IDictionary dict)
    {
		// Reads one unit object under the same key that the array form treats as a list.
		IDictionary reward_unit_list = WWWReceivedBaseModel.GetDictionary(dict, "reward_unit_list");
		if (reward_unit_list == null) {
			return null;
		}

		CRewardUnitList model = new CRewardUnitList();
		model.m_unit_masters_id = WWWReceivedBaseModel.GetInteger(reward_unit_list, "unit_masters_id");
		model.m_user_units_number = WWWReceivedBaseModel.GetInteger(reward_unit_list, "user_units_number");
		model.m_level = WWWReceivedBaseModel.GetInteger(reward_unit_list, "level");
		model.m_plus_hp = WWWReceivedBaseModel.GetInteger(reward_unit_list, "plus_hp");
		model.m_plus_attack = WWWReceivedBaseModel.GetInteger(reward_unit_list, "plus_attack");
		model.m_plus_recovery = WWWReceivedBaseModel.GetInteger(reward_unit_list, "plus_recovery");
		model.m_active_skill_lv = WWWReceivedBaseModel.GetInteger(reward_unit_list, "active_skill_lv");

		return model;
    }

}
