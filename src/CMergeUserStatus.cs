/*
 * Turns server response dictionaries into read-only user status records, each holding an id, a
 * name, a rank, a friend value and an optional main unit. ConvertToModel reads the
 * "merge_user_status" entry as a list and builds one record per element. ConvertToModelSingle
 * reads the same key as a single dictionary. Both write the private fields directly and hand the
 * nested "main_user_unit" dictionary to CUserUnits.Parse.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// マージユーザステータス
/// </summary>
public class CMergeUserStatus
{
    private int m_user_masters_id;			/// ユーザーマスターID
    private string m_user_name;				/// ユーザ名
    private int m_rank;						/// ランク
    /// <summary>
    /// Kept as the int from "is_friend" and not converted to bool, so callers compare the number
    /// themselves.
    /// </summary>
    private int m_is_friend;				/// 友達かどうか
    /// <summary>
    /// Stays null when the record has no "main_user_unit" dictionary, so readers of MainUserUnit
    /// must check for null.
    /// </summary>
    private CUserUnits m_main_user_unit;	/// メインユニット

	/// <summary>
	/// ユーザーマスターIDのプロパティ
	/// </summary>
	public int UserMastersId {
		get {
			return this.m_user_masters_id;
		}
	}

	/// <summary>
	/// ユーザ名のプロパティ
	/// </summary>
	public string UserName {
		get {
			return this.m_user_name;
		}
	}

	/// <summary>
	/// ランクのプロパティ
	/// </summary>
	public int Rank {
		get {
			return this.m_rank;
		}
	}

	/// <summary>
	/// 友達かどうかのプロパティ
	/// </summary>
	public int IsFriend {
		get {
			return this.m_is_friend;
		}
	}

	/// <summary>
	/// メインユニットのプロパティ
	/// </summary>
	public CUserUnits MainUserUnit {
		get {
			return this.m_main_user_unit;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CMergeUserStatus[]</returns>
    public static CMergeUserStatus[] ConvertToModel(IDictionary dict)
    {
		IList merge_user_status = WWWReceivedBaseModel.GetList(dict, "merge_user_status");
		// A missing list gives null rather than an empty array; an empty list still gives a
		// zero-length array.
		if (merge_user_status == null) {
			return null;
		}
		int count = merge_user_status.Count;

		CMergeUserStatus[] models = new CMergeUserStatus[count];
		for (int i = 0; i < count; i++) {
			// The `as` cast turns a non-dictionary element into null, and that null is passed on
			// to the getters unchanged.
			IDictionary _data = merge_user_status[i] as IDictionary;
			CMergeUserStatus model = new CMergeUserStatus();

			model.m_user_masters_id = WWWReceivedBaseModel.GetInteger(_data, "user_masters_id");
			model.m_user_name = WWWReceivedBaseModel.GetString(_data, "user_name");
			model.m_rank = WWWReceivedBaseModel.GetInteger(_data, "rank");
			model.m_is_friend = WWWReceivedBaseModel.GetInteger(_data, "is_friend");
			IDictionary _main_user_unit = WWWReceivedBaseModel.GetDictionary(_data, "main_user_unit");
			// Parse is skipped when the lookup yields null, which leaves the field at its default
			// of null.
			if (_main_user_unit != null) {
				model.m_main_user_unit = CUserUnits.Parse(_main_user_unit);
			}

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CMergeUserStatus</returns>
    public static CMergeUserStatus ConvertToModelSingle(IDictionary dict)
    {
		// Reads the same key as ConvertToModel but expects one object instead of a list.
		IDictionary merge_user_status = WWWReceivedBaseModel.GetDictionary(dict, "merge_user_status");
		if (merge_user_status == null) {
			return null;
		}

		CMergeUserStatus model = new CMergeUserStatus();
		model.m_user_masters_id = WWWReceivedBaseModel.GetInteger(merge_user_status, "user_masters_id");
		model.m_user_name = WWWReceivedBaseModel.GetString(merge_user_status, "user_name");
		model.m_rank = WWWReceivedBaseModel.GetInteger(merge_user_status, "rank");
		model.m_is_friend = WWWReceivedBaseModel.GetInteger(merge_user_status, "is_friend");
		IDictionary main_user_unit = WWWReceivedBaseModel.GetDictionary(merge_user_status, "main_user_unit");
		if (main_user_unit != null) {
			model.m_main_user_unit = CUserUnits.Parse(main_user_unit);
		}

		return model;
    }

}
