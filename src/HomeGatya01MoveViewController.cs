/*
 * Loads a gacha information banner into each registered view's sprite when graphics are refreshed.
 * It enables home swiping only when there is more than one banner page. The base update runs last,
 * so Finish is passed on only after the banner loads have started.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeGatya01MoveViewController : HomeViewControllerBase
{
    /// <summary>
    /// Holds the one banner load still running. Its completion callback sets it back to null.
    /// </summary>
    Coroutine BannerCoroutine;
    List<HomeGatya01MoveViewModel> ViewModels;

    public HomeGatya01MoveViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
        : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeGatya01MoveViewModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        var model = m.ValueObject.GetComponent<HomeGatya01MoveViewModel>();
        ViewModels.Add(model);
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        for (int n = 0; n < ViewModels.Count; n++)
        {
            if (GraphicReflesh)
            {
                // A banner load still running is stopped, so only the newest load continues.
                if(BannerCoroutine != null)
                {
                    CoroutineObject.StopCoroutine(BannerCoroutine);
                }

                // ViewUnitNumber, from the base class, picks which banner this view shows.
                string bannerName = AbstractManager<GatyaManager>.GetInstance().GetBannerName(ViewUnitNumber);
                BannerCoroutine = AbstractManager<BannerFactory>.GetInstance().CreateBanner(CoroutineObject,
                    BannerFactory.BannerType.Information, bannerName, ViewModels[n].Sprite, () => { BannerCoroutine = null; });
            }

        }
        // Swiping is turned on only when BannerPageMax is greater than 1.
        AbstractManager<HomeSwipeManager>.GetInstance().SetUpdateFlg(AbstractManager<GatyaManager>.GetInstance().BannerPageMax > 1);
        base.ViewUpdate(GraphicReflesh, Finish);
    }
}
