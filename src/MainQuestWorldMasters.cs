/*
 * Turns the "main_quest_world_masters" section of a received dictionary into read-only
 * MainQuestWorldMasters records, either as an array through ConvertToModel or as one record
 * through ConvertToModelSingle. Each record holds six integers and two strings, the name and the
 * description. All eight values are copied through the WWWReceivedBaseModel getters into private
 * fields that only these converters assign. Because both converters use the same key list, a
 * column change has to be made in both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


public class MainQuestWorldMasters : IMasters
{
	private int m_id;
	private int m_main_quest_chapter_masters_chapter_number;
	/// <summary>
	/// The name is read with GetString, like the description; every other column uses GetInteger.
	/// </summary>
	private string m_name;
	private int m_world_number;
	private int m_difficulty_type;
	private int m_difficulty_lv;
	private int m_cancel_flag;
	private string m_description;
	
	/// <summary>
	/// Leaves the ints at 0 and both strings at null until a converter fills them.
	/// </summary>
	public MainQuestWorldMasters() {}
	
	public int Id {get {return m_id;}}
	
	public int MainQuestChapterMastersChapterNumber {get {return m_main_quest_chapter_masters_chapter_number;}}
	
	public string Name {get {return m_name;}}
	
	public int WorldNumber {get {return m_world_number;}}
	
	public int DifficultyType {get {return m_difficulty_type;}}
	
	public int DifficultyLv {get {return m_difficulty_lv;}}
	
	public int CancelFlag {get {return m_cancel_flag;}}
	
	public string Description {get {return m_description;}}
	
	
	/// <summary>
	/// Returns null exactly when GetList returns null, and a zero-length array for an empty list;
	/// otherwise it gives one record per element in list order.
	/// </summary>
	public static MainQuestWorldMasters[] ConvertToModel(IDictionary dict)
	{
		IList data_list = WWWReceivedBaseModel.GetList(dict, "main_quest_world_masters");
		if (data_list == null)
			return null;
		
		int data_count = data_list.Count;
		MainQuestWorldMasters[] return_instances = new MainQuestWorldMasters[data_count];
		for(int i=0; i<data_count; ++i)
		{
			// An element that is not an IDictionary becomes null through as and is still passed to
			// the getters.
			IDictionary data_dict = data_list[i] as IDictionary;
			MainQuestWorldMasters master_instance = new MainQuestWorldMasters ();
			master_instance.m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id");
			master_instance.m_main_quest_chapter_masters_chapter_number = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_chapter_masters_chapter_number");
			master_instance.m_name = WWWReceivedBaseModel.GetString(data_dict, "name");
			master_instance.m_world_number = WWWReceivedBaseModel.GetInteger(data_dict, "world_number");
			master_instance.m_difficulty_type = WWWReceivedBaseModel.GetInteger(data_dict, "difficulty_type");
			master_instance.m_difficulty_lv = WWWReceivedBaseModel.GetInteger(data_dict, "difficulty_lv");
			master_instance.m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag");
			master_instance.m_description = WWWReceivedBaseModel.GetString(data_dict, "description");
			return_instances[i] = master_instance;
		}
		return return_instances;
	}

	/// <summary>
	/// Single-object variant: it uses GetDictionary under the same key, returns null when that
	/// returns null, and otherwise reads the same eight keys in the same order as the loop.
	/// </summary>
	public static MainQuestWorldMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary data_dict = WWWReceivedBaseModel.GetDictionary(dict, "main_quest_world_masters");
		if (data_dict == null)
			return null;
		
		MainQuestWorldMasters return_instance = new MainQuestWorldMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id"),
			m_main_quest_chapter_masters_chapter_number = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_chapter_masters_chapter_number"),
			m_name = WWWReceivedBaseModel.GetString(data_dict, "name"),
			m_world_number = WWWReceivedBaseModel.GetInteger(data_dict, "world_number"),
			m_difficulty_type = WWWReceivedBaseModel.GetInteger(data_dict, "difficulty_type"),
			m_difficulty_lv = WWWReceivedBaseModel.GetInteger(data_dict, "difficulty_lv"),
			m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag"),
			m_description = WWWReceivedBaseModel.GetString(data_dict, "description"),
		};
		return return_instance;
	}
}
