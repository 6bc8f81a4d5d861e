/// <summary>
/// PlayerInfoManager.TutorialType of the tutorial gacha.
/// </summary>
public enum TutorialType
{
	GUERRILLA = 1,
}
