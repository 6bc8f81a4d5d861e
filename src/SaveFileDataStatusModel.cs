/// <summary>
/// Account record written to the save file with no slot prefix: user ID, auth key and uuid.
/// </summary>
public class SaveFileDataStatusModel
{
	public int UserID;

	public string AuthKey;

	public string UuID;
}
