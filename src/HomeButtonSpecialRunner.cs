/// <summary>
/// Command IDs the variable panels give their buttons.
/// </summary>
public class HomeButtonSpecialRunner
{
	public class CommandList
	{
		public const int UnitEffectPlayLoop = 40;
		public const int ViewInformation = 47;
		public const int OpenPanel = 66;
	}
}
