/// <summary>
/// Reads the "login_bonus_priestess_point_master" entries of a response into read-only pairs of a
/// prophecy result type and a grant point. ConvertToModel returns one pair per list element in list
/// order, and ConvertToModelSingle returns one pair from a dictionary under the same key. Both
/// return null when the lookup yields null.
/// </summary>
public class CLoginBonusPriestessPoint
{
	private int m_prophecy_result_type;
	public int ProphecyResultType {
		get {
			return this.m_prophecy_result_type;
		}
	}

	private int m_grant_point;
	public int GrantPoint {
		get {
			return this.m_grant_point;
		}
	}

	public static CLoginBonusPriestessPoint[] ConvertToModel(System.Collections.IDictionary dict)
	{
		System.Collections.IList list = WWWReceivedBaseModel.GetList (dict, "login_bonus_priestess_point_master");
		if (list == null) {
			return null;
		}
		int count = list.Count;
		// Nothing here sorts or deduplicates by prophecy result type. Two entries with the same
		// type both appear, each at its list position.
		CLoginBonusPriestessPoint[] model = new CLoginBonusPriestessPoint[count];
		for (int i = 0; i < count; i++) {
			var _dict = list[i] as System.Collections.IDictionary;
			CLoginBonusPriestessPoint _model = new CLoginBonusPriestessPoint ();
			_model.m_prophecy_result_type = WWWReceivedBaseModel.GetInteger (_dict, "prophecy_result_type");
			_model.m_grant_point = WWWReceivedBaseModel.GetInteger (_dict, "grant_point");
			model [i] = _model;
		}
		return model;
	}

	public static CLoginBonusPriestessPoint ConvertToModelSingle(System.Collections.IDictionary dict)
	{
		System.Collections.IDictionary _dict = WWWReceivedBaseModel.GetDictionary (dict, "login_bonus_priestess_point_master");
		if (_dict == null) {
			return null;
		}
		CLoginBonusPriestessPoint model = new CLoginBonusPriestessPoint ();
		model.m_prophecy_result_type = WWWReceivedBaseModel.GetInteger (_dict, "prophecy_result_type");
		model.m_grant_point = WWWReceivedBaseModel.GetInteger (_dict, "grant_point");
		return model;
	}
}
