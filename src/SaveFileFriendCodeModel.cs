/// <summary>
/// Holds the friend code that is kept in its own fixed-name save file.
/// </summary>
public class SaveFileFriendCodeModel
{
	public string FriendCode;
}
