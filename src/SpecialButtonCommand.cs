/// <summary>
/// Command ID of the passive skill icons (HomeCommand82).
/// </summary>
public class SpecialButtonCommand
{
	public enum Type
	{
		SkillInformation = 81,
	}
}
