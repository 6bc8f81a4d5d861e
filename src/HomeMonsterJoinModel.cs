/// <summary>
/// Team screen states of the fusion.
/// </summary>
public class HomeMonsterJoinModel
{
	public enum StateID
	{
		Join_AddPassive = 7,
		Join = 8,
		Join_Effect = 12,
	}
}
