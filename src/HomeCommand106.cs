/*
 * Loads gacha information and then either opens a gacha inner screen or returns home. A gacha type
 * other than -1 initializes that type, and -1 refreshes what is already loaded; the boolean result
 * chooses the branch. True moves to the Gatya screen state given by kind[1]. False fades out,
 * switches the base screen to Home and fades back in.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand106 : HomeCommandBase
{
	public HomeCommand106()
	{
	}
	
	public override int ID
	{
		get
		{
			return 105;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(this.GachaTransCoroutine(kind[0], kind[1], Finish));
	}

	private IEnumerator GachaTransCoroutine(int gachaType, int nextId, Handler Finish)
	{
		bool loop = true;
		bool moveNext = false;
		if (gachaType != -1)
		{
			AbstractManager<GatyaManager>.GetInstance().InitializeGatyaInformation(gachaType, new HandlerBoolean((bool b) =>
			{
				moveNext = b;
				loop = false;
				return;
			}));
		}
		else
		{
			AbstractManager<GatyaManager>.GetInstance().UpdateGatyaInformation(new HandlerBoolean((bool b) =>
			{
				moveNext = b;
				loop = false;
				return;
			}));
		}
		while (loop)
		{
			yield return 0;
		}
		// On false, the base screen swap to Home happens while the screen is fully black.
		if (!moveNext)
		{
			loop = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Normal, new Handler(() =>
			{
				loop = false;
				return;
			}));
			while (loop)
			{
				yield return 0;
			}
			loop = true;
			this.commandEvent.HomeBaseTransEvent(HomeFactory.HomeScreenType.Home, 0, new Handler(() =>
			{
				loop = false;
				return;
			}), false);
			while (loop)
			{
				yield return 0;
			}
			loop = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, new Handler(() =>
			{
				loop = false;
				return;
			}));
			while (loop)
			{
				yield return 0;
			}
		}
		else
		{
			loop = true;
			this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Gatya, nextId, -1, null, true, new Handler(() =>
			{
				loop = false;
				return;
			}));
			while (loop)
			{
				yield return 0;
			}
		}
		Finish();
		yield break;
	}
}
