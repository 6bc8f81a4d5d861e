/*
 * Maps the rod_masters section of the dictionary passed in to read-only rod records, one per list
 * element through ConvertToModel or a single object through ConvertToModelSingle. Many fields are
 * integers read from keys ending in _masters_id, alongside costs, graphic numbers and texts. They
 * are kept as plain numbers: nothing here looks them up or checks that a matching record exists,
 * so resolving them, for example against RodSeriesMasters.Id, is up to the caller.
 */
using System.Collections;
using System.Collections.Generic;


public class RodMasters : IMasters
{
	private int m_id;
	private string m_name;
	/// <summary>
	/// Stored as read from rod_series_masters_id; no RodSeriesMasters instance is attached.
	/// </summary>
	private int m_rod_series_masters_id;
	/// <summary>
	/// The extend number and stage are two separate integers, and no relation between them is
	/// enforced here.
	/// </summary>
	private int m_extend_number;
	private int m_extend_stage;
	private int m_attribute_type_masters_id;
	private int m_rod_graphic_no;
	private int m_hook_graphic_no;
	/// <summary>
	/// A cost value copied as is, with no range check, so zero or negative values pass through.
	/// </summary>
	private int m_spiritual_power_cost;
	/// <summary>
	/// The priestess and fever skill ids are plain integers; the fever one is not resolved to a
	/// RodFeverSkillMasters record here.
	/// </summary>
	private int m_priestess_skill_masters_id;
	private int m_fever_skill_masters_id;
	private int m_rod_time_bonus_group_masters_id;
	/// <summary>
	/// Five fixed material slots, each an id paired with a spend value from keys that share the
	/// same number, for example material_03__rod_material_masters_id with material_03_spend_value.
	/// The two halves are read independently, so an id without a spend value, or the reverse, is
	/// kept as whatever the getter returns. The id keys contain a double underscore, and the field
	/// names copy it.
	/// </summary>
	private int m_material_01__rod_material_masters_id;
	private int m_material_01_spend_value;
	private int m_material_02__rod_material_masters_id;
	private int m_material_02_spend_value;
	private int m_material_03__rod_material_masters_id;
	private int m_material_03_spend_value;
	private int m_material_04__rod_material_masters_id;
	private int m_material_04_spend_value;
	private int m_material_05__rod_material_masters_id;
	private int m_material_05_spend_value;
	/// <summary>
	/// The coin cost is separate from the material slots and is not combined with them here.
	/// </summary>
	private int m_spend_coin;
	private string m_description;

	public int Id
	{
		get { return this.m_id; }
	}

	public string Name
	{
		get { return this.m_name; }
	}

	public int RodSeriesMastersId
	{
		get { return this.m_rod_series_masters_id; }
	}

	public int ExtendNumber
	{
		get { return this.m_extend_number; }
	}

	public int ExtendStage
	{
		get { return this.m_extend_stage; }
	}

	public int AttributeTypeMastersId
	{
		get { return this.m_attribute_type_masters_id; }
	}

	public int RodGraphicNo
	{
		get { return this.m_rod_graphic_no; }
	}

	public int HookGraphicNo
	{
		get { return this.m_hook_graphic_no; }
	}

	public int SpiritualPowerCost
	{
		get { return this.m_spiritual_power_cost; }
	}

	public int PriestessSkillMastersId
	{
		get { return this.m_priestess_skill_masters_id; }
	}

	public int FeverSkillMastersId
	{
		get { return this.m_fever_skill_masters_id; }
	}

	public int RodTimeBonusGroupMastersId
	{
		get { return this.m_rod_time_bonus_group_masters_id; }
	}

	/// <summary>
	/// The slot getters follow the field pairs. A caller that sums costs must walk all five slots
	/// itself, because no collection view of them is offered.
	/// </summary>
	public int Material01RodMaterialMastersId
	{
		get { return this.m_material_01__rod_material_masters_id; }
	}

	public int Material01SpendValue
	{
		get { return this.m_material_01_spend_value; }
	}

	public int Material02RodMaterialMastersId
	{
		get { return this.m_material_02__rod_material_masters_id; }
	}

	public int Material02SpendValue
	{
		get { return this.m_material_02_spend_value; }
	}

	public int Material03RodMaterialMastersId
	{
		get { return this.m_material_03__rod_material_masters_id; }
	}

	public int Material03SpendValue
	{
		get { return this.m_material_03_spend_value; }
	}

	public int Material04RodMaterialMastersId
	{
		get { return this.m_material_04__rod_material_masters_id; }
	}

	public int Material04SpendValue
	{
		get { return this.m_material_04_spend_value; }
	}

	public int Material05RodMaterialMastersId
	{
		get { return this.m_material_05__rod_material_masters_id; }
	}

	public int Material05SpendValue
	{
		get { return this.m_material_05_spend_value; }
	}

	public int SpendCoin
	{
		get { return this.m_spend_coin; }
	}

	public string Description
	{
		get { return this.m_description; }
	}

	/// <summary>
	/// Null from GetList returns null rather than an empty array. Otherwise the result has one
	/// non-null record per list element, in list order, and an empty list gives a zero-length
	/// array.
	/// </summary>
	public static RodMasters[] ConvertToModel(IDictionary dict)
	{
		IList array = 
			WWWReceivedBaseModel.GetList(dict, "rod_masters");
		if (array == null)
			return null;
		int count = array.Count;
		RodMasters[] mastersContainer = new RodMasters[count];
		for (int i = 0; i < count; i++) {
			// An element that is not a dictionary casts to null, and that null reaches every
			// getter call below.
			IDictionary d = array[i] as IDictionary;
			RodMasters m = new RodMasters();
			m.m_id = WWWReceivedBaseModel.GetInteger(d, "id");
			m.m_name = WWWReceivedBaseModel.GetString(d, "name");
			m.m_rod_series_masters_id = WWWReceivedBaseModel.GetInteger(d, "rod_series_masters_id");
			m.m_extend_number = WWWReceivedBaseModel.GetInteger(d, "extend_number");
			m.m_extend_stage = WWWReceivedBaseModel.GetInteger(d, "extend_stage");
			m.m_attribute_type_masters_id = WWWReceivedBaseModel.GetInteger(d, "attribute_type_masters_id");
			m.m_rod_graphic_no = WWWReceivedBaseModel.GetInteger(d, "rod_graphic_no");
			m.m_hook_graphic_no = WWWReceivedBaseModel.GetInteger(d, "hook_graphic_no");
			m.m_spiritual_power_cost = WWWReceivedBaseModel.GetInteger(d, "spiritual_power_cost");
			m.m_priestess_skill_masters_id = WWWReceivedBaseModel.GetInteger(d, "priestess_skill_masters_id");
			m.m_fever_skill_masters_id = WWWReceivedBaseModel.GetInteger(d, "fever_skill_masters_id");
			m.m_rod_time_bonus_group_masters_id = WWWReceivedBaseModel.GetInteger(d, "rod_time_bonus_group_masters_id");
			// Each material id and its spend value are read with their own key, so the pairing
			// relies only on matching slot numbers.
			m.m_material_01__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(d, "material_01__rod_material_masters_id");
			m.m_material_01_spend_value = WWWReceivedBaseModel.GetInteger(d, "material_01_spend_value");
			m.m_material_02__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(d, "material_02__rod_material_masters_id");
			m.m_material_02_spend_value = WWWReceivedBaseModel.GetInteger(d, "material_02_spend_value");
			m.m_material_03__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(d, "material_03__rod_material_masters_id");
			m.m_material_03_spend_value = WWWReceivedBaseModel.GetInteger(d, "material_03_spend_value");
			m.m_material_04__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(d, "material_04__rod_material_masters_id");
			m.m_material_04_spend_value = WWWReceivedBaseModel.GetInteger(d, "material_04_spend_value");
			m.m_material_05__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(d, "material_05__rod_material_masters_id");
			m.m_material_05_spend_value = WWWReceivedBaseModel.GetInteger(d, "material_05_spend_value");
			m.m_spend_coin = WWWReceivedBaseModel.GetInteger(d, "spend_coin");
			m.m_description = WWWReceivedBaseModel.GetString(d, "description");
			mastersContainer[i] = m;
		}
		return mastersContainer;
	}

	/// <summary>
	/// Reads one object under rod_masters with GetDictionary instead of a list, and returns null
	/// when that lookup is null. It repeats all twenty-four key names of the list form, so a key
	/// change must be made in both places.
	/// </summary>
	public static RodMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = 
			WWWReceivedBaseModel.GetDictionary(dict, "rod_masters");
		if (dictionary == null)
			return null;
		return new RodMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"), m_name = WWWReceivedBaseModel.GetString(dictionary, "name"),
			m_rod_series_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "rod_series_masters_id"), m_extend_number = WWWReceivedBaseModel.GetInteger(dictionary, "extend_number"),
			m_extend_stage = WWWReceivedBaseModel.GetInteger(dictionary, "extend_stage"), m_attribute_type_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "attribute_type_masters_id"),
			m_rod_graphic_no = WWWReceivedBaseModel.GetInteger(dictionary, "rod_graphic_no"), m_hook_graphic_no = WWWReceivedBaseModel.GetInteger(dictionary, "hook_graphic_no"),
			m_spiritual_power_cost = WWWReceivedBaseModel.GetInteger(dictionary, "spiritual_power_cost"), m_priestess_skill_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "priestess_skill_masters_id"),
			m_fever_skill_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "fever_skill_masters_id"), m_rod_time_bonus_group_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "rod_time_bonus_group_masters_id"),
			m_material_01__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "material_01__rod_material_masters_id"), m_material_01_spend_value = WWWReceivedBaseModel.GetInteger(dictionary, "material_01_spend_value"),
			m_material_02__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "material_02__rod_material_masters_id"), m_material_02_spend_value = WWWReceivedBaseModel.GetInteger(dictionary, "material_02_spend_value"),
			m_material_03__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "material_03__rod_material_masters_id"), m_material_03_spend_value = WWWReceivedBaseModel.GetInteger(dictionary, "material_03_spend_value"),
			m_material_04__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "material_04__rod_material_masters_id"), m_material_04_spend_value = WWWReceivedBaseModel.GetInteger(dictionary, "material_04_spend_value"),
			m_material_05__rod_material_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "material_05__rod_material_masters_id"), m_material_05_spend_value = WWWReceivedBaseModel.GetInteger(dictionary, "material_05_spend_value"),
			m_spend_coin = WWWReceivedBaseModel.GetInteger(dictionary, "spend_coin"), m_description = WWWReceivedBaseModel.GetString(dictionary, "description")
		};
	}
}
