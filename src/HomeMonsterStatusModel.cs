/// <summary>
/// Team screen state of the unit status.
/// </summary>
public class HomeMonsterStatusModel
{
	public enum StateID
	{
		Status = 5,
	}
}
