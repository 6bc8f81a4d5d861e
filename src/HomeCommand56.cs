/*
 * Applies the pending rod selection through SelectRodIDPut, then refreshes the main view. Finish
 * is called only after the refresh reports back, so the next command sees the updated screen.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand56 : HomeCommandBase
{
	public HomeCommand56()
	{
	}

	public override int ID
	{
		get
		{
			return (55);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		AbstractManager<PlayerInfoManager>.GetInstance().SelectRodIDPut();

		CoroutineObject.StartCoroutine(ExecCoroutine(Finish));
	}

	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool loop = true;
		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, () =>
		{
			loop = false;
		}, true);

		while (loop) { yield return 0; }

		Finish();
	}
}
