/// <summary>
/// Holds the uuid string that SaveFileManager's ProvUUID methods save and load.
/// </summary>
public class SaveFileProvUUIDModel
{
	public string uuid;
}
