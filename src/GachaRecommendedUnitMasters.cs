/*
 * Builds records of a recommended number, an album number and flavor text from the
 * "gacha_recommended_unit_masters" entry of a response dictionary. The result is either a list of
 * models or a single model, depending on which converter is called. Unlike most of its neighbours,
 * this class does not implement IMasters, and it carries no id field.
 */
using System.Collections;

public class GachaRecommendedUnitMasters
{
	private int m_recommended_number;
	private int m_album_no;
	private string m_flavor_text;

	public int RecommendedNumber { get { return m_recommended_number; } }
	public int AlbumNo { get { return m_album_no; } }
	public string FlavorText { get { return m_flavor_text; } }

	/// <summary>
	/// Returns null when no list is found; otherwise one model per element, in the list's order.
	/// </summary>
	public static GachaRecommendedUnitMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "gacha_recommended_unit_masters");
		if (list == null)
		{
			return null;
		}

		var length = list.Count;
		var models = new GachaRecommendedUnitMasters[length];
		for (int i = 0; i < length; i++)
		{
			var body = list[i] as IDictionary;
			var data = new GachaRecommendedUnitMasters();

			data.m_recommended_number = WWWReceivedBaseModel.GetInteger(body, "recommended_number");
			data.m_album_no = WWWReceivedBaseModel.GetInteger(body, "album_no");
			data.m_flavor_text = WWWReceivedBaseModel.GetString(body, "flavor_text");

			models[i] = data;
		}

		return models;
	}

	/// <summary>
	/// Returns null when no dictionary is found under the key, and otherwise one model filled from
	/// the same three keys as a list element.
	/// </summary>
	public static GachaRecommendedUnitMasters ConvertToModelSingle(IDictionary dict)
	{
		var body = WWWReceivedBaseModel.GetDictionary(dict, "gacha_recommended_unit_masters");
		if (body == null)
		{
			return null;
		}
		var model = new GachaRecommendedUnitMasters();

		model.m_recommended_number = WWWReceivedBaseModel.GetInteger(body, "recommended_number");
		model.m_album_no = WWWReceivedBaseModel.GetInteger(body, "album_no");
		model.m_flavor_text = WWWReceivedBaseModel.GetString(body, "flavor_text");
		
		return model;
	}
}
