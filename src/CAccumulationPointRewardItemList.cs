/*
 * Turns the "accumulation_point_reward_item_list" entry of a received response dictionary into
 * read-only reward item objects. Each object holds an item category id, a masters id and a
 * quantity. ConvertToModel reads the entry as a list and builds one object per element.
 * ConvertToModelSingle reads the same key as a single dictionary. Both rely only on the
 * WWWReceivedBaseModel getters, keep no shared state and can be called in any order.
 */
using System.Collections;

/// <summary>
/// accumulation_point_reward_item_list
/// </summary>
public class CAccumulationPointRewardItemList
{
	/// <summary>
	/// item_category_type_masters_id
	/// </summary>
	private int m_item_category_masters_id;
	/// <summary>
	/// masters_id
	/// </summary>
	private int m_masters_id;
	/// <summary>
	/// value
	/// </summary>
	private int m_quantity;

	/// <summary>
	/// Initializes a new instance of the CAccumulationPointRewardItemList class.
	/// </summary>
	public CAccumulationPointRewardItemList()
	{
	}
	#region Property

	/// <summary>
	/// item_category_type_masters_id
	/// </summary>
	public int ItemCategoryMastersId
	{
		get { return this.m_item_category_masters_id; }
	}

	/// <summary>
	/// masters_id
	/// </summary>
	public int MastersId
	{
		get { return this.m_masters_id; }
	}

	/// <summary>
	/// value
	/// </summary>
	public int Quantity
	{
		get { return this.m_quantity; }
	}
	#endregion
	#region Method

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CAccumulationPointRewardItemList[] ConvertToModel(IDictionary dict)
	{
		// リストを取得
		IList list = WWWReceivedBaseModel.GetList(dict, "accumulation_point_reward_item_list");
		// When GetList yields null the caller gets null, not an empty array. A list that is
		// present but empty gives a zero-length array, so callers must tell the two cases apart.
		if (list == null)
		{
			return null;
		}

		// 要素数を取得
		int count = list.Count;
		CAccumulationPointRewardItemList[] data = new CAccumulationPointRewardItemList[count];

		for (int i = 0; i < count; ++i)
		{
			// An element that is not an IDictionary becomes null through "as". That null is still
			// handed to the getters below, and an object is created for the slot either way.
			IDictionary body = list[i] as IDictionary;

			// インスタンスの作成
			data[i] = new CAccumulationPointRewardItemList();
			data[i].m_item_category_masters_id = WWWReceivedBaseModel.GetInteger(body, "item_category_type_masters_id");
			data[i].m_masters_id = WWWReceivedBaseModel.GetInteger(body, "masters_id");
			// The payload key "value" is stored as the quantity, so Quantity returns whatever
			// "value" held.
			data[i].m_quantity = WWWReceivedBaseModel.GetInteger(body, "value");
		}

		return data;
	}

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CAccumulationPointRewardItemList ConvertToModelSingle(IDictionary dict)
	{
		// リストを取得
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "accumulation_point_reward_item_list");
		if (body == null)
		{
			return null;
		}


		// The object initializer can set the private fields because it runs inside the class. The
		// three keys match those in ConvertToModel, so a key change must be made in both methods.
		return new CAccumulationPointRewardItemList() { m_item_category_masters_id = WWWReceivedBaseModel.GetInteger(body, "item_category_type_masters_id"), m_masters_id = WWWReceivedBaseModel.GetInteger(body, "masters_id"), m_quantity = WWWReceivedBaseModel.GetInteger(body, "value") } ;
	}
	#endregion
}
