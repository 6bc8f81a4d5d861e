/*
 * Shows the confirmation view for the selected stage: its name, color-type name, difficulty,
 * battle and stamina counts, three mission rows with clear marks, and one toggle per color type.
 * Below these it fills a helper list from FriendHelperManager. ViewUpdate runs the base update
 * without a callback, writes these fields for each view model, and starts a coroutine. The
 * coroutine builds the helper lists one controller at a time and calls Finish once all of them
 * have reported completion.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HomeQuest3ViewController : HomeViewControllerBase
{
    private List<HomeQuest3ViewModel> ViewModels;

    private List<HomeVariableHelperPanelController> VariableController;

    public HomeQuest3ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        this.ViewModels = new List<HomeQuest3ViewModel>();
        this.VariableController = new List<HomeVariableHelperPanelController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeQuest3ViewModel mode = m.ValueObject.GetComponent<HomeQuest3ViewModel>();
        this.ViewModels.Add(mode);
        this.VariableController.Add(new HomeVariableHelperPanelController(mode.VariableModel, this.CoroutineObject));
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        for (int i = 0; i < this.ViewModels.Count; i++)
        {
            // The selected stage is read once per view model; every field below comes from it,
            // QuestManager or MissionManager.
            StageInfo stage = AbstractManager<QuestManager>.GetInstance().GetNowSelectStageInfo();
            for (int j = 0; j < this.ViewModels[i].QuestName.Length; j++)
            {
                this.ViewModels[i].QuestName[j].text = stage.StageName;
            }
            for (int k = 0; k < this.ViewModels[i].QuestColorTypeName.Length; k++)
            {
                this.ViewModels[i].QuestColorTypeName[k].text = AbstractManager<QuestManager>.GetInstance().GetUseColorTypeName(stage);
            }
            for (int num = 0; num < this.ViewModels[i].DifficultyName.Length; num++)
            {
                this.ViewModels[i].DifficultyName[num].text = AbstractManager<QuestManager>.GetInstance().GetNowRankName();
            }
            for (int l = 0; l < this.ViewModels[i].BattleCount.Length; l++)
            {
                this.ViewModels[i].BattleCount[l].text = stage.BattleCount.ToString();
            }
            for (int m = 0; m < this.ViewModels[i].StaminaCount.Length; m++)
            {
                this.ViewModels[i].StaminaCount[m].text = stage.UseStaminaCount.ToString();
            }
            // Each mission row gets its mission name, looked up by ID, and shows its clear object
            // only when that mission's clear flag is true.
            this.SetMisiionState(this.ViewModels[i].Mission_One, AbstractManager<MissionManager>.GetInstance().GetMissionName(stage.Mission1ID), stage.Mission1Clear);
            this.SetMisiionState(this.ViewModels[i].Mission_Two, AbstractManager<MissionManager>.GetInstance().GetMissionName(stage.Mission2ID), stage.Mission2Clear);
            this.SetMisiionState(this.ViewModels[i].Mission_Three, AbstractManager<MissionManager>.GetInstance().GetMissionName(stage.Mission3ID), stage.Mission3Clear);

            // Each color object is shown exactly when the stage's matching UseColorType flag is
            // set; nothing here makes these flags exclusive.
            this.ViewModels[i].Color_Red.SetActive(stage.UseColorTypeFire);
            this.ViewModels[i].Color_Blue.SetActive(stage.UseColorTypeWater);
            this.ViewModels[i].Color_Green.SetActive(stage.UseColorTypeLeaf);
            this.ViewModels[i].Color_Yellow.SetActive(stage.UseColorTypeShine);
            this.ViewModels[i].Color_Black.SetActive(stage.UseColorTypeDark);

        }
        this.CoroutineObject.StartCoroutine(this.ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {        
        {
            int j = 0;
            while (j < this.VariableController.Count)
            {
                bool loop = true;
                // The helper list is fetched again for each controller. The next controller starts
                // only after this one's callback clears loop.
                this.VariableController[j].SetCreateObjects(AbstractManager<FriendHelperManager>.GetInstance().GetHelperList(), 4, this.VariableReflesh, delegate
                {
                    loop = false;
                });
                while (loop)
                {
                    yield return 0;
                }
                // The scroll limit uses the height reported after the helper panels are built.
                if (this.model[j].ScrollMoveFlg)
                {
                    AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(this.ScrollTouchIDDict[j], this.VariableController[j].GetNowVariableModelHeight());
                }
                j++;
            }
        }
        Finish();
        yield break;
    }

    /// <summary>
    /// Writes the name and toggles the clear marker of one mission row; it touches nothing else.
    /// </summary>
    private void SetMisiionState(HomeMissionInfoModel Mission, string MissionName, bool MissionClear)
    {
        Mission.Text.text = MissionName;
        Mission.ClearObj.SetActive(MissionClear);
    }

    public override void Update()
    {
        base.Update();
        // Every frame, each helper controller gets ActiveUpdate with the same fixed arguments.
        for (int i = 0; i < this.VariableController.Count; i++)
        {
            this.VariableController[i].ActiveUpdate(0f, 1f, 0f, 1f);
        }
    }
}
