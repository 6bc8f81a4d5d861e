/*
 * Builds read-only series records of an id, a name and a description from the rod_series_masters
 * section of the dictionary passed in. It returns either an array from a list or one record from a
 * single object under the same key.
 */
using System.Collections;
using System.Collections.Generic;


public class RodSeriesMasters : IMasters
{
	private int m_id;
	private string m_name;
	private string m_description;

	public int Id
	{
		get { return this.m_id; }
	}

	public string Name
	{
		get { return this.m_name; }
	}

	public string Description
	{
		get { return this.m_description; }
	}

	/// <summary>
	/// A null list lookup returns null rather than an empty array. Each element, in order, becomes
	/// one record.
	/// </summary>
	public static RodSeriesMasters[] ConvertToModel(IDictionary dict)
	{
		IList array = 
			WWWReceivedBaseModel.GetList(dict, "rod_series_masters");
		if (array == null)
			return null;
		int count = array.Count;
		RodSeriesMasters[] mastersContainer = new RodSeriesMasters[count];
		for (int i = 0; i < count; i++) {
			// An element that is not a dictionary casts to null and is still passed to the
			// getters.
			IDictionary d = array[i] as IDictionary;
			RodSeriesMasters m = new RodSeriesMasters();
			m.m_id = WWWReceivedBaseModel.GetInteger(d, "id");
			m.m_name = WWWReceivedBaseModel.GetString(d, "name");
			m.m_description = WWWReceivedBaseModel.GetString(d, "description");
			mastersContainer[i] = m;
		}
		return mastersContainer;
	}

	public static RodSeriesMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = 
			WWWReceivedBaseModel.GetDictionary(dict, "rod_series_masters");
		if (dictionary == null)
			return null;
		return new RodSeriesMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"), m_name = WWWReceivedBaseModel.GetString(dictionary, "name"),
			m_description = WWWReceivedBaseModel.GetString(dictionary, "description")
		};
	}
}
