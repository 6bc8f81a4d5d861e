/*
 * Turns the "main_quest_enemy_group_priotity_masters" section of a received dictionary into
 * read-only MainQuestEnemyGroupPriorityMasters records. ConvertToModel builds an array from a
 * list, and ConvertToModelSingle builds one record from a single object. Each record holds six
 * integers and a description string, copied through the WWWReceivedBaseModel getters into private
 * fields that only these converters assign. Both converters share the section key and the
 * per-field key list, so they have to change together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;


public class MainQuestEnemyGroupPriorityMasters : IMasters
{
	private int m_id;
	/// <summary>
	/// These two id fields are stored as plain integers; nothing in this class looks up or checks a
	/// matching wave or enemies row.
	/// </summary>
	private int m_main_quest_wave_masters_id;
	private int m_main_quest_enemies_masters_group_id;
	private int m_max_appearance_number;
	private int m_priority;
	private int m_cancel_flag;
	private string m_description;
	
	/// <summary>
	/// Leaves the ints at 0 and the description at null; only the static converters can fill a
	/// record.
	/// </summary>
	public MainQuestEnemyGroupPriorityMasters() {}
	
	public int Id {get {return m_id;}}
	
	public int MainQuestWaveMastersId {get {return m_main_quest_wave_masters_id;}}
	
	public int MainQuestEnemiesMastersGroupId {get {return m_main_quest_enemies_masters_group_id;}}
	
	public int MaxAppearanceNumber {get {return m_max_appearance_number;}}
	
	public int Priority {get {return m_priority;}}
	
	public int CancelFlag {get {return m_cancel_flag;}}
	
	public string Description {get {return m_description;}}
	
	
	/// <summary>
	/// Returns null exactly when GetList returns null, and a zero-length array for an empty list;
	/// otherwise slot i of the result comes from element i of the list.
	/// </summary>
	public static MainQuestEnemyGroupPriorityMasters[] ConvertToModel(IDictionary dict)
	{
		// The section key is matched exactly as spelled here, and ConvertToModelSingle uses the
		// identical string, so a payload keyed any other way is found by neither method.
		IList data_list = WWWReceivedBaseModel.GetList(dict, "main_quest_enemy_group_priotity_masters");
		if (data_list == null)
			return null;
		
		int data_count = data_list.Count;
		MainQuestEnemyGroupPriorityMasters[] return_instances = new MainQuestEnemyGroupPriorityMasters[data_count];
		for(int i=0; i<data_count; ++i)
		{
			// An element that is not an IDictionary becomes null through as, and that null is
			// still passed to each getter.
			IDictionary data_dict = data_list[i] as IDictionary;
			MainQuestEnemyGroupPriorityMasters master_instance = new MainQuestEnemyGroupPriorityMasters ();
			master_instance.m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id");
			master_instance.m_main_quest_wave_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_wave_masters_id");
			master_instance.m_main_quest_enemies_masters_group_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_enemies_masters_group_id");
			master_instance.m_max_appearance_number = WWWReceivedBaseModel.GetInteger(data_dict, "max_appearance_number");
			master_instance.m_priority = WWWReceivedBaseModel.GetInteger(data_dict, "priority");
			master_instance.m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag");
			master_instance.m_description = WWWReceivedBaseModel.GetString(data_dict, "description");
			return_instances[i] = master_instance;
		}
		return return_instances;
	}

	/// <summary>
	/// Single-object variant: it uses GetDictionary under the same key, returns null when that
	/// returns null, and otherwise reads the same seven keys as the loop above.
	/// </summary>
	public static MainQuestEnemyGroupPriorityMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary data_dict = WWWReceivedBaseModel.GetDictionary(dict, "main_quest_enemy_group_priotity_masters");
		if (data_dict == null)
			return null;
		
		MainQuestEnemyGroupPriorityMasters return_instance = new MainQuestEnemyGroupPriorityMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(data_dict, "id"),
			m_main_quest_wave_masters_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_wave_masters_id"),
			m_main_quest_enemies_masters_group_id = WWWReceivedBaseModel.GetInteger(data_dict, "main_quest_enemies_masters_group_id"),
			m_max_appearance_number = WWWReceivedBaseModel.GetInteger(data_dict, "max_appearance_number"),
			m_priority = WWWReceivedBaseModel.GetInteger(data_dict, "priority"),
			m_cancel_flag = WWWReceivedBaseModel.GetInteger(data_dict, "cancel_flag"),
			m_description = WWWReceivedBaseModel.GetString(data_dict, "description"),
		};
		return return_instance;
	}
}
