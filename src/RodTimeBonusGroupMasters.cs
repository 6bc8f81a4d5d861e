/*
 * Builds read-only time bonus group records from the rod_time_bonus_group_masters section of the
 * dictionary passed in. It returns either an array from a list or one record from a single object
 * under the same key. Each record holds its own id, a group id, a name and a bonus description.
 */
using System.Collections;
using System.Collections.Generic;


public class RodTimeBonusGroupMasters : IMasters
{
	private int m_id;
	/// <summary>
	/// The group id is read separately from id, so several records may share one group id; nothing
	/// here groups or checks them.
	/// </summary>
	private int m_group_id;
	private string m_name;
	private string m_bonus_description;

	public int Id
	{
		get { return this.m_id; }
	}

	public int GroupId
	{
		get { return this.m_group_id; }
	}

	public string Name
	{
		get { return this.m_name; }
	}

	public string BonusDescription
	{
		get { return this.m_bonus_description; }
	}

	/// <summary>
	/// Null from GetList returns null, and an empty list returns a zero-length array.
	/// </summary>
	public static RodTimeBonusGroupMasters[] ConvertToModel(IDictionary dict)
	{
		IList array = 
			WWWReceivedBaseModel.GetList(dict, "rod_time_bonus_group_masters");
		if (array == null)
			return null;
		int count = array.Count;
		RodTimeBonusGroupMasters[] mastersContainer = new RodTimeBonusGroupMasters[count];
		for (int i = 0; i < count; i++) {
			IDictionary d = array[i] as IDictionary;
			RodTimeBonusGroupMasters m = new RodTimeBonusGroupMasters();
			m.m_id = WWWReceivedBaseModel.GetInteger(d, "id");
			m.m_group_id = WWWReceivedBaseModel.GetInteger(d, "group_id");
			m.m_name = WWWReceivedBaseModel.GetString(d, "name");
			m.m_bonus_description = WWWReceivedBaseModel.GetString(d, "bonus_description");
			mastersContainer[i] = m;
		}
		return mastersContainer;
	}

	public static RodTimeBonusGroupMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = 
			WWWReceivedBaseModel.GetDictionary(dict, "rod_time_bonus_group_masters");
		if (dictionary == null)
			return null;
		return new RodTimeBonusGroupMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"), m_group_id = WWWReceivedBaseModel.GetInteger(dictionary, "group_id"),
			m_name = WWWReceivedBaseModel.GetString(dictionary, "name"), m_bonus_description = WWWReceivedBaseModel.GetString(dictionary, "bonus_description")
		};
	}
}
