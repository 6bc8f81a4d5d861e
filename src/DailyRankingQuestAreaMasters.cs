/*
 * Turns the entries under "daily_ranking_quest_area_masters" in a received dictionary into
 * read-only area records, each holding an id, a name, an area number and flavor text.
 * ConvertToModel reads the key as a list and returns one record per element in list order.
 * ConvertToModelSingle reads the same key as one dictionary.
 */
using System.Collections;

public class DailyRankingQuestAreaMasters : IMasters
{
	private int m_id;
	private string m_name;
	private int m_area_number;
	private string m_flavor_text;

	public int Id
	{
		get
		{
			return m_id;
		}
	}

	public string Name
	{
		get
		{
			return m_name;
		}
	}

	public int AreaNumber
	{
		get
		{
			return m_area_number;
		}
	}

	public string FlavorText
	{
		get
		{
			return m_flavor_text;
		}
	}

	/// <summary>
	/// Returns null when GetList yields null, and a zero-length array for an empty list. An element
	/// that is not a dictionary becomes null through the as cast and is still passed to the
	/// getters.
	/// </summary>
	public static DailyRankingQuestAreaMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "daily_ranking_quest_area_masters");
		if (null == list)
		{
			return null;
		}
		int count = list.Count;
		DailyRankingQuestAreaMasters[] array = new DailyRankingQuestAreaMasters[count];
		for (int i = 0; i < count; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			DailyRankingQuestAreaMasters dailyRankingQuestAreaMasters = new DailyRankingQuestAreaMasters();
			dailyRankingQuestAreaMasters.m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id");
			// The name and flavor text come from GetString, while the id and area number come from
			// GetInteger.
			dailyRankingQuestAreaMasters.m_name = WWWReceivedBaseModel.GetString(dictionary, "name");
			dailyRankingQuestAreaMasters.m_area_number = WWWReceivedBaseModel.GetInteger(dictionary, "area_number");
			dailyRankingQuestAreaMasters.m_flavor_text = WWWReceivedBaseModel.GetString(dictionary, "flavor_text");
			array[i] = dailyRankingQuestAreaMasters;
		}
		return array;
	}

	public static DailyRankingQuestAreaMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "daily_ranking_quest_area_masters");
		if (null == dictionary)
		{
			return null;
		}
		return new DailyRankingQuestAreaMasters
		{
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"),
			m_name = WWWReceivedBaseModel.GetString(dictionary, "name"),
			m_area_number = WWWReceivedBaseModel.GetInteger(dictionary, "area_number"),
			m_flavor_text = WWWReceivedBaseModel.GetString(dictionary, "flavor_text")
		};
	}
}
