/// <summary>
/// Stores the active save slot as the int value of SaveFileManager.SaveFileType.
/// </summary>
public class SaveFileTypeModel
{
	public int SaveFileType;
}
