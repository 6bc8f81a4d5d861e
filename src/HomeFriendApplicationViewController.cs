/*
 * Shows the pending friend applications in every registered view: each view gets an empty-list
 * message toggle and a paired list controller that builds one entry per application. AddModel must
 * run for each view before ViewUpdate, because ViewModels, VariableController and the base's model
 * and ScrollTouchIDDict lists are all read with the same index. ViewUpdate runs the base update
 * with no callback, then a coroutine fills the lists one after another and calls Finish only after
 * the last. Update passes a fixed 0 to 1 range to every list each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeFriendApplicationViewController : HomeViewControllerBase
{
    //VariableList
    List<HomeFriendApplicationViewModel> ViewModels;
    List<HomeVariableFriendListController> VariableController;

    public HomeFriendApplicationViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj)
        : base(type, coroutineObj)
    {
        ViewModels = new List<HomeFriendApplicationViewModel>();
        VariableController = new List<HomeVariableFriendListController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        var model = m.ValueObject.GetComponent<HomeFriendApplicationViewModel>();
        ViewModels.Add(model);
        VariableController.Add(new HomeVariableFriendListController(model.VariableModel, CoroutineObject));
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        bool EndFlg = false;
        var Friends = AbstractManager<FriendHelperManager>.GetInstance().GetFriendFiledList();

        for (int x = 0; x < ViewModels.Count; x++)
        {
            ViewModels[x].NoFriendMessage.SetActive(Friends.Length == 0);
        }

        for (int j = 0; j < VariableController.Count; j++)
        {
            EndFlg = true;
            // The callback clears EndFlg, so the loop below yields a frame at a time until this
            // list has built its entries.
            VariableController[j].SetCreateObjects(Friends, VariableReflesh, () => { EndFlg = false; });
            while (EndFlg)
            {
                yield return 0;
            }
            // The scroll limit is set only after creation, when the list height is final.
            if (model[j].ScrollMoveFlg)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[j], VariableController[j].GetNowVariableModelHeight());
            }
        }
        Finish();
    }

    public override void Update()
    {
        base.Update();
        for (int n = 0; n < VariableController.Count; n++)
        {
            VariableController[n].ActiveUpdate(0.0f, 1.0f, 0.0f, 1.0f);
        }
    }
}
