/// <summary>
/// Declares nothing but the nested AttackKind enum of five values.
/// </summary>
public class EnemyFactory : AbstractManager<EnemyFactory>
{
	public enum AttackKind
	{
		Fire,
		Beam,
		Homing1,
		HomingAnimS,
		HomingAnimM
	}
}
