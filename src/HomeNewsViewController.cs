/*
 * Drives the news list: each registered view shows three tab buttons, with the current tab
 * highlighted and an exclamation mark on tabs that have latest news. A HomeVariableNewsController
 * per view builds that tab's items. ViewUpdate sets the tabs, then CreateVariableNewsModel sorts
 * the tab's news and marks entries with a banner name. It resets scrolling and rebuilds only when
 * the tab differs from the one seen last. Update forwards every frame to the variable controllers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HomeNewsViewController : HomeViewControllerBase
{
	List<HomeNewsViewModel> ViewModels; //モデルデータの保存
	List<HomeVariableNewsController> VariableControllers; // 可変ニュースのコントローラー

	//=======以下お知らせ用

	InformationManager.ViewInfoTab SelectTab;

	InformationManager manager;

	//初期化
	public HomeNewsViewController
		(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		ViewModels = new List<HomeNewsViewModel>();
		VariableControllers = new List<HomeVariableNewsController>();
		// None at start, so the first update counts as a tab change unless the current tab is also
		// None.
		SelectTab = InformationManager.ViewInfoTab.None;

		manager = AbstractManager<InformationManager>.GetInstance();
	}

	//モデルデータの追加
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);

		HomeNewsViewModel newsModel = m.ValueObject.GetComponent<HomeNewsViewModel>();
		ViewModels.Add(newsModel);

		// 黒桜の可変コントローラーを端末にあわせて作る
		VariableControllers.Add(new HomeVariableNewsController(newsModel.PanelRoot, CoroutineObject));
	}

	public override void ObjectDelete()
	{
		base.ObjectDelete();
    }

	/// <summary>
	/// Viewの更新
	/// 可変ようにしたので変更
	/// </summary>
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		// Null goes to the base; Finish is handed to the variable controllers instead.
		base.ViewUpdate(GraphicReflesh, null);

		for (int i = 0; i < ViewModels.Count; ++i)
		{
			ViewModels[i].TabButtonRoot.SetActive(true);
			var nowTab = manager.NowViewTab;

			bool flag_notice = nowTab == InformationManager.ViewInfoTab.Notice;
			bool flag_mentenance = nowTab == InformationManager.ViewInfoTab.Maintenance;
			bool flag_bug = nowTab == InformationManager.ViewInfoTab.Bug;

			ViewModels[i].NoticeOn.SetActive(flag_notice);
			ViewModels[i].NoticeOff.SetActive(!flag_notice);
			ViewModels[i].MaintenanceOn.SetActive(flag_mentenance);
			ViewModels[i].MaintenanceOff.SetActive(!flag_mentenance);
			ViewModels[i].BugOn.SetActive(flag_bug);
			ViewModels[i].BugOff.SetActive(!flag_bug);


			ViewModels[i].NoticeExclamation.SetActive(manager.GetLatestNewsFlag(InformationManager.ViewInfoTab.Notice));
			ViewModels[i].MaintenanceExclamation.SetActive(manager.GetLatestNewsFlag(InformationManager.ViewInfoTab.Maintenance));
			ViewModels[i].BugExclamation.SetActive(manager.GetLatestNewsFlag(InformationManager.ViewInfoTab.Bug));
		}

		// モデルの生成処理
		CreateVariableNewsModel(GraphicReflesh, Finish);
	}

	/// <summary>
	/// ニュースモデル生成
	/// </summary>
	private void CreateVariableNewsModel(bool Refresh, Handler Finish)
	{
		var tab = manager.NowViewTab;
		var newsArray = manager.GetNewsModelInfoList(tab);

		// sort index
		newsArray.Sort(new NewsListComparer());

		List<bool> bannerList = new List<bool>();
		for (int i = 0; i < newsArray.Count; ++i)
		{
			// [なまえ]がセットされていたら、バナーがセットされていると見る
			bannerList.Add(newsArray[i].BannerName != string.Empty);
		}

		for (int i = 0; i < VariableControllers.Count; ++i)
		{
			// SelectTab is updated in the first iteration, so with several controllers only index
			// 0 sees the change. It gets a scroll reset and a full rebuild; later controllers get
			// VariableReflesh false.
			if (SelectTab != tab)
			{
				// ボタンを切り替える毎に初期化
				SelectTab = tab;
				AbstractManager<ScrollManager>.GetInstance()
					.InitScrollPosition(ScrollTouchIDDict[i]);
				// タブを切り替える時だけボタンを再配置する
				VariableReflesh = true;
			}
			else
			{
				VariableReflesh = false;
			}
			// The same Finish is handed to every controller.
			VariableControllers[i].CreateVariableObject(newsArray.ToArray(), bannerList.ToArray(), VariableReflesh, Finish);
			if (model[i].ScrollMoveFlg)
			{
				AbstractManager<ScrollManager>.GetInstance()
					.SetMoveMaxPosition(ScrollTouchIDDict[i], VariableControllers[i].GetNowVariableModelHeight());
			}
		}
	}

	public override void Update()
	{
		base.Update();
		// ここでスクロールの座標を更新
		for (int i = 0; i < VariableControllers.Count; ++i)
		{
			VariableControllers[i].ActiveUpdate(0f, 1f, -0.2f, 1.3f);
		}
	}
}
