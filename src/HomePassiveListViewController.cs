/*
 * Fills the passive-skill list panels from the passive skill IDs of the monster that
 * UnitViewManager currently holds. AddModel pairs each registered model with a list controller. As
 * a result ViewModels, VariableController and the base model and ScrollTouchIDDict collections
 * share indexes. ViewUpdate runs the base update without a callback, then starts a coroutine that
 * builds each list in turn and calls Finish once at the end. Update forwards every frame to each
 * list controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class HomePassiveListViewController : HomeViewControllerBase
{
    private List<HomePassiveListViewModel> ViewModels;
    private List<HomeVariablePassiveListController> VariableController;

    public HomePassiveListViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) : base(type, coroutineObj)
    {
        this.ViewModels = new List<HomePassiveListViewModel>();
        this.VariableController = new List<HomeVariablePassiveListController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomePassiveListViewModel v = m.ValueObject.GetComponent<HomePassiveListViewModel>();
        // The controller is built on the view model's VariableObject and is added at the same
        // index as the model in the base collections.
        this.VariableController.Add(new HomeVariablePassiveListController(v.VariableObject, this.CoroutineObject));
        this.ViewModels.Add(v);
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    public override void ObjectDelete()
    {
        // The list controllers are deleted before the base teardown runs.
        for (int i = 0; i < this.VariableController.Count; i++)
        {
            this.VariableController[i].ObjectDelete();
        }
        base.ObjectDelete();
    }

    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        // The skill IDs are read once, so every list built in this pass gets the same array.
        int[] SkillIDs = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info().MonsterStatus.PassiveSkillID();
        int i = 0;
        while (i < this.VariableController.Count)
        {
            bool loop = true;
            this.VariableController[i].SetCreateObjects(SkillIDs, this.VariableReflesh, delegate
            {
                loop = false;
            });
            // Waits frame by frame until SetCreateObjects reports completion, so the scroll limit
            // below uses the height of the finished list.
            while (loop)
            {
                yield return 0;
            }
            if (this.model[i].ScrollMoveFlg)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(this.ScrollTouchIDDict[i], this.VariableController[i].GetNowVariableModelHeight());
            }
            i++;
        }
        Finish();
    }

    public override void Update()
    {
        base.Update();
        for (int i = 0; i < this.VariableController.Count; i++)
        {
            // Every frame, each list controller gets ActiveUpdate with the same fixed arguments.
            this.VariableController[i].ActiveUpdate(0f, 1f, 0f, 1f);
        }
    }
}
