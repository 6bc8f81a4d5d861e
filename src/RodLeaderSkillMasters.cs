/*
 * Builds read-only leader skill records from the dictionary passed in, under the key
 * rod_leader_skill_masters. ConvertToModel returns them as an array and ConvertToModelSingle as
 * one object. Each record carries an id, a client id, two texts, a type number and nine integer
 * arguments, all set only inside the static converters and exposed through getters. The layout
 * matches the second argument group of RodFeverSkillMasters, without the f_ group or the effect
 * name.
 */
using System.Collections;
using System.Collections.Generic;


public class RodLeaderSkillMasters : IMasters
{
	private int m_id;
	private int m_client_id;
	private string m_name;
	private string m_explain;
	/// <summary>
	/// The type number and the nine arguments after it are stored as read; no argument is validated
	/// or linked to the type number here.
	/// </summary>
	private int m_type_no;
	private int m_args_01;
	private int m_args_02;
	private int m_args_03;
	private int m_args_04;
	private int m_args_05;
	private int m_args_06;
	private int m_args_07;
	private int m_args_08;
	private int m_args_09;

	public int Id
	{
		get { return this.m_id; }
	}

	public int ClientId
	{
		get { return this.m_client_id; }
	}

	public string Name
	{
		get { return this.m_name; }
	}

	public string Explain
	{
		get { return this.m_explain; }
	}

	public int TypeNo
	{
		get { return this.m_type_no; }
	}

	public int Args01
	{
		get { return this.m_args_01; }
	}

	public int Args02
	{
		get { return this.m_args_02; }
	}

	public int Args03
	{
		get { return this.m_args_03; }
	}

	public int Args04
	{
		get { return this.m_args_04; }
	}

	public int Args05
	{
		get { return this.m_args_05; }
	}

	public int Args06
	{
		get { return this.m_args_06; }
	}

	public int Args07
	{
		get { return this.m_args_07; }
	}

	public int Args08
	{
		get { return this.m_args_08; }
	}

	public int Args09
	{
		get { return this.m_args_09; }
	}

	/// <summary>
	/// Null from GetList returns null, while an empty list returns a zero-length array. Otherwise
	/// slot i holds the record built from element i.
	/// </summary>
	public static RodLeaderSkillMasters[] ConvertToModel(IDictionary dict)
	{
		IList array = 
			WWWReceivedBaseModel.GetList(dict, "rod_leader_skill_masters");
		if (array == null)
			return null;
		int count = array.Count;
		RodLeaderSkillMasters[] mastersContainer = new RodLeaderSkillMasters[count];
		for (int i = 0; i < count; i++) {
			// An element that is not a dictionary becomes null here and is still passed to the
			// getters.
			IDictionary d = array[i] as IDictionary;
			RodLeaderSkillMasters m = new RodLeaderSkillMasters();
			m.m_id = WWWReceivedBaseModel.GetInteger(d, "id");
			m.m_client_id = WWWReceivedBaseModel.GetInteger(d, "client_id");
			m.m_name = WWWReceivedBaseModel.GetString(d, "name");
			m.m_explain = WWWReceivedBaseModel.GetString(d, "explain");
			m.m_type_no = WWWReceivedBaseModel.GetInteger(d, "type_no");
			m.m_args_01 = WWWReceivedBaseModel.GetInteger(d, "args_01");
			m.m_args_02 = WWWReceivedBaseModel.GetInteger(d, "args_02");
			m.m_args_03 = WWWReceivedBaseModel.GetInteger(d, "args_03");
			m.m_args_04 = WWWReceivedBaseModel.GetInteger(d, "args_04");
			m.m_args_05 = WWWReceivedBaseModel.GetInteger(d, "args_05");
			m.m_args_06 = WWWReceivedBaseModel.GetInteger(d, "args_06");
			m.m_args_07 = WWWReceivedBaseModel.GetInteger(d, "args_07");
			m.m_args_08 = WWWReceivedBaseModel.GetInteger(d, "args_08");
			m.m_args_09 = WWWReceivedBaseModel.GetInteger(d, "args_09");
			mastersContainer[i] = m;
		}
		return mastersContainer;
	}

	/// <summary>
	/// Reads a single object under the same key the list form uses, so keep both key sets in step
	/// when a field is added.
	/// </summary>
	public static RodLeaderSkillMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = 
			WWWReceivedBaseModel.GetDictionary(dict, "rod_leader_skill_masters");
		if (dictionary == null)
			return null;
		return new RodLeaderSkillMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"), m_client_id = WWWReceivedBaseModel.GetInteger(dictionary, "client_id"),
			m_name = WWWReceivedBaseModel.GetString(dictionary, "name"), m_explain = WWWReceivedBaseModel.GetString(dictionary, "explain"),
			m_type_no = WWWReceivedBaseModel.GetInteger(dictionary, "type_no"), m_args_01 = WWWReceivedBaseModel.GetInteger(dictionary, "args_01"),
			m_args_02 = WWWReceivedBaseModel.GetInteger(dictionary, "args_02"), m_args_03 = WWWReceivedBaseModel.GetInteger(dictionary, "args_03"),
			m_args_04 = WWWReceivedBaseModel.GetInteger(dictionary, "args_04"), m_args_05 = WWWReceivedBaseModel.GetInteger(dictionary, "args_05"),
			m_args_06 = WWWReceivedBaseModel.GetInteger(dictionary, "args_06"), m_args_07 = WWWReceivedBaseModel.GetInteger(dictionary, "args_07"),
			m_args_08 = WWWReceivedBaseModel.GetInteger(dictionary, "args_08"), m_args_09 = WWWReceivedBaseModel.GetInteger(dictionary, "args_09")
		};
	}
}
