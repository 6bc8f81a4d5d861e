/// <summary>
/// Option flags stored as 0 or 1 ints, where FPS holds the mitigation-mode flag.
/// </summary>
public class SaveiFileOptionModel
{
	public int SoundEnabled;

	public int PushNotice;

	public int FPS;

	public int EffectEnabled;
}
