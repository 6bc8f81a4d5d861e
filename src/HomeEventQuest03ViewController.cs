/*
 * Shows the currently selected stage's details and a helper list in each registered quest view.
 * After a base update run without a callback, ViewUpdate synchronously writes the stage name,
 * color type name, battle count, stamina, the three missions and the five color markers. A
 * coroutine then fills each helper panel controller from the friend helper list, one after
 * another. Finish is called only after every helper panel has reported completion and its scroll
 * maximum has been set when the model requests it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HomeEventQuest03ViewController : HomeViewControllerBase
{
    List<HomeQuest3ViewModel> ViewModels;
    List<HomeVariableHelperPanelController> VariableController;
    public HomeEventQuest03ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeQuest3ViewModel>();
        VariableController = new List<HomeVariableHelperPanelController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeQuest3ViewModel viewModel = m.ValueObject.GetComponent<HomeQuest3ViewModel>();

        ViewModels.Add(viewModel);
        VariableController.Add(new HomeVariableHelperPanelController(viewModel.VariableModel, CoroutineObject));
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);

        for (int i = 0; i < ViewModels.Count; i++)
        {
            // Fetched inside the loop, so each view reads the same current selection.
            StageInfo sInfo = AbstractManager<QuestManager>.GetInstance().GetNowSelectStageInfo();
            for (int j = 0; j < ViewModels[i].QuestName.Length; j++)
            {
                ViewModels[i].QuestName[j].text = sInfo.StageName;
            }
            for (int j = 0; j < ViewModels[i].QuestColorTypeName.Length; j++)
            {
                ViewModels[i].QuestColorTypeName[j].text = AbstractManager<QuestManager>.GetInstance().GetUseColorTypeName(sInfo);
            }
            for (int j = 0; j < ViewModels[i].BattleCount.Length; j++)
            {
                ViewModels[i].BattleCount[j].text = sInfo.BattleCount.ToString();
            }
            for (int j = 0; j < ViewModels[i].StaminaCount.Length; j++)
            {
                ViewModels[i].StaminaCount[j].text = sInfo.UseStaminaCount.ToString();
            }

            // Each mission slot gets its name from its mission ID and shows its clear marker only
            // when that mission is cleared.
            SetMisiionState(ViewModels[i].Mission_One, AbstractManager<MissionManager>.GetInstance().GetMissionName(sInfo.Mission1ID), sInfo.Mission1Clear);
            SetMisiionState(ViewModels[i].Mission_Two, AbstractManager<MissionManager>.GetInstance().GetMissionName(sInfo.Mission2ID), sInfo.Mission2Clear);
            SetMisiionState(ViewModels[i].Mission_Three, AbstractManager<MissionManager>.GetInstance().GetMissionName(sInfo.Mission3ID), sInfo.Mission3Clear);

            // Each color marker is shown only when the stage allows that color type, so several
            // can be active at once.
            ViewModels[i].Color_Red.SetActive(sInfo.UseColorTypeFire);
            ViewModels[i].Color_Blue.SetActive(sInfo.UseColorTypeWater);
            ViewModels[i].Color_Green.SetActive(sInfo.UseColorTypeLeaf);
            ViewModels[i].Color_Yellow.SetActive(sInfo.UseColorTypeShine);
            ViewModels[i].Color_Black.SetActive(sInfo.UseColorTypeDark);
        }

        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        // ヘルパーリストの取得
        for (int i = 0; i < VariableController.Count; i++)
        {
            bool loop = true;

            // The helper list is fetched again for each controller; loop is cleared by the
            // completion callback, so the next controller starts only after this one is built.
            VariableController[i].SetCreateObjects(AbstractManager<FriendHelperManager>.GetInstance().GetHelperList(), 8, VariableReflesh, () =>
            {
                loop = false;
            });
            while (loop)
            {
                yield return 0;
            }

            if (model[i].ScrollMoveFlg)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], VariableController[i].GetNowVariableModelHeight());
            }
        }

        Finish();
    }

    /// <summary>
    /// Writes the name into the mission label and toggles the clear object from the flag.
    /// </summary>
    void SetMisiionState(HomeMissionInfoModel Mission ,string MissionName,bool MissionClear)
    {
        Mission.Text.text = MissionName;
        Mission.ClearObj.SetActive(MissionClear);
    }

    public override void Update()
    {
        base.Update();
        for (int i = 0; i < VariableController.Count; i++)
        {
            VariableController[i].ActiveUpdate();
        }
    }

}
