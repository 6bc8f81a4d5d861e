/*
 * Shows the player's own open user ID and the current friend-search ID in every registered view.
 * It subscribes to the FriendSearchIDUpdate event so the search ID refreshes without a full view
 * update.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeFriendSearchViewController : HomeViewControllerBase
{
    List<HomeFriendSearchViewModel> ViewModels;
    public HomeFriendSearchViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj)
        : base(type, coroutineObj)
    {
        ViewModels = new List<HomeFriendSearchViewModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        var model = m.ValueObject.GetComponent<HomeFriendSearchViewModel>();
        ViewModels.Add(model);
    }

    public override void InitializeEvent(HomeViewCommandEvent e)
    {
        base.InitializeEvent(e);
        // This is subscribed after the base has set up ViewEvents.
        ViewEvents.FriendSearchIDUpdate += SearchIDUpdate;
    }
    public override void Destroy()
    {
        // Setting the event to null removes every subscriber, not only this one. It is done before
        // the base teardown.
        ViewEvents.FriendSearchIDUpdate = null;
        base.Destroy();
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, Finish);
        for(int i = 0; i < ViewModels.Count; i++)
        {
            ViewModels[i].UserID.text = AbstractManager<PlayerInfoManager>.GetInstance().MyOpenUserID;
            ViewModels[i].FriendID.text = AbstractManager<FriendHelperManager>.GetInstance().GetSearchFriendID();
        }
    }

    /// <summary>
    /// Only the search-ID text is refreshed here. The user ID is left as it is.
    /// </summary>
    private void SearchIDUpdate()
    {
        for (int i = 0; i < ViewModels.Count; i++)
        {
            ViewModels[i].FriendID.text = AbstractManager<FriendHelperManager>.GetInstance().GetSearchFriendID();
        }
    }
}
