/*
 * Converts the rod_material_masters section of the dictionary passed in into read-only material
 * records, as an array through ConvertToModel or as one record through ConvertToModelSingle. Each
 * record carries three integer ids read from keys ending in _masters_id, a graphic number and
 * three texts. Fields are set only inside the two static converters and are read back through
 * getters.
 */
using System.Collections;
using System.Collections.Generic;


public class RodMaterialMasters : IMasters
{
	private int m_id;
	/// <summary>
	/// The three _masters_id fields are stored as plain integers; nothing here checks that a
	/// matching lineage, attribute or rarity record exists.
	/// </summary>
	private int m_rod_material_lineage_type_masters_id;
	private int m_attribute_type_masters_id;
	private int m_rod_material_rarity_masters_id;
	private string m_name;
	private string m_ingame_text;
	private int m_graphic_no;
	private string m_detail_text;

	public int Id
	{
		get { return this.m_id; }
	}

	public int RodMaterialLineageTypeMastersId
	{
		get { return this.m_rod_material_lineage_type_masters_id; }
	}

	public int AttributeTypeMastersId
	{
		get { return this.m_attribute_type_masters_id; }
	}

	public int RodMaterialRarityMastersId
	{
		get { return this.m_rod_material_rarity_masters_id; }
	}

	public string Name
	{
		get { return this.m_name; }
	}

	public string IngameText
	{
		get { return this.m_ingame_text; }
	}

	public int GraphicNo
	{
		get { return this.m_graphic_no; }
	}

	public string DetailText
	{
		get { return this.m_detail_text; }
	}

	/// <summary>
	/// Returns null when GetList gives null, and a zero-length array for an empty list. Otherwise
	/// record i comes from element i.
	/// </summary>
	public static RodMaterialMasters[] ConvertToModel(IDictionary dict)
	{
		IList array = 
			WWWReceivedBaseModel.GetList(dict, "rod_material_masters");
		if (array == null)
			return null;
		int count = array.Count;
		RodMaterialMasters[] mastersContainer = new RodMaterialMasters[count];
		for (int i = 0; i < count; i++) {
			// Non-dictionary elements turn into null here and are still passed to the getters.
			IDictionary d = array[i] as IDictionary;
			RodMaterialMasters m = new RodMaterialMasters();
			m.m_id = WWWReceivedBaseModel.GetInteger(d, "id");
			m.m_rod_material_lineage_type_masters_id = WWWReceivedBaseModel.GetInteger(d, "rod_material_lineage_type_masters_id");
			m.m_attribute_type_masters_id = WWWReceivedBaseModel.GetInteger(d, "attribute_type_masters_id");
			m.m_rod_material_rarity_masters_id = WWWReceivedBaseModel.GetInteger(d, "rod_material_rarity_masters_id");
			m.m_name = WWWReceivedBaseModel.GetString(d, "name");
			m.m_ingame_text = WWWReceivedBaseModel.GetString(d, "ingame_text");
			m.m_graphic_no = WWWReceivedBaseModel.GetInteger(d, "graphic_no");
			m.m_detail_text = WWWReceivedBaseModel.GetString(d, "detail_text");
			mastersContainer[i] = m;
		}
		return mastersContainer;
	}

	/// <summary>
	/// Reads one object, not a list, under the same key. The eight key names must stay in step with
	/// the list form.
	/// </summary>
	public static RodMaterialMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = 
			WWWReceivedBaseModel.GetDictionary(dict, "rod_material_masters");
		if (dictionary == null)
			return null;
		return new RodMaterialMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"), m_rod_material_lineage_type_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "rod_material_lineage_type_masters_id"),
			m_attribute_type_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "attribute_type_masters_id"), m_rod_material_rarity_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "rod_material_rarity_masters_id"),
			m_name = WWWReceivedBaseModel.GetString(dictionary, "name"), m_ingame_text = WWWReceivedBaseModel.GetString(dictionary, "ingame_text"),
			m_graphic_no = WWWReceivedBaseModel.GetInteger(dictionary, "graphic_no"), m_detail_text = WWWReceivedBaseModel.GetString(dictionary, "detail_text")
		};
	}
}
