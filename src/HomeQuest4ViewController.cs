/*
 * Fills the quest confirmation screen in one pass from the selected stage, the selected team and
 * the helper. It shows the stage name, color type, difficulty, battle count, stamina cost, the
 * three missions and the used colors. It also shows the team's total HP and attack, the team
 * label, the main/sub label and a button state. SetPage switches which page object is visible for
 * the selected team.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeQuest4ViewController : HomeViewControllerBase
{
    private List<HomeQuest4ViewModel> ViewModels;
    /// <summary>
    /// Each entry is the page info of the view model added at the same time, so PageList and
    /// ViewModels stay in step.
    /// </summary>
    private List<HomePageInfoModel> PageList;

    public HomeQuest4ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
    :base(type,CoroutineObj)
    {
        ViewModels = new List<HomeQuest4ViewModel>();
        PageList = new List<HomePageInfoModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        var Model = m.ValueObject.GetComponent<HomeQuest4ViewModel>();
        this.ViewModels.Add(Model);
        this.PageList.Add(Model.PageInfoModel);
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    #region ViewUpdate
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        // Unlike the other quest views, Finish is handed straight to the base and no coroutine
        // follows.
        base.ViewUpdate(GraphicReflesh, Finish);

        var TeamNumber = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;
        var CInfo = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowCInfo();
        var u_info = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo();
        var hs_info = AbstractManager<PlayerInfoManager>.GetInstance().GetHelperStatus();
        // The team number doubles as the page index, so team 0 shows page object 0.
        this.SetPage(TeamNumber);

        for(int i=0;i<ViewModels.Count;++i)
        {
            var si = AbstractManager<QuestManager>.GetInstance().GetNowSelectStageInfo();
            for(int e=0;e < ViewModels[i].QuestName.Length;++e)
            {
                ViewModels[i].QuestName[e].text = si.StageName;
            }
            for(int e=0;e < ViewModels[i].QuestColorTypeName.Length;++e)
            {
                ViewModels[i].QuestColorTypeName[e].text = AbstractManager<QuestManager>.GetInstance().GetUseColorTypeName(si);
            }
            for(int e=0;e<ViewModels[i].DifficultyName.Length;++e)
            {
                ViewModels[i].DifficultyName[e].text = AbstractManager<QuestManager>.GetInstance().GetNowRankName();
            }
            for(int e=0;e<ViewModels[i].BattleCount.Length;++e)
            {
                ViewModels[i].BattleCount[e].text = si.BattleCount.ToString();
            }
            for(int e=0;e<ViewModels[i].StaminaCount.Length;++e)
            {
                ViewModels[i].StaminaCount[e].text = si.UseStaminaCount.ToString();
            }


            //ミッションの設定
            SetMisiionState(ViewModels[i].Mission_One,
                            AbstractManager<MissionManager>.GetInstance().GetMissionName(si.Mission1ID),
                            si.Mission1Clear);
            SetMisiionState(ViewModels[i].Mission_Two,
                            AbstractManager<MissionManager>.GetInstance().GetMissionName(si.Mission2ID),
                            si.Mission2Clear);
            SetMisiionState(ViewModels[i].Mission_Three,
                            AbstractManager<MissionManager>.GetInstance().GetMissionName(si.Mission3ID),
                            si.Mission3Clear);

            // Each color marker is shown only when the stage uses that color.
            ViewModels[i].Color_Red.SetActive(si.UseColorTypeFire);
            ViewModels[i].Color_Blue.SetActive(si.UseColorTypeWater);
            ViewModels[i].Color_Green.SetActive(si.UseColorTypeLeaf);
            ViewModels[i].Color_Yellow.SetActive(si.UseColorTypeShine);
            ViewModels[i].Color_Black.SetActive(si.UseColorTypeDark);

            // Totals start from the unit's own HP and attack. The helper's main monster adds its
            // full values, and the helper's sub monster adds its sub values; an empty helper slot
            // adds nothing.
            var hp = u_info.GetAllHP();
            var atk = u_info.GetAllATK();
            if(hs_info.Main.MonsterStatus != null)
            {
                hp += hs_info.Main.MonsterStatus.NowAllHP();
                atk += hs_info.Main.MonsterStatus.NowAllATK();
            }
            if(hs_info.Sub.MonsterStatus != null)
            {
                hp += hs_info.Sub.MonsterStatus.NowAllHPSub();
                atk += hs_info.Sub.MonsterStatus.NowAllATKSub();
            }
            for(int f=0;f<ViewModels[i].AllHP.Length;++f)
            {
                ViewModels[i].AllHP[f].text = hp.ToString();
            }
            for(int f=0;f<ViewModels[i].AllATK.Length;++f)
            {
                ViewModels[i].AllATK[f].text = atk.ToString();
            }
            for(int f=0;f<ViewModels[i].TeamNumberName.Length;++f)
            {
                // Team numbers are zero-based, so team 0 is labelled チーム1.
                ViewModels[i].TeamNumberName[f].text = "チーム" +
                    (TeamNumber+1).ToString();
            }
            string mojistr = string.Empty;
            // The flag true labels the button メイン and false labels it サブ.
            if(CInfo.MainSubChangeFlg)
            {
                mojistr = "メイン";
            }
            else
            {
                mojistr = "サブ";
            }
            for(int f=0;f<ViewModels[i].MainSubChangeButtonName.Length;++f)
            {
                ViewModels[i].MainSubChangeButtonName[f].text = mojistr;
            }
            // The off button is shown when the unit fails SortieCheck.
            ViewModels[i].OffButtonObject.SetActive(!u_info.SortieCheck());
        }
    }
    #endregion

    #region 変数作成

    private void SetMisiionState(HomeMissionInfoModel Mission,string MissionName,bool MissionClear)
    {
        Mission.Text.text = MissionName;
        Mission.ClearObj.SetActive(MissionClear);
    }

    /// <summary>
    /// For every page list, turns on only the object whose index equals page and turns off all
    /// others. A page outside the array leaves them all off. Returns false only when PageList is
    /// null.
    /// </summary>
    public bool SetPage(int page)
    {
        if(this.PageList == null)
        {
            return false;
        }

        for(int i=0;i<this.PageList.Count;++i)
        {
            for(int e=0;e<PageList[i].PageObject.Length;++e)
            {
                if(e == page)
                {
                    this.PageList[i].PageObject[e].SetActive(true);
                }
                else
                {
                    this.PageList[i].PageObject[e].SetActive(false);
                }
            }
        }

        return true;
    }
    #endregion
}
