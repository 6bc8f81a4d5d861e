/*
 * Turns the entries under "daily_ranking_quest_enemy_group_priotity_masters" in a received
 * dictionary into read-only records. Each record ties a wave master id and an enemies master group
 * id to a maximum appearance number and a priority. ConvertToModel reads the key as a list and
 * builds one record per element in list order, returning null if GetList yields null.
 * ConvertToModelSingle reads the same key as one dictionary and returns null if GetDictionary
 * yields null.
 */
using System.Collections;

public class DailyRankingQuestEnemyGroupPriotityMasters : IMasters
{
	private int m_id;
	private int m_daily_ranking_quest_wave_masters_id;
	/// <summary>
	/// Read from the key ending in group_id and stored as a plain integer. This class does no
	/// lookup into any enemy rows.
	/// </summary>
	private int m_daily_ranking_quest_enemies_masters_group_id;
	/// <summary>
	/// The max appearance number and the priority are kept as received. Neither is range-checked or
	/// used for sorting here, so the array stays in payload order.
	/// </summary>
	private int m_max_appearance_number;
	private int m_priority;

	public int Id
	{
		get
		{
			return m_id;
		}
	}

	public int DailyRankingQuestWaveMastersId
	{
		get
		{
			return m_daily_ranking_quest_wave_masters_id;
		}
	}

	public int DailyRankingQuestEnemiesMastersGroupId
	{
		get
		{
			return m_daily_ranking_quest_enemies_masters_group_id;
		}
	}

	public int MaxAppearanceNumber
	{
		get
		{
			return m_max_appearance_number;
		}
	}

	public int Priority
	{
		get
		{
			return m_priority;
		}
	}

	public static DailyRankingQuestEnemyGroupPriotityMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "daily_ranking_quest_enemy_group_priotity_masters");
		if (null == list)
		{
			return null;
		}
		int count = list.Count;
		DailyRankingQuestEnemyGroupPriotityMasters[] array = new DailyRankingQuestEnemyGroupPriotityMasters[count];
		for (int i = 0; i < count; i++)
		{
			// A non-dictionary element becomes null through the as cast and is still passed to the
			// getters below.
			IDictionary dictionary = list[i] as IDictionary;
			DailyRankingQuestEnemyGroupPriotityMasters dailyRankingQuestEnemyGroupPriotityMasters = new DailyRankingQuestEnemyGroupPriotityMasters();
			dailyRankingQuestEnemyGroupPriotityMasters.m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id");
			dailyRankingQuestEnemyGroupPriotityMasters.m_daily_ranking_quest_wave_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "daily_ranking_quest_wave_masters_id");
			dailyRankingQuestEnemyGroupPriotityMasters.m_daily_ranking_quest_enemies_masters_group_id = WWWReceivedBaseModel.GetInteger(dictionary, "daily_ranking_quest_enemies_masters_group_id");
			dailyRankingQuestEnemyGroupPriotityMasters.m_max_appearance_number = WWWReceivedBaseModel.GetInteger(dictionary, "max_appearance_number");
			dailyRankingQuestEnemyGroupPriotityMasters.m_priority = WWWReceivedBaseModel.GetInteger(dictionary, "priority");
			array[i] = dailyRankingQuestEnemyGroupPriotityMasters;
		}
		return array;
	}

	public static DailyRankingQuestEnemyGroupPriotityMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "daily_ranking_quest_enemy_group_priotity_masters");
		if (null == dictionary)
		{
			return null;
		}
		return new DailyRankingQuestEnemyGroupPriotityMasters
		{
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"),
			m_daily_ranking_quest_wave_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "daily_ranking_quest_wave_masters_id"),
			m_daily_ranking_quest_enemies_masters_group_id = WWWReceivedBaseModel.GetInteger(dictionary, "daily_ranking_quest_enemies_masters_group_id"),
			m_max_appearance_number = WWWReceivedBaseModel.GetInteger(dictionary, "max_appearance_number"),
			m_priority = WWWReceivedBaseModel.GetInteger(dictionary, "priority")
		};
	}
}
