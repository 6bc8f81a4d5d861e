/*
 * Holds the user's name, numeric id and auth key, as read from the "user_master" entry of a
 * response dictionary. ConvertToModel maps a list under that key to an array in list order, and
 * ConvertToModelSingle maps a single dictionary under it. Either method returns null when the
 * lookup yields null.
 */
using System.Collections;

public class CUserMaster
{
	private string m_name;
	private int m_user_master_id;
	private string m_auth_key;

	// ======================================

	public CUserMaster()
	{
	}

	// ======================================

	public string Name
	{
		get { return m_name; }
	}

	public int UserMasterId
	{
		get { return m_user_master_id; }
	}

	public string AuthKey
	{
		get { return m_auth_key; }
	}

	// ===================================================================
	public static CUserMaster[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_master");
		if (list == null)
		{
			return null;
		}
		int num = list.Count;
		CUserMaster[] array = new CUserMaster[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserMaster cUserMaster = new CUserMaster();
			cUserMaster.m_name = WWWReceivedBaseModel.GetString(dictionary, "name");
			// UserMasterId is filled from the plain "id" key, not from a key named after the
			// property.
			cUserMaster.m_user_master_id = WWWReceivedBaseModel.GetInteger(dictionary, "id");
			cUserMaster.m_auth_key = WWWReceivedBaseModel.GetString(dictionary, "auth_key");
			array[i] = cUserMaster;
		}
		return array;
	}
	public static CUserMaster ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_master");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserMaster
		{
			m_name = WWWReceivedBaseModel.GetString(dictionary, "name"),
			m_user_master_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"),
			m_auth_key = WWWReceivedBaseModel.GetString(dictionary, "auth_key")
		};
	}
}
