/*
 * Sends the rod evolution request for the viewed rod and its chosen evolution target. The request
 * is sent only when a target exists, its materials pass GetAfterMaterialCheck, and its
 * EvolutionCoin cost is within MyMoney; for example, a cost of 500 with 800 held passes. On
 * success the screen fades to black, the popup closes and Team state 14 opens. Finish runs after
 * all of this, or right away when a check or the request fails.
 */
using System;
using System.Collections;
using UnityEngine;

public class HomeCommand59 : HomeCommandBase
{
    public HomeCommand59()
    {

    }

	public override int ID
	{
		get
		{
			return (58);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(RodEvolutionConnect(Finish));
	}

	private IEnumerator RodEvolutionConnect(Handler Finish)
	{
		RodBoxInfo Info = AbstractManager<RodViewManager>.GetInstance().GetViewRodInfo();
		RodBoxInfo EvolInfo = AbstractManager<RodViewManager>.GetInstance().GetEvolRodInfo();
		bool moneyCheck = false;
		if (EvolInfo != null)
		{
			moneyCheck = (EvolInfo.BaseStatus.EvolutionCoin <= AbstractManager<PlayerInfoManager>.GetInstance().MyMoney );
		}

		// 進化先の素材チェック.
		if (EvolInfo != null && AbstractManager<RodBoxManager>.GetInstance().GetAfterMaterialCheck(EvolInfo.BaseStatus.RodMasterID) && moneyCheck)
		{
			bool loop = true;
			bool error = false;

			AbstractManager<RodBoxManager>.GetInstance().RodEvolutionConnect(Info.BaseStatus.RodMasterID, EvolInfo.BaseStatus.RodMasterID, () =>
			{
				loop = false;

				// Only tutorial type 10 advances the tutorial to RodFinish here.
				if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType == 10)
				{
					AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.RodFinish;
				}

			}, () =>
			{
				error = true;
				loop = false;
			});

			while (loop) { yield return 0; }

			if (error == false)
			{
				loop = true;

				// 画面を黒くする.
				AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, () =>
				{
					loop = false;
				});

				while (loop) { yield return 0; }

				loop = true;

				// ポップアップ閉じる.
				AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(() =>
				{
					loop = false;
				});

				while (loop) { yield return 0; }

				loop = true;

				commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 14, (-1), null, true, ()=> 
				{
					loop = false;
				});

				while (loop) { yield return 0; }
			}
		}

		Finish();
	}
}
