/// <summary>
/// Command ID of the gacha result units.
/// </summary>
public enum ButtonSpecialCommandID
{
	MONSTER_VIEW = 40,
}
