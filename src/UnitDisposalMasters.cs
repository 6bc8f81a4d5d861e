/*
 * Turns received dictionaries into rows of group id, level and a float magnification.
 * ConvertToModel builds an array from the list under its key in received order.
 * ConvertToModelSingle builds one object from a single dictionary under the same key. Both read
 * the same four keys.
 */
using System.Collections;

public class UnitDisposalMasters : IMasters
{
	//--------------------------------------
	private int m_id;
	private int m_group_id;
	private int m_level;
	/// <summary>
	/// This is the one float field in the class. It is read with GetFloat rather than GetInteger,
	/// so a fractional value such as 1.5 can be stored.
	/// </summary>
	private float m_magnification;

	//======================================
	#region 公開プロパティ

	//--------------------------------------
	public int Id								{ get { return m_id; } }
	public int GroupId							{ get { return m_group_id; } }
	public int Level							{ get { return m_level; } }
	public float Magnification					{ get { return m_magnification; } }
	#endregion



	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static UnitDisposalMasters[] ConvertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.UNIT_DISPOSAL_MASTERS);
		// A missing list gives null; an empty list gives a zero-length array.
		if(body_list == null) return null;

		int body_count = body_list.Count;
		UnitDisposalMasters[] models = new UnitDisposalMasters[body_count];

		for(int idx = 0; idx < body_count; idx++) 
		{
			IDictionary body = body_list[idx] as IDictionary;

			UnitDisposalMasters m = new UnitDisposalMasters();
			m.m_id					= WWWReceivedBaseModel.GetInteger(body, AI_.ID);
			m.m_group_id			= WWWReceivedBaseModel.GetInteger(body, AI_.GROUP_ID);
			m.m_level				= WWWReceivedBaseModel.GetInteger(body, AI_.LEVEL);
			// GetFloat is used here; switching it to GetInteger would drop the fractional type of
			// this value.
			m.m_magnification		= WWWReceivedBaseModel.GetFloat(body, AI_.MAGNIFICATION);

			models[idx] = m;
		}
		return models;
  	}

	//--------------------------------------
	public static UnitDisposalMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, M_.UNIT_DISPOSAL_MASTERS);
		// Returns null when no dictionary is found under the key.
		if(body == null) return null;

		UnitDisposalMasters models = new UnitDisposalMasters
		{
			m_id					= WWWReceivedBaseModel.GetInteger(body, AI_.ID),
			m_group_id				= WWWReceivedBaseModel.GetInteger(body, AI_.GROUP_ID),
			m_level					= WWWReceivedBaseModel.GetInteger(body, AI_.LEVEL),
			m_magnification			= WWWReceivedBaseModel.GetFloat(body, AI_.MAGNIFICATION),
		};

		return models;
	}
	#endregion
}
