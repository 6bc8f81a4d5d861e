/*
 * Fills each event stage view with the current area's name and flavor text. It also selects the
 * event information images and point text by the current event section, then builds the list of
 * open stages. ViewUpdate writes those labels synchronously after a base update run without a
 * callback. A coroutine then collects only the stages whose OpenFlg is set into three parallel
 * lists of graphic IDs, attributes and stage records. Each stage controller is built in turn and
 * waited on before the next, its scroll maximum is set when the model asks for it, and Finish runs
 * once all are done.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HomeEventQuest02ViewController : HomeViewControllerBase
{
    List<HomeEventQuest02ViewModel> ViewModels;
    List<HomeVariableQuestController> VariableControllers;

    public HomeEventQuest02ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeEventQuest02ViewModel>();
        VariableControllers = new List<HomeVariableQuestController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);

        HomeEventQuest02ViewModel aModel = m.ValueObject.GetComponent<HomeEventQuest02ViewModel>();
        ViewModels.Add(aModel);
        VariableControllers.Add(new HomeVariableQuestController(aModel.PanelRoot, CoroutineObject));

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
        base.ViewUpdate(GraphicReflesh, null);

        for (int i = 0; i < ViewModels.Count; i++)
        {
            // Read on each pass, so every view shows the same current area.
            AreaInfo nArea = AbstractManager<QuestManager>.GetInstance().NowAreaInfo;

            for (int j = 0; j < ViewModels[i].AreaName.Length; j++)
            {
                ViewModels[i].AreaName[j].text = nArea.AreaName;
            }

            for (int j = 0; j < ViewModels[i].FlavorText.Length; j++)
            {
                ViewModels[i].FlavorText[j].text = nArea.FlavorText;
            }

            int SectionID = AbstractManager<QuestManager>.GetInstance().GetNowEventSectionID;

            // Section 3, or section 4 with ranking on, hides the image at index 0 and shows the
            // rest. Section 4 without ranking hides index 1 instead, and any other section hides
            // every image. For example, with three images and section 4 without ranking, the
            // result is shown, hidden, shown.
            for (int j = 0; j < ViewModels[i].EventInformations.Length; j++)
            {
                if (SectionID == 3)
                {
                    ViewModels[i].EventInformations[j].SetActive(j != 0);
                }
                else if (SectionID == 4)
                {
                    // ランキング情報を取得してその中でイベント区分フラグによって、画像を切り変える。
                    if (AbstractManager<QuestManager>.GetInstance().GetEventWorldInfo(SectionID).RankingFlag)
                    {
                        ViewModels[i].EventInformations[j].SetActive(j != 0);
                    }
                    else
                    {
                        ViewModels[i].EventInformations[j].SetActive(j != 1);
                    }
                }
                else
                {
                    ViewModels[i].EventInformations[j].SetActive(false);
                }
            }

            for (int j = 0; j < ViewModels[i].PossessionPointTexts.Length; j++)
            {
                // Section 3 shows the daily ranking points; every other section, including 4,
                // shows the period points.
                if (SectionID == 3)
                {
                    ViewModels[i].PossessionPointTexts[j].text = AbstractManager<RankingManager>.GetInstance().DailyRankingPointStr;
                }
                else
                {
                    ViewModels[i].PossessionPointTexts[j].text = AbstractManager<RankingManager>.GetInstance().PeriodRankingPointStr;
                }
            }
        }
        CoroutineObject.StartCoroutine(SetStageQuestVariableModel(GraphicReflesh, Finish));
    }

    IEnumerator SetStageQuestVariableModel(bool GraphicReflesh,Handler Finish)
    {
        StageInfo[] StageInfos = AbstractManager<QuestManager>.GetInstance().GetSelectStageInfos();

        List<SetVariableStageInfo> dataList = new List<SetVariableStageInfo>();

        List<int> GraphicIDs = new List<int>();
        List<int> Attributes = new List<int>();

        for (int i = 0; i < StageInfos.Length; i++)
        {
            // Closed stages are skipped, so the lists below hold only open stages, and index k of
            // each list refers to the same stage.
            if (StageInfos[i].OpenFlg == true)
            {
                int grphicId = StageInfos[i].Master.BossEnemyIcon;
                // The attribute is looked up from the boss icon's graphic ID rather than taken
                // from the stage record.
                int attribute = AbstractManager<MonsterDefineManager>.GetInstance().GetAttributeForGraphicID(grphicId);

                GraphicIDs.Add(grphicId);
                Attributes.Add(attribute);

                SetVariableStageInfo m = new SetVariableStageInfo();
                m.Name = StageInfos[i].StageName;
                m.InfoOn = AbstractManager<QuestManager>.GetInstance().QuestInfoFlg;
                m.ClearType = StageInfos[i].ClearType;
                m.WaveCount = StageInfos[i].BattleCount;
                // The rank name is always left empty for these stage entries.
                m.RankName = string.Empty;
                m.Stamina = StageInfos[i].Master.SpendStamina;
                m.MissionText1 = AbstractManager<MissionManager>.GetInstance().GetMissionName(StageInfos[i].Mission1ID);
                m.Mission1Clear = StageInfos[i].Mission1Clear;
                m.MissionText2 = AbstractManager<MissionManager>.GetInstance().GetMissionName(StageInfos[i].Mission2ID);
                m.Mission2Clear = StageInfos[i].Mission2Clear;
                m.MissionText3 = AbstractManager<MissionManager>.GetInstance().GetMissionName(StageInfos[i].Mission3ID);
                m.Mission3Clear = StageInfos[i].Mission3Clear;

                dataList.Add(m);
            }
        }

        for (int i = 0; i < VariableControllers.Count; i++)
        {
            bool loop = true;

            // The three arrays are passed in matching order; the completion callback clears loop
            // so the coroutine resumes only after this controller is built.
            VariableControllers[i].SetCreateObjects(GraphicIDs.ToArray(), Attributes.ToArray(), dataList.ToArray(), 7, VariableReflesh, () =>
            {
                loop = false;
            });
            while (loop)
            {
                yield return 0;
            }

            // Uses index i into the base's model list and ScrollTouchIDDict, which must line up
            // with VariableControllers.
            if (model[i].ScrollMoveFlg)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], VariableControllers[i].GetNowVariableModelHeight());
            }
        }
        Finish();
    }


    public override void Update()
    {
        base.Update();
        for (int i = 0; i < VariableControllers.Count; i++)
        {
            VariableControllers[i].ActiveUpdate();
        }
    }
}
