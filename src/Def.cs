/// <summary>
/// Layers of the home cameras.
/// </summary>
public class Def
{
	public enum Layer
	{
		CutIn1 = 8,
		UnitMove = 9,
		UnitOver = 11,
		UnitOver2 = 12,
		UnitScreen2 = 13,
	}
}
