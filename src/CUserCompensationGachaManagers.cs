/*
 * Holds one gacha id and a last action time read from a server response dictionary, and the two
 * static converters are the only code that fills the private fields. ConvertToModel reads the
 * "user_compensation_gacha_managers" entry as a list and builds one object per element, keeping
 * list order. ConvertToModelSingle reads the same key as a single dictionary. Both return null
 * when the lookup yields null, so callers must check the result before use.
 */
using System.Collections;

public class CUserCompensationGachaManagers
{
	private int m_gacha_masters_id;
	private System.DateTime m_last_action_datetime;

	// ======================================

	public CUserCompensationGachaManagers()
	{
	}

	// ======================================

	public int GachaMastersId
	{
		get { return m_gacha_masters_id; }
	}

	public System.DateTime LastActionDatetime
	{
		get { return m_last_action_datetime; }
	}

	// ===================================================================
	public static CUserCompensationGachaManagers[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_compensation_gacha_managers");
		if (list == null)
		{
			return null;
		}
		// An empty list yields a zero-length array rather than null, so a null result means the
		// lookup failed and a length of 0 means there were no rows.
		int num = list.Count;
		CUserCompensationGachaManagers[] array = new CUserCompensationGachaManagers[num];
		for (int i = 0; i < num; i++)
		{
			// The as cast gives null for an element that is not a dictionary, and that null is
			// passed on to the getters unchanged.
			IDictionary dictionary = list[i] as IDictionary;
			CUserCompensationGachaManagers cUserCompensationGachaManagers = new CUserCompensationGachaManagers();
			cUserCompensationGachaManagers.m_gacha_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "gacha_masters_id");
			cUserCompensationGachaManagers.m_last_action_datetime = WWWReceivedBaseModel.GetDateTime(dictionary, "last_action_datetime");
			array[i] = cUserCompensationGachaManagers;
		}
		return array;
	}
	public static CUserCompensationGachaManagers ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_compensation_gacha_managers");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserCompensationGachaManagers
		{
			m_gacha_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "gacha_masters_id"),
			m_last_action_datetime = WWWReceivedBaseModel.GetDateTime(dictionary, "last_action_datetime")
		};
	}
}
