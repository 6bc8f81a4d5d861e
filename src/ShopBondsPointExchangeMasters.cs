/*
 * Builds ShopBondsPointExchangeMasters records from a decoded server response. It returns either
 * an array from the list under "shop_bonds_point_exchange_masters" or one record from a dictionary
 * under the same key. Each record holds six integers plus an open and a close DateTime, copied
 * through WWWReceivedBaseModel getters. The fields are private and assigned only by the two static
 * converters, so callers get fixed values, and each call builds new instances rather than updating
 * existing ones.
 */
using System;
using System.Collections;




public class ShopBondsPointExchangeMasters : IMasters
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

	private int m_limit_count;
	public	int	 LimitCount { get{ return	this.m_limit_count; } }

	/// <summary>
	/// Read with GetDateTime; this class never compares the open and close times, so any check
	/// against the current time is left to callers.
	/// </summary>
	private System.DateTime m_open_datetime;
	public	System.DateTime	 OpenDatetime { get{ return	this.m_open_datetime; } }

	private System.DateTime m_close_datetime;
	public	System.DateTime	 CloseDatetime { get{ return	this.m_close_datetime; } }

	public static ShopBondsPointExchangeMasters[] ConvertToModel(IDictionary dict)
	{
		IList api_list = WWWReceivedBaseModel.GetList(dict, "shop_bonds_point_exchange_masters");
		// Returning null here lets callers tell an absent key from an empty list; an empty list
		// gives a zero-length array instead.
		if(api_list == null)
			return null;

		int count = api_list.Count;
		ShopBondsPointExchangeMasters[] result = new ShopBondsPointExchangeMasters[count];
		
		// Output order follows the server list: element i of the list becomes result[i], so three
		// entries give an array of length three in the same order.
		for(int i = 0;i < count;++i)
		{
			IDictionary shop_bonds_point_exchange_masters_dict = api_list[i] as IDictionary;
			ShopBondsPointExchangeMasters data = new ShopBondsPointExchangeMasters();

			data.m_id = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"id");
			data.m_spend_point = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"spend_point");
			data.m_item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"item_category_type_masters_id");
			data.m_masters_id = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"masters_id");
			data.m_value = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"value");
			data.m_limit_count = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"limit_count");
			data.m_open_datetime = WWWReceivedBaseModel.GetDateTime(shop_bonds_point_exchange_masters_dict,"open_datetime");
			data.m_close_datetime = WWWReceivedBaseModel.GetDateTime(shop_bonds_point_exchange_masters_dict,"close_datetime");

			result[i] = data;
		}
		return result;
	}

	public static ShopBondsPointExchangeMasters ConvertToModelSingle(IDictionary dict)
	{
		// Reads the same key as ConvertToModel but expects one nested dictionary; a null lookup
		// returns null before any record is made.
		IDictionary shop_bonds_point_exchange_masters_dict = WWWReceivedBaseModel.GetDictionary(dict,"shop_bonds_point_exchange_masters");
		if(shop_bonds_point_exchange_masters_dict == null)
			return null;

		ShopBondsPointExchangeMasters result = new ShopBondsPointExchangeMasters();

		result.m_id = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"id");
		result.m_spend_point = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"spend_point");
		result.m_item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"item_category_type_masters_id");
		result.m_masters_id = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"masters_id");
		result.m_value = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"value");
		result.m_limit_count = WWWReceivedBaseModel.GetInteger(shop_bonds_point_exchange_masters_dict,"limit_count");
		result.m_open_datetime = WWWReceivedBaseModel.GetDateTime(shop_bonds_point_exchange_masters_dict,"open_datetime");
		result.m_close_datetime = WWWReceivedBaseModel.GetDateTime(shop_bonds_point_exchange_masters_dict,"close_datetime");
		return result;
	}
}
