/// <summary>
/// Attribute numbers of stones and units (the numbering of StagePlayerManager.ConvertDropColorToAttribute).
/// </summary>
public class AttrDefine
{
	public enum StoneAttr
	{
		Fire = 0,
		Water = 1,
		Wind = 2,
		Light = 3,
		Dark = 4,
		NonKind = 5,
		Heal = 6,
	}
}
