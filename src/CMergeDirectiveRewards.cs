/// <summary>
/// Reads "merge_directive_rewards" entries into read-only reward records. Each record has a
/// category type id, a master id, a value and a directive master id. ConvertToModel builds one
/// record per list element in order, and ConvertToModelSingle builds one from a dictionary under
/// the same key. Both return null when the lookup helper yields null.
/// </summary>
public class CMergeDirectiveRewards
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

	/// <summary>
	/// Each record keeps its directive id beside the reward fields, so one array can hold rewards
	/// for several directives. Nothing here groups them.
	/// </summary>
	private int m_directive_masters_id;
	public int DirectiveMastersId {
		get {
			return this.m_directive_masters_id;
		}
	}

	public static CMergeDirectiveRewards[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "merge_directive_rewards");
		if (list == null) {
			return null;
		}
		int count = list.Count;
		// Index i of the result comes from element i of the list, and an empty list gives a
		// zero-length array.
		CMergeDirectiveRewards[] model = new CMergeDirectiveRewards[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CMergeDirectiveRewards _model = new CMergeDirectiveRewards ();
			_model.m_item_category_type_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "item_category_type_masters_id");
			_model.m_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "masters_id");
			_model.m_value = WWWReceivedBaseModel.GetInteger (_dict, "value");
			_model.m_directive_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "directive_masters_id");
			model [i] = _model;
		}
		return model;
	}

	public static CMergeDirectiveRewards ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "merge_directive_rewards");
		if (_dict == null) {
			return null;
		}
		CMergeDirectiveRewards model = new CMergeDirectiveRewards ();
		model.m_item_category_type_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "item_category_type_masters_id");
		model.m_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "masters_id");
		model.m_value = WWWReceivedBaseModel.GetInteger (_dict, "value");
		model.m_directive_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "directive_masters_id");
		return model;
	}
}
