/*
 * Fills the ranking detail screen from RankingManager. SetViewRefresh writes the outline, holding
 * period, title, background and reward tab buttons from the current detail info. Then each reward
 * controller builds panels from the ranking and accumulation point reward masters, and the scroll
 * range is set and, once, the start position. Each controller is paired by index with the view
 * model whose PanelRoot it fills, and Update advances every controller each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class HomeRakingDetailViewController : HomeViewControllerBase
{
	private List<HomeRankingDetailModel> ViewModels = new List<HomeRankingDetailModel>();
	/// <summary>
	/// Kept parallel to ViewModels: entry i builds into the i-th model's PanelRoot and is used with
	/// model[i] and ScrollTouchIDDict[i].
	/// </summary>
	private List<HomeVariableRankingRewardController> VariableControllers = new List<HomeVariableRankingRewardController>();

	public HomeRakingDetailViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) : base(type, coroutineObj)
	{
	}

	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeRankingDetailModel item = m.ValueObject.GetComponent<HomeRankingDetailModel>();
		ViewModels.Add(item);
		VariableControllers.Add(new HomeVariableRankingRewardController(item.PanelRoot, CoroutineObject));
	}
	public override void ObjectDelete()
	{
		base.ObjectDelete();
	}
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		base.ViewUpdate(GraphicReflesh, null);
		SetViewRefresh();
		for (int i = 0; i < VariableControllers.Count; i++)
		{
			CRankingRewardMasters[] array = AbstractManager<RankingManager>.GetInstance().GetRankingRewardMasters(-1);
			CAccumulationPointRewardMasters[] array2 = AbstractManager<RankingManager>.GetInstance().GetAccumulationPointRewardMasters(-1);
			// A null master array is replaced by an empty one, so CreatePanel always receives
			// arrays.
			if (array == null)
			{
				array = new CRankingRewardMasters[0];
			}
			if (array2 == null)
			{
				array2 = new CAccumulationPointRewardMasters[0];
			}
			// Finish is handed to every controller's CreatePanel rather than called here.
			VariableControllers[i].CreatePanel(array, array2, VariableReflesh, Finish);
			if (model[i].ScrollMoveFlg)
			{
				// Limits scrolling to the height of the panels just built.
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], VariableControllers[i].GetNowVariableModelHeight());
				// InitScrollPostion is consumed: it is cleared on first use, so later refreshes
				// keep the user's scroll position.
				if (AbstractManager<RankingManager>.GetInstance().InitScrollPostion)
				{
					AbstractManager<RankingManager>.GetInstance().InitScrollPostion = false;
					if (AbstractManager<RankingManager>.GetInstance().ViewableRewardType == RankingManager.ViewReward.Point)
					{
						float scroll = VariableControllers[i].GetScroll(AbstractManager<RankingManager>.GetInstance().GetAchievementPointIndex());
						// A nonzero scroll gets 0.85 added, so 2.0 becomes 2.85, while 0 stays at
						// 0.
						AbstractManager<ScrollManager>.GetInstance().SetScrollPosition(ScrollTouchIDDict[i], (scroll == 0f) ? scroll : (scroll + 0.85f));
					}
					else
					{
						AbstractManager<ScrollManager>.GetInstance().InitScrollPosition(ScrollTouchIDDict[i]);
					}
				}
			}
		}
	}

	private void SetViewRefresh()
	{
		RankingDetailInfo nowRankingDetailInfo = AbstractManager<RankingManager>.GetInstance().GetNowRankingDetailInfo();
		// If there is no current detail info, none of the texts or buttons are updated.
		if (nowRankingDetailInfo != null)
		{
			for (int i = 0; i < ViewModels.Count; i++)
			{
				// An empty outline leaves the previous text in place.
				if (nowRankingDetailInfo.OutLine != string.Empty)
				{
					ViewModels[i].EventDetaiText.text = nowRankingDetailInfo.OutLine;
				}
				string text = string.Empty;
				// While the ranking is open only the close date and time are shown; otherwise an
				// open to close date range is shown, both formatted with the ja-JP culture.
				if (AbstractManager<RankingManager>.GetInstance().OpenNowEventRanking())
				{
					text = nowRankingDetailInfo.CloseDateTime.ToString("yyyy年M月d日(ddd) H:mm", new CultureInfo("ja-JP"));
				}
				else
				{
					string arg = nowRankingDetailInfo.OpenDateTime.ToString("yyyy年M月d日(ddd)", new CultureInfo("ja-JP"));
					string arg2 = nowRankingDetailInfo.CloseDateTime.ToString("yyyy年M月d日(ddd)", new CultureInfo("ja-JP"));
					text = arg + "～" + arg2;
				}
				ViewModels[i].HoldingDayText.text = text;
				ViewModels[i].TitleText.text = nowRankingDetailInfo.AreaName;
				ViewModels[i].BackGround.SetActive(AbstractManager<RankingManager>.GetInstance().VisibleBG);
				// Ranking type 1 hides both reward buttons; any other type shows them only when
				// the term master's RankingFlag is 1.
				if (AbstractManager<RankingManager>.GetInstance().GetNowRankingType == 1)
				{
					ViewModels[i].PointRewardButtonRoot.SetActive(false);
					ViewModels[i].RankRewardButtonRoot.SetActive(false);
				}
				else
				{
					ViewModels[i].PointRewardButtonRoot.SetActive(AbstractManager<RankingManager>.GetInstance().NowTermMaster.RankingFlag == 1);
					ViewModels[i].RankRewardButtonRoot.SetActive(AbstractManager<RankingManager>.GetInstance().NowTermMaster.RankingFlag == 1);
				}
				// The tab for the reward type being viewed shows its On state and has its button
				// disabled, while the other tab shows Off and stays pressable.
				if (AbstractManager<RankingManager>.GetInstance().ViewableRewardType == RankingManager.ViewReward.Ranking)
				{
					ViewModels[i].RankRewardButtonRoot.GetComponent<tk2dButton>().enabled = false;
					ViewModels[i].RankRewardButtonOn.SetActive(true);
					ViewModels[i].RankRewardButtonOff.SetActive(false);
					ViewModels[i].PointRewardButtonRoot.GetComponent<tk2dButton>().enabled = true;
					ViewModels[i].PointRewardButtonOn.SetActive(false);
					ViewModels[i].PointRewardButtonOff.SetActive(true);
				}
				else
				{
					ViewModels[i].RankRewardButtonRoot.GetComponent<tk2dButton>().enabled = true;
					ViewModels[i].RankRewardButtonOn.SetActive(false);
					ViewModels[i].RankRewardButtonOff.SetActive(true);
					ViewModels[i].PointRewardButtonRoot.GetComponent<tk2dButton>().enabled = false;
					ViewModels[i].PointRewardButtonOn.SetActive(true);
					ViewModels[i].PointRewardButtonOff.SetActive(false);
				}
			}
		}
	}

	public override void Update()
	{
		// Advances each reward list every frame before the base update.
		for (int i = 0; i < VariableControllers.Count; i++)
		{
			VariableControllers[i].ActiveUpdate(0f, 1f, 0f, 1f);
		}
		base.Update();
	}
}
