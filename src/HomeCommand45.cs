/// <summary>
/// From the Other screen, state 5 selects friend kind[0] and state 8 selects application entry
/// kind[0], then extra view state 44 opens. Any other caller just finishes. kind[0] is read before
/// the checks, so every caller needs at least one element.
/// </summary>
public class HomeCommand45 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 44;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int idx = kind[0];
		bool flag = false;
		if (type == HomeFactory.HomeScreenType.Other && StateID == 5)
		{
			AbstractManager<FriendHelperManager>.GetInstance().SetSelectFriend(idx);
			flag = true;
		}
		else if (type == HomeFactory.HomeScreenType.Other && StateID == 8)
		{
			AbstractManager<FriendHelperManager>.GetInstance().SetSelectFriend_Application(idx);
			flag = true;
		}
		if (flag)
		{
			this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, 44, -1, null, true, Finish);
			return;
		}
		Finish();
	}
}
