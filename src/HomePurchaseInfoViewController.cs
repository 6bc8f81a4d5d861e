/*
 * Writes the player's paid, free and total stone counts from PlayerInfoManager into every
 * registered view model. ViewUpdate writes these texts first and then passes Finish to the base
 * update, so the base, not this class, calls Finish.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomePurchaseInfoViewController : HomeViewControllerBase
{
    private List<HomePurchaseInfoViewModel> ViewModels;

    public HomePurchaseInfoViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) : base(type, coroutineObj)
    {
        this.ViewModels = new List<HomePurchaseInfoViewModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomePurchaseInfoViewModel viewModel = m.ValueObject.GetComponent<HomePurchaseInfoViewModel>();
        this.ViewModels.Add(viewModel);
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        for (int i = 0; i < this.ViewModels.Count; i++)
        {
            this.ViewModels[i].TollStones.text = AbstractManager<PlayerInfoManager>.GetInstance().MyStone_Toll.ToString();
            this.ViewModels[i].FreeStones.text = AbstractManager<PlayerInfoManager>.GetInstance().MyStone_Free.ToString();
            this.ViewModels[i].TotalStones.text= AbstractManager<PlayerInfoManager>.GetInstance().MyStone_All.ToString();
        }
        base.ViewUpdate(GraphicReflesh, Finish);
    }
}
