/*
 * Sets up the stone shop. The constructor switches ShopManager to the Stone shop type, and each
 * registered view model gets a stone list controller built on its parts root. ViewUpdate runs the
 * base update and starts a coroutine. The coroutine builds product panels from
 * PurchaseConnectionManager's product list in every controller and sets the scroll limits. Update
 * forwards each frame to the controllers.
 */
using System.Collections;
using System.Collections.Generic;

public class HomeShop02ViewController : HomeViewControllerBase
{
    private List<HomeShopCommonViewModel> ViewModels;
	private List<HomeVariableStoneController> VariableControllers;
	public HomeShop02ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour coroutineObj)
        : base(type, coroutineObj)
    {
		// Because the shop type is set in the constructor, it applies as soon as this controller
		// exists, before any model is added.
		AbstractManager<ShopManager>.GetInstance().SetNowShopType(ShopManager.ShopType.Stone);
        ViewModels = new List<HomeShopCommonViewModel>();
		VariableControllers = new List<HomeVariableStoneController>();
    }
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeShopCommonViewModel Model = m.ValueObject.GetComponent<HomeShopCommonViewModel>();
        ViewModels.Add(Model);
		// Controllers are added in AddModel order, so index i matches model[i] and
		// ScrollTouchIDDict[i] in the coroutine.
		VariableControllers.Add(new HomeVariableStoneController(Model.PartsRoot,CoroutineObject));
    }
    /// <summary>
    /// 表示情報更新処理
    /// </summary>
    /// <param name="GraphicReflesh">If set to <c>true</c> refresh.</param>
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
		base.ViewUpdate(GraphicReflesh, null);
		CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
        Finish();
    }
	private IEnumerator ViewUpdateCoroutine(bool refresh, Handler Finish)
	{
		for (int i = 0; i < VariableControllers.Count; i++) {
			bool loop = true;
			VariableControllers[i].CreatePanels(AbstractManager<PurchaseConnectionManager>.GetInstance().GetProductList(),VariableReflesh,Finish);
			// The scroll limit is read right after CreatePanels is called; the height used is
			// whatever the controller reports at that moment.
			if (model[i].ScrollMoveFlg)
			{
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], VariableControllers[i].GetNowVariableModelHeight());
			}

			while(loop)
			{
				yield return 0;
			}
        }
        Finish();
    }

	public override void Update()
	{
		base.Update();
		for(int i=  0; i < VariableControllers.Count; i++) {
			VariableControllers[i].ActiveUpdate(0,1,0,1);
		}
	}
}
