/*
 * Reads per-gacha step progress (last step number, last action time and last reset time) from a
 * response dictionary into read-only objects. ConvertToModel turns the "user_gacha_step_manager"
 * list into an array in list order, and ConvertToSingle reads the same key as one dictionary. The
 * key is singular although the class name is plural. Both methods return null when the lookup
 * yields null.
 */
using System.Collections;

public class CUserGachaStepManagers
{
	private int m_gacha_masters_id;
	private int m_last_step_number;
	private System.DateTime m_last_action_datetime;
	private System.DateTime m_last_reset_datetime;

	// ======================================

	public CUserGachaStepManagers()
	{
	}

	// ======================================

	public int GachaMastersId
	{
		get { return m_gacha_masters_id; }
	}

	public int LastStepNumber
	{
		get { return m_last_step_number; }
	}

	public System.DateTime LastActionDateTime
	{
		get { return m_last_action_datetime; }
	}

	public System.DateTime LastResetDateTime
	{
		get { return m_last_reset_datetime; }
	}

	// ===================================================================
	public static CUserGachaStepManagers[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_gacha_step_manager");
		if (list == null)
		{
			return null;
		}
		// The array length equals list.Count, so an empty list gives an empty array rather than
		// null.
		int num = list.Count;
		CUserGachaStepManagers[] array = new CUserGachaStepManagers[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserGachaStepManagers cUserGachaStepManagers = new CUserGachaStepManagers();
			cUserGachaStepManagers.m_gacha_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "gacha_masters_id");
			cUserGachaStepManagers.m_last_step_number = WWWReceivedBaseModel.GetInteger(dictionary, "last_step_number");
			// Both timestamps go through GetDateTime, so they arrive as DateTime values, unlike
			// the raw string login time kept by CUserLoginManager.
			cUserGachaStepManagers.m_last_action_datetime = WWWReceivedBaseModel.GetDateTime(dictionary, "last_action_datetime");
			cUserGachaStepManagers.m_last_reset_datetime = WWWReceivedBaseModel.GetDateTime(dictionary, "last_reset_datetime");
			array[i] = cUserGachaStepManagers;
		}
		return array;
	}
	/// <summary>
	/// This method is named ConvertToSingle rather than ConvertToModelSingle like the sibling
	/// classes, so callers searching for the usual name will not find it here.
	/// </summary>
	public static CUserGachaStepManagers ConvertToSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_gacha_step_manager");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserGachaStepManagers
		{
			m_gacha_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "gacha_masters_id"),
			m_last_step_number = WWWReceivedBaseModel.GetInteger(dictionary, "last_step_number"),
			m_last_action_datetime = WWWReceivedBaseModel.GetDateTime(dictionary, "last_action_datetime"),
			m_last_reset_datetime = WWWReceivedBaseModel.GetDateTime(dictionary, "last_reset_datetime")
		};
	}
}
