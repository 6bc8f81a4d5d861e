/*
 * Shows the shop item currently selected in ShopManager: its name, price, remaining trade count
 * and the total cost for the current purchase count. It also shows an optional time limit and the
 * point currency of the active shop type. The constructor resets ShopManager's purchase count, so
 * a new controller starts from the reset value. ViewUpdate starts one coroutine per registered
 * view model. Each coroutine optionally loads a thumbnail, then writes the texts and calls Finish
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomePointTradeViewController : HomeViewControllerBase
{
    private List<HomePointTradeViewModel> ViewModels;

    public HomePointTradeViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) : base(type, coroutineObj)
    {
        this.ViewModels = new List<HomePointTradeViewModel>();
        // The reset happens at construction, before any view model is added or drawn.
        AbstractManager<ShopManager>.GetInstance().ResetPurchaseNum();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomePointTradeViewModel hmodel = m.ValueObject.GetComponent<HomePointTradeViewModel>();
        this.ViewModels.Add(hmodel);
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        for (int i = 0; i < this.ViewModels.Count; i++)
        {
            // Each model gets its own coroutine, and each of these coroutines calls Finish when it
            // completes.
            this.CoroutineObject.StartCoroutine(this.SetViewCoroutine(this.ViewModels[i], GraphicReflesh, Finish));
        }
    }

    private IEnumerator SetViewCoroutine(HomePointTradeViewModel model, bool GraphicReflesh, Handler Finish)
    {
        bool loop = false;
        GameObject thumbnail = null;
        // The selected item is read once, so every field in this pass describes the same item.
        ShopItemInfo selectItem = AbstractManager<ShopManager>.GetInstance().GetNowSelectItem();
        // The thumbnail is created only on a graphic refresh; the text fields below are rewritten
        // on every call.
        if (GraphicReflesh)
        {
            loop = true;
            AbstractManager<ItemDefineManager>.GetInstance().CreateItemThumbnail(selectItem.CategoryId, selectItem.MasterId, model.ItemAnchor, delegate (GameObject obj)
            {
                thumbnail = obj;
                loop = false;
            });
            while (loop)
            {
                yield return 0;
            }
            // The created thumbnail is added to ala only after the load callback has run and
            // cleared loop.
            this.ala.Add(thumbnail);
        }
        int purchaseNum = AbstractManager<ShopManager>.GetInstance().PurchaseNum;
        model.ItemNameText.text = selectItem.ItemName;
        model.PriceText.text = selectItem.Spend.ToString();
        // A LimitCount of 0 hides the trade-count plate; any other value shows it.
        if (selectItem.LimitCount == 0)
        {
            model.TradeCountPlate.SetActive(false);
        }
        else
        {
            model.TradeCountPlate.SetActive(true);
        }
        model.TradeCountText.text = selectItem.Remain.ToString();
        for (int i = 0; i < model.TotalPointTexts.Length; i++)
        {
            // The total is Spend times the current purchase count. For example, Spend 50 with a
            // count of 3 shows 150, and a count of 0 shows 0.
            model.TotalPointTexts[i].text = (selectItem.Spend * purchaseNum).ToString();
        }
        for (int j = 0; j < model.NowCountTexts.Length; j++)
        {
            model.NowCountTexts[j].text = purchaseNum.ToString();
        }
        // The time-limit area is shown when ClosedTime has 30 or fewer whole days. Days counts
        // only whole days, so 30 days and 23 hours still qualifies.
        if (selectItem.ClosedTime.Days <= 30)
        {
            model.TimeLimitRoot.SetActive(true);
            for (int k = 0; k < model.TimeLimitText.Length; k++)
            {
                model.TimeLimitText[k].text = selectItem.GetLimitTimeText();
            }
        }
        else
        {
            model.TimeLimitRoot.SetActive(false);
        }
        for (int l = 0; l < model.Icons.Length; l++)
        {
            // Stone hides the icon, and Bonds and Priestess pick SpriteNames[0] and
            // SpriteNames[1]. Any other shop type leaves the icon as it is.
            switch (AbstractManager<ShopManager>.GetInstance().NowShopType)
            {
                case ShopManager.ShopType.Stone:
                    model.Icons[l].gameObject.SetActive(false);
                    break;
                case ShopManager.ShopType.Bonds:
                    model.Icons[l].SetSprite(model.Icons[l].GetSpriteIdByName(model.SpriteNames[0]));
                    break;
                case ShopManager.ShopType.Priestess:
                    model.Icons[l].SetSprite(model.Icons[l].GetSpriteIdByName(model.SpriteNames[1]));
                    break;
            }
        }
        // The labels and the owned-point value change only for Bonds (MyFriendPoint) and Priestess
        // (MyExtraPoint); other shop types keep whatever these texts already hold.
        switch (AbstractManager<ShopManager>.GetInstance().NowShopType)
        {
            case ShopManager.ShopType.Bonds:
                for (int m = 0; m < model.NeedPointText.Length; m++)
                {
                    model.NeedPointText[m].text = "必要絆ポイント";
                }
                for (int n = 0; n < model.PossessionPointText.Length; n++)
                {
                    model.PossessionPointText[n].text = "所持絆ポイント";
                }
                for (int num = 0; num < model.PossessionPoint.Length; num++)
                {
                    model.PossessionPoint[num].text = AbstractManager<PlayerInfoManager>.GetInstance().MyFriendPoint.ToString();
                }
                break;
            case ShopManager.ShopType.Priestess:
                for (int num2 = 0; num2 < model.NeedPointText.Length; num2++)
                {
                    model.NeedPointText[num2].text = "必要巫女ポイント";
                }
                for (int num3 = 0; num3 < model.PossessionPointText.Length; num3++)
                {
                    model.PossessionPointText[num3].text = "所持巫女ポイント";
                }
                for (int num4 = 0; num4 < model.PossessionPoint.Length; num4++)
                {
                    model.PossessionPoint[num4].text = AbstractManager<PlayerInfoManager>.GetInstance().MyExtraPoint.ToString();
                }
                break;
        }
        Finish();
        yield break;
    }
}
