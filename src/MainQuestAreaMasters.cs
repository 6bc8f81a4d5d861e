/*
 * Builds quest-area records from the "main_quest_area_masters" entry of a response dictionary.
 * Each record holds an id, two chapter-related numbers, a name, an area number, flavor text and a
 * description. ConvertToModel reads the entry as a list and returns one model per element, while
 * ConvertToModelSingle reads it as one dictionary. Each returns null when its getter finds
 * nothing, and both fill the same seven fields from the same keys.
 */
using System.Collections;

public class MainQuestAreaMasters : IMasters
{
	private int m_id;
	/// <summary>
	/// The chapter and world numbers are stored as two plain integers, read from keys prefixed with
	/// "main_quest_chapter_masters"; no chapter id is stored on the area.
	/// </summary>
	private int m_main_quest_chapter_masters_chapter_number;
	private int m_main_quest_chapter_masters_world_number;
	private string m_name;
	private int m_area_number;
	private string m_flavor_text;
	private string m_description;

	public int Id { get { return m_id; } }
	public int MainQuestChapterMastersChapterNumber { get { return m_main_quest_chapter_masters_chapter_number; } }
	public int MainQuestChapterMastersWorldNumber { get { return m_main_quest_chapter_masters_world_number; } }
	public string Name { get { return m_name; } }
	public int AreaNumber { get { return m_area_number; } }
	public string FlavorText { get { return m_flavor_text; } }
	public string Description { get { return m_description; } }

	/// <summary>
	/// Example: a list of two area dictionaries yields an array of length two whose entries follow
	/// the list order. An empty list yields an empty array, and a missing one yields null.
	/// </summary>
	public static MainQuestAreaMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "main_quest_area_masters");
		if (list == null)
		{
			return null;
		}

		var length = list.Count;
		var models = new MainQuestAreaMasters[length];
		for (int i = 0; i < length; i++)
		{
			var body = list[i] as IDictionary;
			var data = new MainQuestAreaMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
			data.m_main_quest_chapter_masters_chapter_number = WWWReceivedBaseModel.GetInteger(body, "main_quest_chapter_masters_chapter_number");
			data.m_main_quest_chapter_masters_world_number = WWWReceivedBaseModel.GetInteger(body, "main_quest_chapter_masters_world_number");
			data.m_name = WWWReceivedBaseModel.GetString(body, "name");
			data.m_area_number = WWWReceivedBaseModel.GetInteger(body, "area_number");
			data.m_flavor_text = WWWReceivedBaseModel.GetString(body, "flavor_text");
			data.m_description = WWWReceivedBaseModel.GetString(body, "description");

			models[i] = data;
		}

		return models;
	}

	/// <summary>
	/// The single-record form reads the same key as a dictionary and fills the same seven fields.
	/// </summary>
	public static MainQuestAreaMasters ConvertToModelSingle(IDictionary dict)
	{
		var body = WWWReceivedBaseModel.GetDictionary(dict, "main_quest_area_masters");
		if (body == null)
		{
			return null;
		}
		var model = new MainQuestAreaMasters();

		model.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
		model.m_main_quest_chapter_masters_chapter_number = WWWReceivedBaseModel.GetInteger(body, "main_quest_chapter_masters_chapter_number");
		model.m_main_quest_chapter_masters_world_number = WWWReceivedBaseModel.GetInteger(body, "main_quest_chapter_masters_world_number");
		model.m_name = WWWReceivedBaseModel.GetString(body, "name");
		model.m_area_number = WWWReceivedBaseModel.GetInteger(body, "area_number");
		model.m_flavor_text = WWWReceivedBaseModel.GetString(body, "flavor_text");
		model.m_description = WWWReceivedBaseModel.GetString(body, "description");

		return model;
	}
}
