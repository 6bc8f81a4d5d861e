/// <summary>
/// Shows one page at a time of the normal gacha's page sets, following the gatya manager's
/// recommended page index. The constructor resets the manager's page index to 0. Each added model
/// puts its view model and its page info into two lists with matching positions. On each view
/// update, SetPage wraps the recommended index into range, writes any wrapped value back to the
/// manager, and activates only that page in every page list.
/// </summary>
public class HomeGatyaNormalViewController : HomeViewControllerBase
{
	private System.Collections.Generic.List<HomeGatyaNormalViewModel> ViewModels;
	private System.Collections.Generic.List<HomePageInfoModel> PageList;
	public HomeGatyaNormalViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		this.ViewModels = new System.Collections.Generic.List<HomeGatyaNormalViewModel>();
		this.PageList = new System.Collections.Generic.List<HomePageInfoModel>();
		AbstractManager<GatyaManager>.GetInstance().SetPageIndex(0);
	}
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeGatyaNormalViewModel component = default(HomeGatyaNormalViewModel);
		component = m.ValueObject.GetComponent<HomeGatyaNormalViewModel>();
		this.ViewModels.Add(component);
		HomePageInfoModel pageInfo = component.PageInfo;
		this.PageList.Add(pageInfo);
	}
	public override void Destroy()
	{
		base.Destroy();
	}
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		base.ViewUpdate(GraphicReflesh, Finish);
		int getRecommendPageIndex = AbstractManager<GatyaManager>.GetInstance().GetRecommendPageIndex;
		this.SetPage(getRecommendPageIndex);
	}
	public bool SetPage(int page)
	{
		if (this.PageList == null)
		{
			return false;
		}
		for (int i = 0; i < this.PageList.Count; i++)
		{
			// With three pages, page 3 wraps to 0 and page -1 wraps to 2. The wrapped value
			// carries over to the next page list, where it is checked against that list's own
			// length.
			if (page >= this.PageList[i].PageObject.Length)
			{
				page = 0;
				AbstractManager<GatyaManager>.GetInstance().SetPageIndex(page);
			}
			else if (page < 0)
			{
				page = this.PageList[i].PageObject.Length - 1;
				AbstractManager<GatyaManager>.GetInstance().SetPageIndex(page);
			}
			for (int j = 0; j < this.PageList[i].PageObject.Length; j++)
			{
				if (j == page)
				{
					this.PageList[i].PageObject[j].SetActive(true);
				}
				else
				{
					this.PageList[i].PageObject[j].SetActive(false);
				}
			}
		}
		// Returns true once the pages are set, and false only when there is no page list.
		return true;
	}
}
