/// <summary>
/// Passes kind[0] to HomeSwipeManager.NextObject as the index, along with Finish for it to call.
/// </summary>
public class HomeCommand105 : HomeCommandBase
{
	public HomeCommand105()
	{
	}
	
	public override int ID
	{
		get
		{
			return 104;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int index = kind[0];
		AbstractManager<HomeSwipeManager>.GetInstance().NextObject(index, Finish);
	}
}
