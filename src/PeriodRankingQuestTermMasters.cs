/*
 * Turns the period_ranking_quest_term_masters entry of a decoded response into read-only
 * PeriodRankingQuestTermMasters records, either as an array from a list or as one object from a
 * nested dictionary. Values are read through the WWWReceivedBaseModel helpers: GetDateTime for the
 * open and close times, GetString for description, and GetInteger for the rest. Each value lives
 * in a private field behind a get-only property. Only the two static factories in this class write
 * those fields, so code outside the class cannot change a record after it is built.
 */
using System;
using System.Collections;
using static WWWReceivedBaseModel;

public class PeriodRankingQuestTermMasters : IMasters {
	public int Id {
		get { return m_id; }
	}
	private int m_id = 0;

	public int PeriodRankingQuestAreaMastersId {
		get { return m_period_ranking_quest_area_masters_id; }
	}
	private int m_period_ranking_quest_area_masters_id = 0;

	public int AggregateType {
		get { return m_aggregate_type; }
	}
	private int m_aggregate_type = 0;

	public DateTime OpenDatetime {
		get { return m_open_datetime; }
	}
	/// <summary>
	/// Has no initializer, so it holds default(DateTime) until a factory assigns it with
	/// GetDateTime.
	/// </summary>
	private DateTime m_open_datetime;

	public DateTime CloseDatetime {
		get { return m_close_datetime; }
	}
	private DateTime m_close_datetime;

	public int RankingFlag {
		get { return m_ranking_flag; }
	}
	private int m_ranking_flag = 0;

	public int AccumulationPointRewardMastersGroupId {
		get { return m_accumulation_point_reward_masters_group_id; }
	}
	private int m_accumulation_point_reward_masters_group_id = 0;

	public int PeriodRankingRewardMastersGroupId {
		get { return m_period_ranking_reward_masters_group_id; }
	}
	private int m_period_ranking_reward_masters_group_id = 0;

	public int ReferenceType {
		get { return m_reference_type; }
	}
	private int m_reference_type = 0;

	public int BatchStatus {
		get { return m_batch_status; }
	}
	private int m_batch_status = 0;

	public string Description {
		get { return m_description; }
	}
	private string m_description = default(string);


	public PeriodRankingQuestTermMasters() {
	}

	/// <summary>
	/// Builds one record per element of the period_ranking_quest_term_masters list, keeping list
	/// order, and returns null when GetList yields null; an empty list gives a zero-length array.
	/// </summary>
	public static PeriodRankingQuestTermMasters[] ConvertToModel(IDictionary dict) {
		IList dict_list = GetList(dict, "period_ranking_quest_term_masters");
		if(null == dict_list) {
			return null;
		}
		int count = dict_list.Count;
		PeriodRankingQuestTermMasters[] array = new PeriodRankingQuestTermMasters[count];
		for(int i=0; i<count; i++) {
			// A non-dictionary element becomes null through the as cast and is passed on to the
			// Get helpers.
			IDictionary dict2 = dict_list[i] as IDictionary;
			PeriodRankingQuestTermMasters model = new PeriodRankingQuestTermMasters();
			model.m_id = GetInteger(dict2, "id");
			model.m_period_ranking_quest_area_masters_id = GetInteger(dict2, "period_ranking_quest_area_masters_id");
			model.m_aggregate_type = GetInteger(dict2, "aggregate_type");
			// Open and close times are stored as received; nothing here checks that close_datetime
			// comes after open_datetime.
			model.m_open_datetime = GetDateTime(dict2, "open_datetime");
			model.m_close_datetime = GetDateTime(dict2, "close_datetime");
			model.m_ranking_flag = GetInteger(dict2, "ranking_flag");
			model.m_accumulation_point_reward_masters_group_id = GetInteger(dict2, "accumulation_point_reward_masters_group_id");
			model.m_period_ranking_reward_masters_group_id = GetInteger(dict2, "period_ranking_reward_masters_group_id");
			model.m_reference_type = GetInteger(dict2, "reference_type");
			model.m_batch_status = GetInteger(dict2, "batch_status");
			model.m_description = GetString(dict2, "description");
			array[i] = model;
		}
		return array;
	}

	/// <summary>
	/// Reads a single record from a dictionary under the same key and returns null when
	/// GetDictionary yields null; its field mapping must stay identical to the loop body above.
	/// </summary>
	public static PeriodRankingQuestTermMasters ConvertToModelSingle(IDictionary dict) {
		IDictionary dict2 = GetDictionary(dict, "period_ranking_quest_term_masters");
		if(null == dict2) {
			return null;
		}
		PeriodRankingQuestTermMasters model = new PeriodRankingQuestTermMasters();
		model.m_id = GetInteger(dict2, "id");
		model.m_period_ranking_quest_area_masters_id = GetInteger(dict2, "period_ranking_quest_area_masters_id");
		model.m_aggregate_type = GetInteger(dict2, "aggregate_type");
		model.m_open_datetime = GetDateTime(dict2, "open_datetime");
		model.m_close_datetime = GetDateTime(dict2, "close_datetime");
		model.m_ranking_flag = GetInteger(dict2, "ranking_flag");
		model.m_accumulation_point_reward_masters_group_id = GetInteger(dict2, "accumulation_point_reward_masters_group_id");
		model.m_period_ranking_reward_masters_group_id = GetInteger(dict2, "period_ranking_reward_masters_group_id");
		model.m_reference_type = GetInteger(dict2, "reference_type");
		model.m_batch_status = GetInteger(dict2, "batch_status");
		model.m_description = GetString(dict2, "description");
		return model;
	}
}
