/*
 * Turns the dictionary passed in into read-only records for one table of skill settings.
 * ConvertToModel reads the list stored under rod_fever_skill_masters and builds one record per
 * element, in list order. ConvertToModelSingle reads one object under the same key. Both write the
 * private fields directly, which the class allows from its own static methods, and the properties
 * only have getters, so a record does not change after conversion. Each value is fetched by its
 * snake_case key through the WWWReceivedBaseModel helpers.
 */
using System.Collections;
using System.Collections.Generic;


public class RodFeverSkillMasters : IMasters
{
	private int m_id;
	private int m_client_id;
	private string m_name;
	private string m_explain;
	/// <summary>
	/// Starts a first group made of a type number plus nine integer arguments, read from keys
	/// prefixed f_. The group starting at m_type_no mirrors it without the prefix. Nothing here
	/// ties any argument to a type number, so interpreting them is left to callers.
	/// </summary>
	private int m_f_type_no;
	private int m_f_args_01;
	private int m_f_args_02;
	private int m_f_args_03;
	private int m_f_args_04;
	private int m_f_args_05;
	private int m_f_args_06;
	private int m_f_args_07;
	private int m_f_args_08;
	private int m_f_args_09;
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
	/// <summary>
	/// Kept as the raw string read from eff_name; it is not resolved or checked here.
	/// </summary>
	private string m_eff_name;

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

	public int FTypeNo
	{
		get { return this.m_f_type_no; }
	}

	public int FArgs01
	{
		get { return this.m_f_args_01; }
	}

	public int FArgs02
	{
		get { return this.m_f_args_02; }
	}

	public int FArgs03
	{
		get { return this.m_f_args_03; }
	}

	public int FArgs04
	{
		get { return this.m_f_args_04; }
	}

	public int FArgs05
	{
		get { return this.m_f_args_05; }
	}

	public int FArgs06
	{
		get { return this.m_f_args_06; }
	}

	public int FArgs07
	{
		get { return this.m_f_args_07; }
	}

	public int FArgs08
	{
		get { return this.m_f_args_08; }
	}

	public int FArgs09
	{
		get { return this.m_f_args_09; }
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

	public string EffName
	{
		get { return this.m_eff_name; }
	}

	/// <summary>
	/// Returns null, not an empty array, when GetList gives null for the key, so callers must tell
	/// a missing table from an empty one. An empty list yields a zero-length array. The result has
	/// exactly array.Count slots, and slot i is built from element i, so source order is kept.
	/// </summary>
	public static RodFeverSkillMasters[] ConvertToModel(IDictionary dict)
	{
		IList array = 
			WWWReceivedBaseModel.GetList(dict, "rod_fever_skill_masters");
		if (array == null)
			return null;
		int count = array.Count;
		RodFeverSkillMasters[] mastersContainer = new RodFeverSkillMasters[count];
		for (int i = 0; i < count; i++) {
			// The as cast gives null for an element that is not a dictionary, and that null is
			// then passed to every getter below rather than skipped.
			IDictionary d = array[i] as IDictionary;
			RodFeverSkillMasters m = new RodFeverSkillMasters();
			m.m_id = WWWReceivedBaseModel.GetInteger(d, "id");
			m.m_client_id = WWWReceivedBaseModel.GetInteger(d, "client_id");
			m.m_name = WWWReceivedBaseModel.GetString(d, "name");
			m.m_explain = WWWReceivedBaseModel.GetString(d, "explain");
			m.m_f_type_no = WWWReceivedBaseModel.GetInteger(d, "f_type_no");
			m.m_f_args_01 = WWWReceivedBaseModel.GetInteger(d, "f_args_01");
			m.m_f_args_02 = WWWReceivedBaseModel.GetInteger(d, "f_args_02");
			m.m_f_args_03 = WWWReceivedBaseModel.GetInteger(d, "f_args_03");
			m.m_f_args_04 = WWWReceivedBaseModel.GetInteger(d, "f_args_04");
			m.m_f_args_05 = WWWReceivedBaseModel.GetInteger(d, "f_args_05");
			m.m_f_args_06 = WWWReceivedBaseModel.GetInteger(d, "f_args_06");
			m.m_f_args_07 = WWWReceivedBaseModel.GetInteger(d, "f_args_07");
			m.m_f_args_08 = WWWReceivedBaseModel.GetInteger(d, "f_args_08");
			m.m_f_args_09 = WWWReceivedBaseModel.GetInteger(d, "f_args_09");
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
			m.m_eff_name = WWWReceivedBaseModel.GetString(d, "eff_name");
			// Every slot is filled before the return, so the array holds no null entries.
			mastersContainer[i] = m;
		}
		return mastersContainer;
	}

	/// <summary>
	/// Uses GetDictionary with the same key as ConvertToModel, so it expects one object there
	/// instead of a list, and a null lookup returns null. The field set and key names match the
	/// list form, so a key added to one method must be added to the other, or single and list
	/// records will differ.
	/// </summary>
	public static RodFeverSkillMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = 
			WWWReceivedBaseModel.GetDictionary(dict, "rod_fever_skill_masters");
		if (dictionary == null)
			return null;
		return new RodFeverSkillMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"), m_client_id = WWWReceivedBaseModel.GetInteger(dictionary, "client_id"),
			m_name = WWWReceivedBaseModel.GetString(dictionary, "name"), m_explain = WWWReceivedBaseModel.GetString(dictionary, "explain"),
			m_f_type_no = WWWReceivedBaseModel.GetInteger(dictionary, "f_type_no"), m_f_args_01 = WWWReceivedBaseModel.GetInteger(dictionary, "f_args_01"),
			m_f_args_02 = WWWReceivedBaseModel.GetInteger(dictionary, "f_args_02"), m_f_args_03 = WWWReceivedBaseModel.GetInteger(dictionary, "f_args_03"),
			m_f_args_04 = WWWReceivedBaseModel.GetInteger(dictionary, "f_args_04"), m_f_args_05 = WWWReceivedBaseModel.GetInteger(dictionary, "f_args_05"),
			m_f_args_06 = WWWReceivedBaseModel.GetInteger(dictionary, "f_args_06"), m_f_args_07 = WWWReceivedBaseModel.GetInteger(dictionary, "f_args_07"),
			m_f_args_08 = WWWReceivedBaseModel.GetInteger(dictionary, "f_args_08"), m_f_args_09 = WWWReceivedBaseModel.GetInteger(dictionary, "f_args_09"),
			m_type_no = WWWReceivedBaseModel.GetInteger(dictionary, "type_no"), m_args_01 = WWWReceivedBaseModel.GetInteger(dictionary, "args_01"),
			m_args_02 = WWWReceivedBaseModel.GetInteger(dictionary, "args_02"), m_args_03 = WWWReceivedBaseModel.GetInteger(dictionary, "args_03"),
			m_args_04 = WWWReceivedBaseModel.GetInteger(dictionary, "args_04"), m_args_05 = WWWReceivedBaseModel.GetInteger(dictionary, "args_05"),
			m_args_06 = WWWReceivedBaseModel.GetInteger(dictionary, "args_06"), m_args_07 = WWWReceivedBaseModel.GetInteger(dictionary, "args_07"),
			m_args_08 = WWWReceivedBaseModel.GetInteger(dictionary, "args_08"), m_args_09 = WWWReceivedBaseModel.GetInteger(dictionary, "args_09"),
			m_eff_name = WWWReceivedBaseModel.GetString(dictionary, "eff_name")
		};
	}
}
