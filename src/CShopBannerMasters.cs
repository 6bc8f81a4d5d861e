/*
 * Reads shop banner entries from "shop_banner_masters" into records, each with a banner reference
 * name, a transition type, an open time and a close time. Unlike the string date kept by some
 * other masters here, both times go through GetDateTime and are stored as DateTime, which is why
 * System is imported. The array converter keeps response order, and the single converter reads one
 * object under the same key.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ショップバナーマスター情報
/// </summary>
public class CShopBannerMasters
{
	private string m_banner_reference_file_name;		/// バナー画像リファレンス名
	/// <summary>
	/// A raw int code, whose meaning is left to whoever reads TransitionType.
	/// </summary>
	private int m_transition_type;		/// 遷移タイプ
	/// <summary>
	/// DateTime is a struct, so this field always holds a value and never holds null.
	/// </summary>
	private DateTime m_open_datetime;		/// 公開開始日時
	private DateTime m_close_datetime;		/// 公開終了日時

	/// <summary>
	/// バナー画像リファレンス名のプロパティ
	/// </summary>
	public string BannerReferenceFileName {
		get {
			return this.m_banner_reference_file_name;
		}
	}

	/// <summary>
	/// 遷移タイプのプロパティ
	/// </summary>
	public int TransitionType {
		get {
			return this.m_transition_type;
		}
	}

	/// <summary>
	/// 公開開始日時のプロパティ
	/// </summary>
	public DateTime OpenDatetime {
		get {
			return this.m_open_datetime;
		}
	}

	/// <summary>
	/// 公開終了日時のプロパティ
	/// </summary>
	public DateTime CloseDatetime {
		get {
			return this.m_close_datetime;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CShopBannerMasters[]</returns>
    public static CShopBannerMasters[] ConvertToModel(IDictionary dict)
    {
		IList shop_banner_masters = WWWReceivedBaseModel.GetList(dict, "shop_banner_masters");
		if (shop_banner_masters == null) {
			// Returns null for an absent list; zero elements give a zero-length array.
			return null;
		}

		int count = shop_banner_masters.Count;

		CShopBannerMasters[] models = new CShopBannerMasters[count];
		for (int i = 0; i < count; i++) {
			// The `as` cast makes a non-dictionary element null, which is still handed to the
			// getters.
			IDictionary _data = shop_banner_masters[i] as IDictionary;
			CShopBannerMasters model = new CShopBannerMasters();
			model.m_banner_reference_file_name = WWWReceivedBaseModel.GetString(_data, "banner_reference_file_name");
			model.m_transition_type = WWWReceivedBaseModel.GetInteger(_data, "transition_type");
			model.m_open_datetime = WWWReceivedBaseModel.GetDateTime(_data, "open_datetime");
			// The open and close times are read independently, and the converter does not compare
			// them.
			model.m_close_datetime = WWWReceivedBaseModel.GetDateTime(_data, "close_datetime");

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CShopBannerMasters</returns>
    public static CShopBannerMasters ConvertToModelSingle(IDictionary dict)
    {
		IDictionary shop_banner_masters = WWWReceivedBaseModel.GetDictionary(dict, "shop_banner_masters");
		if (shop_banner_masters == null) {
			return null;
		}

		CShopBannerMasters model = new CShopBannerMasters();
		model.m_banner_reference_file_name = WWWReceivedBaseModel.GetString(shop_banner_masters, "banner_reference_file_name");
		model.m_transition_type = WWWReceivedBaseModel.GetInteger(shop_banner_masters, "transition_type");
		// Performs the same DateTime reads as the array form, from the single object.
		model.m_open_datetime = WWWReceivedBaseModel.GetDateTime(shop_banner_masters, "open_datetime");
		model.m_close_datetime = WWWReceivedBaseModel.GetDateTime(shop_banner_masters, "close_datetime");

		return model;
    }

}
