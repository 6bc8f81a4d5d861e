/// <summary>
/// State IDs of the rod panels.
/// </summary>
public class HomeStateMachineAction
{
	public enum HomeScreenState
	{
		TouchWhite = 0,
	}
}
