/*
 * Starts a fresh join using the monster shown in the unit view as its base. Initialize runs first
 * so that the base set just afterwards is not cleared.
 */
using UnityEngine;

public class HomeCommand68 : HomeCommandBase
{
	public override int ID { get { return 67; } }	
	
	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		AbstractManager<MonsterJoinManager>.GetInstance().Initialize();
		int Box = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info().BoxID;
		AbstractManager<MonsterJoinManager>.GetInstance().SetJoinMonster(Box);
		Finish.Invoke();

	}
}
