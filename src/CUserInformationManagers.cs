/*
 * Wraps one string of information master ids read from the response, kept exactly as received with
 * no splitting or number parsing. ConvertToModel maps each element of the
 * "user_information_managers" list to one object in order, and ConvertToModelSingle reads the same
 * key as a single dictionary. Both return null when the lookup yields null.
 */
using System.Collections;

public class CUserInformationManagers
{
	private string m_information_masters_ids_csv;

	// ======================================

	public CUserInformationManagers()
	{
	}

	// ======================================

	public string InformationMastersIdsCsv
	{
		get { return m_information_masters_ids_csv; }
	}

	// ===================================================================
	public static CUserInformationManagers[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_information_managers");
		if (list == null)
		{
			return null;
		}
		int num = list.Count;
		CUserInformationManagers[] array = new CUserInformationManagers[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserInformationManagers cUserInformationManagers = new CUserInformationManagers();
			// Callers that need individual ids must split this string themselves, because nothing
			// in this class does it.
			cUserInformationManagers.m_information_masters_ids_csv = WWWReceivedBaseModel.GetString(dictionary, "information_masters_ids_csv");
			array[i] = cUserInformationManagers;
		}
		return array;
	}
	public static CUserInformationManagers ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_information_managers");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserInformationManagers
		{
			m_information_masters_ids_csv = WWWReceivedBaseModel.GetString(dictionary, "information_masters_ids_csv")
		};
	}
}
