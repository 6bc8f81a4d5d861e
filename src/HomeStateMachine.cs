/// <summary>
/// State IDs the variable panels give their buttons.
/// </summary>
public class HomeStateMachine
{
	public class HomeStateIDList
	{
		public const int Noon = 0;
		public const int MainToInformation = 4;
	}
}
