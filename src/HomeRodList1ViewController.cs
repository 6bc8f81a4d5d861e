/*
 * Shows the player's owned rods in a scrolling list. Each registered view model gets its own
 * variable rod list controller. The ViewUpdate coroutine rebuilds every list from RodBoxManager's
 * possessed rod list and waits for each build to finish. It then sets that list's scroll limit
 * from its height if the matching model allows scrolling. Update forwards each frame to every list
 * controller.
 */
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HomeRodList1ViewController : HomeViewControllerBase
{
    private List<HomeRodList1ViewModel> ViewModels;
    /// <summary>
    /// Indexed together with model[a] and ScrollTouchIDDict[a], so it relies on exactly one
    /// controller being added for each AddModel call.
    /// </summary>
    private List<HomeVariableRodController> VariableControllers;
    public HomeRodList1ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj)
        : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeRodList1ViewModel>();
        VariableControllers = new List<HomeVariableRodController>();
    }
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeRodList1ViewModel Model = m.ValueObject.GetComponent<HomeRodList1ViewModel>();
        ViewModels.Add(Model);
        VariableControllers.Add(new HomeVariableRodController(Model.VariableModel,CoroutineObject));
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh,null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh,Finish));
    }
    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        for(int a = 0 ;a < VariableControllers.Count;a++) {
            bool loop = true;
            VariableControllers[a].SetCreateObjects(AbstractManager<RodBoxManager>.GetInstance().GetPossessionRodList(),AbstractManager<RodBoxManager>.GetInstance().ChageInfoFlg,VariableReflesh,new Handler(()=>{
                loop =false;
            }));
            while(loop)
            {
                yield return 0;
            }
            // The scroll limit is set only after the build completes, because it uses the list's
            // current height.
            if (model[a].ScrollMoveFlg)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[a], VariableControllers[a].GetNowVariableModelHeight());
            }
        }
        Finish();
    }
    public override void Update()
    {
        base.Update();
        for(int a=  0; a < VariableControllers.Count; a++) {
            VariableControllers[a].ActiveUpdate(0,1,0,1);
        }
    }
}
