/*
 * Converts the rarity_masters entry of a decoded response into RarityMasters records, each with an
 * integer id, an integer star_number and a string name. The result is either an array from a list
 * or one object from a nested dictionary, and null when the helper yields null.
 */
using System.Collections;
using static WWWReceivedBaseModel;

public class RarityMasters : IMasters {
	public int Id {
		get { return m_id; }
	}
	private int m_id = 0;

	public int StarNumber {
		get { return m_star_number; }
	}
	private int m_star_number = 0;

	public string Name {
		get { return m_name; }
	}
	private string m_name = default(string);


	public RarityMasters() {
	}

	/// <summary>
	/// Array slots follow list order, and an empty list gives a zero-length array.
	/// </summary>
	public static RarityMasters[] ConvertToModel(IDictionary dict) {
		IList dict_list = GetList(dict, "rarity_masters");
		if(null == dict_list) {
			return null;
		}
		int count = dict_list.Count;
		RarityMasters[] array = new RarityMasters[count];
		for(int i=0; i<count; i++) {
			IDictionary dict2 = dict_list[i] as IDictionary;
			RarityMasters model = new RarityMasters();
			model.m_id = GetInteger(dict2, "id");
			model.m_star_number = GetInteger(dict2, "star_number");
			model.m_name = GetString(dict2, "name");
			array[i] = model;
		}
		return array;
	}

	/// <summary>
	/// Returns null when GetDictionary yields null; the field mapping matches ConvertToModel.
	/// </summary>
	public static RarityMasters ConvertToModelSingle(IDictionary dict) {
		IDictionary dict2 = GetDictionary(dict, "rarity_masters");
		if(null == dict2) {
			return null;
		}
		RarityMasters model = new RarityMasters();
		model.m_id = GetInteger(dict2, "id");
		model.m_star_number = GetInteger(dict2, "star_number");
		model.m_name = GetString(dict2, "name");
		return model;
	}
}
