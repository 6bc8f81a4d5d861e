/*
 * Builds notice records from the "information_masters" entry of a response dictionary, either as a
 * list through ConvertToModel or as one record through ConvertToModelSingle. Each converter
 * returns null when its getter finds nothing. All three time values are kept as the strings sent
 * in the response, with no date parsing here, so comparison and display formatting are left to the
 * caller. The class does not implement IMasters, and both converters fill the same eleven fields
 * from the same keys.
 */
using System;
using System.Collections;

public class InformationMasters
{
	private int m_id;
	private int m_type;
	private string m_reference_url;
	private string m_title;
	/// <summary>
	/// Filled from the response key "description_text", not "description", so the field name and
	/// the key differ.
	/// </summary>
	private string m_description;
	/// <summary>
	/// Publish, open and close times are raw strings from GetString, not DateTime values.
	/// </summary>
	private string m_publish_datetime;
	private string m_open_datetime;
	private string m_close_datetime;
	/// <summary>
	/// Stored as the integer read from "viewable_flag"; this class attaches no meaning to its
	/// values.
	/// </summary>
	private int m_viewable_flag;
	private string m_file_name_list_page;
	private string m_file_name_detail_page;

	public int Id { get { return m_id; } }
	public int Type { get { return m_type; } }
	public string ReferenceUrl { get { return m_reference_url; } }
	public string Title { get { return m_title; } }
	public string Description { get { return m_description; } }
	public string PublishDatetime { get { return m_publish_datetime; } }
	public string OpenDatetime { get { return m_open_datetime; } }
	public string CloseDatetime { get { return m_close_datetime; } }
	public int ViewableFlag { get { return m_viewable_flag; } }
	public string FileNameListPage { get { return m_file_name_list_page; } }
	public string FileNameDetailPage { get { return m_file_name_detail_page; } }

	/// <summary>
	/// Returns one model per list element in the list's order, or null when no list is found; an
	/// empty list gives an empty array.
	/// </summary>
	public static InformationMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "information_masters");
		if (list == null)
		{
			return null;
		}

		var length = list.Count;
		var models = new InformationMasters[length];
		for (int i = 0; i < length; i++)
		{
			var body = list[i] as IDictionary;
			var data = new InformationMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
			data.m_type = WWWReceivedBaseModel.GetInteger(body, "type");
			data.m_reference_url = WWWReceivedBaseModel.GetString(body, "reference_url");
			data.m_title = WWWReceivedBaseModel.GetString(body, "title");
			// The key here is "description_text", and ConvertToModelSingle below uses the same
			// key, so renaming the key means changing both lines.
			data.m_description = WWWReceivedBaseModel.GetString(body, "description_text");
			data.m_publish_datetime = WWWReceivedBaseModel.GetString(body, "publish_datetime");
			data.m_open_datetime = WWWReceivedBaseModel.GetString(body, "open_datetime");
			data.m_close_datetime = WWWReceivedBaseModel.GetString(body, "close_datetime");
			data.m_viewable_flag = WWWReceivedBaseModel.GetInteger(body, "viewable_flag");
			data.m_file_name_list_page = WWWReceivedBaseModel.GetString(body, "file_name_list_page");
			data.m_file_name_detail_page = WWWReceivedBaseModel.GetString(body, "file_name_detail_page");

			models[i] = data;
		}

		return models;
	}

	/// <summary>
	/// Reads the same key as a single dictionary instead of a list, and returns null when none is
	/// found.
	/// </summary>
	public static InformationMasters ConvertToModelSingle(IDictionary dict)
	{
		var body = WWWReceivedBaseModel.GetDictionary(dict, "information_masters");
		if (body == null)
		{
			return null;
		}
		var model = new InformationMasters();

		model.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
		model.m_type = WWWReceivedBaseModel.GetInteger(body, "type");
		model.m_reference_url = WWWReceivedBaseModel.GetString(body, "reference_url");
		model.m_title = WWWReceivedBaseModel.GetString(body, "title");
		model.m_description = WWWReceivedBaseModel.GetString(body, "description_text");
		model.m_publish_datetime = WWWReceivedBaseModel.GetString(body, "publish_datetime");
		model.m_open_datetime = WWWReceivedBaseModel.GetString(body, "open_datetime");
		model.m_close_datetime = WWWReceivedBaseModel.GetString(body, "close_datetime");
		model.m_viewable_flag = WWWReceivedBaseModel.GetInteger(body, "viewable_flag");
		model.m_file_name_list_page = WWWReceivedBaseModel.GetString(body, "file_name_list_page");
		model.m_file_name_detail_page = WWWReceivedBaseModel.GetString(body, "file_name_detail_page");

		return model;
	}
}
