/*
 * Maps "reward_item_list" entries of a response into reward item records, each holding a category
 * id, a master id and a quantity. The array converter produces one record per list element, in
 * response order. The single converter reads one object under the same key and fills the same
 * three fields.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// リワードアイテムリスト
/// </summary>
public class CRewardItemList
{
	/// <summary>
	/// Filled from the "item_category_masters_id" key, while CProductList reads "item_category_id",
	/// so each class must keep its own key.
	/// </summary>
	private int m_item_category_masters_id;		/// アイテムカテゴリーマスターID
	private int m_masters_id;		/// マスターID
	private int m_quantity;		/// アイテム総数

	/// <summary>
	/// アイテムカテゴリーマスターIDのプロパティ
	/// </summary>
	public int ItemCategoryMastersId {
		get {
			return this.m_item_category_masters_id;
		}
	}

	/// <summary>
	/// マスターIDのプロパティ
	/// </summary>
	public int MastersId {
		get {
			return this.m_masters_id;
		}
	}

	/// <summary>
	/// アイテム総数のプロパティ
	/// </summary>
	public int Quantity {
		get {
			return this.m_quantity;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CRewardItemList[]</returns>
    public static CRewardItemList[] ConvertToModel(IDictionary dict)
    {
		IList reward_item_list = WWWReceivedBaseModel.GetList(dict, "reward_item_list");
		if (reward_item_list == null) {
			// A missing list returns null; an empty list returns a zero-length array.
			return null;
		}

		int count = reward_item_list.Count;

		CRewardItemList[] models = new CRewardItemList[count];
		for (int i = 0; i < count; i++) {
			// The `as` cast makes a non-dictionary element null, which is passed on to the
			// getters.
			IDictionary _data = reward_item_list[i] as IDictionary;
			CRewardItemList model = new CRewardItemList();
			model.m_item_category_masters_id = WWWReceivedBaseModel.GetInteger(_data, "item_category_masters_id");
			model.m_masters_id = WWWReceivedBaseModel.GetInteger(_data, "masters_id");
			model.m_quantity = WWWReceivedBaseModel.GetInteger(_data, "quantity");

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CRewardItemList</returns>
    public static CRewardItemList ConvertToModelSingle(IDictionary dict)
    {
		IDictionary reward_item_list = WWWReceivedBaseModel.GetDictionary(dict, "reward_item_list");
		if (reward_item_list == null) {
			return null;
		}

		// Reads the same three keys as the array form.
		CRewardItemList model = new CRewardItemList();
		model.m_item_category_masters_id = WWWReceivedBaseModel.GetInteger(reward_item_list, "item_category_masters_id");
		model.m_masters_id = WWWReceivedBaseModel.GetInteger(reward_item_list, "masters_id");
		model.m_quantity = WWWReceivedBaseModel.GetInteger(reward_item_list, "quantity");

		return model;
    }

}
