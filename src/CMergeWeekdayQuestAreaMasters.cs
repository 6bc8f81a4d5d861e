/*
 * Builds weekday quest area records from the "merge_weekday_quest_area_masters" part of a
 * response. Each record has an id, a name, an order number, flavor text, an unlock flag, a
 * deadline string and the stage masters nested in that area. ConvertToModel maps list elements to
 * records one for one, in the same order, and ConvertToModelSingle reads one object under the same
 * key. Each area's own dictionary is passed to CXxxQuestStageMasters.ConvertToModel, so every
 * stage list is scoped to its area. Fields are written only inside these two converters and are
 * exposed through get-only properties.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// マージウィークデイケストエリアマスタ情報
/// </summary>
public class CMergeWeekdayQuestAreaMasters
{

	private int m_id;		/// クエスト月間マスターID
	private string m_name;		/// 名前
	private int m_area_number;		/// 並び順
	private string m_flavor_text;		/// フレーバーテキスト
	/// <summary>
	/// An int flag kept as received; nothing here converts it to bool.
	/// </summary>
	private int m_unlock;		/// 開放済みフラグ
	/// <summary>
	/// Kept as the raw string, unlike the DateTime fields that other masters here read with
	/// GetDateTime, so any date parsing is left to the reader.
	/// </summary>
	private string m_limit_datetime;		/// ランダムクエスト出現期限
	private CXxxQuestStageMasters[] m_xxx_quest_stage_masters;		/// クエストステージマスター情報

	/// <summary>
	/// クエスト月間マスターIDのプロパティ
	/// </summary>
	public int Id {
		get {
			return this.m_id;
		}
	}

	/// <summary>
	/// 名前のプロパティ
	/// </summary>
	public string Name {
		get {
			return this.m_name;
		}
	}

	/// <summary>
	/// 並び順のプロパティ
	/// </summary>
	public int AreaNumber {
		get {
			return this.m_area_number;
		}
	}

	/// <summary>
	/// フレーバーテキストのプロパティ
	/// </summary>
	public string FlavorText {
		get {
			return this.m_flavor_text;
		}
	}

	/// <summary>
	/// 開放済みフラグのプロパティ
	/// </summary>
	public int Unlock {
		get {
			return this.m_unlock;
		}
	}

	/// <summary>
	/// ランダムクエスト出現期限のプロパティ
	/// </summary>
	public string LimitDatetime {
		get {
			return this.m_limit_datetime;
		}
	}

	/// <summary>
	/// クエストステージマスター情報のプロパティ
	/// </summary>
	public CXxxQuestStageMasters[] XxxQuestStageMasters {
		get {
			return this.m_xxx_quest_stage_masters;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CMergeWeekdayQuestAreaMasters[]</returns>
    public static CMergeWeekdayQuestAreaMasters[] ConvertToModel(IDictionary dict)
    {
		IList merge_weekday_quest_area_masters = WWWReceivedBaseModel.GetList(dict, "merge_weekday_quest_area_masters");
		// An absent list returns null rather than an empty array.
		if (merge_weekday_quest_area_masters == null) {
			return null;
		}

		int count = merge_weekday_quest_area_masters.Count;

		// Index i of the result matches index i of the list. For example, three areas in the
		// response give a three-element array in the same order, and area_number is read but not
		// used to sort.
		CMergeWeekdayQuestAreaMasters[] models = new CMergeWeekdayQuestAreaMasters[count];
		for (int i = 0; i < count; i++) {
			IDictionary _data = merge_weekday_quest_area_masters[i] as IDictionary;
			CMergeWeekdayQuestAreaMasters model = new CMergeWeekdayQuestAreaMasters();
			model.m_id = WWWReceivedBaseModel.GetInteger(_data, "id");
			model.m_name = WWWReceivedBaseModel.GetString(_data, "name");
			model.m_area_number = WWWReceivedBaseModel.GetInteger(_data, "area_number");
			model.m_flavor_text = WWWReceivedBaseModel.GetString(_data, "flavor_text");
			model.m_unlock = WWWReceivedBaseModel.GetInteger(_data, "unlock");
			model.m_limit_datetime = WWWReceivedBaseModel.GetString(_data, "limit_datetime");
			// Given the area's own dictionary, so the nested stage list comes from inside this
			// element.
			model.m_xxx_quest_stage_masters = CXxxQuestStageMasters.ConvertToModel(_data);

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CMergeWeekdayQuestAreaMasters</returns>
    public static CMergeWeekdayQuestAreaMasters ConvertToModelSingle(IDictionary dict)
    {
		IDictionary merge_weekday_quest_area_masters = WWWReceivedBaseModel.GetDictionary(dict, "merge_weekday_quest_area_masters");
		if (merge_weekday_quest_area_masters == null) {
			return null;
		}

		CMergeWeekdayQuestAreaMasters model = new CMergeWeekdayQuestAreaMasters();
		model.m_id = WWWReceivedBaseModel.GetInteger(merge_weekday_quest_area_masters, "id");
		model.m_name = WWWReceivedBaseModel.GetString(merge_weekday_quest_area_masters, "name");
		model.m_area_number = WWWReceivedBaseModel.GetInteger(merge_weekday_quest_area_masters, "area_number");
		model.m_flavor_text = WWWReceivedBaseModel.GetString(merge_weekday_quest_area_masters, "flavor_text");
		model.m_unlock = WWWReceivedBaseModel.GetInteger(merge_weekday_quest_area_masters, "unlock");
		model.m_limit_datetime = WWWReceivedBaseModel.GetString(merge_weekday_quest_area_masters, "limit_datetime");
		// Same nesting as the array form: the stages come from inside the single area object.
		model.m_xxx_quest_stage_masters = CXxxQuestStageMasters.ConvertToModel(merge_weekday_quest_area_masters);

		return model;
    }

}
