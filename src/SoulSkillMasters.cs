/*
 * Converts a decoded server response into SoulSkillMasters records. Each record holds an id, three
 * strings, a skill type number, a trigger type number with nine trigger arguments, and an effect
 * type number with nine effect arguments. ConvertToModel walks the list under "soul_skill_masters"
 * and builds one record per element in list order, while ConvertToModelSingle reads one dictionary
 * under the same key. Both methods copy the same 25 keys in the same order, so a new field has to
 * be added to both. No trigger or effect number is interpreted here; the raw integers go to
 * whatever code reads the record.
 */
using System.Collections;




public class SoulSkillMasters : IMasters
{
	private int m_id;
	public	int	 Id { get{ return	this.m_id; } }

	/// <summary>
	/// The three text fields are read with GetString; every other field in this class is an integer
	/// read with GetInteger.
	/// </summary>
	private string m_name;
	public	string	 Name { get{ return	this.m_name; } }

	/// <summary>
	/// The outgame and ingame descriptions come from separate keys, so each record carries two
	/// independent texts.
	/// </summary>
	private string m_description_outgame;
	public	string	 DecriptionOutgame { get{ return	this.m_description_outgame; } }

	private string m_description_ingame;
	public	string	 DecriptionIngame { get{ return	this.m_description_ingame; } }

	private int m_skill_type_no;
	public	int	 SkillTypeNo { get{ return	this.m_skill_type_no; } }

	/// <summary>
	/// The trigger type number and the nine trigger arguments after it are copied as raw integers;
	/// which arguments matter for a given trigger type is not decided in this class.
	/// </summary>
	private int m_trigger_type_no;
	public	int	 TriggerTypeNo { get{ return	this.m_trigger_type_no; } }

	/// <summary>
	/// Trigger arguments occupy nine fixed numbered slots, 01 to 09, each its own field; a tenth
	/// value in the payload would be ignored because only these keys are read.
	/// </summary>
	private int m_trigger_args_01;
	public	int	 TriggerArgs01 { get{ return	this.m_trigger_args_01; } }

	private int m_trigger_args_02;
	public	int	 TriggerArgs02 { get{ return	this.m_trigger_args_02; } }

	private int m_trigger_args_03;
	public	int	 TriggerArgs03 { get{ return	this.m_trigger_args_03; } }

	private int m_trigger_args_04;
	public	int	 TriggerArgs04 { get{ return	this.m_trigger_args_04; } }

	private int m_trigger_args_05;
	public	int	 TriggerArgs05 { get{ return	this.m_trigger_args_05; } }

	private int m_trigger_args_06;
	public	int	 TriggerArgs06 { get{ return	this.m_trigger_args_06; } }

	private int m_trigger_args_07;
	public	int	 TriggerArgs07 { get{ return	this.m_trigger_args_07; } }

	private int m_trigger_args_08;
	public	int	 TriggerArgs08 { get{ return	this.m_trigger_args_08; } }

	private int m_trigger_args_09;
	public	int	 TriggerArgs09 { get{ return	this.m_trigger_args_09; } }

	/// <summary>
	/// The effect data follows the same layout as the trigger block: one type number followed by
	/// nine numbered argument slots, each read by its own key.
	/// </summary>
	private int m_effect_type_no;
	public	int	 EffectTypeNo { get{ return	this.m_effect_type_no; } }

	private int m_args_01;
	public	int	 Args01 { get{ return	this.m_args_01; } }

	private int m_args_02;
	public	int	 Args02 { get{ return	this.m_args_02; } }

	private int m_args_03;
	public	int	 Args03 { get{ return	this.m_args_03; } }

	private int m_args_04;
	public	int	 Args04 { get{ return	this.m_args_04; } }

	private int m_args_05;
	public	int	 Args05 { get{ return	this.m_args_05; } }

	private int m_args_06;
	public	int	 Args06 { get{ return	this.m_args_06; } }

	private int m_args_07;
	public	int	 Args07 { get{ return	this.m_args_07; } }

	private int m_args_08;
	public	int	 Args08 { get{ return	this.m_args_08; } }

	private int m_args_09;
	public	int	 Args09 { get{ return	this.m_args_09; } }

	public static SoulSkillMasters[] ConvertToModel(IDictionary dict)
	{
		// Returns null when the list is absent; a present but empty list gives a zero-length
		// array, so callers can tell the two apart.
		IList api_list = WWWReceivedBaseModel.GetList(dict, "soul_skill_masters");
		if(api_list == null)
			return null;

		int count = api_list.Count;
		SoulSkillMasters[] result = new SoulSkillMasters[count];
		
		for(int i = 0;i < count;++i)
		{
			// Each element is cast to IDictionary with as; an element of another type gives null,
			// which is passed unchanged to all 25 getter calls below.
			IDictionary soul_skill_masters_dict = api_list[i] as IDictionary;
			SoulSkillMasters data = new SoulSkillMasters();

			// Keys are read in declaration order, and keeping that order identical to
			// ConvertToModelSingle makes the two methods easy to compare when a field changes.
			data.m_id = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"id");
			data.m_name = WWWReceivedBaseModel.GetString(soul_skill_masters_dict,"name");
			data.m_description_outgame = WWWReceivedBaseModel.GetString(soul_skill_masters_dict,"description_outgame");
			data.m_description_ingame = WWWReceivedBaseModel.GetString(soul_skill_masters_dict,"description_ingame");
			data.m_skill_type_no = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"skill_type_no");
			data.m_trigger_type_no = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_type_no");
			data.m_trigger_args_01 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_01");
			data.m_trigger_args_02 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_02");
			data.m_trigger_args_03 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_03");
			data.m_trigger_args_04 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_04");
			data.m_trigger_args_05 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_05");
			data.m_trigger_args_06 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_06");
			data.m_trigger_args_07 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_07");
			data.m_trigger_args_08 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_08");
			data.m_trigger_args_09 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_09");
			data.m_effect_type_no = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"effect_type_no");
			data.m_args_01 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_01");
			data.m_args_02 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_02");
			data.m_args_03 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_03");
			data.m_args_04 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_04");
			data.m_args_05 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_05");
			data.m_args_06 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_06");
			data.m_args_07 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_07");
			data.m_args_08 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_08");
			data.m_args_09 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_09");

			result[i] = data;
		}
		return result;
	}

	public static SoulSkillMasters ConvertToModelSingle(IDictionary dict)
	{
		// Reads the same key as ConvertToModel, but as one dictionary; a null result ends the
		// method before any record is created.
		IDictionary soul_skill_masters_dict = WWWReceivedBaseModel.GetDictionary(dict,"soul_skill_masters");
		if(soul_skill_masters_dict == null)
			return null;

		SoulSkillMasters result = new SoulSkillMasters();

		// These are the same 25 assignments as the loop body in ConvertToModel. A field added to
		// one method and not the other would keep its default, 0 for an int or null for a string,
		// in records built by the other method.
		result.m_id = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"id");
		result.m_name = WWWReceivedBaseModel.GetString(soul_skill_masters_dict,"name");
		result.m_description_outgame = WWWReceivedBaseModel.GetString(soul_skill_masters_dict,"description_outgame");
		result.m_description_ingame = WWWReceivedBaseModel.GetString(soul_skill_masters_dict,"description_ingame");
		result.m_skill_type_no = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"skill_type_no");
		result.m_trigger_type_no = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_type_no");
		result.m_trigger_args_01 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_01");
		result.m_trigger_args_02 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_02");
		result.m_trigger_args_03 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_03");
		result.m_trigger_args_04 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_04");
		result.m_trigger_args_05 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_05");
		result.m_trigger_args_06 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_06");
		result.m_trigger_args_07 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_07");
		result.m_trigger_args_08 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_08");
		result.m_trigger_args_09 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"trigger_args_09");
		result.m_effect_type_no = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"effect_type_no");
		result.m_args_01 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_01");
		result.m_args_02 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_02");
		result.m_args_03 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_03");
		result.m_args_04 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_04");
		result.m_args_05 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_05");
		result.m_args_06 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_06");
		result.m_args_07 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_07");
		result.m_args_08 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_08");
		result.m_args_09 = WWWReceivedBaseModel.GetInteger(soul_skill_masters_dict,"args_09");
		return result;
	}
}
