/*
 * Builds chapter records of id, name, chapter number and description from the
 * "main_quest_chapter_masters" entry of a response dictionary. It returns them as a list through
 * ConvertToModel or as one record through ConvertToModelSingle, and each returns null when its
 * getter finds nothing.
 */
using System.Collections;

public class MainQuestChapterMasters : IMasters
{
	private int m_id;
	private string m_name;
	/// <summary>
	/// The chapter number is read from its own key and kept apart from the id; nothing here checks
	/// that either value is unique.
	/// </summary>
	private int m_chapter_number;
	private string m_description;

	public int Id { get { return m_id; } }
	public string Name { get { return m_name; } }
	public int ChapterNumber { get { return m_chapter_number; } }
	public string Description { get { return m_description; } }

	/// <summary>
	/// Returns one model per list element in list order; an empty list gives an empty array.
	/// </summary>
	public static MainQuestChapterMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "main_quest_chapter_masters");
		if (list == null)
		{
			return null;
		}

		var length = list.Count;
		var models = new MainQuestChapterMasters[length];
		for (int i = 0; i < length; i++)
		{
			var body = list[i] as IDictionary;
			var data = new MainQuestChapterMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
			data.m_name = WWWReceivedBaseModel.GetString(body, "name");
			data.m_chapter_number = WWWReceivedBaseModel.GetInteger(body, "chapter_number");
			data.m_description = WWWReceivedBaseModel.GetString(body, "description");

			models[i] = data;
		}

		return models;
	}

	public static MainQuestChapterMasters ConvertToModelSingle(IDictionary dict)
	{
		var body = WWWReceivedBaseModel.GetDictionary(dict, "main_quest_chapter_masters");
		if (body == null)
		{
			return null;
		}
		var model = new MainQuestChapterMasters();

		model.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
		model.m_name = WWWReceivedBaseModel.GetString(body, "name");
		model.m_chapter_number = WWWReceivedBaseModel.GetInteger(body, "chapter_number");
		model.m_description = WWWReceivedBaseModel.GetString(body, "description");

		return model;
	}
}
