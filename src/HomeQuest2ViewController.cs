/*
 * Shows the stage selection for the selected area: the difficulty panel for the current rank
 * order, the area name and flavor text, and a scrolling list of open stages. Each stage entry has
 * a boss icon, attribute, wave count, stamina and three missions. ViewUpdate sets both rank checks
 * on QuestManager before the base update and the rank reads, then writes the texts. It then starts
 * a coroutine that packs one SetVariableStageInfo per open stage, feeds the list controllers one
 * after another, and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeQuest2ViewController : HomeViewControllerBase
{
    private List<HomeQuest2ViewModel> ViewModels;

    private List<HomeVariableQuestController> VariableControllers;

    public HomeQuest2ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        this.ViewModels = new List<HomeQuest2ViewModel>();
        this.VariableControllers = new List<HomeVariableQuestController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeQuest2ViewModel mode = m.ValueObject.GetComponent<HomeQuest2ViewModel>();
        this.ViewModels.Add(mode);
        this.VariableControllers.Add(new HomeVariableQuestController(mode.QuestRoot, this.CoroutineObject));
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void ObjectDelete()
    {
        base.ObjectDelete();
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        AbstractManager<QuestManager>.GetInstance().SetNowStageRankCheck(true);
        AbstractManager<QuestManager>.GetInstance().SetNowAreaRankCheck(true);
        base.ViewUpdate(GraphicReflesh, null);

        for (int i = 0; i < this.ViewModels.Count; i++)
        {
            int id = AbstractManager<QuestManager>.GetInstance().GetNowRankOrder();
            for (int j = 0; j < this.ViewModels[i].Panels.Length; j++)
            {
                DifficultPanels dif = this.ViewModels[i].Panels[j];
                // Only the panel at the rank-order index is shown, with the rank name in all of
                // its texts. A rank order outside the panel range hides all of them.
                if (id == j)
                {
                    dif.ThisObj.SetActive(true);
                    for (int k = 0; k < dif.Text.Length; k++)
                    {
                        dif.Text[k].text = AbstractManager<QuestManager>.GetInstance().GetNowRankName();
                    }
                }
                else
                {
                    dif.ThisObj.SetActive(false);
                }
            }
            // The selected area is looked up once per view model and supplies both the name and
            // the flavor text.
            AreaInfo areaInfo = AbstractManager<QuestManager>.GetInstance().NowSelectAreaInfo();
            for (int l = 0; l < this.ViewModels[i].AreaName.Length; l++)
            {
                this.ViewModels[i].AreaName[l].text = areaInfo.AreaName;
            }
            for (int m = 0; m < this.ViewModels[i].FlavorText.Length; m++)
            {
                this.ViewModels[i].FlavorText[m].text = areaInfo.FlavorText;
            }

        }
        this.CoroutineObject.StartCoroutine(this.SetStageQuestVariableModel(GraphicReflesh, Finish));
    }

    private IEnumerator SetStageQuestVariableModel(bool GraphicReflesh, Handler Finish)
    {
        StageInfo[] StageInfos = AbstractManager<QuestManager>.GetInstance().GetSelectStageInfos();
        List<SetVariableStageInfo> dataList = new List<SetVariableStageInfo>();
        List<int> GraphicIDs = new List<int>();
        List<int> Attributes = new List<int>();

        for (int i = 0; i < StageInfos.Length; i++)
        {
            // Stages without OpenFlg are left out of all three lists, so index k in GraphicIDs,
            // Attributes and dataList always refers to the same open stage.
            if (StageInfos[i].OpenFlg)
            {
                int grphicId = StageInfos[i].Master.BossEnemyIcon;
                // The attribute is derived from the boss icon's graphic ID through
                // MonsterDefineManager, not read from the stage.
                int attribute = AbstractManager<MonsterDefineManager>.GetInstance().GetAttributeForGraphicID(grphicId);
                GraphicIDs.Add(grphicId);
                Attributes.Add(attribute);

                SetVariableStageInfo mode = new SetVariableStageInfo();
                mode.Name = StageInfos[i].StageName;
                // InfoOn and RankName come from QuestManager, so every stage in this pass gets the
                // same values for them.
                mode.InfoOn = AbstractManager<QuestManager>.GetInstance().QuestInfoFlg;
                mode.ClearType = StageInfos[i].ClearType;
                mode.WaveCount = StageInfos[i].BattleCount;

                mode.RankName = AbstractManager<QuestManager>.GetInstance().GetNowRankName();
                mode.Stamina = StageInfos[i].Master.SpendStamina;
                // Each mission ID is turned into its name through MissionManager; the clear flags
                // are taken from the stage unchanged.
                mode.MissionText1 = AbstractManager<MissionManager>.GetInstance().GetMissionName(StageInfos[i].Mission1ID);
                mode.Mission1Clear = StageInfos[i].Mission1Clear;
                mode.MissionText2 = AbstractManager<MissionManager>.GetInstance().GetMissionName(StageInfos[i].Mission2ID);
                mode.Mission2Clear = StageInfos[i].Mission2Clear;
                mode.MissionText3 = AbstractManager<MissionManager>.GetInstance().GetMissionName(StageInfos[i].Mission3ID);
                mode.Mission3Clear = StageInfos[i].Mission3Clear;
                dataList.Add(mode);
            }
        }
        for (int j = 0; j < this.VariableControllers.Count; j++)
        {
            bool loop = true;
            this.VariableControllers[j].SetCreateObjects(GraphicIDs.ToArray(), Attributes.ToArray(),dataList.ToArray(),3, this.VariableReflesh, delegate ()
            {
                loop = false;
            });
            // The scroll limit is set only after this controller's callback clears loop, so it
            // uses the height of the built list.
            while (loop) { yield return null; }
            if (this.model[j].ScrollMoveFlg)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(this.ScrollTouchIDDict[j], this.VariableControllers[j].GetNowVariableModelHeight());
            }
        }
        Finish();
    }

    public override void Update()
    {
        base.Update();
        for (int i = 0; i < this.VariableControllers.Count; i++)
        {
            // Every frame, each stage list controller gets ActiveUpdate with the same fixed
            // arguments.
            this.VariableControllers[i].ActiveUpdate(0f, 1f, 0f, 1f);
        }
    }
}
