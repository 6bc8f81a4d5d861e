/// <summary>
/// Quest screen states of the two worlds HomeCommand64 switches between.
/// </summary>
public class HomeEventQuestModel
{
	public enum StateID
	{
		Normal = 1,
		General = 5,
	}
}
