/*
 * Maps the "special_event_quest_area_masters" entry of a decoded server response to
 * SpecialEventQuestAreaMasters records. ConvertToModel builds an array from a list, and
 * ConvertToModelSingle builds one record from a dictionary. Each record holds an id, a name, an
 * area number and flavor text; the two strings are read by GetString and the two integers by
 * GetInteger.
 */
using System.Collections;




public class SpecialEventQuestAreaMasters : IMasters
{
	private int m_id;
	public	int	 Id { get{ return	this.m_id; } }

	private string m_name;
	public	string	 Name { get{ return	this.m_name; } }

	/// <summary>
	/// The area number is a separate field from the id, and nothing here sorts by it; the array
	/// keeps the order of the server list.
	/// </summary>
	private int m_area_number;
	public	int	 AreaNumber { get{ return	this.m_area_number; } }

	private string m_flavor_text;
	public	string	 FlavorText { get{ return	this.m_flavor_text; } }

	public static SpecialEventQuestAreaMasters[] ConvertToModel(IDictionary dict)
	{
		IList api_list = WWWReceivedBaseModel.GetList(dict, "special_event_quest_area_masters");
		// Gives null when the list is missing; an empty list gives an empty array.
		if(api_list == null)
			return null;

		int count = api_list.Count;
		SpecialEventQuestAreaMasters[] result = new SpecialEventQuestAreaMasters[count];
		
		for(int i = 0;i < count;++i)
		{
			IDictionary special_event_quest_area_masters_dict = api_list[i] as IDictionary;
			SpecialEventQuestAreaMasters data = new SpecialEventQuestAreaMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(special_event_quest_area_masters_dict,"id");
			data.m_name = WWWReceivedBaseModel.GetString(special_event_quest_area_masters_dict,"name");
			data.m_area_number = WWWReceivedBaseModel.GetInteger(special_event_quest_area_masters_dict,"area_number");
			data.m_flavor_text = WWWReceivedBaseModel.GetString(special_event_quest_area_masters_dict,"flavor_text");

			result[i] = data;
		}
		return result;
	}

	public static SpecialEventQuestAreaMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary special_event_quest_area_masters_dict = WWWReceivedBaseModel.GetDictionary(dict,"special_event_quest_area_masters");
		if(special_event_quest_area_masters_dict == null)
			return null;

		SpecialEventQuestAreaMasters result = new SpecialEventQuestAreaMasters();

		result.m_id = WWWReceivedBaseModel.GetInteger(special_event_quest_area_masters_dict,"id");
		result.m_name = WWWReceivedBaseModel.GetString(special_event_quest_area_masters_dict,"name");
		result.m_area_number = WWWReceivedBaseModel.GetInteger(special_event_quest_area_masters_dict,"area_number");
		result.m_flavor_text = WWWReceivedBaseModel.GetString(special_event_quest_area_masters_dict,"flavor_text");
		return result;
	}
}
