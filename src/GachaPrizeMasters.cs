/*
 * Extends the shared prize record with two extra values. Each model is built through Parse, which
 * first lets the base class fill its own fields and then reads the two added keys. Both converters
 * here fix the response key to "gacha_prize_masters", while the base versions take the key from
 * the caller.
 */
using System.Collections;

public class GachaPrizeMasters : GachaPrizeMastersCommon
{
	private int m_user_units_number;
	private int m_new_flag;

	public int UserUnitsNumber { get { return m_user_units_number; } }
	public int NewFlag { get { return m_new_flag; } }

	public static new GachaPrizeMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "gacha_prize_masters");
		if (list == null)
		{
			return null;
		}

		var length = list.Count;
		var models = new GachaPrizeMasters[length];

		for (int i = 0; i < length; i++)
		{
			var body = list[i] as IDictionary;
			GachaPrizeMasters model = GachaPrizeMasters.Parse(body);
			models[i] = model;
		}

		return models;
	}

	public static new GachaPrizeMasters ConvertToModelSingle(IDictionary dict)
	{
		var body = WWWReceivedBaseModel.GetDictionary(dict, "gacha_prize_masters");
		if (body == null)
		{
			return null;
		}
		GachaPrizeMasters model = GachaPrizeMasters.Parse(body);
		return model;
	}

	/// <summary>
	/// The base _Parse must run first because the inherited fields are private to the base class
	/// and can only be set through it; the two added fields are then read from the same body.
	/// </summary>
	public static new GachaPrizeMasters Parse(IDictionary body)
	{
		var data = new GachaPrizeMasters();
		GachaPrizeMastersCommon._Parse(body, data);
		data.m_user_units_number = WWWReceivedBaseModel.GetInteger(body, "user_units_number");
		data.m_new_flag = WWWReceivedBaseModel.GetInteger(body, "new_flag");
		return data;
	}
}
