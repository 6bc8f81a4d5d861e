/*
 * Converts the period_ranking_quest_wave_masters entry of a decoded response into read-only
 * PeriodRankingQuestWaveMasters records, either as an array built from a list or as one object
 * from a nested dictionary. Each record keeps its values in private fields, which only the two
 * static factories set, and exposes them through get-only properties.
 */
using System.Collections;
using static WWWReceivedBaseModel;

public class PeriodRankingQuestWaveMasters : IMasters {
	public int Id {
		get { return m_id; }
	}
	private int m_id = 0;

	public int PeriodRankingQuestStageMastersId {
		get { return m_period_ranking_quest_stage_masters_id; }
	}
	private int m_period_ranking_quest_stage_masters_id = 0;

	public int ProgressNumber {
		get { return m_progress_number; }
	}
	private int m_progress_number = 0;

	public int CommandType {
		get { return m_command_type; }
	}
	private int m_command_type = 0;

	public int WaveIndex {
		get { return m_wave_index; }
	}
	private int m_wave_index = 0;

	public string QuestEventMastersId {
		get { return m_quest_event_masters_id; }
	}
	/// <summary>
	/// This is the one id in this class kept as a string, read with GetString rather than
	/// GetInteger.
	/// </summary>
	private string m_quest_event_masters_id = default(string);

	public int CancelFlag {
		get { return m_cancel_flag; }
	}
	private int m_cancel_flag = 0;

	public string Description {
		get { return m_description; }
	}
	private string m_description = default(string);


	public PeriodRankingQuestWaveMasters() {
	}

	/// <summary>
	/// Returns null when GetList yields null, a zero-length array for an empty list, and otherwise
	/// one model per element in list order.
	/// </summary>
	public static PeriodRankingQuestWaveMasters[] ConvertToModel(IDictionary dict) {
		IList dict_list = GetList(dict, "period_ranking_quest_wave_masters");
		if(null == dict_list) {
			return null;
		}
		int count = dict_list.Count;
		PeriodRankingQuestWaveMasters[] array = new PeriodRankingQuestWaveMasters[count];
		for(int i=0; i<count; i++) {
			// A non-dictionary element turns into null through the as cast before the Get helpers
			// see it.
			IDictionary dict2 = dict_list[i] as IDictionary;
			PeriodRankingQuestWaveMasters model = new PeriodRankingQuestWaveMasters();
			model.m_id = GetInteger(dict2, "id");
			model.m_period_ranking_quest_stage_masters_id = GetInteger(dict2, "period_ranking_quest_stage_masters_id");
			model.m_progress_number = GetInteger(dict2, "progress_number");
			model.m_command_type = GetInteger(dict2, "command_type");
			model.m_wave_index = GetInteger(dict2, "wave_index");
			model.m_quest_event_masters_id = GetString(dict2, "quest_event_masters_id");
			model.m_cancel_flag = GetInteger(dict2, "cancel_flag");
			model.m_description = GetString(dict2, "description");
			array[i] = model;
		}
		return array;
	}

	/// <summary>
	/// Single-record form of the same mapping, read from a dictionary under
	/// period_ranking_quest_wave_masters; returns null when GetDictionary yields null.
	/// </summary>
	public static PeriodRankingQuestWaveMasters ConvertToModelSingle(IDictionary dict) {
		IDictionary dict2 = GetDictionary(dict, "period_ranking_quest_wave_masters");
		if(null == dict2) {
			return null;
		}
		PeriodRankingQuestWaveMasters model = new PeriodRankingQuestWaveMasters();
		model.m_id = GetInteger(dict2, "id");
		model.m_period_ranking_quest_stage_masters_id = GetInteger(dict2, "period_ranking_quest_stage_masters_id");
		model.m_progress_number = GetInteger(dict2, "progress_number");
		model.m_command_type = GetInteger(dict2, "command_type");
		model.m_wave_index = GetInteger(dict2, "wave_index");
		model.m_quest_event_masters_id = GetString(dict2, "quest_event_masters_id");
		model.m_cancel_flag = GetInteger(dict2, "cancel_flag");
		model.m_description = GetString(dict2, "description");
		return model;
	}
}
