/*
 * Looks up the rod box entry for the id in kind[0] and makes it the rod shown in the rod view,
 * with the strengthening button enabled. It then moves to Team screen state 9, and that transition
 * calls Finish.
 */
using UnityEngine;

public class HomeCommand53 : HomeCommandBase
{
    public HomeCommand53()
    {

    }

	public override int ID
	{
		get
		{
			return (52);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int id = kind[0];
		RodBoxInfo info = AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(id);
		AbstractManager<RodViewManager>.GetInstance().SetViewRodInfo(info);
		AbstractManager<RodViewManager>.GetInstance().SetStrengtheningButtonEnable(true);
		commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 9, (-1), null, true, Finish);
	}
}
