/// <summary>
/// Shows which element button is selected on the gacha home screen. Each button has an on object
/// and an off object, and the button whose index matches the gatya manager's local selection is
/// switched on while the rest are switched off. Adding a model copies the manager's selected
/// attribute index into the local selection and then redraws. Every view update redraws from the
/// local selection. Only the first added view model is drawn.
/// </summary>
public class HomeGatyaElementButtonViewController : HomeViewControllerBase
{
	private System.Collections.Generic.List<HomeGatyaElementButtonViewModel> ViewModels;
	public HomeGatyaElementButtonViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour cObj) : base(type, cObj)
	{
		this.ViewModels = new System.Collections.Generic.List<HomeGatyaElementButtonViewModel>();
	}
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeGatyaElementButtonViewModel item = default(HomeGatyaElementButtonViewModel);
		item = m.ValueObject.GetComponent<HomeGatyaElementButtonViewModel>();
		this.ViewModels.Add(item);
		// The local selection is set from the selected attribute index before it is read back, so
		// the buttons start from the manager's current choice.
		AbstractManager<GatyaManager>.GetInstance().SetSelectAttributeLocal(AbstractManager<GatyaManager>.GetInstance().SelectAttributeIndex);
		int selectAttributeLocal = AbstractManager<GatyaManager>.GetInstance().SelectAttributeLocal;
		this.RefreshElementButton(selectAttributeLocal);
	}
	public override void Destroy()
	{
		base.Destroy();
	}
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		base.ViewUpdate(GraphicReflesh, Finish);
		int selectAttributeLocal = AbstractManager<GatyaManager>.GetInstance().SelectAttributeLocal;
		this.RefreshElementButton(selectAttributeLocal);
	}
	private void RefreshElementButton(int idx)
	{
		HomeGatyaElementButtonViewModel homeGatyaElementButtonViewModel = default(HomeGatyaElementButtonViewModel);
		homeGatyaElementButtonViewModel = this.ViewModels[0];
		// With idx 2 and four buttons, button 2 shows its on object and buttons 0, 1 and 3 show
		// their off objects. An idx outside that range leaves every button off.
		for (int i = 0; i < homeGatyaElementButtonViewModel.ElementButtons.Length; i++)
		{
			if (idx != i)
			{
				homeGatyaElementButtonViewModel.ElementButtons[i].AttrButtonOn.SetActive(false);
				homeGatyaElementButtonViewModel.ElementButtons[i].AttrButtonOff.SetActive(true);
			}
			else
			{
				homeGatyaElementButtonViewModel.ElementButtons[i].AttrButtonOn.SetActive(true);
				homeGatyaElementButtonViewModel.ElementButtons[i].AttrButtonOff.SetActive(false);
			}
		}
	}
}
