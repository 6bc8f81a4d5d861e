/*
 * Converts "special_event_quest_term_masters" from a response into event term records, each with
 * an open DateTime, a close DateTime and one nested area master. For every term, the term's own
 * dictionary goes to CSpecialEventQuestAreaMaster.ConvertToModelSingle, which looks for its own
 * key inside that term. The array form keeps response order, and the single form reads one term
 * object under the same key.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// スペシャルイベント ケスト期間マスター情報
/// </summary>
public class CSpecialEventQuestTermMasters
{
	private DateTime m_open_datetime;		/// 公開開始日時
	private DateTime m_close_datetime;		/// 公開終了日時
	/// <summary>
	/// Null whenever the nested converter's lookup yields null, because that converter then returns
	/// null.
	/// </summary>
	private CSpecialEventQuestAreaMaster m_special_event_quest_area_master;		/// スペシャルイベント ケストエリアマスター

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
	/// スペシャルイベント ケストエリアマスターのプロパティ
	/// </summary>
	public CSpecialEventQuestAreaMaster SpecialEventQuestAreaMaster {
		get {
			return this.m_special_event_quest_area_master;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CSpecialEventQuestTermMasters[]</returns>
    public static CSpecialEventQuestTermMasters[] ConvertToModel(IDictionary dict)
    {
		IList special_event_quest_term_masters = WWWReceivedBaseModel.GetList(dict, "special_event_quest_term_masters");
		if (special_event_quest_term_masters == null) {
			// Returns null for a missing list; an empty list gives a zero-length array.
			return null;
		}

		int count = special_event_quest_term_masters.Count;

		CSpecialEventQuestTermMasters[] models = new CSpecialEventQuestTermMasters[count];
		for (int i = 0; i < count; i++) {
			IDictionary _data = special_event_quest_term_masters[i] as IDictionary;
			CSpecialEventQuestTermMasters model = new CSpecialEventQuestTermMasters();
			model.m_open_datetime = WWWReceivedBaseModel.GetDateTime(_data, "open_datetime");
			model.m_close_datetime = WWWReceivedBaseModel.GetDateTime(_data, "close_datetime");
			// Uses the single converter, so each term gets one area, read as an object and not as
			// a list.
			model.m_special_event_quest_area_master = CSpecialEventQuestAreaMaster.ConvertToModelSingle(_data);

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CSpecialEventQuestTermMasters</returns>
    public static CSpecialEventQuestTermMasters ConvertToModelSingle(IDictionary dict)
    {
		IDictionary special_event_quest_term_masters = WWWReceivedBaseModel.GetDictionary(dict, "special_event_quest_term_masters");
		if (special_event_quest_term_masters == null) {
			return null;
		}

		CSpecialEventQuestTermMasters model = new CSpecialEventQuestTermMasters();
		model.m_open_datetime = WWWReceivedBaseModel.GetDateTime(special_event_quest_term_masters, "open_datetime");
		model.m_close_datetime = WWWReceivedBaseModel.GetDateTime(special_event_quest_term_masters, "close_datetime");
		// Reads the nested area the same way as the array form does.
		model.m_special_event_quest_area_master = CSpecialEventQuestAreaMaster.ConvertToModelSingle(special_event_quest_term_masters);

		return model;
    }

}
