/// <summary>
/// Hands control to HomeBannerManager.Transition, which receives Finish and so decides when the
/// command ends.
/// </summary>
public class HomeCommand110 : HomeCommandBase
{
	public HomeCommand110()
	{
	}
	
	public override int ID
	{
		get
		{
			return 109;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		AbstractManager<HomeBannerManager>.GetInstance().Transition(Finish);
	}
}
