/*
 * Turns received dictionaries into id and name pairs for unit attack types. ConvertToModel builds
 * an array from the list under its key, keeping the received order, and ConvertToModelSingle
 * builds one object from a single dictionary under the same key.
 */
using System.Collections;

public class UnitAttackTypeMasters : IMasters
{
	//--------------------------------------
	private int m_id;
	private string m_name					= null;

	//======================================
	#region 公開プロパティ

	//--------------------------------------
	public int	Id							{ get { return m_id; } }
	public string Name						{ get { return m_name; } }
	#endregion


	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static UnitAttackTypeMasters[] ConvertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.UNIT_ATTACK_TYPE_MASTERS);
		// A missing list gives null; an empty list gives a zero-length array.
		if(body_list == null) return null;

		int body_count = body_list.Count;
		UnitAttackTypeMasters[] models = new UnitAttackTypeMasters[body_count];

		for(int idx = 0; idx < body_count; idx++) 
		{
			// A non-dictionary entry becomes null here rather than throwing; for three entries the
			// array has slots 0 to 2 in list order.
			IDictionary body = body_list[idx] as IDictionary;

			UnitAttackTypeMasters m = new UnitAttackTypeMasters();
			m.m_id				= WWWReceivedBaseModel.GetInteger(body, AI_.ID);
			m.m_name			= WWWReceivedBaseModel.GetString(body, AI_.NAME);

			models[idx] = m;
		}
		return models;
  	}

	//--------------------------------------
	public static UnitAttackTypeMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, M_.UNIT_ATTACK_TYPE_MASTERS);
		// Returns null when no dictionary is found under the key.
		if(body == null) return null;

		UnitAttackTypeMasters models = new UnitAttackTypeMasters
		{
			m_id				= WWWReceivedBaseModel.GetInteger(body, AI_.ID),
			m_name				= WWWReceivedBaseModel.GetString(body, AI_.NAME),
		};

		return models;
	}
	#endregion
}
