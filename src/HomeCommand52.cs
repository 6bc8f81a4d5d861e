/*
 * Stores the shop item index from kind[0] and opens the Shop screen's state 1 popup only when at
 * least one exchange is possible; otherwise it finishes at once. The index is set before
 * CalculateExchangeMax so that later quantity commands read the same item.
 */
using UnityEngine;

public class HomeCommand52 : HomeCommandBase
{
	public HomeCommand52()
	{
	}

	public override int ID
	{
		get
		{
			return (51);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int index = kind[0];
		// アイテム選択Indexセット.
		AbstractManager<ShopManager>.GetInstance().SetItemSelectIndex(index);

		int max = AbstractManager<ShopManager>.GetInstance().CalculateExchangeMax(index);

		// 交換本数が０以下はポップアップを開かない.
		if (max > 0)
		{
			commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Shop, 1, (-1), null, true, Finish);
		}
		else
		{
			Finish();
		}
	}
}
