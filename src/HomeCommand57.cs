/*
 * Decides whether the viewed rod can evolve and opens the matching Team screen popup. Below
 * tutorial type 10 it only shows the rod_close message. Otherwise the evolution targets in
 * SeriesAfterRodID are checked. When one qualifies, the first target is stored as the evolution
 * rod and Finish is handed to the screen transition. In every other case Finish runs at the end of
 * Exec.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ロッドを進化させる.
/// </summary>
public class HomeCommand57 : HomeCommandBase
{
    public HomeCommand57()
    {

    }

	public override int ID
	{
		get
		{
			return (56);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{

		// Cleared whenever Finish is handed to a transition or coroutine, so Exec does not call it
		// a second time.
		bool execFinish = true;

		if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType >= 10)
		{
			RodBoxInfo uri = AbstractManager<RodViewManager>.GetInstance().GetViewRodInfo();
			int[] rodIDs = uri.SeriesAfterRodID;

			bool BeforeSeries = false;
			bool AfterSeries = false;

			// 一段目シリーズのロッドが有効か判定.
			if (uri.BaseStatus.SeriesStage == 0)
			{
				// For a first-stage rod, AfterSeries is set if CheckSeriesRod returns false for
				// any listed target.
				for (int i = 0; i < rodIDs.Length; i++)
				{
					RodBoxInfo info = AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(rodIDs[i]);

					bool res = AbstractManager<RodBoxManager>.GetInstance().CheckSeriesRod(info.BaseStatus.RodMasterID, info.BaseStatus.SeriesID, info.BaseStatus.SeriesNumber);

					// 指定された進化先のロッドがBOXにない.
					if (res == false)
					{
						AfterSeries = true;
					}
				}
			}
			// 二段目シリーズのロッドが有効か判定.
			else
			{
				// For a later stage, any listed target is enough.
				if (uri.SeriesAfterRodID.Length > 0)
				{
					AfterSeries = true;
				}
			}

			// 進化先のシリーズロッドがBOXにない場合.
			if (AfterSeries)
			{

				// 進化しようとしているロッドの判別（指定のIDと同ID、もしくは進化先が２種類）.
				if (uri.SeriesAfterRodID.Length > 1)
				{
					AbstractManager<RodViewManager>.GetInstance().SetEvolRodInfo(AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(uri.SeriesAfterRodID[0]));
					execFinish = false;
					commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 13, (-1), null, true, Finish);
				}
				else if (uri.SeriesAfterRodID.Length > 0)
				{
					AbstractManager<RodViewManager>.GetInstance().SetEvolRodInfo(AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(uri.SeriesAfterRodID[0]));
					execFinish = false;
					commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 11, (-1), null, true, Finish);
				}
			}
		}
		else
		{
			execFinish = false;
			// 汎用メッセージ（進化できません）
			model.StartCoroutine(SimpleWindowCoroutine(Finish));
		}

		if (execFinish)
		{
			Finish();
		}
	}

	private IEnumerator SimpleWindowCoroutine(Handler Finish)
	{
		bool loop = true;

		// ロッドクローズメッセージ取得.
		string closeMessage =
			AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("rod_close").Text;

		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, closeMessage, SimpleWindowManager.ButtonType.OK_Only, x =>
		{
			loop = false;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		});

		while (loop) { yield return 0; }

		Finish();
	}
}
