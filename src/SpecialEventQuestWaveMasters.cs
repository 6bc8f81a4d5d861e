/*
 * Holds one wave row tied to a special event quest stage id and converts received dictionaries
 * into such rows. ConvertToModel maps each entry of the list under the wave masters key to a new
 * object in the same order. ConvertToModelSingle maps one dictionary under that key. Both read the
 * same seven keys. Fields are set only inside these converters and exposed through read-only
 * properties, so a built object is not changed afterwards by anything in this class.
 */
using System.Collections;

public class SpecialEventQuestWaveMasters : IMasters
{
	//--------------------------------------
	private int m_id;
	private int m_special_event_quest_stage_masters_id;	// special_event_quest_stage_masters.id
	private int m_progress_number;		// 進行順
	private int m_command_type;
	/// <summary>
	/// Both converters overwrite this = 0 initializer, so it only matters for an instance created
	/// without going through them.
	/// </summary>
	private int m_wave_index = 0;
	private int m_quest_event_masters_id;
	private int m_cancel_flag;

	//======================================
	#region 公開プロパティ

	//--------------------------------------
	public int Id					{ get { return m_id; } }
	public int SpecialEventQuestStageMastersId	{ get { return m_special_event_quest_stage_masters_id; } }
	public int ProgressNumber		{ get { return m_progress_number; } }
	public int CommandType			{ get { return m_command_type; } }
	public int WaveIndex			{ get { return m_wave_index; } }
	public int QuestEventMastersId	{ get { return m_quest_event_masters_id; } }
	public int CancelFlag			{ get { return m_cancel_flag; } }
	#endregion


	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static SpecialEventQuestWaveMasters[] ConvertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.SPECIAL_EVENT_QUEST_WAVE_MASTERS);
		// An absent list gives null, while an empty list gives a zero-length array.
		if(body_list == null) return null;

		int body_count = body_list.Count;
		SpecialEventQuestWaveMasters[] models = new SpecialEventQuestWaveMasters[body_count];

		for(int idx = 0; idx < body_count; idx++) 
		{
			// An entry that is not a dictionary becomes null here rather than raising an
			// exception.
			IDictionary body = body_list[idx] as IDictionary;

			SpecialEventQuestWaveMasters m = new SpecialEventQuestWaveMasters();
			m.m_id								= WWWReceivedBaseModel.GetInteger(body, AI_.ID);
			m.m_special_event_quest_stage_masters_id	= WWWReceivedBaseModel.GetInteger(body, AI_.SPECIAL_EVENT_QUEST_STAGE_MASTERS_ID);
			m.m_progress_number				= WWWReceivedBaseModel.GetInteger(body, AI_.PROGRESS_NUMBER);
			m.m_command_type					= WWWReceivedBaseModel.GetInteger(body, AI_.COMMAND_TYPE);
			m.m_wave_index					= WWWReceivedBaseModel.GetInteger(body, AI_.WAVE_INDEX);
			m.m_quest_event_masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.QUEST_EVENT_MASTERS_ID);
			m.m_cancel_flag					= WWWReceivedBaseModel.GetInteger(body, AI_.CANCEL_FLAG);

			models[idx] = m;
		}
		return models;
  	}

	//--------------------------------------
	public static SpecialEventQuestWaveMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, M_.SPECIAL_EVENT_QUEST_WAVE_MASTERS);
		// Returns null, not an object with default values, when no dictionary is found under the
		// key.
		if(body == null) return null;

		// Uses the same keys and fields as the loop in ConvertToModel; keep the two in step.
		SpecialEventQuestWaveMasters models = new SpecialEventQuestWaveMasters
		{
			m_id							= WWWReceivedBaseModel.GetInteger(body, AI_.ID),
			m_special_event_quest_stage_masters_id	= WWWReceivedBaseModel.GetInteger(body, AI_.SPECIAL_EVENT_QUEST_STAGE_MASTERS_ID),
			m_progress_number				= WWWReceivedBaseModel.GetInteger(body, AI_.PROGRESS_NUMBER),
			m_command_type					= WWWReceivedBaseModel.GetInteger(body, AI_.COMMAND_TYPE),
			m_wave_index					= WWWReceivedBaseModel.GetInteger(body, AI_.WAVE_INDEX),
			m_quest_event_masters_id		= WWWReceivedBaseModel.GetInteger(body, AI_.QUEST_EVENT_MASTERS_ID),
			m_cancel_flag					= WWWReceivedBaseModel.GetInteger(body, AI_.CANCEL_FLAG),
		};

		return models;
	}
	#endregion
}
