/*
 * Builds daily ranking quest wave rows from server data. Each row carries an id, a stage masters
 * id, a progress number, a command type, a wave index and a quest event masters id. ConvertToModel
 * builds an array from the list under "daily_ranking_quest_wave_masters", and ConvertToModelSingle
 * builds one object from a dictionary under the same key. Each returns null when its lookup gives
 * null. Fields are written only by these converters and read only through the getters, so an
 * instance does not change after it is built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyRankingQuestWaveMasters : IMasters
{
	#region variable

	/// <summary>
	/// Private and assigned only inside the static converters, so outside code sees these values
	/// read-only through the properties below.
	/// </summary>
	int m_id;
	int m_daily_ranking_quest_stage_masters_id;
	int m_progress_number;
	int m_command_type;
	int m_wave_index;
	int m_quest_event_masters_id;

	#endregion variable

	#region parameter

	public int Id
	{
		get { return m_id; }
	}

	public int DailyRankingQuestStageMastersId
	{
		get { return m_daily_ranking_quest_stage_masters_id; }
	}

	public int ProgressNumber
	{
		get { return m_progress_number; }
	}

	public int CommandType
	{
		get { return m_command_type; }
	}

	public int WaveIndex
	{
		get { return m_wave_index; }
	}

	public int QuestEventMastersId
	{
		get { return m_quest_event_masters_id; }
	}

	#endregion parameter

	public DailyRankingQuestWaveMasters() {}

	#region method

	public static DailyRankingQuestWaveMasters[] ConvertToModel( IDictionary dict )
	{
		IList masters = WWWReceivedBaseModel.GetList( dict, "daily_ranking_quest_wave_masters" );
		if (masters == null) {
			return null;
		}
		// An empty list yields a zero-length array rather than null, so a null result means only
		// that GetList returned null.
		int count = masters.Count;
		DailyRankingQuestWaveMasters[] result = new DailyRankingQuestWaveMasters[count];

		for (int i = 0; i < count; i++) {
			// A non-dictionary element becomes null via the as cast and is still passed to every
			// getter below.
			IDictionary masterDict = masters[i] as IDictionary;
			DailyRankingQuestWaveMasters master = new DailyRankingQuestWaveMasters();

			master.m_id = WWWReceivedBaseModel.GetInteger( masterDict, "id" );
			master.m_daily_ranking_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger( masterDict, "daily_ranking_quest_stage_masters_id" );
			master.m_progress_number = WWWReceivedBaseModel.GetInteger( masterDict, "progress_number" );
			master.m_command_type = WWWReceivedBaseModel.GetInteger( masterDict, "command_type" );
			master.m_wave_index = WWWReceivedBaseModel.GetInteger( masterDict, "wave_index" );
			master.m_quest_event_masters_id = WWWReceivedBaseModel.GetInteger( masterDict, "quest_event_masters_id" );
			result[i] = master;
		}
		return result;

	}

	/// <summary>
	/// Applies the same six key-to-field assignments as ConvertToModel to a single dictionary, so a
	/// field added to one method must be added to the other.
	/// </summary>
	public static DailyRankingQuestWaveMasters ConvertToModelSingle ( IDictionary dict )
	{
		IDictionary categoryDict = WWWReceivedBaseModel.GetDictionary( dict, "daily_ranking_quest_wave_masters" );
		if (categoryDict == null) {
			return null;
		}
		DailyRankingQuestWaveMasters categoryModel = new DailyRankingQuestWaveMasters ();

		categoryModel.m_id = WWWReceivedBaseModel.GetInteger( categoryDict, "id" );
		categoryModel.m_daily_ranking_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "daily_ranking_quest_stage_masters_id" );
		categoryModel.m_progress_number = WWWReceivedBaseModel.GetInteger( categoryDict, "progress_number" );
		categoryModel.m_command_type = WWWReceivedBaseModel.GetInteger( categoryDict, "command_type" );
		categoryModel.m_wave_index = WWWReceivedBaseModel.GetInteger( categoryDict, "wave_index" );
		categoryModel.m_quest_event_masters_id = WWWReceivedBaseModel.GetInteger( categoryDict, "quest_event_masters_id" );
		
		return categoryModel;
	}
	#endregion method
}
