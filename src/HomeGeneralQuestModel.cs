/// <summary>
/// Quest screen state that opens nothing.
/// </summary>
public class HomeGeneralQuestModel
{
	public enum StateID
	{
		none = 0,
	}
}
