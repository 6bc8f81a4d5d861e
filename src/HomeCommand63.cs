/*
 * Stores the first element of kind as the shop's selected item index and finishes immediately, so
 * kind must be non-empty.
 */
using UnityEngine;

public class HomeCommand63 : HomeCommandBase
{
	public override int ID { get { return 62; } }

	//■20140120■
	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		AbstractManager<ShopManager>.GetInstance().SetItemSelectIndex(kind[0]);
		Finish.Invoke();
	}
//■ここまで

}
