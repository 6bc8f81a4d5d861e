/*
 * Reads purchasable product entries from the "product_list" part of a response into read-only
 * records. Each record holds a display name, tips, a category id and a master id, a store product
 * id string, the granted counts, a price and a description. The array converter maps each list
 * element to one record at the same index. The single converter reads one object under the same
 * key and fills the same nine fields the same way.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// プロダクトリスト
/// </summary>
public class CProductList
{
	private string m_name;		/// 商品名
	private string m_tips;		/// 説明
	private int m_item_category_id;		/// アイテムカテゴリーマスターID
	private int m_masters_id;		/// マスター
	/// <summary>
	/// A string, unlike the integer master id, so it is read with GetString.
	/// </summary>
	private string m_product_id;		/// プロダクトID
	/// <summary>
	/// Paired with m_set_number_free. The response carries the two counts under separate keys,
	/// "set_number" and "set_number_free", and nothing here adds them together.
	/// </summary>
	private int m_set_number;		/// 個数
	private int m_set_number_free;		/// フリー石の個数
	/// <summary>
	/// Read as an int from "price"; no currency or unit is applied here.
	/// </summary>
	private int m_price;		/// ユーザ毎料金
	private string m_description;		/// 説明

	/// <summary>
	/// 商品名のプロパティ
	/// </summary>
	public string Name {
		get {
			return this.m_name;
		}
	}

	/// <summary>
	/// 説明のプロパティ
	/// </summary>
	public string Tips {
		get {
			return this.m_tips;
		}
	}

	/// <summary>
	/// アイテムカテゴリーマスターIDのプロパティ
	/// </summary>
	public int ItemCategoryId {
		get {
			return this.m_item_category_id;
		}
	}

	/// <summary>
	/// マスターのプロパティ
	/// </summary>
	public int MastersId {
		get {
			return this.m_masters_id;
		}
	}

	/// <summary>
	/// プロダクトIDのプロパティ
	/// </summary>
	public string ProductId {
		get {
			return this.m_product_id;
		}
	}

	/// <summary>
	/// 個数のプロパティ
	/// </summary>
	public int SetNumber {
		get {
			return this.m_set_number;
		}
	}

	/// <summary>
	/// フリー石の個数のプロパティ
	/// </summary>
	public int SetNumberFree {
		get {
			return this.m_set_number_free;
		}
	}

	/// <summary>
	/// ユーザ毎料金のプロパティ
	/// </summary>
	public int Price {
		get {
			return this.m_price;
		}
	}

	/// <summary>
	/// 説明のプロパティ
	/// </summary>
	public string Description {
		get {
			return this.m_description;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CProductList[]</returns>
    public static CProductList[] ConvertToModel(IDictionary dict)
    {
		IList product_list = WWWReceivedBaseModel.GetList(dict, "product_list");
		if (product_list == null) {
			// A missing list yields null, and callers must tell that apart from an empty product
			// list, which yields a zero-length array.
			return null;
		}

		int count = product_list.Count;

		CProductList[] models = new CProductList[count];
		for (int i = 0; i < count; i++) {
			// The `as` cast turns a non-dictionary element into null, which is still handed to
			// each getter.
			IDictionary _data = product_list[i] as IDictionary;
			CProductList model = new CProductList();
			model.m_name = WWWReceivedBaseModel.GetString(_data, "name");
			model.m_tips = WWWReceivedBaseModel.GetString(_data, "tips");
			model.m_item_category_id = WWWReceivedBaseModel.GetInteger(_data, "item_category_id");
			model.m_masters_id = WWWReceivedBaseModel.GetInteger(_data, "masters_id");
			model.m_product_id = WWWReceivedBaseModel.GetString(_data, "product_id");
			model.m_set_number = WWWReceivedBaseModel.GetInteger(_data, "set_number");
			model.m_set_number_free = WWWReceivedBaseModel.GetInteger(_data, "set_number_free");
			model.m_price = WWWReceivedBaseModel.GetInteger(_data, "price");
			// The "description" key fills a second text field alongside "tips", and both are kept.
			model.m_description = WWWReceivedBaseModel.GetString(_data, "description");

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CProductList</returns>
    public static CProductList ConvertToModelSingle(IDictionary dict)
    {
		// Reads one product object under the same key that the array form reads as a list.
		IDictionary product_list = WWWReceivedBaseModel.GetDictionary(dict, "product_list");
		if (product_list == null) {
			return null;
		}

		CProductList model = new CProductList();
		model.m_name = WWWReceivedBaseModel.GetString(product_list, "name");
		model.m_tips = WWWReceivedBaseModel.GetString(product_list, "tips");
		model.m_item_category_id = WWWReceivedBaseModel.GetInteger(product_list, "item_category_id");
		model.m_masters_id = WWWReceivedBaseModel.GetInteger(product_list, "masters_id");
		model.m_product_id = WWWReceivedBaseModel.GetString(product_list, "product_id");
		model.m_set_number = WWWReceivedBaseModel.GetInteger(product_list, "set_number");
		model.m_set_number_free = WWWReceivedBaseModel.GetInteger(product_list, "set_number_free");
		model.m_price = WWWReceivedBaseModel.GetInteger(product_list, "price");
		model.m_description = WWWReceivedBaseModel.GetString(product_list, "description");

		return model;
    }

}
