/*
 * Toggles the box monster given in kind[0] as join material for the current base monster, then
 * redraws the view. Finish always runs, even when CheckEnableJoinMonster rejects the pair.
 */
using UnityEngine;

public class HomeCommand67 : HomeCommandBase
{
	public override int ID { get { return 66; } }	
	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int Box = kind[0];

		BoxMonsterStatusInfo SelectMonster = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(Box);
		BoxMonsterStatusInfo BaseMonster = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(AbstractManager<MonsterJoinManager>.GetInstance().JoinMonsterBoxID);

		if(!AbstractManager<MonsterJoinManager>.GetInstance().CheckEnableJoinMonster(BaseMonster, SelectMonster))
		{
		}
		else
		{
			// A monster not yet selected is added and an already selected one is removed, so
			// repeated taps alternate.
			if(!AbstractManager<MonsterJoinManager>.GetInstance().CheckSelectMonster(Box))
			{
				AbstractManager<MonsterJoinManager>.GetInstance().SetAddJoinMaterialMonster(Box);
			}
			else
			{
				AbstractManager<MonsterJoinManager>.GetInstance().SetRemoveJoinMaterialMonster(Box);
			}

			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
		}

		Finish.Invoke();
		
	}
}
