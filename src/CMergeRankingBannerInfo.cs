/// <summary>
/// Reads "merge_ranking_banner_info" entries into read-only ranking banner records. Each record has
/// an open and close time, a type and term, an order number, an acquired point and a banner name.
/// ConvertToModel makes one record per list element in list order, and ConvertToModelSingle makes
/// one from a dictionary under the same key. Both return null when the lookup helper yields null,
/// and both read the times through GetDateTime.
/// </summary>
public class CMergeRankingBannerInfo
{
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

	private int m_type;
	public int Type {
		get {
			return this.m_type;
		}
	}

	private int m_term;
	public int Term {
		get {
			return this.m_term;
		}
	}

	private int m_my_order_no;
	public int MyOrderNo {
		get {
			return this.m_my_order_no;
		}
	}

	/// <summary>
	/// The key "my_aquire_point" is spelled this way in both converters, so any rename has to match
	/// the response key exactly in both places.
	/// </summary>
	private int m_my_aquire_point;
	public int MyAquirePoint {
		get {
			return this.m_my_aquire_point;
		}
	}

	private string m_banner_name;
	public string BannerName {
		get {
			return this.m_banner_name;
		}
	}

	public static CMergeRankingBannerInfo[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "merge_ranking_banner_info");
		if (list == null) {
			return null;
		}
		int count = list.Count;
		// An empty list yields a zero-length array. For two entries, index 0 holds the first
		// entry's seven values and index 1 holds the second's.
		CMergeRankingBannerInfo[] model = new CMergeRankingBannerInfo[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CMergeRankingBannerInfo _model = new CMergeRankingBannerInfo ();
			_model.m_open_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "open_datetime");
			_model.m_close_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "close_datetime");
			_model.m_type = WWWReceivedBaseModel.GetInteger (_dict, "type");
			_model.m_term = WWWReceivedBaseModel.GetInteger (_dict, "term");
			_model.m_my_order_no = WWWReceivedBaseModel.GetInteger (_dict, "my_order_no");
			_model.m_my_aquire_point = WWWReceivedBaseModel.GetInteger (_dict, "my_aquire_point");
			_model.m_banner_name = WWWReceivedBaseModel.GetString (_dict, "banner_name");
			model [i] = _model;
		}
		return model;
	}

	/// <summary>
	/// Returns null when GetDictionary yields null. Otherwise it fills the same seven fields in the
	/// same order as ConvertToModel.
	/// </summary>
	public static CMergeRankingBannerInfo ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "merge_ranking_banner_info");
		if (_dict == null) {
			return null;
		}
		CMergeRankingBannerInfo model = new CMergeRankingBannerInfo ();
		model.m_open_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "open_datetime");
		model.m_close_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "close_datetime");
		model.m_type = WWWReceivedBaseModel.GetInteger (_dict, "type");
		model.m_term = WWWReceivedBaseModel.GetInteger (_dict, "term");
		model.m_my_order_no = WWWReceivedBaseModel.GetInteger (_dict, "my_order_no");
		model.m_my_aquire_point = WWWReceivedBaseModel.GetInteger (_dict, "my_aquire_point");
		model.m_banner_name = WWWReceivedBaseModel.GetString (_dict, "banner_name");
		return model;
	}
}
