/// <summary>
/// Download asset list saved as parallel type and file-name arrays, with Length giving their shared
/// count.
/// </summary>
public class SaveFileDLAssets
{
	public int Length;

	public int[] Types;

	public string[] FileNames;
}
