/*
 * Builds id, name and table-name records from the "item_category_type_masters" list in a response
 * dictionary. This class offers only a list converter, named CovertToModel, and no single-record
 * form.
 */
using System.Collections;

public class ItemCategoryTypeMasters : IMasters
{
	private int m_id;
	private string m_name;
	private string m_reference_table_name;

	public int Id { get { return m_id; } }
	public string Name { get { return m_name; } }
	public string ReferenceTableName { get { return m_reference_table_name; } }

	/// <summary>
	/// Returns one model per element of the list found under the key, in the list's order; an empty
	/// list gives an empty array.
	/// </summary>
	public static ItemCategoryTypeMasters[] CovertToModel(IDictionary dict)
	{
		var list = WWWReceivedBaseModel.GetList(dict, "item_category_type_masters");
		var length = list.Count;
		var models = new ItemCategoryTypeMasters[length];
		for (int i = 0; i < length; i++)
		{
			var body = list[i] as IDictionary;
			var data = new ItemCategoryTypeMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
			data.m_name = WWWReceivedBaseModel.GetString(body, "name");
			data.m_reference_table_name = WWWReceivedBaseModel.GetString(body, "reference_table_name");

			models[i] = data;
		}

		return models;
	}
}
