/// <summary>
/// Turns the "helper_information" part of a parsed response dictionary into read-only objects. Each
/// object holds a name, a friend flag, a user rank, a unit master id and a unit level.
/// ConvertToModel reads the key as a list and builds one object per element in the same order,
/// while ConvertToModelSingle reads the same key as one dictionary. The private fields are written
/// only by these two static methods, so callers see the values exactly as the response gave them.
/// </summary>
public class CHelperInformation
{
	private string m_name;
	public string Name {
		get {
			return this.m_name;
		}
	}

	private int m_friend_flag;
	public int FriendFlag {
		get {
			return this.m_friend_flag;
		}
	}

	private int m_user_rank;
	public int UserRank {
		get {
			return this.m_user_rank;
		}
	}

	private int m_unit_masters_id;
	public int UnitMastersId {
		get {
			return this.m_unit_masters_id;
		}
	}

	private int m_unit_level;
	public int UnitLevel {
		get {
			return this.m_unit_level;
		}
	}

	/// <summary>
	/// Returns null when GetList yields null for the key, and an empty array when the list has no
	/// elements. A list of three entries gives an array of length 3, and index i is built from
	/// element i.
	/// </summary>
	public static CHelperInformation[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "helper_information");
		if (list == null) {
			return null;
		}
		int count = list.Count;
		CHelperInformation[] model = new CHelperInformation[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CHelperInformation _model = new CHelperInformation ();
			_model.m_name = WWWReceivedBaseModel.GetString (_dict, "name");
			_model.m_friend_flag = WWWReceivedBaseModel.GetInteger (_dict, "friend_flag");
			_model.m_user_rank = WWWReceivedBaseModel.GetInteger (_dict, "user_rank");
			_model.m_unit_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "unit_masters_id");
			_model.m_unit_level = WWWReceivedBaseModel.GetInteger (_dict, "unit_level");
			model [i] = _model;
		}
		return model;
	}

	public static CHelperInformation ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "helper_information");
		if (_dict == null) {
			return null;
		}
		CHelperInformation model = new CHelperInformation ();
		model.m_name = WWWReceivedBaseModel.GetString (_dict, "name");
		model.m_friend_flag = WWWReceivedBaseModel.GetInteger (_dict, "friend_flag");
		model.m_user_rank = WWWReceivedBaseModel.GetInteger (_dict, "user_rank");
		model.m_unit_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "unit_masters_id");
		model.m_unit_level = WWWReceivedBaseModel.GetInteger (_dict, "unit_level");
		return model;
	}
}
