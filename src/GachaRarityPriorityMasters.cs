/*
 * Builds records that link a gacha id to a rarity id with a priority value, read from the
 * "gacha_rarity_priority_masters" entry of a response dictionary. ConvertToModel reads that entry
 * as a list and ConvertToModelSingle reads it as one dictionary. Each returns null when its getter
 * finds nothing, and both fill the same four fields from the same keys.
 */
using System.Collections;

public class GachaRarityPriorityMasters : IMasters
{
	private int m_id;
	private int m_gacha_masters_id;
	private int m_rarity_masters_id;
	private int m_priority;

	public int Id { get { return m_id; } }
	public int GachaMastersId { get { return m_gacha_masters_id; } }
	public int RarityMastersId { get { return m_rarity_masters_id; } }
	public int Priority { get { return m_priority; } }

	/// <summary>
	/// The output array keeps the list's order and length, so index i in the result corresponds to
	/// element i of the response list; an empty list gives an empty array.
	/// </summary>
	public static GachaRarityPriorityMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "gacha_rarity_priority_masters");
		if (list == null)
		{
			return null;
		}

		var length = list.Count;
		var models = new GachaRarityPriorityMasters[length];
		for (int i = 0; i < length; i++)
		{
			var body = list[i] as IDictionary;
			var data = new GachaRarityPriorityMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
			data.m_gacha_masters_id = WWWReceivedBaseModel.GetInteger(body, "gacha_masters_id");
			data.m_rarity_masters_id = WWWReceivedBaseModel.GetInteger(body, "rarity_masters_id");
			data.m_priority = WWWReceivedBaseModel.GetInteger(body, "priority");

			models[i] = data;
		}

		return models;
	}

	/// <summary>
	/// Fills the same four fields as a list element does, but from a single dictionary under the
	/// same key.
	/// </summary>
	public static GachaRarityPriorityMasters ConvertToModelSingle(IDictionary dict)
	{
		var body = WWWReceivedBaseModel.GetDictionary(dict, "gacha_rarity_priority_masters");
		if (body == null)
		{
			return null;
		}
		var model = new GachaRarityPriorityMasters();

		model.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
		model.m_gacha_masters_id = WWWReceivedBaseModel.GetInteger(body, "gacha_masters_id");
		model.m_rarity_masters_id = WWWReceivedBaseModel.GetInteger(body, "rarity_masters_id");
		model.m_priority = WWWReceivedBaseModel.GetInteger(body, "priority");

		return model;
	}
}
