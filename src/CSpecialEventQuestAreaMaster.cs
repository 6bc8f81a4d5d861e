/*
 * Builds special event quest area records from "special_event_quest_area_master". Each record
 * holds an id, a name, an order number, flavor text and the quest stage masters inside that area.
 * CSpecialEventQuestTermMasters calls ConvertToModelSingle for each term entry, while
 * ConvertToModel reads the same key as a list. In both, the area's own dictionary goes to
 * CXxxQuestStageMasters.ConvertToModel, so each area gets only its own stages.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// スペシャルイベント ケストエリアマスター情報
/// </summary>
public class CSpecialEventQuestAreaMaster
{
	private int m_id;		/// ID
	private string m_name;		/// 名前
	/// <summary>
	/// Stored as received; the array converter does not sort by it.
	/// </summary>
	private int m_area_number;		/// 並び順
	private string m_flavor_text;		/// フレーバーテキスト
	/// <summary>
	/// Uses the same stage type as the weekday area masters.
	/// </summary>
	private CXxxQuestStageMasters[] m_xxx_quest_stage_masters;		/// クエストステージマスター情報

	/// <summary>
	/// IDのプロパティ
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
    /// <returns>CSpecialEventQuestAreaMaster[]</returns>
    public static CSpecialEventQuestAreaMaster[] ConvertToModel(IDictionary dict)
    {
		IList special_event_quest_area_master = WWWReceivedBaseModel.GetList(dict, "special_event_quest_area_master");
		if (special_event_quest_area_master == null) {
			// Returns null when the list is absent; an empty list gives a zero-length array.
			return null;
		}

		int count = special_event_quest_area_master.Count;

		CSpecialEventQuestAreaMaster[] models = new CSpecialEventQuestAreaMaster[count];
		for (int i = 0; i < count; i++) {
			IDictionary _data = special_event_quest_area_master[i] as IDictionary;
			CSpecialEventQuestAreaMaster model = new CSpecialEventQuestAreaMaster();
			model.m_id = WWWReceivedBaseModel.GetInteger(_data, "id");
			model.m_name = WWWReceivedBaseModel.GetString(_data, "name");
			model.m_area_number = WWWReceivedBaseModel.GetInteger(_data, "area_number");
			model.m_flavor_text = WWWReceivedBaseModel.GetString(_data, "flavor_text");
			// Passes the element dictionary, so the stage list is read from inside this area.
			model.m_xxx_quest_stage_masters = CXxxQuestStageMasters.ConvertToModel(_data);

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CSpecialEventQuestAreaMaster</returns>
    public static CSpecialEventQuestAreaMaster ConvertToModelSingle(IDictionary dict)
    {
		// Both converters use the singular key "master", and the term master's converter relies on
		// this single-object form.
		IDictionary special_event_quest_area_master = WWWReceivedBaseModel.GetDictionary(dict, "special_event_quest_area_master");
		if (special_event_quest_area_master == null) {
			return null;
		}

		CSpecialEventQuestAreaMaster model = new CSpecialEventQuestAreaMaster();
		model.m_id = WWWReceivedBaseModel.GetInteger(special_event_quest_area_master, "id");
		model.m_name = WWWReceivedBaseModel.GetString(special_event_quest_area_master, "name");
		model.m_area_number = WWWReceivedBaseModel.GetInteger(special_event_quest_area_master, "area_number");
		model.m_flavor_text = WWWReceivedBaseModel.GetString(special_event_quest_area_master, "flavor_text");
		// The stages come from inside the single area object.
		model.m_xxx_quest_stage_masters = CXxxQuestStageMasters.ConvertToModel(special_event_quest_area_master);

		return model;
    }

}
