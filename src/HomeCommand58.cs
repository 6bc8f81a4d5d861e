/*
 * Stores the rod box entry for kind[0] as the evolution target, waits for the current popup to
 * close, then moves to Team screen state 11.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand58 : HomeCommandBase
{
	public HomeCommand58()
	{
	}

	public override int ID
	{
		get
		{
			return (57);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(ExecCoroutine(kind[0], Finish));
	}

	private IEnumerator ExecCoroutine(int ID, Handler Finish)
	{
		AbstractManager<RodViewManager>.GetInstance().SetEvolRodInfo(AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(ID));

		bool loop = true;

		AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(() =>
		{
			loop = false;
		});

		while (loop) { yield return 0; }
		
		// Finish is not called here; the transition receives it and decides when the command ends.
		commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 11, (-1), null, true, Finish);
	}
}
