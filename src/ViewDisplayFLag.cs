/// <summary>
/// Icon display bits of HomeVariableJoinBoxController, the DispXxx bits of
/// HomeVariableUnitSubIconsControllerBase under names of their own.
/// </summary>
public class ViewDisplayFLag
{
	public const int UnitBox = 1;
	public const int SaleNumberBase = 32;
	public const int Fevorite = 128;
	public const int SaleNumber = 256;
	public const int JoinEnable = 512;
	public const int LvIconDraw = 1024;
	public const int LvValueDraw = 2048;
	public const int FevoriteVisible = 8192;
	public const int Godcase = 16384;
	public const int TotalPlus = 32768;
	public const int DirectEvolution = 65536;
	public const int GodPower = 131072;
	public const int Type = 262144;
}
