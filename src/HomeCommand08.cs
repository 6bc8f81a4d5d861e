/*
 * Completes the town-tap command at once; Exec does nothing besides calling Finish.
 */
using UnityEngine;

public class HomeCommand08 : HomeCommandBase
{
	public override int ID
	{
		get { return ((int)HomeInnerManager.HomeTabCommand.TownClick); }
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		Finish();
	}
}
