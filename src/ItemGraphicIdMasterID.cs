/// <summary>
/// Graphic ID of an item without a graphic.
/// </summary>
public class ItemGraphicIdMasterID
{
	public enum ID
	{
		NONE = -1,
	}
}
