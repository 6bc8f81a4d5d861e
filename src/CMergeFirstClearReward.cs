/// <summary>
/// Reads "merge_first_clear_reward" entries into read-only records of a category type id, a master
/// id and a quantity. The category field and its response key carry a first-clear suffix while the
/// other two do not, so a change to that key name must be made in both converters. ConvertToModel
/// handles a list of element dictionaries, and ConvertToModelSingle handles one dictionary under
/// the same key.
/// </summary>
public class CMergeFirstClearReward
{
	private int m_item_category_type_masters_id_first_clear;
	public int ItemCategoryTypeMastersIdFirstClear {
		get {
			return this.m_item_category_type_masters_id_first_clear;
		}
	}

	private int m_masters_id;
	public int MastersId {
		get {
			return this.m_masters_id;
		}
	}

	private int m_quantity;
	public int Quantity {
		get {
			return this.m_quantity;
		}
	}

	/// <summary>
	/// Reads the "merge_first_clear_reward" list in response order; null when the key gives no list.
	/// </summary>
	public static CMergeFirstClearReward[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "merge_first_clear_reward");
		if (list == null) {
			return null;
		}
		int count = list.Count;
		// The array length equals list.Count, so an empty list yields a zero-length array rather
		// than null.
		CMergeFirstClearReward[] model = new CMergeFirstClearReward[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CMergeFirstClearReward _model = new CMergeFirstClearReward ();
			_model.m_item_category_type_masters_id_first_clear = WWWReceivedBaseModel.GetInteger (_dict, "item_category_type_masters_id_first_clear");
			_model.m_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "masters_id");
			_model.m_quantity = WWWReceivedBaseModel.GetInteger (_dict, "quantity");
			model [i] = _model;
		}
		return model;
	}

	/// <summary>
	/// Returns null when GetDictionary yields null for the key. Otherwise all three fields come
	/// from that one dictionary.
	/// </summary>
	public static CMergeFirstClearReward ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "merge_first_clear_reward");
		if (_dict == null) {
			return null;
		}
		CMergeFirstClearReward model = new CMergeFirstClearReward ();
		model.m_item_category_type_masters_id_first_clear = WWWReceivedBaseModel.GetInteger (_dict, "item_category_type_masters_id_first_clear");
		model.m_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "masters_id");
		model.m_quantity = WWWReceivedBaseModel.GetInteger (_dict, "quantity");
		return model;
	}
}
