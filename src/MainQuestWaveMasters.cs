/*
 * Turns the "main_quest_wave_masters" section of a received dictionary into read-only
 * MainQuestWaveMasters records. ConvertToModel makes one record per list entry, and
 * ConvertToModelSingle makes one from a single object. Each record carries seven integers and a
 * description string, copied through the WWWReceivedBaseModel getters. The private fields are set
 * only by these two static methods, and the properties expose them without setters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


public class MainQuestWaveMasters : IMasters
{
	private int m_id;
	/// <summary>
	/// This id and the other integer columns are stored as received; no stage or event record is
	/// looked up here.
	/// </summary>
	private int m_main_quest_stage_masters_id;
	private int m_progress_number;
	private int m_command_type;
	private int m_wave_index;
	private int m_quest_event_masters_id;
	private int m_cancel_flag;
	private string m_description;
	
	/// <summary>
	/// Leaves the ints at 0 and the description at null; only the converters below assign values.
	/// </summary>
	public MainQuestWaveMasters() {}
	
	public int Id {get {return m_id;}}
	
	public int MainQuestStageMastersId {get {return m_main_quest_stage_masters_id;}}
	
	public int ProgressNumber {get {return m_progress_number;}}
	
	public int CommandType {get {return m_command_type;}}
	
	public int WaveIndex {get {return m_wave_index;}}
	
	public int QuestEventMastersId {get {return m_quest_event_masters_id;}}
	
	public int CancelFlag {get {return m_cancel_flag;}}
	
	public string Description {get {return m_description;}}
	
	
	/// <summary>
	/// Returns null exactly when GetList returns null, and a zero-length array for an empty list;
	/// otherwise each list element becomes the record at the same index.
	/// </summary>
	public static MainQuestWaveMasters[] ConvertToModel(IDictionary dict)
	{
		IList data_list = WWWReceivedBaseModel.GetList(dict, "main_quest_wave_masters");
		if (data_list == null)
			return null;
		
		int data_count = data_list.Count;
		MainQuestWaveMasters[] return_instances = new MainQuestWaveMasters[data_count];
		for(int i=0; i<data_count; ++i)
		{
			// An element that is not an IDictionary becomes null through as, and that null still
			// reaches each getter.
			IDictionary data_dict = data_list[i] as IDictionary;
			MainQuestWaveMasters master_instance = new MainQuestWaveMasters ();
			master_instance.m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id");
			master_instance.m_main_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_stage_masters_id");
			master_instance.m_progress_number = WWWReceivedBaseModel.GetInteger(data_dict, "progress_number");
			master_instance.m_command_type = WWWReceivedBaseModel.GetInteger(data_dict, "command_type");
			master_instance.m_wave_index = WWWReceivedBaseModel.GetInteger(data_dict, "wave_index");
			master_instance.m_quest_event_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "quest_event_masters_id");
			master_instance.m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag");
			master_instance.m_description = WWWReceivedBaseModel.GetString(data_dict, "description");
			return_instances[i] = master_instance;
		}
		return return_instances;
	}

	/// <summary>
	/// Single-object variant: it uses GetDictionary under the same key, returns null when that
	/// returns null, and otherwise reads the same eight keys as the loop.
	/// </summary>
	public static MainQuestWaveMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary data_dict = WWWReceivedBaseModel.GetDictionary(dict, "main_quest_wave_masters");
		if (data_dict == null)
			return null;
		
		// The initializer must stay key-for-key identical to the loop in ConvertToModel so that
		// both paths produce the same record from the same entry.
		MainQuestWaveMasters return_instance = new MainQuestWaveMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id"),
			m_main_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_stage_masters_id"),
			m_progress_number = WWWReceivedBaseModel.GetInteger(data_dict, "progress_number"),
			m_command_type = WWWReceivedBaseModel.GetInteger(data_dict, "command_type"),
			m_wave_index = WWWReceivedBaseModel.GetInteger(data_dict, "wave_index"),
			m_quest_event_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "quest_event_masters_id"),
			m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag"),
			m_description = WWWReceivedBaseModel.GetString(data_dict, "description"),
		};
		return return_instance;
	}
}
