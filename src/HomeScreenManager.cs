/// <summary>
/// Command IDs of the reward and rod panels.
/// </summary>
public class HomeScreenManager
{
	public enum SpecialCommand
	{
		// No command shows an item's info, so holding a reward runs none.
		ShowInfoItem = -1,
		RodCompositeViewScreen = 54,
		ShowInfoRod = 115,
	}
}
