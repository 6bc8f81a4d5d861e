/*
 * Turns received dictionaries into unit attribute type objects holding an id, a name and a
 * description. ConvertToModel builds an array from the list under its key in received order.
 * ConvertToModelSingle builds one object from a single dictionary under the same key. Both read
 * the same three keys.
 */
using System.Collections;

public class UnitAttributeTypeMasters : IMasters
{
	//--------------------------------------
	private int m_id;
	private string m_name						= null;
	private string m_description				= null;

	//======================================
	#region 公開プロパティ

	//--------------------------------------
	public int	Id							{ get { return m_id; } }
	public string Name						{ get { return m_name; } }
	public string Description				{ get { return m_description; } }
	#endregion


	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static UnitAttributeTypeMasters[] ConvertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.UNIT_ATTRIBUTE_TYPE_MASTERS);
		// A missing list gives null, while an empty list gives a zero-length array.
		if(body_list == null) return null;

		int body_count = body_list.Count;
		UnitAttributeTypeMasters[] models = new UnitAttributeTypeMasters[body_count];

		// The array keeps list order: with two entries, models[0] and models[1] come from
		// body_list[0] and body_list[1].
		for(int idx = 0; idx < body_count; idx++) 
		{
			IDictionary body = body_list[idx] as IDictionary;

			UnitAttributeTypeMasters m = new UnitAttributeTypeMasters();
			m.m_id					= WWWReceivedBaseModel.GetInteger(body, AI_.ID);
			m.m_name				= WWWReceivedBaseModel.GetString(body, AI_.NAME);
			m.m_description			= WWWReceivedBaseModel.GetString(body, AI_.DESCRIPTION);

			models[idx] = m;
		}
		return models;
  	}

	//--------------------------------------
	public static UnitAttributeTypeMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, M_.UNIT_ATTRIBUTE_TYPE_MASTERS);
		// Returns null when no dictionary is found under the key.
		if(body == null) return null;

		UnitAttributeTypeMasters models = new UnitAttributeTypeMasters
		{
			m_id					= WWWReceivedBaseModel.GetInteger(body, AI_.ID),
			m_name					= WWWReceivedBaseModel.GetString(body, AI_.NAME),
			m_description			= WWWReceivedBaseModel.GetString(body, AI_.DESCRIPTION),
		};

		return models;
	}

	#endregion
}
