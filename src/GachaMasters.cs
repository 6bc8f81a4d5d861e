/*
 * Builds read-only gacha records from a decoded server response dictionary. Each value is pulled
 * by key through the WWWReceivedBaseModel getters and copied into a private field that is exposed
 * only through a getter property. ConvertToModel handles the case where the "gacha_masters" entry
 * is a list and yields one model per element. ConvertToModelSingle handles the case where the same
 * key holds a single dictionary. Both paths fill the same seventeen fields from the same keys, so
 * a field added to one must be added to the other to keep them in step.
 */
using System;
using System.Collections;

public class GachaMasters : IMasters
{
	/// <summary>
	/// None of these fields has a setter, and they are written only inside this class's two static
	/// converters, so an instance does not change once it is built.
	/// </summary>
	private int m_id;
	private int m_gacha_type;
	private int m_gacha_category_type;
	private string m_title;
	private int m_payment_type;
	private string m_detail_text;
	private int m_lottery_count;
	private int m_spend_value;
	private int m_high_rarity_assurance_count;
	/// <summary>
	/// The double underscore in the field name mirrors the response key read into it,
	/// "assurance__unit_rarity_masters_id"; the property name drops it.
	/// </summary>
	private int m_assurance__unit_rarity_masters_id;
	private string m_banner_reference_file_name;
	private int m_expected_pattern_no;
	/// <summary>
	/// Open and close times are converted to DateTime by GetDateTime at parse time, unlike
	/// InformationMasters, which keeps its times as strings.
	/// </summary>
	private DateTime m_open_datetime;
	private DateTime m_close_datetime;
	private int m_multiple_spend_value;
	private int m_compensation_spend_value;
	private int m_step_up_gacha_masters_group_id;

	public int Id { get { return m_id; } }
	public int GachaType { get { return m_gacha_type; } }
	public int GachaCategoryType { get { return m_gacha_category_type; } }
	public string Title { get { return m_title; } }
	public int PaymentType { get { return m_payment_type; } }
	public string DetailText { get { return m_detail_text; } }
	public int LotteryCount { get { return m_lottery_count; } }
	public int SpendValue { get { return m_spend_value; } }
	public int HighRarityAssuranceCount { get { return m_high_rarity_assurance_count; } }
	public int AssuranceUnitRarityMastersId { get { return m_assurance__unit_rarity_masters_id; } }
	public string BannerReferenceFileName { get { return m_banner_reference_file_name; } }
	public int ExpectedPatternNo { get { return m_expected_pattern_no; } }
	public DateTime OpenDatetime { get { return m_open_datetime; } }
	public DateTime CloseDatetime { get { return m_close_datetime; } }
	public int MultipleSpendValue { get { return m_multiple_spend_value; } }
	public int CompensationSpendValue { get { return m_compensation_spend_value; } }
	public int StepUpGachaMastersGroupId { get { return m_step_up_gacha_masters_group_id; } }

	/// <summary>
	/// Returns null when GetList finds no list under "gacha_masters". Otherwise it returns an array
	/// with exactly one entry per list element, in the same order. An empty list gives an empty
	/// array rather than null.
	/// </summary>
	public static GachaMasters[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "gacha_masters");
		if (list == null)
		{
			return null;
		}

		// Example: a list of three dictionaries gives length 3, and models[0] through models[2]
		// are built from list[0] through list[2].
		var length = list.Count;
		var models = new GachaMasters[length];
		for (int i = 0; i < length; i++)
		{
			// The as cast turns an element that is not a dictionary into null, and that null body
			// is passed to every getter below unchanged.
			var body = list[i] as IDictionary;
			var data = new GachaMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
			data.m_gacha_type = WWWReceivedBaseModel.GetInteger(body, "gacha_type");
			data.m_gacha_category_type = WWWReceivedBaseModel.GetInteger(body, "gacha_category_type");
			data.m_title = WWWReceivedBaseModel.GetString(body, "title");
			data.m_payment_type = WWWReceivedBaseModel.GetInteger(body, "payment_type");
			data.m_detail_text = WWWReceivedBaseModel.GetString(body, "detail_text");
			data.m_lottery_count = WWWReceivedBaseModel.GetInteger(body, "lottery_count");
			data.m_spend_value = WWWReceivedBaseModel.GetInteger(body, "spend_value");
			data.m_high_rarity_assurance_count = WWWReceivedBaseModel.GetInteger(body, "high_rarity_assurance_count");
			data.m_assurance__unit_rarity_masters_id = WWWReceivedBaseModel.GetInteger(body, "assurance__unit_rarity_masters_id");
			data.m_banner_reference_file_name = WWWReceivedBaseModel.GetString(body, "banner_reference_file_name");
			data.m_expected_pattern_no = WWWReceivedBaseModel.GetInteger(body, "expected_pattern_no");
			data.m_open_datetime = WWWReceivedBaseModel.GetDateTime(body, "open_datetime");
			data.m_close_datetime = WWWReceivedBaseModel.GetDateTime(body, "close_datetime");
			data.m_multiple_spend_value = WWWReceivedBaseModel.GetInteger(body, "multiple_spend_value");
			data.m_compensation_spend_value = WWWReceivedBaseModel.GetInteger(body, "compensation_spend_value");
			data.m_step_up_gacha_masters_group_id = WWWReceivedBaseModel.GetInteger(body, "step_up_gacha_masters_group_id");

			models[i] = data;
		}

		return models;
	}


	/// <summary>
	/// Reads "gacha_masters" as one dictionary rather than a list and returns null when
	/// GetDictionary finds none, so callers must know which shape the response uses.
	/// </summary>
	public static GachaMasters ConvertToModelSingle(IDictionary dict)
	{
		var body = WWWReceivedBaseModel.GetDictionary(dict, "gacha_masters");
		if (body == null)
		{
			return null;
		}
		// The field assignments below repeat those in ConvertToModel key for key.
		var model = new GachaMasters();

		model.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
		model.m_gacha_type = WWWReceivedBaseModel.GetInteger(body, "gacha_type");
		model.m_gacha_category_type = WWWReceivedBaseModel.GetInteger(body, "gacha_category_type");
		model.m_title = WWWReceivedBaseModel.GetString(body, "title");
		model.m_payment_type = WWWReceivedBaseModel.GetInteger(body, "payment_type");
		model.m_detail_text = WWWReceivedBaseModel.GetString(body, "detail_text");
		model.m_lottery_count = WWWReceivedBaseModel.GetInteger(body, "lottery_count");
		model.m_spend_value = WWWReceivedBaseModel.GetInteger(body, "spend_value");
		model.m_high_rarity_assurance_count = WWWReceivedBaseModel.GetInteger(body, "high_rarity_assurance_count");
		model.m_assurance__unit_rarity_masters_id = WWWReceivedBaseModel.GetInteger(body, "assurance__unit_rarity_masters_id");
		model.m_banner_reference_file_name = WWWReceivedBaseModel.GetString(body, "banner_reference_file_name");
		model.m_expected_pattern_no = WWWReceivedBaseModel.GetInteger(body, "expected_pattern_no");
		model.m_open_datetime = WWWReceivedBaseModel.GetDateTime(body, "open_datetime");
		model.m_close_datetime = WWWReceivedBaseModel.GetDateTime(body, "close_datetime");
		model.m_multiple_spend_value = WWWReceivedBaseModel.GetInteger(body, "multiple_spend_value");
		model.m_compensation_spend_value = WWWReceivedBaseModel.GetInteger(body, "compensation_spend_value");
		model.m_step_up_gacha_masters_group_id = WWWReceivedBaseModel.GetInteger(body, "step_up_gacha_masters_group_id");

		return model;
	}

}
