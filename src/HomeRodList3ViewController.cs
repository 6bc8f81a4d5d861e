/*
 * Lists the rods that come after the currently viewed rod in its series. The coroutine looks up
 * each ID in the viewed rod's SeriesAfterRodID through RodBoxManager and keeps those for which
 * CheckSeriesRod returns false. It passes the resulting array to every variable rod list, waits
 * for each build, and sets the scroll limits before calling Finish. Update forwards each frame to
 * the list controllers.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HomeRodList3ViewController : HomeViewControllerBase
{
    private List<HomeRodList3ViewModel> ViewModels;
    private List<HomeVariableRod3Controller> VariableControllers;
    public HomeRodList3ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj)
        : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeRodList3ViewModel>();
        VariableControllers = new List<HomeVariableRod3Controller>();
    }
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeRodList3ViewModel Model = m.ValueObject.GetComponent<HomeRodList3ViewModel>();
        ViewModels.Add(Model);
        VariableControllers.Add(new HomeVariableRod3Controller(Model.VariableModel, CoroutineObject));
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
    }
    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {

        RodBoxInfo Info = AbstractManager<RodViewManager>.GetInstance().GetViewRodInfo();
        List<RodBoxInfo> InfoList = new List<RodBoxInfo>();
        // Every ID must match a box entry, because AfterInfo is dereferenced without a null check.
        // Example: with three follow-up IDs where CheckSeriesRod returns true only for the second,
        // the first and third are kept, in that order.
        for(int i =0 ;i < Info.SeriesAfterRodID.Length;i++) {
            RodBoxInfo AfterInfo = AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(Info.SeriesAfterRodID[i]);
            if (!AbstractManager<RodBoxManager>.GetInstance().CheckSeriesRod(AfterInfo.BaseStatus.RodMasterID,AfterInfo.BaseStatus.SeriesID,AfterInfo.BaseStatus.SeriesNumber)) {
                // The entry is fetched again by the same ID; the list receives what this second
                // GetBoxInfo call returns.
                InfoList.Add(AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(Info.SeriesAfterRodID[i]));
            }
        }


        for (int i = 0; i < VariableControllers.Count; i++)
        {
            bool loop = true;
            // An empty InfoList is still passed, so the list is rebuilt with no entries.
            VariableControllers[i].SetCreateObjects(InfoList.ToArray(), AbstractManager<RodBoxManager>.GetInstance().ChageInfoFlg, VariableReflesh, new Handler(() =>
            {
                loop = false;
            }));
            while (loop)
            {
                yield return 0;
            }
            // Set after the build completes so the height reflects the new entries.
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
            VariableControllers[i].ActiveUpdate(0, 1, 0, 1);
        }
    }
}
