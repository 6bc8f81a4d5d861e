/// <summary>
/// Reads "login_bonus_reward_priority_master" entries into read-only records pairing a prophecy
/// result type with a stone grant and a priestess point grant. ConvertToModel builds one record per
/// list element and keeps list order, and ConvertToModelSingle builds one record from a dictionary
/// under the same key. Ordering, lookup by type and any choice between the two grants happen
/// outside this class.
/// </summary>
public class CLoginBonusRewardPriorityMaster
{
	private int m_prophecy_result_type;
	public int ProphecyResultType {
		get {
			return this.m_prophecy_result_type;
		}
	}

	private int m_grant_stone;
	public int GrantStone {
		get {
			return this.m_grant_stone;
		}
	}

	private int m_grant_priestess_point;
	public int GrantPriestessPoint {
		get {
			return this.m_grant_priestess_point;
		}
	}

	public static CLoginBonusRewardPriorityMaster[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "login_bonus_reward_priority_master");
		if (list == null) {
			return null;
		}
		int count = list.Count;
		// A null list returns null and an empty list returns a zero-length array. For a list of
		// two entries, index 0 holds the first entry's three integers and index 1 holds the
		// second's.
		CLoginBonusRewardPriorityMaster[] model = new CLoginBonusRewardPriorityMaster[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CLoginBonusRewardPriorityMaster _model = new CLoginBonusRewardPriorityMaster ();
			_model.m_prophecy_result_type = WWWReceivedBaseModel.GetInteger (_dict, "prophecy_result_type");
			_model.m_grant_stone = WWWReceivedBaseModel.GetInteger (_dict, "grant_stone");
			_model.m_grant_priestess_point = WWWReceivedBaseModel.GetInteger (_dict, "grant_priestess_point");
			model [i] = _model;
		}
		return model;
	}

	public static CLoginBonusRewardPriorityMaster ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "login_bonus_reward_priority_master");
		if (_dict == null) {
			return null;
		}
		CLoginBonusRewardPriorityMaster model = new CLoginBonusRewardPriorityMaster ();
		model.m_prophecy_result_type = WWWReceivedBaseModel.GetInteger (_dict, "prophecy_result_type");
		model.m_grant_stone = WWWReceivedBaseModel.GetInteger (_dict, "grant_stone");
		model.m_grant_priestess_point = WWWReceivedBaseModel.GetInteger (_dict, "grant_priestess_point");
		return model;
	}
}
