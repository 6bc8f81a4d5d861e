/// <summary>
/// Holds the user ID that loaded save data is checked against.
/// </summary>
public class SaveFileEncryptionCheck
{
	public int UserID;
}
