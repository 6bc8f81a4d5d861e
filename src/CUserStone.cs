/*
 * Holds two stone counts, possession_number and possession_number_free, either read from the
 * "user_stone" entry of a response or passed to the two-argument constructor. The converters
 * follow the same pattern as the other user models and return null when the lookup yields null.
 */
using System.Collections;

public class CUserStone
{
	private int m_possession_number;
	private int m_possession_number_free;
	public CUserStone()
	{
	}

	// ======================================

	public CUserStone(int stone, int stone_free)
	{
		// This constructor is the only way outside the class to set the counts, because the fields
		// have no setters: stone goes to the plain count and stone_free goes to the free count.
		m_possession_number = stone;
		m_possession_number_free = stone_free;
	}

	public int PossessionNumber
	{
		get { return m_possession_number; }
	}

	public int PossessionNumberFree
	{
		get { return m_possession_number_free; }
	}

	// ===================================================================
	public static CUserStone[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_stone");
		if (list == null)
		{
			return null;
		}
		int num = list.Count;
		CUserStone[] array = new CUserStone[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserStone cUserStone = new CUserStone();
			cUserStone.m_possession_number = WWWReceivedBaseModel.GetInteger(dictionary, "possession_number");
			cUserStone.m_possession_number_free = WWWReceivedBaseModel.GetInteger(dictionary, "possession_number_free");
			array[i] = cUserStone;
		}
		return array;
	}
	public static CUserStone ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_stone");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserStone
		{
			m_possession_number = WWWReceivedBaseModel.GetInteger(dictionary, "possession_number"),
			m_possession_number_free = WWWReceivedBaseModel.GetInteger(dictionary, "possession_number_free")
		};
	}
}
