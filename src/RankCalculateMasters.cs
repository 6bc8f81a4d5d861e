/*
 * Converts the rank_calculate_masters entry of a decoded response into RankCalculateMasters
 * records holding six integers: id, rank, need_exp, cost, stamina and max_friend. ConvertToModel
 * reads a list into an array in list order, and ConvertToModelSingle reads one nested dictionary;
 * both return null when their helper yields null for the key.
 */
using System.Collections;
using static WWWReceivedBaseModel;

public class RankCalculateMasters : IMasters {
	public int Id {
		get { return m_id; }
	}
	private int m_id = 0;

	public int Rank {
		get { return m_rank; }
	}
	private int m_rank = 0;

	public int NeedExp {
		get { return m_need_exp; }
	}
	private int m_need_exp = 0;

	public int Cost {
		get { return m_cost; }
	}
	private int m_cost = 0;

	public int Stamina {
		get { return m_stamina; }
	}
	private int m_stamina = 0;

	public int MaxFriend {
		get { return m_max_friend; }
	}
	private int m_max_friend = 0;


	public RankCalculateMasters() {
	}

	/// <summary>
	/// An empty list yields a zero-length array; a list element that is not a dictionary reaches
	/// the Get helpers as null through the as cast.
	/// </summary>
	public static RankCalculateMasters[] ConvertToModel(IDictionary dict) {
		IList dict_list = GetList(dict, "rank_calculate_masters");
		if(null == dict_list) {
			return null;
		}
		int count = dict_list.Count;
		RankCalculateMasters[] array = new RankCalculateMasters[count];
		for(int i=0; i<count; i++) {
			IDictionary dict2 = dict_list[i] as IDictionary;
			RankCalculateMasters model = new RankCalculateMasters();
			model.m_id = GetInteger(dict2, "id");
			model.m_rank = GetInteger(dict2, "rank");
			model.m_need_exp = GetInteger(dict2, "need_exp");
			model.m_cost = GetInteger(dict2, "cost");
			model.m_stamina = GetInteger(dict2, "stamina");
			model.m_max_friend = GetInteger(dict2, "max_friend");
			array[i] = model;
		}
		return array;
	}

	/// <summary>
	/// Mirrors the loop body of ConvertToModel field for field, so both must change together.
	/// </summary>
	public static RankCalculateMasters ConvertToModelSingle(IDictionary dict) {
		IDictionary dict2 = GetDictionary(dict, "rank_calculate_masters");
		if(null == dict2) {
			return null;
		}
		RankCalculateMasters model = new RankCalculateMasters();
		model.m_id = GetInteger(dict2, "id");
		model.m_rank = GetInteger(dict2, "rank");
		model.m_need_exp = GetInteger(dict2, "need_exp");
		model.m_cost = GetInteger(dict2, "cost");
		model.m_stamina = GetInteger(dict2, "stamina");
		model.m_max_friend = GetInteger(dict2, "max_friend");
		return model;
	}
}
