/*
 * Fills a home-screen quest panel with the currently selected stage and team data. AddModel
 * collects each view model and its page info into two parallel lists, so it must run before
 * ViewUpdate. ViewUpdate first shows the page for the selected team, then writes the same stage,
 * mission, color and team-stat values into every text array of every collected model. Team HP and
 * ATK are the selected unit's totals plus any helper monster's main and sub stats.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeEventQuest04ViewController : HomeViewControllerBase
{
	/// <summary>
	/// Filled together with PageList in AddModel, so index i in both lists comes from the same
	/// added model.
	/// </summary>
	List<HomeQuest4ViewModel> ViewModels;
	List<HomePageInfoModel> PageList;
	public HomeEventQuest04ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj):base(type,CoroutineObj)
	{
		this.ViewModels = new List<HomeQuest4ViewModel>();
		this.PageList = new List<HomePageInfoModel>();
	}
	/// <summary>
	/// 指定したモデルをキューに格納する
	/// </summary>
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		var model = m.ValueObject.GetComponent<HomeQuest4ViewModel>();
		this.ViewModels.Add(model);
		// Each model's page info is kept so that SetPage can switch pages on every added model at
		// once.
		this.PageList.Add(model.PageInfoModel);
	}
	
	/// <summary>
	/// データを破棄
	/// </summary>
	public override void Destroy()
	{
		base.Destroy();
	}
	
	/// <summary>
	/// 画面に関する更新
	/// </summary>
	/// <param name="GraphicReflesh">If set to <c>true</c> force redraw.(for future planning)</param>
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		base.ViewUpdate(GraphicReflesh, Finish);
		
		// The team number is zero-based: it is passed straight to SetPage as a page index and
		// shown plus one, so team 0 activates PageObject[0] and is labelled "チーム1".
		int teamNumber = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;
		HomeInnerCommonInfo cInfo = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowCInfo();
		//ステータス用
		var playerUnitInfo = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo();
		UnitMonsterStatusInfo  monsterStatus = AbstractManager<PlayerInfoManager>.GetInstance().GetHelperStatus();
		this.SetPage(teamNumber);

		for(int i = 0; i < ViewModels.Count; i++)
		{
			//クエスト専用の色を参照しているので、ゲーム中と違い属性色ではない。
			var NowStageInfo = AbstractManager<QuestManager>.GetInstance().GetNowSelectStageInfo();
			for(int n = 0; n < this.ViewModels[i].QuestName.Length;n++)
			this.ViewModels[i].QuestName[n].text = NowStageInfo.StageName;
			for(int n = 0; n < this.ViewModels[i].QuestColorTypeName.Length;n++)
			this.ViewModels[i].QuestColorTypeName[n].text = AbstractManager<QuestManager>.GetInstance().GetUseColorTypeName(NowStageInfo);
			for(int n = 0; n < this.ViewModels[i].BattleCount.Length;n++)
			this.ViewModels[i].BattleCount[n].text = NowStageInfo.BattleCount.ToString();
			for(int n = 0; n < this.ViewModels[i].StaminaCount.Length;n++)
			this.ViewModels[i].StaminaCount[n].text = NowStageInfo.UseStaminaCount.ToString();
			//ミッション情報
			this.SetMisiionState(this.ViewModels[i].Mission_One, AbstractManager<MissionManager>.GetInstance().GetMissionName(NowStageInfo.Mission1ID), NowStageInfo.Mission1Clear);
			this.SetMisiionState(this.ViewModels[i].Mission_Two, AbstractManager<MissionManager>.GetInstance().GetMissionName(NowStageInfo.Mission2ID), NowStageInfo.Mission2Clear);
			this.SetMisiionState(this.ViewModels[i].Mission_Three, AbstractManager<MissionManager>.GetInstance().GetMissionName(NowStageInfo.Mission3ID), NowStageInfo.Mission3Clear);
			//タイプ情報
			this.ViewModels[i].Color_Red.SetActive(NowStageInfo.UseColorTypeFire);
			this.ViewModels[i].Color_Blue.SetActive(NowStageInfo.UseColorTypeWater);
			this.ViewModels[i].Color_Green.SetActive(NowStageInfo.UseColorTypeLeaf);
			this.ViewModels[i].Color_Yellow.SetActive(NowStageInfo.UseColorTypeShine);
			this.ViewModels[i].Color_Black.SetActive(NowStageInfo.UseColorTypeDark);
			// Totals restart from the selected unit for each model. A main helper adds its full
			// stats and a sub helper adds its Sub variants. For example, unit HP 5000 plus main
			// helper 1200 plus sub helper 300 gives 6500.
			int newAllHp = playerUnitInfo.GetAllHP ();
			int newAllAtk = playerUnitInfo.GetAllATK ();

			//助っ人ステータス
			if (monsterStatus.Main.MonsterStatus != null) {
				newAllHp += monsterStatus.Main.MonsterStatus.NowAllHP ();
				newAllAtk += monsterStatus.Main.MonsterStatus.NowAllATK ();
				
			}
			
			if (monsterStatus.Sub.MonsterStatus != null) {
				newAllHp += monsterStatus.Sub.MonsterStatus.NowAllHPSub ();
				newAllAtk += monsterStatus.Sub.MonsterStatus.NowAllATKSub ();
			}
			for(int n = 0; n < this.ViewModels[i].AllHP.Length;n++)
			this.ViewModels[i].AllHP[n].text =  newAllHp.ToString();
			for(int n = 0; n < this.ViewModels[i].AllATK.Length;n++)
			this.ViewModels[i].AllATK[n].text =  newAllAtk.ToString();
			for(int n = 0; n < this.ViewModels[i].TeamNumberName.Length;n++)
			this.ViewModels[i].TeamNumberName[n].text = "チーム" + (teamNumber + 1).ToString();
			string text = string.Empty;
			// MainSubChangeFlg true labels the button "メイン"; false labels it "サブ".
			if (cInfo.MainSubChangeFlg) {
				text = "メイン";
			} else {
				text = "サブ";
			}
			for(int n = 0; n < this.ViewModels[i].MainSubChangeButtonName.Length;n++)
			this.ViewModels[i].MainSubChangeButtonName[n].text = text;
			// The off-button object is shown only when the selected unit fails SortieCheck.
			this.ViewModels[i].OffButtonObject.SetActive(!playerUnitInfo.SortieCheck());
		}
	}
	//ミッション用
	private void SetMisiionState(HomeMissionInfoModel Mission, string MissionName, bool MissionClear)
	{
		Mission.Text.text = MissionName;
		Mission.ClearObj.SetActive(MissionClear);
	}
	/// <summary>
	/// Activates only the element at index page in each model's PageObject array and deactivates
	/// the rest, so page 1 over three objects gives off, on, off. A page outside the array range
	/// leaves every object hidden. It returns false only when PageList is null, which the
	/// constructor prevents.
	/// </summary>
	public bool SetPage(int page)
	{
		if(this.PageList == null ) return false;
		// 指定ページのみ表示し、他のページを非表示にする
		for(int j = 0; j < PageList.Count; j++)
		{
			for(int i = 0; i < PageList[j].PageObject.Length; i++)
			{
				if(i == page)
				{
					PageList[j].PageObject[i].SetActive(true);
					
				}
				else
				{
					PageList[j].PageObject[i].SetActive(false);
				}
			}
		}
		return true;
	}
}
