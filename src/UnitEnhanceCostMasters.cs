/*
 * Converts the list under the unit enhance cost key into an array of objects, each holding an id,
 * a group id, a level and a coin cost, in received order. The class offers only this list
 * conversion, named CovertToModel, and has no single-record converter.
 */
using System.Collections;

public class UnitEnhanceCostMasters : IMasters
{
	//--------------------------------------
	private int m_id;
	private int m_group_id;
	private int m_level;
	private int m_spend_coin;

	//======================================
	#region 公開プロパティ

	//--------------------------------------
	public int Id							{ get { return m_id; } }
	public int GroupId						{ get { return m_group_id; } }
	public int Level						{ get { return m_level; } }
	public int SpendCoin					{ get { return m_spend_coin; } }
	#endregion


	//======================================
	#region 公開メソッド

	//--------------------------------------
	public static UnitEnhanceCostMasters[] CovertToModel(IDictionary dict)
	{
		IList body_list = WWWReceivedBaseModel.GetList(dict, M_.UNIT_ENHANCE_COST_MASTERS);
		// A missing list gives null; an empty list gives a zero-length array.
		if(body_list == null) return null;

		int body_count = body_list.Count;
		UnitEnhanceCostMasters[] models = new UnitEnhanceCostMasters[body_count];

		// The loop keeps list order: for three entries it fills models[0] to models[2] from
		// body_list[0] to body_list[2].
		for(int idx = 0; idx < body_count; idx++) 
		{
			IDictionary body = body_list[idx] as IDictionary;

			UnitEnhanceCostMasters m = new UnitEnhanceCostMasters();
			m.m_id					= WWWReceivedBaseModel.GetInteger(body, AI_.ID);
			m.m_group_id			= WWWReceivedBaseModel.GetInteger(body, AI_.GROUP_ID);
			m.m_level				= WWWReceivedBaseModel.GetInteger(body, AI_.LEVEL);
			m.m_spend_coin			= WWWReceivedBaseModel.GetInteger(body, AI_.SPEND_COIN);

			models[idx] = m;
		}
		return models;
  	}
	#endregion
}
