/*
 * Sets the box ID in kind[0] as the monster to view and transitions to the Team status screen,
 * which receives Finish and becomes responsible for calling it.
 */
using UnityEngine;

public class HomeCommand71 : HomeCommandBase
{
	public override int ID { get { return 70; } }
	
	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int boxid = kind[0];
		
		AbstractManager<UnitViewManager>.GetInstance().SetViewMonster01Info(boxid);
		commandEvent.HomeInnerTransEvent.Invoke(null, HomeFactory.HomeScreenType.Team, (int)HomeMonsterStatusModel.StateID.Status,-1, null, true, Finish);
		
	}
}
