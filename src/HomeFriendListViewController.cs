/*
 * Lists the player's friends in every registered view. Each view shows an empty-list bar and a
 * count against the friend limit. A paired list controller builds one entry per friend. The lists
 * are filled one at a time, and Finish runs after the last. AddModel must run for every view
 * first, because the view, controller, model and scroll-ID lists share indices. Update passes a
 * fixed 0 to 1 range to each list every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeFriendListViewController : HomeViewControllerBase
{
    //VariableList
    List<HomeFriendListViewModel> ViewModels;
    List<HomeVariableFriendListController> VariableController;

    public HomeFriendListViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj)
        : base(type, coroutineObj)
    {
        ViewModels = new List<HomeFriendListViewModel>();
        VariableController = new List<HomeVariableFriendListController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        var model = m.ValueObject.GetComponent<HomeFriendListViewModel>();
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
        FriendHelperStatusModel[] Status = AbstractManager<FriendHelperManager>.GetInstance().GetFriendList();

        for (int x = 0; x < ViewModels.Count; x++)
        {
            // The bar is shown only when there are no friends.
            ViewModels[x].NonFriendBar.SetActive(Status.Length == 0);
            // For example, 12 friends with a limit of 50 shows "12/50".
            ViewModels[x].FriendNumberText.text = Status.Length + "/" + AbstractManager<PlayerInfoManager>.GetInstance().MyFriendLimit;
        }

        for (int j = 0; j < VariableController.Count; j++)
        {
            EndFlg = true;
            // The loop below waits until the callback clears EndFlg.
            VariableController[j].SetCreateObjects(Status, VariableReflesh, () => { EndFlg = false; });
            while (EndFlg)
            {
                yield return 0;
            }
            // The scroll range is set from the list height once the list is built.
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
        for(int n = 0; n < VariableController.Count; n++)
        {
            VariableController[n].ActiveUpdate(0.0f, 1.0f, 0.0f, 1.0f);
        }
    }
}
