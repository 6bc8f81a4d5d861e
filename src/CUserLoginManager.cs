/*
 * Reads login bookkeeping for the user (last login time, total count and continuity count) from a
 * response dictionary. The last login time is stored as the raw string from GetString, not
 * converted to a DateTime, so callers must parse it themselves. ConvertToModel builds one object
 * per element of the "user_login_manager" list in order, and ConvertToModelSingle reads that key
 * as one dictionary. Both return null when the lookup yields null.
 */
using System.Collections;

public class CUserLoginManager
{
	private string m_last_login_datetime;
	private int m_total_login_count;
	private int m_continuity_login_count;

	// ======================================

	public CUserLoginManager()
	{
	}

	// ======================================

	public string LastLoginDatetime
	{
		get { return m_last_login_datetime; }
	}

	public int TotalLoginCount
	{
		get { return m_total_login_count; }
	}

	public int ContinuityLoginCount
	{
		get { return m_continuity_login_count; }
	}

	// ===================================================================
	public static CUserLoginManager[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_login_manager");
		if (list == null)
		{
			return null;
		}
		// A zero-length list produces a zero-length array, and only a null lookup produces null.
		int num = list.Count;
		CUserLoginManager[] array = new CUserLoginManager[num];
		for (int i = 0; i < num; i++)
		{
			// An element that is not a dictionary becomes null through the as cast and is still
			// handed to the getters.
			IDictionary dictionary = list[i] as IDictionary;
			CUserLoginManager cUserLoginManager = new CUserLoginManager();
			cUserLoginManager.m_last_login_datetime = WWWReceivedBaseModel.GetString(dictionary, "last_login_datetime");
			cUserLoginManager.m_total_login_count = WWWReceivedBaseModel.GetInteger(dictionary, "total_login_count");
			cUserLoginManager.m_continuity_login_count = WWWReceivedBaseModel.GetInteger(dictionary, "continuity_login_count");
			array[i] = cUserLoginManager;
		}
		return array;
	}
	public static CUserLoginManager ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_login_manager");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserLoginManager
		{
			m_last_login_datetime = WWWReceivedBaseModel.GetString(dictionary, "last_login_datetime"),
			m_total_login_count = WWWReceivedBaseModel.GetInteger(dictionary, "total_login_count"),
			m_continuity_login_count = WWWReceivedBaseModel.GetInteger(dictionary, "continuity_login_count")
		};
	}
}
