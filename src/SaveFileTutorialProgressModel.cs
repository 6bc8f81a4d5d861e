/// <summary>
/// Holds the tutorial progress number that is kept in a fixed-name save file.
/// </summary>
public class SaveFileTutorialProgressModel
{
	public int TutorialProgress;
}
