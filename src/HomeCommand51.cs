/*
 * Starts the point trade through ShopManager, which receives Finish and so decides when this
 * command ends.
 */
using UnityEngine;

public class HomeCommand51 : HomeCommandBase
{
	public HomeCommand51()
	{
	}

	public override int ID
	{
		get
		{
			return (50);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		AbstractManager<ShopManager>.GetInstance().ExecutionPointTrade(Finish);
	}
}
