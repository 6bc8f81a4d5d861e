/*
 * Shows the currently open event areas in each registered area view. ViewUpdate marks the quest
 * manager as being in the event world and runs the base update without a callback. It then starts
 * a coroutine that converts the manager's parallel area arrays into EventAreaInfo entries,
 * reverses their order and gives them to each area controller in turn, waiting for one to finish
 * before starting the next. Finish runs only after all controllers are done. Update forwards each
 * frame to the controllers, and Destroy deletes their objects after the base teardown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HomeEventQuest01ViewController : HomeViewControllerBase
{
    List<HomeEventQuest01ViewModel> ViewModels;

    List<HomeVariableEventAreaController> VariableControllers;

    public HomeEventQuest01ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeEventQuest01ViewModel>();
        VariableControllers = new List<HomeVariableEventAreaController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);

        HomeEventQuest01ViewModel aModel = m.ValueObject.GetComponent<HomeEventQuest01ViewModel>();
        ViewModels.Add(aModel);
        VariableControllers.Add(new HomeVariableEventAreaController(aModel.AreaRoot, CoroutineObject));
    }

    public override void Destroy()
    {
        base.Destroy();
        for (int i = 0; i < VariableControllers.Count; i++)
        {
            VariableControllers[i].ObjectDelete();
        }
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        // Set first, so the area query below runs with the event world selected.
        AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Event);
        base.ViewUpdate(GraphicReflesh, null);
        CoroutineObject.StartCoroutine(SetAreaVariableModel(GraphicReflesh, Finish));
    }

    IEnumerator SetAreaVariableModel(bool GraphicRefresh, Handler Finish)
    {
        AreaInfo[] areaInfos;
        bool[] ranking;
        bool[] opens;
        TimeSpan[] days;
        // The four out arrays are parallel: ranking, opens and days are read at the same index as
        // areaInfos, so they must be at least as long.
        AbstractManager<QuestManager>.GetInstance().GetNowOpenEventAreaInfos(out areaInfos, out ranking, out opens, out days);

        List<EventAreaInfo> eAreaInfo = new List<EventAreaInfo>();
        for (int i = 0; i < areaInfos.Length; i++)
        {
            eAreaInfo.Add(new EventAreaInfo());

            // Only the first target section of an area is used, for both its clear type and
            // SectionId; an empty TargetSectionIDs array makes this index throw.
            int sec = areaInfos[i].TargetSectionIDs[0];
            eAreaInfo[i].AreaId = areaInfos[i].AreaMasterID;
            eAreaInfo[i].GraphicId = areaInfos[i].EnemyGraphicID;
            eAreaInfo[i].Attibute = areaInfos[i].EnemyAttribute;
            eAreaInfo[i].AreaName = areaInfos[i].AreaName;

            eAreaInfo[i].ClearType = areaInfos[i].GetClearType(sec);

            eAreaInfo[i].SectionId = sec;
            eAreaInfo[i].IsRanking = ranking[i];
            eAreaInfo[i].IsOpen = opens[i];
            eAreaInfo[i].RemainTime = days[i];
        }
        // Reversed in place, so with three areas A, B and C the controllers receive C, B, A.
        eAreaInfo.Reverse();

        for (int i = 0; i < VariableControllers.Count; i++)
        {
            bool loop = true;

            // ToArray makes a new array from the same reversed list for each controller; loop is
            // cleared by the completion callback so the next controller waits for this one.
            VariableControllers[i].SetCreateObjects(eAreaInfo.ToArray(), VariableReflesh, () =>
            {
                loop = false;
            });

            while (loop)
            {
                yield return 0;
            }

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
