/*
 * Reads the user's rods, each a number and a rod master id, from the "user_rods" entry of a
 * response dictionary. ConvertToModel turns the list into an array in list order, and
 * ConvertToModelSingle reads one dictionary under the same key. Both return null when the lookup
 * yields null; otherwise they fill the private fields once.
 */
using System.Collections;

public class CUserRods
{
	private int m_number;
	private int m_rod_masters_id;

	// ======================================

	public CUserRods()
	{
	}

	// ======================================

	public int Number
	{
		get { return m_number; }
	}

	public int RodMastersId
	{
		get { return m_rod_masters_id; }
	}

	// ===================================================================
	public static CUserRods[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_rods");
		if (list == null)
		{
			return null;
		}
		// No rows gives a zero-length array, not null.
		int num = list.Count;
		CUserRods[] array = new CUserRods[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserRods cUserRods = new CUserRods();
			cUserRods.m_number = WWWReceivedBaseModel.GetInteger(dictionary, "number");
			cUserRods.m_rod_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "rod_masters_id");
			array[i] = cUserRods;
		}
		return array;
	}
	public static CUserRods ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_rods");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserRods
		{
			m_number = WWWReceivedBaseModel.GetInteger(dictionary, "number"),
			m_rod_masters_id = WWWReceivedBaseModel.GetInteger(dictionary, "rod_masters_id")
		};
	}
}
