/*
 * Reads team membership rows, each a team type, an order number and a user unit number, from the
 * "user_team_units" entry of a response dictionary. ConvertToModel keeps the list order in the
 * returned array, and ConvertToModelSingle reads one dictionary under the same key. Both return
 * null when the lookup yields null.
 */
using System.Collections;

public class CUserTeamUnits
{
	private int m_team_type;
	private int m_order_number;
	private int m_user_units_number;

	// ======================================

	public CUserTeamUnits()
	{
	}

	// ======================================

	public int TeamType
	{
		get { return m_team_type; }
	}

	public int OrderNumber
	{
		get { return m_order_number; }
	}

	public int UserUnitsNumber
	{
		get { return m_user_units_number; }
	}

	// ===================================================================
	public static CUserTeamUnits[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_team_units");
		if (list == null)
		{
			return null;
		}
		// An empty list yields a zero-length array rather than null.
		int num = list.Count;
		CUserTeamUnits[] array = new CUserTeamUnits[num];
		for (int i = 0; i < num; i++)
		{
			// A non-dictionary element becomes null through the as cast and is still passed to the
			// getters.
			IDictionary dictionary = list[i] as IDictionary;
			CUserTeamUnits cUserTeamUnits = new CUserTeamUnits();
			cUserTeamUnits.m_team_type = WWWReceivedBaseModel.GetInteger(dictionary, "team_type");
			cUserTeamUnits.m_order_number = WWWReceivedBaseModel.GetInteger(dictionary, "order_number");
			cUserTeamUnits.m_user_units_number = WWWReceivedBaseModel.GetInteger(dictionary, "user_units_number");
			array[i] = cUserTeamUnits;
		}
		return array;
	}
	public static CUserTeamUnits ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_team_units");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserTeamUnits
		{
			m_team_type = WWWReceivedBaseModel.GetInteger(dictionary, "team_type"),
			m_order_number = WWWReceivedBaseModel.GetInteger(dictionary, "order_number"),
			m_user_units_number = WWWReceivedBaseModel.GetInteger(dictionary, "user_units_number")
		};
	}
}
