/*
 * Handles a tap on the player model: on the Home screen YorihimeTouchEvent receives Finish and
 * decides when to complete, and other screens finish at once.
 */
using UnityEngine;

public class HomeCommand06 : HomeCommandBase
{
	public override int ID
	{
		get { return (int)HomeInnerManager.HomeTabCommand.YorihimeClick; }
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		if(type == HomeFactory.HomeScreenType.Home){
			commandEvent.YorihimeTouchEvent(Finish);
		}else{
			Finish();
		}
	}
}
