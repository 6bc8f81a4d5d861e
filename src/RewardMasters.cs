/*
 * Converts the reward_masters entry of a decoded response into RewardMasters records of five
 * integers: id, group_id, item_category_type_masters_id, masters_id and value. ConvertToModel
 * returns an array in list order, and ConvertToModelSingle returns one record from a nested
 * dictionary; each returns null when its helper yields null. The fields are private and exposed
 * through get-only properties.
 */
using System.Collections;
using static WWWReceivedBaseModel;

public class RewardMasters : IMasters {
	public int Id {
		get { return m_id; }
	}
	private int m_id = 0;

	public int GroupId {
		get { return m_group_id; }
	}
	private int m_group_id = 0;

	public int ItemCategoryTypeMastersId {
		get { return m_item_category_type_masters_id; }
	}
	private int m_item_category_type_masters_id = 0;

	public int MastersId {
		get { return m_masters_id; }
	}
	private int m_masters_id = 0;

	public int Value {
		get { return m_value; }
	}
	private int m_value = 0;


	public RewardMasters() {
	}

	/// <summary>
	/// GroupId is stored per row with no uniqueness check, so several rows in the array may share
	/// one group_id.
	/// </summary>
	public static RewardMasters[] ConvertToModel(IDictionary dict) {
		IList dict_list = GetList(dict, "reward_masters");
		if(null == dict_list) {
			return null;
		}
		int count = dict_list.Count;
		RewardMasters[] array = new RewardMasters[count];
		for(int i=0; i<count; i++) {
			IDictionary dict2 = dict_list[i] as IDictionary;
			RewardMasters model = new RewardMasters();
			model.m_id = GetInteger(dict2, "id");
			model.m_group_id = GetInteger(dict2, "group_id");
			model.m_item_category_type_masters_id = GetInteger(dict2, "item_category_type_masters_id");
			model.m_masters_id = GetInteger(dict2, "masters_id");
			model.m_value = GetInteger(dict2, "value");
			array[i] = model;
		}
		return array;
	}

	/// <summary>
	/// Uses the same field mapping as the loop body of ConvertToModel.
	/// </summary>
	public static RewardMasters ConvertToModelSingle(IDictionary dict) {
		IDictionary dict2 = GetDictionary(dict, "reward_masters");
		if(null == dict2) {
			return null;
		}
		RewardMasters model = new RewardMasters();
		model.m_id = GetInteger(dict2, "id");
		model.m_group_id = GetInteger(dict2, "group_id");
		model.m_item_category_type_masters_id = GetInteger(dict2, "item_category_type_masters_id");
		model.m_masters_id = GetInteger(dict2, "masters_id");
		model.m_value = GetInteger(dict2, "value");
		return model;
	}
}
