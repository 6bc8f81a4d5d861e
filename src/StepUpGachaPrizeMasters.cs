/*
 * Converts received prize dictionaries into objects that extend GachaPrizeMastersCommon with two
 * extra ints. The list converter and the single converter both hand each dictionary to Parse.
 * Parse first lets the common base fill its share of the fields and then reads the user units
 * number and the new flag, so both paths build objects the same way.
 */
using System.Collections;

public class StepUpGachaPrizeMasters : GachaPrizeMastersCommon
{
	//--------------------------------------
	private	int m_user_units_number		= 0;
	private	int m_new_flag				= 0;


	//======================================
	#region 公開プロパティ

	//--------------------------------------
	public int UserUnitsNumber				{ get { return m_user_units_number; } }
	public int NewFlag						{ get { return m_new_flag; } }
	#endregion


	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static StepUpGachaPrizeMasters[] ConvertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.STEP_UP_GACHA_PRIZE_MASTERS);
		// An absent list gives null; an empty list gives a zero-length array.
		if(body_list == null) return null;

		int body_count = body_list.Count;
		StepUpGachaPrizeMasters[] models = new StepUpGachaPrizeMasters[body_count];

		for(int idx = 0; idx < body_count; idx++) 
		{
			IDictionary body = body_list[idx] as IDictionary;

			StepUpGachaPrizeMasters m = StepUpGachaPrizeMasters.Parse(body);

			models[idx] = m;
		}
		return models;
  	}

	//--------------------------------------
	public static StepUpGachaPrizeMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, M_.STEP_UP_GACHA_PRIZE_MASTERS);
		if(body == null) return null;

		StepUpGachaPrizeMasters models = StepUpGachaPrizeMasters.Parse(body);

		return models;
	}

	//--------------------------------------
	public static StepUpGachaPrizeMasters Parse(IDictionary body)
	{
		// Parse always creates a new instance. The base _Parse receives that instance and writes
		// into it before the two subclass fields are set.
		StepUpGachaPrizeMasters m = new StepUpGachaPrizeMasters();

		// parent
		GachaPrizeMastersCommon._Parse(body, m);

		// this
		{
			m.m_user_units_number	= WWWReceivedBaseModel.GetInteger(body, AI_.USER_UNITS_NUMBER);
			m.m_new_flag			= WWWReceivedBaseModel.GetInteger(body, AI_.NEW_FLAG);
		}
		return m;
	}
	#endregion
}
