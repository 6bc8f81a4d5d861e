/// <summary>
/// Fires MainSubChangeEvent and refreshes the main home view only when a handler is set, then calls
/// Finish in either case.
/// </summary>
public class HomeCommand36 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 35;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		if (this.commandEvent.MainSubChangeEvent != null)
		{
			this.commandEvent.MainSubChangeEvent();
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(true, true, null, true);
		}
		Finish();
	}
}
