/// <summary>
/// Fills the rare gacha home panels from the gatya manager: title, three coin costs, the limited
/// draw button state, owned stone text, the element button effect, step-up information and the
/// selected element's probability view. Before that, it shows the recommended page, with the index
/// wrapped into the range set by RecommendPageMax. Only the first page list is paged. The base view
/// update and Finish run only after everything above is set.
/// </summary>
public class HomeGatyaRareViewController : HomeViewControllerBase
{
	private System.Collections.Generic.List<HomeGatyaRareViewModel> ViewModels;
	private System.Collections.Generic.List<HomePageInfoModel> PageList;
	/// <summary>
	/// The manager instance is fetched once, when the controller is created, and every method
	/// reuses it.
	/// </summary>
	private GatyaManager manager = AbstractManager<GatyaManager>.GetInstance();
	public HomeGatyaRareViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		this.ViewModels = new System.Collections.Generic.List<HomeGatyaRareViewModel>();
		this.PageList = new System.Collections.Generic.List<HomePageInfoModel>();
	}
	public override void Destroy()
	{
		base.Destroy();
	}
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeGatyaRareViewModel item = default(HomeGatyaRareViewModel);
		item = m.ValueObject.GetComponent<HomeGatyaRareViewModel>();
		this.ViewModels.Add(item);
		HomePageInfoModel pageInfo = item.PageInfo;
		this.PageList.Add(pageInfo);
	}
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		int getRecommendPageIndex = this.manager.GetRecommendPageIndex;
		this.SetPage(getRecommendPageIndex);
		for (int i = 0; i < this.ViewModels.Count; i++)
		{
			GachaMasters drawGachaMaster = this.manager.GetDrawGachaMaster();
			this.ViewModels[i].TitleText.text = drawGachaMaster.Title;
			if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType == 1)
			{
				// For tutorial type 1, the first cost shows 0 instead of the master's spend value.
				this.ViewModels[i].usedCoin[0].SetCoinText("0");
			}
			else
			{
				this.ViewModels[i].usedCoin[0].SetCoinText(drawGachaMaster.SpendValue.ToString());
			}
			// The second cost comes from the manager's draw spend value and the third from the
			// master's compensation value.
			int drawSpendValue = AbstractManager<GatyaManager>.GetInstance().GetDrawSpendValue(true);
			this.ViewModels[i].usedCoin[1].SetCoinText(drawSpendValue.ToString());
			this.ViewModels[i].usedCoin[2].SetCoinText(drawGachaMaster.CompensationSpendValue.ToString());
			// The limited button is disabled and covered by its filter while a compensation draw
			// is not allowed, and turned back on when it is.
			if (!this.manager.CanDrawCompensation())
			{
				this.ViewModels[i].LimitedGachaButton.enabled = false;
				this.ViewModels[i].LimitButtonEffect.SetActive(false);
				this.ViewModels[i].LimitButtonFilter.SetActive(true);
			}
			else
			{
				this.ViewModels[i].LimitedGachaButton.enabled = true;
				this.ViewModels[i].LimitButtonEffect.SetActive(true);
				this.ViewModels[i].LimitButtonFilter.SetActive(false);
			}
			for (int j = 0; j < this.ViewModels[i].PossessionText.Length; j++)
			{
				string possessionStonesText = this.manager.GetPossessionStonesText();
				// The label's character limit is set to the text length so that it fits the stone
				// text.
				this.ViewModels[i].PossessionText[j].maxChars = possessionStonesText.Length;
				this.ViewModels[i].PossessionText[j].text = possessionStonesText;
			}
			// The element button effect shows only from tutorial type 13 upward.
			if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType >= 13)
			{
				this.ViewModels[i].ElementButtonEffect.SetActive(true);
			}
			else
			{
				this.ViewModels[i].ElementButtonEffect.SetActive(false);
			}
			bool isStepupGacha = this.manager.IsStepupGacha;
			this.ViewModels[i].StepupRoot.SetActive(isStepupGacha);
			if (isStepupGacha)
			{
				StepUpGachaMasters nowStepupGachaMaster = this.manager.NowStepupGachaMaster;
				int nowGachaStep = this.manager.NowGachaStep;
				this.ViewModels[i].StepNumber.SetSprite("StepNum" + nowGachaStep);
				// The step is clamped to the last icon: step 7 with five icons lights icon 4,
				// while step 2 lights icon 2.
				int num = (nowGachaStep >= this.ViewModels[i].StepIcons.Length) ? (this.ViewModels[i].StepIcons.Length - 1) : nowGachaStep;
				for (int k = 0; k < this.ViewModels[i].StepIcons.Length; k++)
				{
					this.ViewModels[i].StepIcons[k].SetActive(k == num);
				}
				string assuranceInformationText = nowStepupGachaMaster.AssuranceInformationText;
				for (int l = 0; l < this.ViewModels[i].AssuranceText.Length; l++)
				{
					this.ViewModels[i].AssuranceText[l].text = assuranceInformationText;
				}
			}
			else
			{
				// Outside a step-up gacha, the reset term root is hidden as well as the step-up
				// root.
				this.ViewModels[i].ResetTermRoot.SetActive(false);
			}
		}
		this.SetSelectElementInfo();
		// The base update runs last, after every label and object above has been set.
		base.ViewUpdate(GraphicReflesh, Finish);
	}
	public bool SetPage(int page)
	{
		if (this.PageList == null)
		{
			return false;
		}
		HomePageInfoModel homePageInfoModel = default(HomePageInfoModel);
		homePageInfoModel = this.PageList[0];
		int recommendPageMax = this.manager.RecommendPageMax;
		// Pages at or beyond RecommendPageMax have their parent objects hidden. With five pages
		// and a max of 3, the parents of pages 4 and 3 are hidden.
		for (int num = homePageInfoModel.PageObject.Length - 1; num >= recommendPageMax; num--)
		{
			homePageInfoModel.PageObject[num].transform.parent.gameObject.SetActive(false);
		}
		// The arrow shows only when there is more than one page to flip through.
		homePageInfoModel.Arrow.SetActive(recommendPageMax > 1);
		// With a max of 3, page 3 wraps to 0 and page -1 wraps to 2, and the wrapped index is
		// written back to the manager.
		if (page >= recommendPageMax)
		{
			page = 0;
			this.manager.SetPageIndex(page);
		}
		else if (page < 0)
		{
			page = recommendPageMax - 1;
			this.manager.SetPageIndex(page);
		}
		for (int i = 0; i < recommendPageMax; i++)
		{
			homePageInfoModel.PageObject[i].SetActive(i == page);
		}
		return true;
	}
	private void SetSelectElementInfo()
	{
		int selectAttributeIndex = this.manager.SelectAttributeIndex;
		for (int i = 0; i < this.ViewModels.Count; i++)
		{
			// Attribute index 0 hides the probability view. Index 2 shows it with only
			// SelectElement[1] active, because elements are numbered from 1.
			if (selectAttributeIndex == 0)
			{
				this.ViewModels[i].ProbabilityRoot.SetActive(false);
			}
			else
			{
				this.ViewModels[i].ProbabilityRoot.SetActive(true);
				for (int j = 0; j < this.ViewModels[i].SelectElement.Length; j++)
				{
					bool active = selectAttributeIndex == j + 1;
					this.ViewModels[i].SelectElement[j].SetActive(active);
				}
			}
		}
	}
}
