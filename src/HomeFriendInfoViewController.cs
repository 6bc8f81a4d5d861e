/*
 * Shows a badge with the number of pending friend applications in every registered view, and
 * always hides the friend-list count. Finish goes straight to the base update, so nothing here
 * waits.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeFriendInfoViewController : HomeViewControllerBase
{
    List<HomeFriendInfoModel> ViewModels;

    public HomeFriendInfoViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj)
        : base(type, coroutineObj)
    {
        ViewModels = new List<HomeFriendInfoModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        var model = m.ValueObject.GetComponent<HomeFriendInfoModel>();
        ViewModels.Add(model);
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, Finish);
        
        for(int i = 0; i < ViewModels.Count; i++)
        {
            ViewModels[i].FriendListCountRoot.SetActive(false);
            // The application count is fetched again for each view.
            int Num = AbstractManager<FriendHelperManager>.GetInstance().GetFriendFiledList().Length;
            // With zero applications the badge is hidden. Otherwise every text slot shows the
            // count with a plus sign, for example 3 gives "+3".
            if(Num == 0)
            {
                ViewModels[i].FriendApplicationCountRoot.SetActive(false);
            }
            else
            {
                ViewModels[i].FriendApplicationCountRoot.SetActive(true);
                for (int j = 0; j < ViewModels[i].FriendApplicationCountText.Length; j++)
                {
                    ViewModels[i].FriendApplicationCountText[j].text = "+" + Num.ToString();
                }
            }
            
        }
    }
}
