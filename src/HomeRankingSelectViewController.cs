/*
 * Fills the ranking selection screen. ViewUpdate hides the yesterday ranking button when
 * RankingManager reports no such ranking. It then has each controller build entries from the
 * period ranking history and limits scrolling to their height. Each controller is paired by index
 * with a view model's PanelRoot, and Update advances them every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeRankingSelectViewController : HomeViewControllerBase
{
	private List<HomeRankingSelectViewModel> ViewModels = new List<HomeRankingSelectViewModel>();
	private List<HomeVariablePeriodRankingController> VariableControllers = new List<HomeVariablePeriodRankingController>();

	public HomeRankingSelectViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) : base(type, coroutineObj)
	{
	}

	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeRankingSelectViewModel item = m.ValueObject.GetComponent<HomeRankingSelectViewModel>();
		ViewModels.Add(item);
		VariableControllers.Add(new HomeVariablePeriodRankingController(item.PanelRoot, CoroutineObject));
	}
	public override void ObjectDelete()
	{
		base.ObjectDelete();
	}
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		base.ViewUpdate(GraphicReflesh, null);
		foreach (HomeRankingSelectViewModel vm in ViewModels)
		{
			// The button is only hidden here; this code never shows it again.
			if (!AbstractManager<RankingManager>.GetInstance().ExistYesterdayRanking())
			{
				vm.YesterdayRankingButton.SetActive(false);
			}
		}
		for (int i = 0; i < VariableControllers.Count; i++)
		{
			RankingHistory[] periodRankingHistory = AbstractManager<RankingManager>.GetInstance().GetPeriodRankingHistory();
			// Finish is handed to each controller's build instead of being called directly.
			VariableControllers[i].CreateVariableObjects(periodRankingHistory, VariableReflesh, Finish);
			if (model[i].ScrollMoveFlg)
			{
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], VariableControllers[i].GetNowVariableModelHeight());
			}
		}
	}

	public override void Update()
	{
		base.Update();
		for (int i = 0; i < VariableControllers.Count; i++)
		{
			VariableControllers[i].ActiveUpdate(0f, 1f, 0f, 1f);
		}
	}
}
