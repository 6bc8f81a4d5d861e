/*
 * Parses "gacha_prize_unit_list" entries into CGachaPrizeUnitList objects whose fields live in
 * CGachaPrizeUnitListCommon. Both converters first create the subclass instance, then let the
 * shared _Parse fill the album number, world masters id and percentage string, so field reading
 * stays in one place.
 */
using System.Collections;

/// <summary>
/// gacha_prize_unit_list
/// </summary>
public class CGachaPrizeUnitList : CGachaPrizeUnitListCommon
{

	/// <summary>
	/// Initializes a new instance of the CGachaPrizeUnitList class.
	/// </summary>
	public CGachaPrizeUnitList()
	{
	}

	#region Method
	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public new static CGachaPrizeUnitList[] ConvertToModel(IDictionary dict)
	{
		// リストを取得
		IList list = WWWReceivedBaseModel.GetList(dict, "gacha_prize_unit_list");
		if (list == null)
		{
			return null;
		}

		// 要素数を取得
		int count = list.Count;
		CGachaPrizeUnitList[] data = new CGachaPrizeUnitList[count];

		for (int i = 0; i < count; ++i)
		{
			IDictionary body = list[i] as IDictionary;

			// インスタンスの作成
			data[i] = new CGachaPrizeUnitList();
			// _Parse is a protected static of the base class, reachable here because this class
			// derives from it. The instance must exist before the call, since _Parse writes into
			// it.
			CGachaPrizeUnitListCommon._Parse(body, data[i]);
		}

		return data;
	}

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public new static CGachaPrizeUnitList ConvertToModelSingle(IDictionary dict)
	{
		// リストを取得
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "gacha_prize_unit_list");
		if (body == null)
		{
			return null;
		}


		// The instance is created first, filled by the same _Parse used for list elements, then
		// returned.
		CGachaPrizeUnitList ret = new CGachaPrizeUnitList();
		CGachaPrizeUnitListCommon._Parse(body, ret);
		return ret;
	}
	#endregion
}
