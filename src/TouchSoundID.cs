/// <summary>
/// Sound IDs of the shop, stone and team panels.
/// </summary>
public class TouchSoundID
{
	public enum ID
	{
		VALID = 2,
		INFO = 2,
	}
}
