/// <summary>
/// IDs of HomeCommand01-04 (HomeCommandNN has ID NN-1).
/// </summary>
public enum Command_ID
{
	EQUIP_CHANGE = 0,
	SELECT_MONSTER_CHANGE,
	WINDOW_CLOSE,
	COM_REQUEST,
}
