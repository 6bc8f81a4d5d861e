/*
 * Resets MonsterJoinManager through Initialize, redraws the main home view and calls Finish
 * immediately without waiting.
 */
using UnityEngine;

public class HomeCommand66 : HomeCommandBase
{
	public override int ID { get { return 65; } }	
	
	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		AbstractManager<MonsterJoinManager>.GetInstance().Initialize();
		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
		Finish.Invoke();
	}
}
