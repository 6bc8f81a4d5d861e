/*
 * Reads rod material holdings, each a material master id plus a possession count, from the
 * "user_rod_materials" entry of a response. ConvertToModel builds one object per list element in
 * the same order, ConvertToModelSingle reads one dictionary under that key, and both return null
 * when the lookup yields null. Values are set only inside these converters, because the fields are
 * private and have getters only.
 */
using System.Collections;

public class CUserRodMaterials
{
	private int m_rod_material_masters_id;
	private int m_possession_number;

	// ======================================

	public CUserRodMaterials()
	{
	}

	// ======================================

	public int RodMaterialMastersId
	{
		get { return m_rod_material_masters_id; }
	}

	public int PossessionNumber
	{
		get { return m_possession_number; }
	}

	// ===================================================================
	public static CUserRodMaterials[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_rod_materials");
		if (list == null)
		{
			return null;
		}
		// An empty list gives an empty array, not null.
		int num = list.Count;
		CUserRodMaterials[] array = new CUserRodMaterials[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserRodMaterials cUserRodMaterials = new CUserRodMaterials();
			cUserRodMaterials.m_rod_material_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "rod_material_masters_id");
			cUserRodMaterials.m_possession_number = WWWReceivedBaseModel.GetInteger(dictionary, "possession_number");
			array[i] = cUserRodMaterials;
		}
		return array;
	}
	public static CUserRodMaterials ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_rod_materials");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserRodMaterials
		{
			m_rod_material_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "rod_material_masters_id"),
			m_possession_number = WWWReceivedBaseModel.GetInteger(dictionary, "possession_number")
		};
	}
}
