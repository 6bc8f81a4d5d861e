/// <summary>
/// Takes the move view model component from each added status value and keeps it in a list, after
/// the base controller has registered the model. Destroy and view updates go through the base
/// class.
/// </summary>
public class HomeGatyaNormalMoveViewController : HomeViewControllerBase
{
	private UnityEngine.Coroutine CreateCoroutineData;
	private System.Collections.Generic.List<HomeGatyaMoveBaseModel> ViewModels;
	public HomeGatyaNormalMoveViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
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
		int getRecommendPageIndex = AbstractManager<GatyaManager>.GetInstance().GetRecommendPageIndex;
	}
}
