/*
 * Builds ranking reward entries from "ranking_reward_masters", each holding a lower bound, an
 * upper bound and the items nested in that entry. The array converter keeps response order, and
 * the single converter reads one object under the same key. Both pass the entry's own dictionary
 * to CItemList.ConvertToModel, so each item list stays tied to its entry.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ランキング報酬マスタ情報
/// </summary>
public class CRankingRewardMasters
{
	private int m_lower;		/// 下限
	/// <summary>
	/// Read independently of m_lower; both are plain values from the response.
	/// </summary>
	private int m_upper;		/// 上限
	private CItemList[] m_item_list;		/// アイテムリスト

	/// <summary>
	/// 下限のプロパティ
	/// </summary>
	public int Lower {
		get {
			return this.m_lower;
		}
	}

	/// <summary>
	/// 上限のプロパティ
	/// </summary>
	public int Upper {
		get {
			return this.m_upper;
		}
	}

	/// <summary>
	/// アイテムリストのプロパティ
	/// </summary>
	public CItemList[] ItemList {
		get {
			return this.m_item_list;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CRankingRewardMasters[]</returns>
    public static CRankingRewardMasters[] ConvertToModel(IDictionary dict)
    {
		IList ranking_reward_masters = WWWReceivedBaseModel.GetList(dict, "ranking_reward_masters");
		if (ranking_reward_masters == null) {
			// Returns null for a missing list; an empty list gives a zero-length array.
			return null;
		}

		int count = ranking_reward_masters.Count;

		CRankingRewardMasters[] models = new CRankingRewardMasters[count];
		for (int i = 0; i < count; i++) {
			IDictionary _data = ranking_reward_masters[i] as IDictionary;
			CRankingRewardMasters model = new CRankingRewardMasters();
			model.m_lower = WWWReceivedBaseModel.GetInteger(_data, "lower");
			model.m_upper = WWWReceivedBaseModel.GetInteger(_data, "upper");
			// Uses the element dictionary, so the items come from inside this entry rather than
			// from the outer response.
			model.m_item_list = CItemList.ConvertToModel(_data);

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CRankingRewardMasters</returns>
    public static CRankingRewardMasters ConvertToModelSingle(IDictionary dict)
    {
		IDictionary ranking_reward_masters = WWWReceivedBaseModel.GetDictionary(dict, "ranking_reward_masters");
		if (ranking_reward_masters == null) {
			return null;
		}

		CRankingRewardMasters model = new CRankingRewardMasters();
		model.m_lower = WWWReceivedBaseModel.GetInteger(ranking_reward_masters, "lower");
		model.m_upper = WWWReceivedBaseModel.GetInteger(ranking_reward_masters, "upper");
		// Same nesting as the array form: the items are read from inside the single entry.
		model.m_item_list = CItemList.ConvertToModel(ranking_reward_masters);

		return model;
    }

}
