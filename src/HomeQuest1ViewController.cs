/*
 * Shows the area selection for the current world: a difficulty panel matching QuestManager's
 * current rank order, the world name, and a scrolling list of the open areas. Before the base
 * update and the rank reads, ViewUpdate sets QuestManager's stage rank check to false and its area
 * rank check to true. It then fills the texts and starts a coroutine that builds each area list
 * and calls Finish. Update forwards each frame to every area list controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeQuest1ViewController : HomeViewControllerBase
{
    private List<HomeQuest1ViewModel> ViewModels;

    private List<HomeVariableAreaController> VariableControllers;

    public HomeQuest1ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        this.ViewModels = new List<HomeQuest1ViewModel>();
        this.VariableControllers = new List<HomeVariableAreaController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeQuest1ViewModel mode = m.ValueObject.GetComponent<HomeQuest1ViewModel>();
        this.ViewModels.Add(mode);
        this.VariableControllers.Add(new HomeVariableAreaController(mode.AreaRoot, this.CoroutineObject));
    }

    public override void Destroy()
    {
        // The controllers are deleted after the base teardown; the list itself is kept.
        base.Destroy();
        for (int i = 0; i < this.VariableControllers.Count; i++)
        {
            this.VariableControllers[i].ObjectDelete();
        }
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        AbstractManager<QuestManager>.GetInstance().SetNowStageRankCheck(false);
        AbstractManager<QuestManager>.GetInstance().SetNowAreaRankCheck(true);
        base.ViewUpdate(GraphicReflesh, null);

        for (int i = 0; i < this.ViewModels.Count; i++)
        {
            int id = AbstractManager<QuestManager>.GetInstance().GetNowRankOrder();
            for (int j = 0; j < this.ViewModels[i].Panels.Length; j++)
            {
                DifficultPanels dif = this.ViewModels[i].Panels[j];
                // Only the panel whose index equals the rank order is shown. For example, order 2
                // with four panels shows panel 2 and hides panels 0, 1 and 3. An order outside the
                // panel range hides every panel.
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
            for (int l = 0; l < this.ViewModels[i].WorldName.Length; l++)
            {
                // Every world-name text gets the same name from QuestManager.
                this.ViewModels[i].WorldName[l].text = AbstractManager<QuestManager>.GetInstance().GetNowWorldName();
            }
        }
        this.CoroutineObject.StartCoroutine(this.SetWorldStageVariableModel(GraphicReflesh, Finish));
    }

    private System.Collections.IEnumerator SetWorldStageVariableModel(bool GraphicReflesh, Handler Finish)
    {
        AreaInfo[] AreaInfos = AbstractManager<QuestManager>.GetInstance().GetSelectAreaInfos();
        List<int> GraphicIDs = new List<int>();
        List<int> Attributes = new List<int>();
        List<string> Names = new List<string>();
        List<QuestManager.WorldClearType> TypeList = new List<QuestManager.WorldClearType>();
        List<bool> Rankind = new List<bool>();
        List<string> DayCount = new List<string>();
        List<int> SectionIDs = new List<int>();

        for (int i = 0; i < AreaInfos.Length; i++)
        {
            // Areas whose open flag is false are skipped, so list position k holds the k-th open
            // area, not the k-th AreaInfo.
            if (AreaInfos[i].GetOpenFlag())
            {
                GraphicIDs.Add(AreaInfos[i].EnemyGraphicID);
                Attributes.Add(AreaInfos[i].EnemyAttribute);
                Names.Add(AreaInfos[i].AreaName);
                TypeList.Add(AreaInfos[i].GetClearType());
                // Every open area adds false, an empty string and -1 to these three lists, keeping
                // all seven lists the same length.
                Rankind.Add(false);
                DayCount.Add(string.Empty);
                SectionIDs.Add(-1);
            }
        }
        for (int j = 0; j < this.VariableControllers.Count; j++)
        {
            bool loop = true;
            // The same arrays go to every controller; the next controller starts only after this
            // one's callback clears loop.
            this.VariableControllers[j].SetCreateObjects(1, GraphicIDs.ToArray(), Attributes.ToArray(), Names.ToArray(), TypeList.ToArray(),
                                                         Rankind.ToArray(), DayCount.ToArray(), SectionIDs.ToArray(), this.VariableReflesh, delegate ()
            {
                loop = false;
            });
            while (loop)
            {
                yield return 0;
            }
            if (this.model[j].ScrollMoveFlg)
            {
                // The scroll limit uses the height of the list that was just built.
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
            this.VariableControllers[i].ActiveUpdate(0f, 1f, 0f, 1f);
        }
    }
}
