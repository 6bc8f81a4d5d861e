/*
 * Holds per-step settings of a step-up gacha, grouped by a group id and ordered by a step number,
 * and converts received dictionaries into them. ConvertToModel maps each element of the list under
 * the step-up gacha key into an array in received order. ConvertToModelSingle maps a single
 * dictionary under the same key. Both copy the same six ints and two strings, which are then
 * exposed read-only.
 */
using System.Collections;

public class StepUpGachaMasters : IMasters
{
	//--------------------------------------
	private	int m_id;
	private	int m_group_id;
	private	int m_step_number;
	private	int m_multiple_spend_value;
	private	int m_high_rarity_assurance_count;
	private	int m_assurance_unit_rarity_masters_id;
	/// <summary>
	/// The text fields start as null; after conversion they hold whatever GetString returns for
	/// their keys.
	/// </summary>
	private	string m_assurance_information_text		= null;
	private	string m_step_information_text			= null;


	//======================================
	#region 公開プロパティ

	//--------------------------------------
	public int Id								{ get { return m_id; } }
	public int GroupId							{ get { return m_group_id; } }
	public int StepNumber						{ get { return m_step_number; } }
	public int MultipleSpendValue				{ get { return m_multiple_spend_value; } }
	public int HighRarityAssuranceCount			{ get { return m_high_rarity_assurance_count; } }
	public int AssuranceUnitRarityMastersId		{ get { return m_assurance_unit_rarity_masters_id; } }
	public string AssuranceInformationText		{ get { return m_assurance_information_text; } }
	public string StepInformationText			{ get { return m_step_information_text; } }
	#endregion
	

	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static StepUpGachaMasters[] ConvertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.STEP_UP_GACHA_MASTERS);
		// A missing list returns null, while an empty list returns a zero-length array.
		if(body_list == null) return null;

		int body_count = body_list.Count;
		// The array matches the list length and order; for two entries, models[0] and models[1]
		// come from body_list[0] and body_list[1].
		StepUpGachaMasters[] models = new StepUpGachaMasters[body_count];

		for(int idx = 0; idx < body_count; idx++) 
		{
			IDictionary body = body_list[idx] as IDictionary;

			StepUpGachaMasters m = new StepUpGachaMasters();
			m.m_id								= WWWReceivedBaseModel.GetInteger(body, AI_.ID);
			m.m_group_id						= WWWReceivedBaseModel.GetInteger(body, AI_.GROUP_ID);
			m.m_step_number						= WWWReceivedBaseModel.GetInteger(body, AI_.STEP_NUMBER);
			m.m_multiple_spend_value			= WWWReceivedBaseModel.GetInteger(body, AI_.MULTIPLE_SPEND_VALUE);
			m.m_high_rarity_assurance_count		= WWWReceivedBaseModel.GetInteger(body, AI_.HIGH_RARITY_ASSURANCE_COUNT);
			// This key is a string literal with a double underscore before unit_rarity_masters_id,
			// while the field name has a single one. The literal must stay identical to the one in
			// ConvertToModelSingle.
			m.m_assurance_unit_rarity_masters_id= WWWReceivedBaseModel.GetInteger(body, "assurance__unit_rarity_masters_id");
			m.m_assurance_information_text		= WWWReceivedBaseModel.GetString(body, AI_.ASSURANCE_INFORMATION_TEXT);
			m.m_step_information_text			= WWWReceivedBaseModel.GetString(body, AI_.STEP_INFORMATION_TEXT);

			models[idx] = m;
		}
		return models;
  	}

	//--------------------------------------
	public static StepUpGachaMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, M_.STEP_UP_GACHA_MASTERS);
		// Returns null when the key does not yield a dictionary.
		if(body == null) return null;

		// Sets the same fields from the same keys as the loop in ConvertToModel, so both paths
		// produce equal objects for equal input.
		StepUpGachaMasters models = new StepUpGachaMasters
		{
			m_id								= WWWReceivedBaseModel.GetInteger(body, AI_.ID),
			m_group_id							= WWWReceivedBaseModel.GetInteger(body, AI_.GROUP_ID),
			m_step_number						= WWWReceivedBaseModel.GetInteger(body, AI_.STEP_NUMBER),
			m_multiple_spend_value				= WWWReceivedBaseModel.GetInteger(body, AI_.MULTIPLE_SPEND_VALUE),
			m_high_rarity_assurance_count		= WWWReceivedBaseModel.GetInteger(body, AI_.HIGH_RARITY_ASSURANCE_COUNT),
			m_assurance_unit_rarity_masters_id	= WWWReceivedBaseModel.GetInteger(body, "assurance__unit_rarity_masters_id"),
			m_assurance_information_text		= WWWReceivedBaseModel.GetString(body, AI_.ASSURANCE_INFORMATION_TEXT),
			m_step_information_text				= WWWReceivedBaseModel.GetString(body, AI_.STEP_INFORMATION_TEXT),
		};

		return models;
	}
	#endregion
}
