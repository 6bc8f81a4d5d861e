/// <summary>
/// Sound IDs of the home buttons.
/// </summary>
public class SoundController
{
	public enum SEID
	{
		SE_UI_TAP = 2,
	}
}
