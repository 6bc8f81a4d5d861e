/*
 * Fills the special gacha screen from GatyaManager. On each view model it shows the current
 * recommend page, the title, the single, ten and compensation costs, the state of the limited
 * button, the stones held and the step-up details, then hands Finish to the base update. SetPage
 * wraps the requested page into range, writes any wrapped index back to the manager, and shows
 * only that page's object in the first model's page info.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeGatyaSpecialViewController : HomeViewControllerBase
{
    /// <summary>
    /// Fetched once when the controller is created and reused by every method.
    /// </summary>
    GatyaManager manager = AbstractManager<GatyaManager>.GetInstance();

    private List<HomeGatyaSpecialViewModel> ViewModels;
    private List<HomePageInfoModel> PageList;

    public HomeGatyaSpecialViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeGatyaSpecialViewModel>();
        PageList = new List<HomePageInfoModel>();
    }

	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
        base.AddModel(m);

        HomeGatyaSpecialViewModel element = m.ValueObject.GetComponent<HomeGatyaSpecialViewModel>();

        ViewModels.Add(element);
        PageList.Add (element.PageInfo);

	}

    public override void Destroy()
    {
        base.Destroy();
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        // The page is set before the labels, using the index stored in the manager.
        int index = manager.GetRecommendPageIndex;

        SetPage(index);

        for (int i = 0; i < ViewModels.Count; i++)
        {

            GachaMasters master = manager.GetDrawGachaMaster();

            ViewModels[i].TitleText.text = master.Title;

            // usedCoin entries are ordered as single draw, ten draw, compensation.
            int coinCost1 = AbstractManager<GatyaManager>.GetInstance().GetDrawSpendValue(false);
            ViewModels[i].usedCoin[0].SetCoinText(coinCost1.ToString());

            int coinCost10 = AbstractManager<GatyaManager>.GetInstance().GetDrawSpendValue(true);
            ViewModels[i].usedCoin[1].SetCoinText(coinCost10.ToString());


            string unitConstName = master.CompensationSpendValue.ToString();
            ViewModels[i].usedCoin[2].SetCoinText(unitConstName);


            // When a compensation draw is not allowed, the limited button is disabled and covered
            // by its filter; otherwise it is enabled with its effect and without the filter.
            if (!manager.CanDrawCompensation())
            {
                ViewModels[i].LimitedGachaButton.enabled = false;

                ViewModels[i].LimitButtonEffect.SetActive(false);

                ViewModels[i].LimitButtonFilter.SetActive(true);
            }
            else
            {
                ViewModels[i].LimitedGachaButton.enabled = true;

                ViewModels[i].LimitButtonEffect.SetActive(true);

                ViewModels[i].LimitButtonFilter.SetActive(false);
            }

            for(int j = 0; j < ViewModels[i].PossessionText.Length; j++)
            {
                string text = manager.GetPossessionStonesText();
                // maxChars is set to the string's length before the text, so the label has room
                // for every character.
                ViewModels[i].PossessionText[j].maxChars = text.Length;
                ViewModels[i].PossessionText[j].text = text;
            }

            // ステップアップガチャ
            bool stepup = manager.IsStepupGacha;
            ViewModels[i].StepupRoot.SetActive(stepup);

            if (stepup)
            {
                StepUpGachaMasters stepupMaster = manager.NowStepupGachaMaster;

                int step = manager.NowGachaStep;

                ViewModels[i].StepNumber.SetSprite("StepNum" + step);
                // Clamps the step to the last icon: with 4 icons, step 6 lights icon 3.
                int index01 = (step < ViewModels[i].StepIcons.Length) ? step : ViewModels[i].StepIcons.Length - 1;
                for (int index02 = 0; index02 < ViewModels[i].StepIcons.Length; index02++)
                {
                    ViewModels[i].StepIcons[index02].SetActive(index02 == index01);
                }

                string text_content = stepupMaster.AssuranceInformationText;
                for (int index02 = 0; index02 < ViewModels[i].AssuranceText.Length; index02++)
                {
                    ViewModels[i].AssuranceText[index02].text = text_content;
                }
            }
            else
            {
                ViewModels[i].ResetTermRoot.SetActive(false);
            }
        }

        // Finish is passed to the base update only after every label is set.
        base.ViewUpdate(GraphicReflesh, Finish);
    }

    /// <summary>
    /// ページを変更する
    /// ※ページの取得はGatyaManagerを参照します
    /// </summary>
    /// <param name="page">指定するページ番号</param>
    /// <returns>ブールインジケータ：変更することができたかどうか</returns>
    public bool SetPage(int page)
    {
        if (PageList == null)
        {
            return false;
        }

        // Only the first added model's page info is updated.
        HomePageInfoModel pageInfo = PageList[0];

        int maxRecommendPage = manager.RecommendPageMax;

        // Hides the parents of page objects beyond the page count, counting down: with 5 objects
        // and 3 pages, indices 4 and 3 are hidden.
        for(int i = pageInfo.PageObject.Length-1; i >= maxRecommendPage; i--)
        {
            pageInfo.PageObject[i].transform.parent.gameObject.SetActive(false);
        }

        // The arrow shows only when there is more than one page.
        pageInfo.Arrow.SetActive(maxRecommendPage > 1);
        
        // Out-of-range pages wrap around: with 3 pages, page 3 becomes 0 and page -1 becomes 2;
        // only a wrapped index is written back to the manager.
        if (page >= maxRecommendPage)
        {
            //最大番号を超えたら最初のページに戻る
            page = 0;
            manager.SetPageIndex(page);
        }
        else if (page < 0)
        {
            //最初のページより小さくなったら最後のページに飛ぶ
            page = maxRecommendPage - 1;
            manager.SetPageIndex(page);
        }


        for (int i = 0; i < maxRecommendPage; i++)
        {
            pageInfo.PageObject[i].SetActive(i == page);
        }

        return true;
    }

    /// <summary>
    /// Shows the probability root with the selected element's sprite when an attribute is chosen,
    /// and hides it for attribute 0. The attribute is one-based here, so attribute 2 selects
    /// ElementSpriteName[1].
    /// </summary>
    private void SetSelectElementInfo()
    {
        int attribute = manager.SelectAttributeIndex;

        for (int i = 0; i < ViewModels.Count; i++)
        {
            if (attribute != 0)
            {
                ViewModels[i].ProbabilityRoot.SetActive(true);

                ElementChengeModel sprite = ViewModels[i].SelectElement;

                sprite.Sprite.spriteId = sprite.Sprite.GetSpriteIdByName(sprite.ElementSpriteName[(attribute- 1)]);
            }
            else
            {
                ViewModels[i].ProbabilityRoot.SetActive(false);
                
            }
        }
    }
}
