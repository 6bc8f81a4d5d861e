/*
 * Builds the difficulty rank list for each registered view from the quest manager's rank names and
 * clear states, one view at a time. AddModel pairs every view model with a variable controller
 * that shares the coroutine host. ViewUpdate runs the base update without a callback and defers
 * Finish to a coroutine, which waits for each controller to finish building before starting the
 * next and adjusts scroll limits. Update forwards each frame to every controller, and ObjectDelete
 * releases the controllers before the base.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HomeDifficultyViewController : HomeViewControllerBase
{
    List<HomeDifficultyViewModel> ViewModels;
    List<HomeVariableDifficultyController> VariableControllers;

    public HomeDifficultyViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeDifficultyViewModel>();
        VariableControllers = new List<HomeVariableDifficultyController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);

        HomeDifficultyViewModel viewModel = m.ValueObject.GetComponent<HomeDifficultyViewModel>();
        ViewModels.Add(viewModel);
        VariableControllers.Add(new HomeVariableDifficultyController(viewModel.VariableModel, CoroutineObject));
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void ObjectDelete()
    {
        for (int i = 0; i < VariableControllers.Count; i++)
        {
            VariableControllers[i].ObjectDelete();
        }
        base.ObjectDelete();
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        // Null is passed so the base cannot report completion before the rank lists are built;
        // Finish is called only at the end of the coroutine.
        base.ViewUpdate(GraphicReflesh, null);
        CoroutineObject.StartCoroutine(SetStageQuestVariableModel(GraphicReflesh, Finish));
    }

    IEnumerator SetStageQuestVariableModel(bool GraphicReflesh,Handler Finish)
    {
        string[] names = AbstractManager<QuestManager>.GetInstance().GetRankNames();
        QuestManager.WorldClearType[] types = AbstractManager<QuestManager>.GetInstance().GetRankClear();

        for (int i = 0; i < VariableControllers.Count; i++)
        {
            bool loop = true;

            VariableControllers[i].SetCreateObjects(names, types, VariableReflesh, () =>
            {
                loop = false;
            });
            while (loop)
            {
                yield return 0;
            }

            // Index i is read from the base's model list and ScrollTouchIDDict, so those must line
            // up with VariableControllers; the scroll maximum is set to the height just built.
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
