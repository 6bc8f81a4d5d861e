/*
 * Fills each registered banner view with the home banner image chosen by index, and keeps the
 * handle of the latest banner load so that a later refresh can stop it. AddModel collects the
 * banner component of each value object. ViewUpdate starts a load for each view, or hides every
 * view and disables its button when the banner list is empty. It then sets swipe updating and
 * hands off to the base update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HomeBannerMoveViewController : HomeViewControllerBase
{
    private Coroutine BannerCoroutine;
    List<HomeBannerMoveViewModel> ViewModels;

    public HomeBannerMoveViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour cObj) : base(type, cObj)
    {
        ViewModels = new List<HomeBannerMoveViewModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);

        HomeBannerMoveViewModel BannerModel = m.ValueObject.GetComponent<HomeBannerMoveViewModel>();
        ViewModels.Add(BannerModel);
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        for (int i = 0; i < ViewModels.Count; i++)
        {
            if (AbstractManager<HomeBannerManager>.GetInstance().HomeBannerListCount > 0)
            {
                if (GraphicReflesh)
                {
                    // The handle holds the last view's load. If it is still pending, it is stopped
                    // before the first view of a new refresh starts, so its callback cannot clear the
                    // handle of the newer load.
                    if (i == 0 && BannerCoroutine != null) CoroutineObject.StopCoroutine(BannerCoroutine);
                    // Captured per iteration, so only the callback of the final view's load clears
                    // the shared handle; earlier loads that finish later leave it untouched.
                    bool IsLast = i == ViewModels.Count - 1;

                    // A fixed ViewUnitNumber pins this view to one banner. A value of -1 means
                    // follow the manager's current index, and only then is the button enabled.
                    int Index = ViewUnitNumber != -1 ? ViewUnitNumber : AbstractManager<HomeBannerManager>.GetInstance().Index;
                    ViewModels[i].BannerButton.enabled = ViewUnitNumber == -1;
                    string Path = AbstractManager<HomeBannerManager>.GetInstance().HomeBannerName(Index);
                    BannerCoroutine = AbstractManager<BannerFactory>.GetInstance().CreateBanner(BannerFactory.BannerType.Home, Path, ViewModels[i].BannerSprite, () =>
                    {
                        if (IsLast) BannerCoroutine = null;
                    });
                }
            }
            else
            {
                ViewModels[i].gameObject.SetActive(false);
                ViewModels[i].BannerButton.enabled = false;
            }
        }
        // Swiping is enabled only when there are at least two banners; a count of 1 gives false.
        AbstractManager<HomeSwipeManager>.GetInstance().SetUpdateFlg(AbstractManager<HomeBannerManager>.GetInstance().HomeBannerListCount > 1);

        base.ViewUpdate(GraphicReflesh, Finish);
    }
}
