/*
 * Lets an enemy change the drops picked out around itself to the attribute in args[0].
 * CheckSkillEnable only tests that this pick is non-empty. SimulateSkill and ExecSkill repeat the
 * pick and hand it to ChangeDropAttr_ExecSkill, with the simulation flag set or cleared; only the
 * real run passes the effect name.
 */
using System.Collections.Generic;

public class EnemyActiveSkill_015 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_015( EnemyActiveSkillEventClass events ) : base( events )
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
		bool ret = true;
		// args[0] is 1-based, so a value of 3 yields attribute index 2.
		int w_attr = args[0]-1;
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupDropsAroundTheEnemy( enemyId, true );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
		} else {
			ret = false;
		}
		return( ret );
	}

	public override bool SimulateSkill( int enemyId, int[] args, Handler Finish )
	{
		bool ret = true;
		int w_attr = args[0]-1;
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupDropsAroundTheEnemy( enemyId, true );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill( w_dropsList, w_attr, null, Finish, true );
		} else {
			ret = false;
		}
		return( ret );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		bool ret = true;
		int w_attr = esd.args[0]-1;
		// Passing false here, where the other two methods pass true, marks this as the real run
		// rather than a simulation, for both the pick and the change.
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupDropsAroundTheEnemy( enemyId, false );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill( w_dropsList, w_attr, esd.effName, Finish, false );
		} else {
			ret = false;
		}
		return( ret );
	}
}
