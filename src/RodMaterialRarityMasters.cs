/*
 * Builds read-only rarity records of an id, a name and a description from the
 * rod_material_rarity_masters section of the dictionary passed in. It returns either an array from
 * a list or one record from a single object under the same key.
 */
using System.Collections;
using System.Collections.Generic;


public class RodMaterialRarityMasters : IMasters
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
	/// Null from GetList gives null, an empty list gives a zero-length array, and element order is
	/// kept.
	/// </summary>
	public static RodMaterialRarityMasters[] ConvertToModel(IDictionary dict)
	{
		IList array = 
			WWWReceivedBaseModel.GetList(dict, "rod_material_rarity_masters");
		if (array == null)
			return null;
		int count = array.Count;
		RodMaterialRarityMasters[] mastersContainer = new RodMaterialRarityMasters[count];
		for (int i = 0; i < count; i++) {
			IDictionary d = array[i] as IDictionary;
			RodMaterialRarityMasters m = new RodMaterialRarityMasters();
			m.m_id = WWWReceivedBaseModel.GetInteger(d, "id");
			m.m_name = WWWReceivedBaseModel.GetString(d, "name");
			m.m_description = WWWReceivedBaseModel.GetString(d, "description");
			mastersContainer[i] = m;
		}
		return mastersContainer;
	}

	/// <summary>
	/// Returns null when no object is found under the key.
	/// </summary>
	public static RodMaterialRarityMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = 
			WWWReceivedBaseModel.GetDictionary(dict, "rod_material_rarity_masters");
		if (dictionary == null)
			return null;
		return new RodMaterialRarityMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"), m_name = WWWReceivedBaseModel.GetString(dictionary, "name"),
			m_description = WWWReceivedBaseModel.GetString(dictionary, "description")
		};
	}
}
