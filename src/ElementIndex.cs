/// <summary>
/// Element of an icon; NONE shows no element badge.
/// </summary>
public class ElementIndex
{
	public enum Element
	{
		NONE = -1,
	}
}
