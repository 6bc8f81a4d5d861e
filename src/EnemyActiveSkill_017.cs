/*
 * Changes the type of the drops picked out around the enemy. args[0] is a 1-based attribute and
 * args[1] is the extra value passed to ChangeDropType_ExecSkill. CheckSkillEnable only checks that
 * the pick is non-empty, while SimulateSkill and ExecSkill differ in the simulation flag and in
 * passing the effect name.
 */
using System.Collections.Generic;

public class EnemyActiveSkill_017 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_017( EnemyActiveSkillEventClass events ) : base( events )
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
		int w_attr = args[0]-1;
		int w_dis = args[1];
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
		// args[1] is passed as is, without the 1-based shift applied to args[0]; for args {2, 5}
		// the call gets 1 and 5.
		int w_dis = args[1];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupDropsAroundTheEnemy( enemyId, true );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = SkillExecutorManager.GetInstance().ChangeDropType_ExecSkill( w_dropsList, w_attr, w_dis, null, Finish, true );
		} else {
			ret = false;
		}
		return( ret );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		bool ret = true;
		int w_attr = esd.args[0]-1;
		int w_dis = esd.args[1];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupDropsAroundTheEnemy( enemyId, false );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = SkillExecutorManager.GetInstance().ChangeDropType_ExecSkill( w_dropsList, w_attr, w_dis, esd.effName, Finish, false );
		} else {
			ret = false;
		}
		return( ret );
	}
}
