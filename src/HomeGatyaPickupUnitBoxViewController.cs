/// <summary>
/// Pairs each added pickup unit box view model with a variable controller built from the model's
/// variable model and the shared coroutine object. On a view update, each controller is given two
/// id arrays, and the scroll range of the matching touch id is capped at the controller's current
/// model height.
/// </summary>
public class HomeGatyaPickupUnitBoxViewController : HomeViewControllerBase
{
	private System.Collections.Generic.List<HomeGatyaPickupUnitBoxViewModel> ViewModels;
	private System.Collections.Generic.List<HomeVariablePickupUnitBoxController> VariableControllers;
	public HomeGatyaPickupUnitBoxViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		this.ViewModels = new System.Collections.Generic.List<HomeGatyaPickupUnitBoxViewModel>();
		this.VariableControllers = new System.Collections.Generic.List<HomeVariablePickupUnitBoxController>();
	}
	public override void Destroy()
	{
		base.Destroy();
	}
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeGatyaPickupUnitBoxViewModel model = m.ValueObject.GetComponent<HomeGatyaPickupUnitBoxViewModel>();
		this.ViewModels.Add(model);
		this.VariableControllers.Add(new HomeVariablePickupUnitBoxController(model.VariableModel, this.CoroutineObject));
	}
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		base.ViewUpdate(GraphicReflesh, Finish);
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		System.Collections.Generic.List<int> list2 = new System.Collections.Generic.List<int>();
		for (int i = 0; i < this.VariableControllers.Count; i++)
		{
			this.VariableControllers[i].SetCreateObjects(list.ToArray(), list2.ToArray());
			// Controllers and scroll touch ids are matched by position i, so the order of AddModel
			// calls must line up with the keys of ScrollTouchIDDict.
			AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(this.ScrollTouchIDDict[i], this.VariableControllers[i].GetNowVariableModelHeight());
		}
	}
}
