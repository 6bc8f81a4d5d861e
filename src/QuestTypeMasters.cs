/*
 * Builds an array of QuestTypeMasters, each with an integer id and the strings name and
 * reference_table_name, from the quest_type_masters list of a decoded response; unlike the other
 * master classes here, it offers only this list form, through the method CovertToModel.
 */
using System.Collections;
using static WWWReceivedBaseModel;

public class QuestTypeMasters : IMasters {
	public int Id {
		get { return m_id; }
	}
	private int m_id = 0;

	public string Name {
		get { return m_name; }
	}
	private string m_name = default(string);

	public string ReferenceTableName {
		get { return m_reference_table_name; }
	}
	private string m_reference_table_name = default(string);


	public QuestTypeMasters() {
	}

	/// <summary>
	/// Returns null when GetList yields null.
	/// </summary>
	public static QuestTypeMasters[] CovertToModel(IDictionary dict) {
		IList dict_list = GetList(dict, "quest_type_masters");
		if(null == dict_list) {
			return null;
		}
		int count = dict_list.Count;
		QuestTypeMasters[] array = new QuestTypeMasters[count];
		for(int i=0; i<count; i++) {
			IDictionary dict2 = dict_list[i] as IDictionary;
			QuestTypeMasters model = new QuestTypeMasters();
			model.m_id = GetInteger(dict2, "id");
			model.m_name = GetString(dict2, "name");
			model.m_reference_table_name = GetString(dict2, "reference_table_name");
			array[i] = model;
		}
		return array;
	}
}
