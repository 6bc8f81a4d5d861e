/*
 * Turns a decoded server response into RodTimeBonusMasters records. ConvertToModel reads the list
 * stored under "rod_time_bonus_masters" and builds one record per element, while
 * ConvertToModelSingle reads a single nested dictionary under that same key. Both copy the same
 * four keys through WWWReceivedBaseModel getters. The fields are private and only these two
 * methods assign them, so a record is read-only to outside code once built.
 */
using System.Collections;




public class RodTimeBonusMasters : IMasters
{
	private int m_id;
	public	int	 Id { get{ return	this.m_id; } }

	private int m_rod_time_bonus_group_masters;
	public	int	 RodTimeBonusGroupMasters { get{ return	this.m_rod_time_bonus_group_masters; } }

	private int m_postponement_second;
	public	int	 PostponementSecond { get{ return	this.m_postponement_second; } }

	/// <summary>
	/// The only non-integer value in this class, read with GetFloat rather than GetInteger.
	/// </summary>
	private float m_magnification;
	public	float	 Magnification { get{ return	this.m_magnification; } }

	public static RodTimeBonusMasters[] ConvertToModel(IDictionary dict)
	{
		IList api_list = WWWReceivedBaseModel.GetList(dict, "rod_time_bonus_masters");
		// A missing list yields null rather than an empty array, while an empty list yields a
		// zero-length array, so callers can tell the two apart.
		if(api_list == null)
			return null;

		int count = api_list.Count;
		RodTimeBonusMasters[] result = new RodTimeBonusMasters[count];
		
		for(int i = 0;i < count;++i)
		{
			// The as cast gives null for an element that is not a dictionary, and that null goes
			// straight to the getters below.
			IDictionary rod_time_bonus_masters_dict = api_list[i] as IDictionary;
			RodTimeBonusMasters data = new RodTimeBonusMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(rod_time_bonus_masters_dict,"id");
			data.m_rod_time_bonus_group_masters = WWWReceivedBaseModel.GetInteger(rod_time_bonus_masters_dict,"rod_time_bonus_group_masters");
			data.m_postponement_second = WWWReceivedBaseModel.GetInteger(rod_time_bonus_masters_dict,"postponement_second");
			data.m_magnification = WWWReceivedBaseModel.GetFloat(rod_time_bonus_masters_dict,"magnification");

			result[i] = data;
		}
		return result;
	}

	public static RodTimeBonusMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary rod_time_bonus_masters_dict = WWWReceivedBaseModel.GetDictionary(dict,"rod_time_bonus_masters");
		if(rod_time_bonus_masters_dict == null)
			return null;

		RodTimeBonusMasters result = new RodTimeBonusMasters();

		result.m_id = WWWReceivedBaseModel.GetInteger(rod_time_bonus_masters_dict,"id");
		result.m_rod_time_bonus_group_masters = WWWReceivedBaseModel.GetInteger(rod_time_bonus_masters_dict,"rod_time_bonus_group_masters");
		result.m_postponement_second = WWWReceivedBaseModel.GetInteger(rod_time_bonus_masters_dict,"postponement_second");
		result.m_magnification = WWWReceivedBaseModel.GetFloat(rod_time_bonus_masters_dict,"magnification");
		return result;
	}
}
