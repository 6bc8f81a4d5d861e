/*
 * Drives a shop banner page that can be swiped between pages. On a graphic refresh it stops any
 * banner load still running. It then asks BannerFactory to build, into each view model, the banner
 * that ShopManager names for the current ViewUnitNumber, and it keeps the returned coroutine so
 * the next refresh can stop it. Swiping is enabled only when the shop has more than one page, and
 * Finish is then passed to the base update.
 */
using System.Collections.Generic;

public class HomeShop01MoveViewController : HomeViewControllerBase
{
    /// <summary>
    /// The running banner coroutine, set back to null by its completion handler; here it is used
    /// only to stop an earlier load before a new one starts.
    /// </summary>
    private UnityEngine.Coroutine BannerCoroutine;
    private List<HomeShop01MoveViewModel> ViewModels;
    public HomeShop01MoveViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj)
        : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeShop01MoveViewModel>();
    }
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeShop01MoveViewModel Model = m.ValueObject.GetComponent<HomeShop01MoveViewModel>();
        ViewModels.Add(Model);
    }
    /// <summary>
    /// 表示情報更新処理
    /// </summary>
    /// <param name="GraphicReflesh">If set to <c>true</c> refresh.</param>
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        for (int i = 0; i < ViewModels.Count; i++)
		{
            if (GraphicReflesh)
            {    
                
                // With several view models, each pass stops the load started for the previous
                // model, so only the last one started is left running.
                if(BannerCoroutine != null) {
                    CoroutineObject.StopCoroutine(BannerCoroutine);
                }
                string bannerName = AbstractManager<ShopManager>.GetInstance().GetBannerName(ViewUnitNumber);
				BannerCoroutine = AbstractManager<BannerFactory>.GetInstance().CreateBanner(CoroutineObject,BannerFactory.BannerType.Information,bannerName, ViewModels[i].Banner, new Handler(()=>{BannerCoroutine = null;}));
            }     
		}
        // A MaxPage of 1 turns swipe updates off; 2 or more turns them on.
        AbstractManager<HomeSwipeManager>.GetInstance().SetUpdateFlg(AbstractManager < ShopManager>.GetInstance().MaxPage > 1);
        base.ViewUpdate(GraphicReflesh, Finish);
    }
}
