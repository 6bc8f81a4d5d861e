/*
 * Turns received dictionaries into id and message pairs. ConvertToModel builds one object per
 * entry of the list under the tips key, keeping the received order. ConvertToModelSingle builds
 * one object from a single dictionary under the same key.
 */
using System.Collections;

public class TipsMasters : IMasters
{
	//--------------------------------------
	private int m_id;
	private string m_message			= null;

	//======================================
	#region 公開プロパティ

	//--------------------------------------
	public int	Id						{ get { return m_id; } }
	public string Message			{ get { return m_message; } }
	#endregion


	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static TipsMasters[] ConvertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.TIPS_MASTERS);
		// A missing list gives null; an empty one gives an empty array.
		if(body_list == null) return null;

		int body_count = body_list.Count;
		TipsMasters[] models = new TipsMasters[body_count];

		// For a list of two entries the loop fills models[0] and models[1] from body_list[0] and
		// body_list[1].
		for(int idx = 0; idx < body_count; idx++) 
		{
			IDictionary body = body_list[idx] as IDictionary;

			TipsMasters m = new TipsMasters();
			m.m_id					= WWWReceivedBaseModel.GetInteger(body, AI_.ID);
			m.m_message				= WWWReceivedBaseModel.GetString(body, AI_.MESSAGE);

			models[idx] = m;
		}
		return models;
  	}

	//--------------------------------------
	public static TipsMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, M_.TIPS_MASTERS);
		if(body == null) return null;

		TipsMasters models = new TipsMasters
		{
			m_id					= WWWReceivedBaseModel.GetInteger(body, AI_.ID),
			m_message				= WWWReceivedBaseModel.GetString(body, AI_.MESSAGE),
		};

		return models;
	}
	#endregion
}
