/*
 * Shows the player's friend points and extra points on the shop top page. ViewUpdate writes both
 * totals from PlayerInfoManager into every matching label of every view model, then passes Finish
 * to the base update. The labels are written before the base update runs.
 */
using System.Collections.Generic;

public class HomeShop01ViewController : HomeViewControllerBase
{
    private List<HomeShop01ViewModel> ViewModels;
    public HomeShop01ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour coroutineObj)
        : base(type,coroutineObj)
    {
        ViewModels = new List<HomeShop01ViewModel>();
    }
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeShop01ViewModel Model = m.ValueObject.GetComponent<HomeShop01ViewModel>();
        ViewModels.Add(Model);
    }
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        for (int i = 0; i < ViewModels.Count; i++)
		{
			for(int j = 0 ;j < ViewModels[i].FriendPoint.Length;j++) {
            	ViewModels[i].FriendPoint[j].text = AbstractManager<PlayerInfoManager>.GetInstance().MyFriendPoint.ToString();
        	}
			for(int j = 0 ;j < ViewModels[i].PriestessPoint.Length;j++) {
            	// The PriestessPoint labels are filled from MyExtraPoint.
            	ViewModels[i].PriestessPoint[j].text =AbstractManager<PlayerInfoManager>.GetInstance().MyExtraPoint.ToString();
        	}
        }
        base.ViewUpdate(GraphicReflesh, Finish);
    }
}
