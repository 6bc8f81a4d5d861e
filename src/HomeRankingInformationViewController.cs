/*
 * Fills the ranking information screen. ViewUpdate caches RankingManager in rankManager, and
 * ViewRefresh sets each view model's rank and point texts, period labels and button states from
 * it, choosing among ranking type 1, an open or historical event, or a closed one. When
 * GraphicReflesh is true, the event banner is restarted and the list scroll is positioned before
 * the panels are built. Each list controller is paired by index with a view model, and Update
 * advances them every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class HomeRankingInformationViewController : HomeViewControllerBase
{
	private List<HomeRankingInformationViewModel> ViewModels = new List<HomeRankingInformationViewModel>();
	private List<HomeVariableRankingController> VariableControllers = new List<HomeVariableRankingController>();

	/// <summary>
	/// Assigned at the start of each ViewUpdate; ViewRefresh reads it, so it must not run before
	/// that assignment.
	/// </summary>
	private RankingManager rankManager;

	/// <summary>
	/// Handle to the banner load. It is stopped before a new one starts and cleared by the banner's
	/// callback.
	/// </summary>
	private Coroutine BannerCoroutine_;

	public HomeRankingInformationViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) : base(type, coroutineObj)
	{
	}

	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeRankingInformationViewModel item = m.ValueObject.GetComponent<HomeRankingInformationViewModel>();
		ViewModels.Add(item);
		VariableControllers.Add(new HomeVariableRankingController(item.PanelRoot, CoroutineObject));
	}

	public override void ObjectDelete()
	{
		base.ObjectDelete();
	}

	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		base.ViewUpdate(GraphicReflesh, null);
		rankManager = AbstractManager<RankingManager>.GetInstance();
		for (int i = 0; i < ViewModels.Count; i++)
		{
			ViewRefresh(ViewModels[i]);
			if (GraphicReflesh)
			{
				if (BannerCoroutine_ != null)
				{
					CoroutineObject.StopCoroutine(BannerCoroutine_);
				}
				string bannerName = string.Empty;
				// The banner name stays empty unless the event ranking is open or is being viewed
				// as history.
				if (rankManager.OpenNowEventRanking() || rankManager.IsHistory)
				{
					bannerName = rankManager.NowTermMaster.BannerName;
				}
				BannerCoroutine_ = AbstractManager<BannerFactory>.GetInstance().CreateBanner(CoroutineObject, BannerFactory.BannerType.Event, bannerName, ViewModels[i].Banner, delegate
				{
					BannerCoroutine_ = null;
				});
			}
		}
		for (int j = 0; j < VariableControllers.Count; j++)
		{
			if (GraphicReflesh)
			{
				// Display mode 2 scrolls to the player's own rank plus 0.55; any other mode resets
				// to the start. The position is set before the panels are rebuilt.
				if (rankManager.GetNowDispMode == 2)
				{
					float scroll = VariableControllers[j].GetScroll(rankManager.GetMyRankIndex());
					AbstractManager<ScrollManager>.GetInstance().SetScrollPosition(ScrollTouchIDDict[j], scroll + 0.55f);
				}
				else
				{
					AbstractManager<ScrollManager>.GetInstance().InitScrollPosition(ScrollTouchIDDict[j]);
				}
			}
			// Stays null when the ranking is neither open nor history, and CreatePanel receives it
			// as it is.
			RankingList[] array = null;
			if (rankManager.OpenNowEventRanking() || rankManager.IsHistory)
			{
				array = rankManager.GetCRankingList;
			}
			VariableControllers[j].CreatePanel(array, VariableReflesh, Finish);
			if (model[j].ScrollMoveFlg)
			{
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[j], VariableControllers[j].GetNowVariableModelHeight());
			}
		}
	}

	private void ViewRefresh(HomeRankingInformationViewModel model)
	{
		string text = string.Empty;
		string text2 = string.Empty;
		model.BackGround.SetActive(rankManager.VisibleBG);
		// Defaults put "-" into the rank and point formats; GetRankAndPointText can overwrite both
		// through ref in the first two branches.
		text = string.Format(rankManager.RankFormat, "-");
		text2 = string.Format(rankManager.PointFormat, "-");
		if (rankManager.GetNowRankingType == 1)
		{
			rankManager.GetRankAndPointText(ref text, ref text2);
			// In history mode the switch buttons are hidden for ranking type 1.
			model.ButtonRoot.SetActive(!rankManager.IsHistory);
			for (int i = 0; i < model.CloseEventRanking.Length; i++)
			{
				model.CloseEventRanking[i].SetActive(false);
			}
			model.DetailButtonRoot.SetActive(true);
			model.ViewChangeButtonRoot.SetActive(true);
			model.PeriodLongPanelRoot.SetActive(false);
			model.PeriodShortPanelRoot.SetActive(true);
			CMergeRankingQuestTermMaster nowTermMaster = rankManager.NowTermMaster;
			if (nowTermMaster != null)
			{
				DateTime closeDatetime = nowTermMaster.CloseDatetime;
				model.PeriodYMDShortText.text = closeDatetime.ToString("yyyy年M月d日(ddd) H:mm", new CultureInfo("ja-JP"));
			}
		}
		else if (rankManager.OpenNowEventRanking() || rankManager.IsHistory)
		{
			rankManager.GetRankAndPointText(ref text, ref text2);
			model.ButtonRoot.SetActive(true);
			for (int j = 0; j < model.CloseEventRanking.Length; j++)
			{
				model.CloseEventRanking[j].SetActive(false);
			}
			model.DetailButtonRoot.SetActive(true);
			model.ViewChangeButtonRoot.SetActive(true);
			CMergeRankingQuestTermMaster nowTermMaster2 = rankManager.NowTermMaster;
			// Without a term master both dates stay at the default DateTime value.
			DateTime closeDtatetime = new DateTime();
			DateTime openDatetime = new DateTime();
			if (nowTermMaster2 != null)
			{
				closeDtatetime = nowTermMaster2.CloseDatetime;
				openDatetime = nowTermMaster2.OpenDatetime;
			}
			if (rankManager.IsHistory)
			{
				// History overrides the ButtonRoot set above and shows the long open to close
				// range instead of only the close time.
				model.ButtonRoot.SetActive(false);
				model.PeriodLongPanelRoot.SetActive(true);
				model.PeriodShortPanelRoot.SetActive(false);
				string argCloseDateStr = closeDtatetime.ToString("yyyy年M月d日(ddd)", new CultureInfo("ja-JP"));
				string argOpenDateStr = openDatetime.ToString("yyyy年M月d日(ddd)", new CultureInfo("ja-JP"));
				model.PeriodYMDLongText.text = argOpenDateStr + "～" + argCloseDateStr;
			}
			else
			{
				model.PeriodLongPanelRoot.SetActive(false);
				model.PeriodShortPanelRoot.SetActive(true);
				model.PeriodYMDShortText.text = closeDtatetime.ToString("yyyy年M月d日(ddd) H:mm", new CultureInfo("ja-JP"));
			}
		}
		else
		{
			model.PeriodLongPanelRoot.SetActive(false);
			model.PeriodShortPanelRoot.SetActive(false);
			for (int k = 0; k < model.CloseEventRanking.Length; k++)
			{
				model.CloseEventRanking[k].SetActive(true);
			}
			model.DetailButtonRoot.SetActive(false);
			model.ViewChangeButtonRoot.SetActive(false);
		}
		if (model.ViewChangeButtonRoot.activeSelf)
		{
			bool enabled = text != "-" && text2 != "-";
			model.ViewChangeButtonRoot.GetComponent<tk2dButton>().enabled = enabled;
		}
		for (int l = 0; l < model.MyRankingText.Length; l++)
		{
			model.MyRankingText[l].text = text;
		}
		for (int m = 0; m < model.PointText.Length; m++)
		{
			model.PointText[m].text = text2;
		}
		for (int n = 0; n < model.DisplayOrders.Length; n++)
		{
			// Display modes are one-based: mode 2 activates DisplayOrders[1] only.
			bool active = n == rankManager.GetNowDispMode - 1;
			model.DisplayOrders[n].SetActive(active);
		}
		for (int i2 = 0; i2 < model.ButtonOn.Length; i2++)
		{
			// Ranking types are one-based: type 1 turns on ButtonOn[0] and ButtonOff for every
			// other index.
			bool active2 = rankManager.GetNowRankingType == i2 + 1;
			model.ButtonOn[i2].SetActive(active2);
			model.ButtonOff[i2].SetActive(!active2);
		}
	}

	public override void Update()
	{
		base.Update();
		// The base update runs first, then each ranking list advances.
		for (int i = 0; i < VariableControllers.Count; i++)
		{
			VariableControllers[i].ActiveUpdate(0f, 1f, 0f, 1f);
		}
	}
}
