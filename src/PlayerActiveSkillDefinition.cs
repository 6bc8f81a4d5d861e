/// <summary>
/// Player active skill kinds by the trigger that counts them down.
/// </summary>
public class PlayerActiveSkillDefinition
{
	public enum SkillTriggerId
	{
		// Kind 44 loses one count each time an enemy starts its action.
		Tr44_EnemyStartAction = 44
	}
}
