/*
 * Reads the rod_material_lineage_type_masters list from the dictionary passed in into read-only
 * records of an id, a name and a description, one per element in list order. The converter is
 * spelled CovertToModel, so callers must use that exact name. It returns null when the list lookup
 * gives null, and a zero-length array for an empty list.
 */
using System.Collections;
using System.Collections.Generic;


public class RodMaterialLineageTypeMasters : IMasters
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

	public static RodMaterialLineageTypeMasters[] CovertToModel(IDictionary dict)
	{
		IList array = 
			WWWReceivedBaseModel.GetList(dict, "rod_material_lineage_type_masters");
		if (array == null)
			return null;
		int count = array.Count;
		RodMaterialLineageTypeMasters[] mastersContainer = new RodMaterialLineageTypeMasters[count];
		for (int i = 0; i < count; i++) {
			IDictionary d = array[i] as IDictionary;
			RodMaterialLineageTypeMasters m = new RodMaterialLineageTypeMasters();
			m.m_id = WWWReceivedBaseModel.GetInteger(d, "id");
			m.m_name = WWWReceivedBaseModel.GetString(d, "name");
			m.m_description = WWWReceivedBaseModel.GetString(d, "description");
			mastersContainer[i] = m;
		}
		return mastersContainer;
	}
}
