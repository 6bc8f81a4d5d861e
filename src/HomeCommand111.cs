/*
 * Chains each step by resetting the shared wait flag and polling it once per frame until that
 * step's callback clears it. The Team screen is set up in inner state 1 before the command runs
 * there. Finish is called only after the fade-in completes.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades out, rebuilds the team screen, runs the team's BUTTON_SALE_MODE_CHANGE behind the fade, then fades in.
/// </summary>
public class HomeCommand111 : HomeCommandBase
{
    public HomeCommand111()
	{
	}
	
	public override int ID
	{
		get
		{
			return 110;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(this.ExecCoroutine(Finish));
	}
	
	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool wait = true;
		AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, new Handler(() =>
		{
			wait = false;
			return;
		}));
		while (wait)
		{
			yield return 0;
		}
		wait = true;
		this.commandEvent.HomeBaseTransEvent(HomeFactory.HomeScreenType.Team, 0, new Handler(() =>
		{
			wait = false;
			return;
		}), true);
		while (wait)
		{
			yield return 0;
		}
		wait = true;
		// Inner state 1 has to be in place before the sale-mode command is sent to state 1 below.
		this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 1, -1, null, false, new Handler(() =>
		{
			wait = false;
			return;
		}));
		while (wait)
		{
			yield return 0;
		}
		AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.Team, 1, (int)HomeCommandFactory.HomeCommandType.BUTTON_SALE_MODE_CHANGE, null, null, new Handler(() =>
		{
			wait = false;
			return;
		}));
		while (wait)
		{
			yield return 0;
		}
		wait = true;
		AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, new Handler(() =>
		{
			wait = false;
			return;
		}));
		while (wait)
		{
			yield return 0;
		}
		Finish();
		yield break;
	}
}
