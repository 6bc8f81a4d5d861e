/*
 * Opens the rod view for the rod of the currently selected unit. A rod ID above 0 loads its box
 * info into RodViewManager, enables the strengthening button and moves the Team screen to inner
 * state 9. A rod ID of 0 or less only calls Finish.
 */
using System.Collections;

public class HomeCommand11 : HomeCommandBase
{
    public HomeCommand11()
	{
	}
	
	public override int ID
	{
		get
		{
			return 10;
		}
	}
	
	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int rodId = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo().RodID;
		if (rodId > 0)
		{
			RodBoxInfo rodData = AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(rodId);
			AbstractManager<RodViewManager>.GetInstance().SetViewRodInfo(rodData);
			AbstractManager<RodViewManager>.GetInstance().SetStrengtheningButtonEnable(true);
			CoroutineObject.StartCoroutine(this.ExecCoroutine(Finish));
		}
		else
		{
			Finish();
		}
	}
	
	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool loop = true;
		this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 9, -1, null, true, new Handler(() =>
		{
			loop = false;
			return;
		}));
		while (loop)
		{
			yield return 0;
		}
		Finish();
		yield break;
	}
}
