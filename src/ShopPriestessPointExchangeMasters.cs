/*
 * Builds ShopPriestessPointExchangeMasters records from a decoded server response. ConvertToModel
 * maps each element of the list under "shop_priestess_point_exchange_masters" to a new record, and
 * ConvertToModelSingle maps the one dictionary under that key. It reads the same eight keys with
 * the same getters as ShopBondsPointExchangeMasters and differs only in that top-level key, so the
 * two field lists stay in step only if they are edited together. Values are kept in private fields
 * written only by these converters.
 */
using System;
using System.Collections;




public class ShopPriestessPointExchangeMasters : IMasters
{
	private int m_id;
	public	int	 Id { get{ return	this.m_id; } }

	private int m_spend_point;
	public	int	 SpendPoint { get{ return	this.m_spend_point; } }

	private int m_item_category_type_masters_id;
	public	int	 ItemCategoryTypeMastersId { get{ return	this.m_item_category_type_masters_id; } }

	private int m_masters_id;
	public	int	 MastersId { get{ return	this.m_masters_id; } }

	private int m_value;
	public	int	 Value { get{ return	this.m_value; } }

	/// <summary>
	/// Stored as a plain integer from "limit_count"; nothing in this class counts exchanges or
	/// enforces the limit.
	/// </summary>
	private int m_limit_count;
	public	int	 LimitCount { get{ return	this.m_limit_count; } }

	private System.DateTime m_open_datetime;
	public	System.DateTime	 OpenDatetime { get{ return	this.m_open_datetime; } }

	private System.DateTime m_close_datetime;
	public	System.DateTime	 CloseDatetime { get{ return	this.m_close_datetime; } }

	public static ShopPriestessPointExchangeMasters[] ConvertToModel(IDictionary dict)
	{
		IList api_list = WWWReceivedBaseModel.GetList(dict, "shop_priestess_point_exchange_masters");
		// A null list stops conversion at once and returns null, so the caller must handle that
		// result before indexing into it.
		if(api_list == null)
			return null;

		// The array is sized from the list count up front, and the loop fills every slot exactly
		// once by index.
		int count = api_list.Count;
		ShopPriestessPointExchangeMasters[] result = new ShopPriestessPointExchangeMasters[count];
		
		for(int i = 0;i < count;++i)
		{
			// Each element is cast with as, which gives null for an element that is not a
			// dictionary; that null is then passed to every getter below.
			IDictionary shop_priestess_point_exchange_masters_dict = api_list[i] as IDictionary;
			ShopPriestessPointExchangeMasters data = new ShopPriestessPointExchangeMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"id");
			data.m_spend_point = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"spend_point");
			data.m_item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"item_category_type_masters_id");
			data.m_masters_id = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"masters_id");
			data.m_value = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"value");
			data.m_limit_count = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"limit_count");
			data.m_open_datetime = WWWReceivedBaseModel.GetDateTime(shop_priestess_point_exchange_masters_dict,"open_datetime");
			data.m_close_datetime = WWWReceivedBaseModel.GetDateTime(shop_priestess_point_exchange_masters_dict,"close_datetime");

			result[i] = data;
		}
		return result;
	}

	public static ShopPriestessPointExchangeMasters ConvertToModelSingle(IDictionary dict)
	{
		// Returns null when no dictionary is found under the key; otherwise every field is filled
		// in the same order as in ConvertToModel.
		IDictionary shop_priestess_point_exchange_masters_dict = WWWReceivedBaseModel.GetDictionary(dict,"shop_priestess_point_exchange_masters");
		if(shop_priestess_point_exchange_masters_dict == null)
			return null;

		ShopPriestessPointExchangeMasters result = new ShopPriestessPointExchangeMasters();

		result.m_id = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"id");
		result.m_spend_point = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"spend_point");
		result.m_item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"item_category_type_masters_id");
		result.m_masters_id = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"masters_id");
		result.m_value = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"value");
		result.m_limit_count = WWWReceivedBaseModel.GetInteger(shop_priestess_point_exchange_masters_dict,"limit_count");
		result.m_open_datetime = WWWReceivedBaseModel.GetDateTime(shop_priestess_point_exchange_masters_dict,"open_datetime");
		result.m_close_datetime = WWWReceivedBaseModel.GetDateTime(shop_priestess_point_exchange_masters_dict,"close_datetime");
		return result;
	}
}
