/*
 * Reads special event quest progress from the "user_special_event_quest_progress_clear_list"
 * entry. Each record names a term master id, the stage master id last cleared and a string of
 * stage information. ConvertToModel builds one object per list element in order, and
 * ConvertToModelSingle reads one dictionary under the same key. Both return null when the lookup
 * yields null.
 */
using System.Collections;

public class CUserSpecialEventQuestProgressClearList
{
	private int m_special_event_quest_term_masters_id;
	/// <summary>
	/// The response key read into this field has the same double underscore and spelling, so the
	/// key literal in both converters must keep them to match the response, even though the
	/// property name drops the double underscore.
	/// </summary>
	private int m_lastest_clear__special_event_quest_stage_masters_id;
	private string m_stage_information_ssv;

	// ======================================

	public CUserSpecialEventQuestProgressClearList()
	{
	}

	// ======================================

	public int SpecialEventQuestTermMastersId
	{
		get { return m_special_event_quest_term_masters_id; }
	}

	public int LastestClearSpecialEventQuestStageMastersId
	{
		get { return m_lastest_clear__special_event_quest_stage_masters_id; }
	}

	public string StageInformationSsv
	{
		get { return m_stage_information_ssv; }
	}

	// ===================================================================
	public static CUserSpecialEventQuestProgressClearList[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_special_event_quest_progress_clear_list");
		if (list == null)
		{
			return null;
		}
		// A list with no elements gives an empty array; only a null lookup gives null.
		int num = list.Count;
		CUserSpecialEventQuestProgressClearList[] array = new CUserSpecialEventQuestProgressClearList[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserSpecialEventQuestProgressClearList cUserSpecialEventQuestProgressClearList = new CUserSpecialEventQuestProgressClearList();
			cUserSpecialEventQuestProgressClearList.m_special_event_quest_term_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "special_event_quest_term_masters_id");
			cUserSpecialEventQuestProgressClearList.m_lastest_clear__special_event_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "lastest_clear__special_event_quest_stage_masters_id");
			// The stage information string is kept raw, and nothing here splits or validates it.
			cUserSpecialEventQuestProgressClearList.m_stage_information_ssv = WWWReceivedBaseModel.GetString(dictionary, "stage_information_ssv");
			array[i] = cUserSpecialEventQuestProgressClearList;
		}
		return array;
	}
	public static CUserSpecialEventQuestProgressClearList ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_special_event_quest_progress_clear_list");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserSpecialEventQuestProgressClearList
		{
			m_special_event_quest_term_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "special_event_quest_term_masters_id"),
			m_lastest_clear__special_event_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "lastest_clear__special_event_quest_stage_masters_id"),
			m_stage_information_ssv = WWWReceivedBaseModel.GetString(dictionary, "stage_information_ssv")
		};
	}
}
