/*
 * Turns the "ranking_list" part of a response into ranking rows. Each row has a position, the
 * user's id, name, point total and rank, plus the master id and level of the unit shown for that
 * row. ConvertToModel keeps the rows in response order at matching indices, and
 * ConvertToModelSingle reads one row under the same key. Rows stay read-only after conversion
 * because every field is set only inside these converters.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ランキングリスト
/// </summary>
public class CRankingList
{
	/// <summary>
	/// Taken from "order_no" as sent. The array is not sorted by it, so the array index and the
	/// order number can differ.
	/// </summary>
	private int m_order_no;		/// 順位
	private int m_user_masters_id;		/// ユーザーマスターID
	private string m_user_name;		/// ユーザ名
	/// <summary>
	/// Read from the "acquire_point" key.
	/// </summary>
	private int m_acquire_point;		/// ポイント
	/// <summary>
	/// Read from "user_rank", which is separate from the row's position in order_no.
	/// </summary>
	private int m_user_rank;		/// ユーザランク
	private int m_unit_masters_id;		/// フレンドユニットマスターID
	private int m_unit_level;		/// フレンドユニットレベル

	/// <summary>
	/// 順位のプロパティ
	/// </summary>
	public int OrderNo {
		get {
			return this.m_order_no;
		}
	}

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
	/// ポイントのプロパティ
	/// </summary>
	public int AcquirePoint {
		get {
			return this.m_acquire_point;
		}
	}

	/// <summary>
	/// ユーザランクのプロパティ
	/// </summary>
	public int UserRank {
		get {
			return this.m_user_rank;
		}
	}

	/// <summary>
	/// フレンドユニットマスターIDのプロパティ
	/// </summary>
	public int UnitMastersId {
		get {
			return this.m_unit_masters_id;
		}
	}

	/// <summary>
	/// フレンドユニットレベルのプロパティ
	/// </summary>
	public int UnitLevel {
		get {
			return this.m_unit_level;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CRankingList[]</returns>
    public static CRankingList[] ConvertToModel(IDictionary dict)
    {
		IList ranking_list = WWWReceivedBaseModel.GetList(dict, "ranking_list");
		if (ranking_list == null) {
			// Returns null when the list is absent; an empty ranking gives a zero-length array.
			return null;
		}

		int count = ranking_list.Count;

		CRankingList[] models = new CRankingList[count];
		for (int i = 0; i < count; i++) {
			// The `as` cast turns a non-dictionary row into null, which is still passed to the
			// getters.
			IDictionary _data = ranking_list[i] as IDictionary;
			CRankingList model = new CRankingList();
			model.m_order_no = WWWReceivedBaseModel.GetInteger(_data, "order_no");
			model.m_user_masters_id = WWWReceivedBaseModel.GetInteger(_data, "user_masters_id");
			model.m_user_name = WWWReceivedBaseModel.GetString(_data, "user_name");
			model.m_acquire_point = WWWReceivedBaseModel.GetInteger(_data, "acquire_point");
			model.m_user_rank = WWWReceivedBaseModel.GetInteger(_data, "user_rank");
			model.m_unit_masters_id = WWWReceivedBaseModel.GetInteger(_data, "unit_masters_id");
			model.m_unit_level = WWWReceivedBaseModel.GetInteger(_data, "unit_level");

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CRankingList</returns>
    public static CRankingList ConvertToModelSingle(IDictionary dict)
    {
		// Uses the same key as the array form, read as one object.
		IDictionary ranking_list = WWWReceivedBaseModel.GetDictionary(dict, "ranking_list");
		if (ranking_list == null) {
			return null;
		}

		CRankingList model = new CRankingList();
		model.m_order_no = WWWReceivedBaseModel.GetInteger(ranking_list, "order_no");
		model.m_user_masters_id = WWWReceivedBaseModel.GetInteger(ranking_list, "user_masters_id");
		model.m_user_name = WWWReceivedBaseModel.GetString(ranking_list, "user_name");
		model.m_acquire_point = WWWReceivedBaseModel.GetInteger(ranking_list, "acquire_point");
		model.m_user_rank = WWWReceivedBaseModel.GetInteger(ranking_list, "user_rank");
		model.m_unit_masters_id = WWWReceivedBaseModel.GetInteger(ranking_list, "unit_masters_id");
		model.m_unit_level = WWWReceivedBaseModel.GetInteger(ranking_list, "unit_level");

		return model;
    }

}
