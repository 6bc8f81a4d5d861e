/*
 * Reads shop exchange restriction records from the "user_shop_exchange_restriction_managers" entry
 * of a response. Each record has its own id, the owning user master id, a shop type and a string
 * of master ids. ConvertToModel maps each list element to one object in order, and
 * ConvertToModelSingle maps a single dictionary under the same key. Both return null when the
 * lookup yields null.
 */
using System.Collections;

public class CUserShopExchangeRestrictionManagers
{
	private int m_id;
	private int m_user_masters_id;
	private int m_shop_type;
	private string m_masters_ids_ssv;

	// ======================================

	public CUserShopExchangeRestrictionManagers()
	{
	}

	// ======================================

	public int Id
	{
		get { return m_id; }
	}

	public int UserMastersId
	{
		get { return m_user_masters_id; }
	}

	public int ShopType
	{
		get { return m_shop_type; }
	}

	public string MastersIdsSsv
	{
		get { return m_masters_ids_ssv; }
	}

	// ===================================================================
	public static CUserShopExchangeRestrictionManagers[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_shop_exchange_restriction_managers");
		if (list == null)
		{
			return null;
		}
		// An empty list yields a zero-length array, so null and empty mean different things to
		// callers.
		int num = list.Count;
		CUserShopExchangeRestrictionManagers[] array = new CUserShopExchangeRestrictionManagers[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserShopExchangeRestrictionManagers cUserShopExchangeRestrictionManagers = new CUserShopExchangeRestrictionManagers();
			cUserShopExchangeRestrictionManagers.m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id");
			cUserShopExchangeRestrictionManagers.m_user_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "user_masters_id");
			// The shop type is kept as a bare integer, and no set of valid values is checked here.
			cUserShopExchangeRestrictionManagers.m_shop_type = WWWReceivedBaseModel.GetInteger(dictionary, "shop_type");
			// The ids string is stored as received and is not split here, so callers that need
			// separate ids must parse it.
			cUserShopExchangeRestrictionManagers.m_masters_ids_ssv = WWWReceivedBaseModel.GetString(dictionary, "masters_ids_ssv");
			array[i] = cUserShopExchangeRestrictionManagers;
		}
		return array;
	}
	public static CUserShopExchangeRestrictionManagers ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_shop_exchange_restriction_managers");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserShopExchangeRestrictionManagers
		{
			m_id = WWWReceivedBaseModel.GetInteger(dictionary, "id"),
			m_user_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "user_masters_id"),
			m_shop_type = WWWReceivedBaseModel.GetInteger(dictionary, "shop_type"),
			m_masters_ids_ssv = WWWReceivedBaseModel.GetString(dictionary, "masters_ids_ssv")
		};
	}
}
