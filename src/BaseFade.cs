/// <summary>
/// Command IDs of the rod lists.
/// </summary>
public class BaseFade
{
	public enum ButtonSpecialEvent
	{
		RodWindowMode = 52,
		RodIconWindowMode = 57,
	}
}
