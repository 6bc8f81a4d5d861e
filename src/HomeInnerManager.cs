/// <summary>
/// Holds the IDs of the home tab commands.
/// </summary>
public class HomeInnerManager
{
	/// <summary>
	/// IDs of HomeCommand05-09 (HomeCommandNN has ID NN-1).
	/// </summary>
	public enum HomeTabCommand
	{
		GatyaExec = 4,
		YorihimeClick,
		DungeonExec,
		TownClick,
		FriendRequest,
	}
}
