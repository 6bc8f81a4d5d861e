/// <summary>
/// Stores the move view model component of each added status value after the base controller
/// registers the model. Destroy and view updates add nothing to the base class behaviour.
/// </summary>
public class HomeGatyaPickupMoveViewController : HomeViewControllerBase
{
	private UnityEngine.Coroutine CreateCoroutineData;
	private System.Collections.Generic.List<HomeGatyaMoveBaseModel> ViewModels;
	public HomeGatyaPickupMoveViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		this.ViewModels = new System.Collections.Generic.List<HomeGatyaMoveBaseModel>();
	}
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeGatyaMoveBaseModel item = default(HomeGatyaMoveBaseModel);
		item = m.ValueObject.GetComponent<HomeGatyaMoveBaseModel>();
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
