/*
 * Selects a rod for the current unit using the id in kind[0]. If the id equals the unit's RodID,
 * nothing changes and Finish runs at once. Otherwise the selection is stored, and the coroutine
 * refreshes the main view before calling Finish.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand55 : HomeCommandBase
{
    public HomeCommand55()
    {
    }

	public override int ID
	{
		get
		{
			return (54);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int Count = kind[0];
		UnitInfo unit = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo();
		int rodId = unit.RodID;

		// 選択時.
		if (rodId != Count)
		{
			AbstractManager<PlayerInfoManager>.GetInstance().SetSelectRodID(Count);

			CoroutineObject.StartCoroutine(ExecCoroutine(Finish));
		}
		else
		{
			Finish();
		}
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
