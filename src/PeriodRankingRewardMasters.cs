/*
 * Converts the period_ranking_reward_masters entry of a decoded response into
 * PeriodRankingRewardMasters records of five integers: id, group_id, lower, upper and
 * reward_masters_group_id. ConvertToModel returns an array built from a list, and
 * ConvertToModelSingle returns one object from a nested dictionary.
 */
using System.Collections;
using static WWWReceivedBaseModel;

public class PeriodRankingRewardMasters : IMasters {
	public int Id {
		get { return m_id; }
	}
	private int m_id = 0;

	public int GroupId {
		get { return m_group_id; }
	}
	private int m_group_id = 0;

	public int Lower {
		get { return m_lower; }
	}
	/// <summary>
	/// Lower and Upper are copied from the lower and upper keys as plain integers; nothing in this
	/// class compares them.
	/// </summary>
	private int m_lower = 0;

	public int Upper {
		get { return m_upper; }
	}
	private int m_upper = 0;

	public int RewardMastersGroupId {
		get { return m_reward_masters_group_id; }
	}
	private int m_reward_masters_group_id = 0;


	public PeriodRankingRewardMasters() {
	}

	/// <summary>
	/// Returns null when GetList yields null; otherwise index i of the array is built from element
	/// i of the list.
	/// </summary>
	public static PeriodRankingRewardMasters[] ConvertToModel(IDictionary dict) {
		IList dict_list = GetList(dict, "period_ranking_reward_masters");
		if(null == dict_list) {
			return null;
		}
		int count = dict_list.Count;
		PeriodRankingRewardMasters[] array = new PeriodRankingRewardMasters[count];
		for(int i=0; i<count; i++) {
			IDictionary dict2 = dict_list[i] as IDictionary;
			PeriodRankingRewardMasters model = new PeriodRankingRewardMasters();
			model.m_id = GetInteger(dict2, "id");
			model.m_group_id = GetInteger(dict2, "group_id");
			model.m_lower = GetInteger(dict2, "lower");
			model.m_upper = GetInteger(dict2, "upper");
			model.m_reward_masters_group_id = GetInteger(dict2, "reward_masters_group_id");
			array[i] = model;
		}
		return array;
	}

	/// <summary>
	/// Returns null when GetDictionary yields null.
	/// </summary>
	public static PeriodRankingRewardMasters ConvertToModelSingle(IDictionary dict) {
		IDictionary dict2 = GetDictionary(dict, "period_ranking_reward_masters");
		if(null == dict2) {
			return null;
		}
		PeriodRankingRewardMasters model = new PeriodRankingRewardMasters();
		model.m_id = GetInteger(dict2, "id");
		model.m_group_id = GetInteger(dict2, "group_id");
		model.m_lower = GetInteger(dict2, "lower");
		model.m_upper = GetInteger(dict2, "upper");
		model.m_reward_masters_group_id = GetInteger(dict2, "reward_masters_group_id");
		return model;
	}
}
