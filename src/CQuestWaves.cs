/*
 * Maps the "quest_waves" entries of a response into records of three integers: a progress number,
 * a command type and a wave index. The array converter keeps the response order, one record per
 * element. The single converter reads one object under the same key.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// クエストウェーブ情報
/// </summary>
public class CQuestWaves
{
	private int m_progress_number;		/// 問題番号
	/// <summary>
	/// The raw integer code, not checked against any set of known types here.
	/// </summary>
	private int m_command_type;		/// クエストで起こるイベントの種類
	private int m_wave_index;		/// ウェーブインデックス

	/// <summary>
	/// 問題番号のプロパティ
	/// </summary>
	public int ProgressNumber {
		get {
			return this.m_progress_number;
		}
	}

	/// <summary>
	/// クエストで起こるイベントの種類のプロパティ
	/// </summary>
	public int CommandType {
		get {
			return this.m_command_type;
		}
	}

	/// <summary>
	/// ウェーブインデックスのプロパティ
	/// </summary>
	public int WaveIndex {
		get {
			return this.m_wave_index;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CQuestWaves[]</returns>
    public static CQuestWaves[] ConvertToModel(IDictionary dict)
    {
		IList quest_waves = WWWReceivedBaseModel.GetList(dict, "quest_waves");
		if (quest_waves == null) {
			// Returns null when the list is missing; an empty list gives a zero-length array.
			return null;
		}

		int count = quest_waves.Count;

		// Sized from the list count, so a two-wave list gives an array of two, filled at indices 0
		// and 1.
		CQuestWaves[] models = new CQuestWaves[count];
		for (int i = 0; i < count; i++) {
			IDictionary _data = quest_waves[i] as IDictionary;
			CQuestWaves model = new CQuestWaves();
			model.m_progress_number = WWWReceivedBaseModel.GetInteger(_data, "progress_number");
			model.m_command_type = WWWReceivedBaseModel.GetInteger(_data, "command_type");
			// wave_index is stored as received and does not depend on the loop index i.
			model.m_wave_index = WWWReceivedBaseModel.GetInteger(_data, "wave_index");

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CQuestWaves</returns>
    public static CQuestWaves ConvertToModelSingle(IDictionary dict)
    {
		// Returns null when the key does not yield a dictionary.
		IDictionary quest_waves = WWWReceivedBaseModel.GetDictionary(dict, "quest_waves");
		if (quest_waves == null) {
			return null;
		}

		CQuestWaves model = new CQuestWaves();
		model.m_progress_number = WWWReceivedBaseModel.GetInteger(quest_waves, "progress_number");
		model.m_command_type = WWWReceivedBaseModel.GetInteger(quest_waves, "command_type");
		model.m_wave_index = WWWReceivedBaseModel.GetInteger(quest_waves, "wave_index");

		return model;
    }

}
