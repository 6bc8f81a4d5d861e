/*
 * Converts "quest_mission_list" entries from a response into mission progress records, each with a
 * name, a state code and a reward amount. The list form yields one record per element, in order.
 * The single form reads one object under the same key.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 月毎クエストミッション進捗情報
/// </summary>
public class CQuestMissionList
{
	private string m_name;		/// 名前
	/// <summary>
	/// Kept as the raw int and not mapped to an enum here, so callers compare against the listed
	/// numbers.
	/// </summary>
	private int m_state;		/// 0:ミッション更新時点で未達成 1:ミッション更新時点で達成済み 2:報酬受け取り済み
	private int m_reward_ssv;		/// 報酬ssv

	/// <summary>
	/// 名前のプロパティ
	/// </summary>
	public string Name {
		get {
			return this.m_name;
		}
	}

	/// <summary>
	/// 0:ミッション更新時点で未達成 1:ミッション更新時点で達成済み 2:報酬受け取り済みのプロパティ
	/// </summary>
	public int State {
		get {
			return this.m_state;
		}
	}

	/// <summary>
	/// 報酬ssvのプロパティ
	/// </summary>
	public int RewardSsv {
		get {
			return this.m_reward_ssv;
		}
	}

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CQuestMissionList[]</returns>
    public static CQuestMissionList[] ConvertToModel(IDictionary dict)
    {
		IList quest_mission_list = WWWReceivedBaseModel.GetList(dict, "quest_mission_list");
		if (quest_mission_list == null) {
			// Returns null when no list is present; an empty list gives a zero-length array.
			return null;
		}

		int count = quest_mission_list.Count;

		CQuestMissionList[] models = new CQuestMissionList[count];
		for (int i = 0; i < count; i++) {
			// The `as` cast makes a non-dictionary element null, and that null still goes to the
			// getters.
			IDictionary _data = quest_mission_list[i] as IDictionary;
			CQuestMissionList model = new CQuestMissionList();
			model.m_name = WWWReceivedBaseModel.GetString(_data, "name");
			model.m_state = WWWReceivedBaseModel.GetInteger(_data, "state");
			model.m_reward_ssv = WWWReceivedBaseModel.GetInteger(_data, "reward_ssv");

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CQuestMissionList</returns>
    public static CQuestMissionList ConvertToModelSingle(IDictionary dict)
    {
		IDictionary quest_mission_list = WWWReceivedBaseModel.GetDictionary(dict, "quest_mission_list");
		if (quest_mission_list == null) {
			return null;
		}

		// Fills the same three fields as the array form, taken from the single object.
		CQuestMissionList model = new CQuestMissionList();
		model.m_name = WWWReceivedBaseModel.GetString(quest_mission_list, "name");
		model.m_state = WWWReceivedBaseModel.GetInteger(quest_mission_list, "state");
		model.m_reward_ssv = WWWReceivedBaseModel.GetInteger(quest_mission_list, "reward_ssv");

		return model;
    }

}
