/// <summary>
/// Reports itself usable through CheckSkillEnable, yet SimulateSkill and ExecSkill both return
/// false at once without calling Finish or changing any state.
/// </summary>
public class EnemyActiveSkill_028 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_028( EnemyActiveSkillEventClass events ) : base( events )
	{
	}

	public override int ID
	{
		get
		{
			return( 0 );
		}
	}

	public override bool CheckSkillEnable( int enemyId, int[] args )
	{
		// 使用にあたり特に他のチェックは不要
		bool ret = true;
		return( ret );
	}

	public override bool SimulateSkill( int enemyId, int[] args, Handler Finish )
	{
		return( false );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		return( false );
	}
}
