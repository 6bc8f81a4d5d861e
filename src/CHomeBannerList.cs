/// <summary>
/// Maps the "home_banner_list" part of a response to read-only banner records. Each record has a
/// reference file name, a transition type and id, and open and close times. ConvertToModel builds
/// one record per list element in list order, and ConvertToModelSingle reads one dictionary under
/// the same key. Both return null when the helper lookup yields null, and both read the two times
/// through GetDateTime.
/// </summary>
public class CHomeBannerList
{
	private string m_banner_reference_file_name;
	public string BannerReferenceFileName {
		get {
			return this.m_banner_reference_file_name;
		}
	}

	private int m_transition_type;
	public int TransitionType {
		get {
			return this.m_transition_type;
		}
	}

	private int m_transition_id;
	public int TransitionId {
		get {
			return this.m_transition_id;
		}
	}

	/// <summary>
	/// OpenDatetime and CloseDatetime are stored as read. Nothing here checks that open comes
	/// before close.
	/// </summary>
	private System.DateTime m_open_datetime;
	public System.DateTime OpenDatetime {
		get {
			return this.m_open_datetime;
		}
	}

	private System.DateTime m_close_datetime;
	public System.DateTime CloseDatetime {
		get {
			return this.m_close_datetime;
		}
	}

	public static CHomeBannerList[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "home_banner_list");
		if (list == null) {
			return null;
		}
		// A null list and an empty list give different results: null for the first and a
		// zero-length array for the second.
		int count = list.Count;
		CHomeBannerList[] model = new CHomeBannerList[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CHomeBannerList _model = new CHomeBannerList ();
			_model.m_banner_reference_file_name = WWWReceivedBaseModel.GetString (_dict, "banner_reference_file_name");
			_model.m_transition_type = WWWReceivedBaseModel.GetInteger (_dict, "transition_type");
			_model.m_transition_id = WWWReceivedBaseModel.GetInteger (_dict, "transition_id");
			_model.m_open_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "open_datetime");
			_model.m_close_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "close_datetime");
			model [i] = _model;
		}
		return model;
	}

	public static CHomeBannerList ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "home_banner_list");
		if (_dict == null) {
			return null;
		}
		CHomeBannerList model = new CHomeBannerList ();
		model.m_banner_reference_file_name = WWWReceivedBaseModel.GetString (_dict, "banner_reference_file_name");
		model.m_transition_type = WWWReceivedBaseModel.GetInteger (_dict, "transition_type");
		model.m_transition_id = WWWReceivedBaseModel.GetInteger (_dict, "transition_id");
		model.m_open_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "open_datetime");
		model.m_close_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "close_datetime");
		return model;
	}
}
