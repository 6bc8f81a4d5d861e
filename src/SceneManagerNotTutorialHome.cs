/// <summary>
/// Tutorial steps that open home features.
/// </summary>
public class SceneManagerNotTutorialHome
{
	public enum SystemTutorialTypeNumber
	{
		TT_SALE = 10,
	}
}
