/// <summary>
/// Reads the "item_list" part of a response into read-only records of a category type id, a master
/// id and a value. ConvertToModel makes one record per list element in order, and
/// ConvertToModelSingle reads a single dictionary under the same key. Each returns null when the
/// lookup helper yields null.
/// </summary>
public class CItemList
{
	private int m_item_category_type_masters_id;
	public int ItemCategoryTypeMastersId {
		get {
			return this.m_item_category_type_masters_id;
		}
	}

	private int m_masters_id;
	public int MastersId {
		get {
			return this.m_masters_id;
		}
	}

	private int m_value;
	public int Value {
		get {
			return this.m_value;
		}
	}

	public static CItemList[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "item_list");
		if (list == null) {
			return null;
		}
		int count = list.Count;
		// The array is sized from list.Count before the loop. An empty list therefore returns a
		// zero-length array, and every index gets a new record.
		CItemList[] model = new CItemList[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CItemList _model = new CItemList ();
			_model.m_item_category_type_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "item_category_type_masters_id");
			_model.m_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "masters_id");
			_model.m_value = WWWReceivedBaseModel.GetInteger (_dict, "value");
			model [i] = _model;
		}
		return model;
	}

	public static CItemList ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "item_list");
		if (_dict == null) {
			return null;
		}
		CItemList model = new CItemList ();
		model.m_item_category_type_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "item_category_type_masters_id");
		model.m_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "masters_id");
		model.m_value = WWWReceivedBaseModel.GetInteger (_dict, "value");
		return model;
	}
}
