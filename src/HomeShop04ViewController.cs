/*
 * Fills the bonds shop. The constructor switches ShopManager to the Bonds shop type. ViewUpdate
 * shows the player's friend points, toggles a no-item message, builds entries from the bonds shop
 * array in every list controller, and sets the scroll limits. All of this runs synchronously
 * inside ViewUpdate. Finish is passed to each controller's build call rather than called here.
 */
using System.Collections.Generic;

public class HomeShop04ViewController : HomeViewControllerBase
{
    private List<HomeShopCommonViewModel> ViewModels;
    private List<HomeVariableShopController> VariableControllers;
    public HomeShop04ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour coroutineObj)
        : base(type, coroutineObj)
    {
		AbstractManager<ShopManager>.GetInstance().SetNowShopType(ShopManager.ShopType.Bonds);
        ViewModels = new List<HomeShopCommonViewModel>();
        VariableControllers = new List<HomeVariableShopController>();
    }
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeShopCommonViewModel Model = m.ValueObject.GetComponent<HomeShopCommonViewModel>();
        ViewModels.Add(Model);
        VariableControllers.Add(new HomeVariableShopController(Model.PartsRoot,CoroutineObject));
    }
    public override void ObjectDelete()
    {
        base.ObjectDelete();
    }
    /// <summary>
    /// 表示情報更新処理
    /// </summary>
    /// <param name="GraphicReflesh">If set to <c>true</c> refresh.</param>
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        // Read once so the message toggle and every list build use the same array.
        ShopItemInfo[] bondsShopItem = AbstractManager<ShopManager>.GetInstance().GetBondsShopToArray;
        for (int i = 0; i < ViewModels.Count; i++)
        {
            for (int j = 0; j < ViewModels[i].PossessionPoint.Length; j++)
            {
                ViewModels[i].PossessionPoint[j].text = AbstractManager<PlayerInfoManager>.GetInstance().MyFriendPoint.ToString();
            }
          
            // The message shows only when the bonds shop has zero items; with one or more it is
            // hidden.
            ViewModels[i].NoItemMessage.SetActive(bondsShopItem.Length == 0);
        }
        for (int i = 0; i < VariableControllers.Count; i++)
        {
            // Finish goes to every controller, so with two view models it is handed to both
            // builds.
            VariableControllers[i].CreateVariableObjects(bondsShopItem, VariableReflesh, Finish);
        }
        // Loops over model but indexes VariableControllers with the same i, which relies on one
        // controller per added model.
        for (int i = 0; i < model.Count; i++)
        {
            if (model[i].ScrollMoveFlg)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], VariableControllers[i].GetNowVariableModelHeight());
            }
        }
    }


    public override void Update()
    {
        base.Update();
		for(int i=  0; i < VariableControllers.Count; i++) {
			VariableControllers[i].ActiveUpdate(0,1,0,1);
		}
    }

}
