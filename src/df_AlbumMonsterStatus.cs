using System.Collections.Generic;

/// <summary>
/// One picture book (album) entry: its display data and the units that share its album number.
/// </summary>
public class df_AlbumMonsterStatus
{
	public int AlbumNo;
	public string Name;
	public int Attribute;
	public int GraphicID;
	public int Rare;
	public List<int> UniqueMonsterIDs = new List<int>();
}
