/// <summary>
/// Keeps the pickup view model component of each added status value after the base controller
/// registers the model. Destroy and view updates run only the base class behaviour.
/// </summary>
public class HomeGatyaPickupViewController : HomeViewControllerBase
{
	private System.Collections.Generic.List<HomeGatyaPickupViewModel> ViewModels;
	public HomeGatyaPickupViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		this.ViewModels = new System.Collections.Generic.List<HomeGatyaPickupViewModel>();
	}
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeGatyaPickupViewModel item = null;
		item = m.ValueObject.GetComponent<HomeGatyaPickupViewModel>();
		this.ViewModels.Add(item);
	}
	public override void Destroy()
	{
		base.Destroy();
	}
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		base.ViewUpdate(GraphicReflesh, Finish);
	}
}
