/// <summary>
/// Command IDs of the shop, stone and team panels.
/// </summary>
public class ButtonSpecialCmmandID
{
	public enum ID
	{
		speDetailMonster = 40,
		speSHOP_Exchange = 51,
		speDetailUnit = 70,
		speStonePurchase = 102,
		speDetailRod = 115,
	}
}
