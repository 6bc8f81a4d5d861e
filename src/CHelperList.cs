/// <summary>
/// Builds helper records from the "helper_list" part of a response. Each record carries ids, a
/// name, a rank, friend and bonds numbers, a last-action time and up to two nested unit objects.
/// ConvertToModel walks a list of element dictionaries, and ConvertToModelSingle reads one
/// dictionary under the same key. Both fill the fields in the same order and hand each nested
/// dictionary to CUserUnitsCommon.Parse. The fields are private and are set only by these static
/// methods.
/// </summary>
public class CHelperList
{
	private int m_user_masters_id;
	public int UserMastersId {
		get {
			return this.m_user_masters_id;
		}
	}

	private string m_user_name;
	public string UserName {
		get {
			return this.m_user_name;
		}
	}

	private int m_rank;
	public int Rank {
		get {
			return this.m_rank;
		}
	}

	private int m_is_friend;
	public int IsFriend {
		get {
			return this.m_is_friend;
		}
	}

	private int m_user_friends_number;
	public int UserFriendNumber {
		get {
			return this.m_user_friends_number;
		}
	}

	private int m_get_bonds_point;
	public int GetBondsPoint {
		get {
			return this.m_get_bonds_point;
		}
	}

	private System.DateTime m_last_action_datetime;
	public System.DateTime LastActionDatetime {
		get {
			return this.m_last_action_datetime;
		}
	}

	/// <summary>
	/// Stays null when the element has no dictionary under "main_user_unit", so readers of
	/// MainUserUnit must check for null. The same holds for SubUserUnit and "sub_user_unit".
	/// </summary>
	private CUserUnitsCommon m_main_user_unit;
	public CUserUnitsCommon MainUserUnit {
		get {
			return this.m_main_user_unit;
		}
	}

	private CUserUnitsCommon m_sub_user_unit;
	public CUserUnitsCommon SubUserUnit {
		get {
			return this.m_sub_user_unit;
		}
	}

	/// <summary>
	/// Returns null when GetList yields null, and an empty array for an empty list. Otherwise
	/// element i of the list fills index i of the array.
	/// </summary>
	public static CHelperList[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "helper_list");
		if (list == null) {
			return null;
		}
		int count = list.Count;
		CHelperList[] model = new CHelperList[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CHelperList _model = new CHelperList ();
			_model.m_user_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "user_masters_id");
			_model.m_user_name = WWWReceivedBaseModel.GetString (_dict, "user_name");
			_model.m_rank = WWWReceivedBaseModel.GetInteger (_dict, "rank");
			_model.m_is_friend = WWWReceivedBaseModel.GetInteger (_dict, "is_friend");
			_model.m_user_friends_number = WWWReceivedBaseModel.GetInteger (_dict, "user_friends_number");
			_model.m_get_bonds_point = WWWReceivedBaseModel.GetInteger (_dict, "get_bonds_point");
			_model.m_last_action_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "last_action_datetime");
			{
				// Each nested lookup sits in its own block so the name _dict2 can be reused. Parse
				// is called only for a non-null dictionary, so a missing unit leaves the field at
				// null instead of passing null to Parse.
				System.Collections.IDictionary _dict2 = WWWReceivedBaseModel.GetDictionary (_dict, "main_user_unit");
				if (_dict2 != null) {
					_model.m_main_user_unit = CUserUnitsCommon.Parse (_dict2);
				}
			}
			{
				System.Collections.IDictionary _dict2 = WWWReceivedBaseModel.GetDictionary (_dict, "sub_user_unit");
				if (_dict2 != null) {
					_model.m_sub_user_unit = CUserUnitsCommon.Parse (_dict2);
				}
			}
			model [i] = _model;
		}
		return model;
	}

	public static CHelperList ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "helper_list");
		if (_dict == null) {
			return null;
		}
		CHelperList model = new CHelperList ();
		model.m_user_masters_id = WWWReceivedBaseModel.GetInteger (_dict, "user_masters_id");
		model.m_user_name = WWWReceivedBaseModel.GetString (_dict, "user_name");
		model.m_rank = WWWReceivedBaseModel.GetInteger (_dict, "rank");
		model.m_is_friend = WWWReceivedBaseModel.GetInteger (_dict, "is_friend");
		model.m_user_friends_number = WWWReceivedBaseModel.GetInteger (_dict, "user_friends_number");
		model.m_get_bonds_point = WWWReceivedBaseModel.GetInteger (_dict, "get_bonds_point");
		model.m_last_action_datetime = WWWReceivedBaseModel.GetDateTime (_dict, "last_action_datetime");
		{
			// Uses the same guarded parse as ConvertToModel. The main and sub units are read
			// independently, so one may be set while the other stays null.
			System.Collections.IDictionary _dict2 = WWWReceivedBaseModel.GetDictionary (_dict, "main_user_unit");
			if (_dict2 != null) {
				model.m_main_user_unit = CUserUnitsCommon.Parse (_dict2);
			}
		}
		{
			System.Collections.IDictionary _dict2 = WWWReceivedBaseModel.GetDictionary (_dict, "sub_user_unit");
			if (_dict2 != null) {
				model.m_sub_user_unit = CUserUnitsCommon.Parse (_dict2);
			}
		}
		return model;
	}
}
