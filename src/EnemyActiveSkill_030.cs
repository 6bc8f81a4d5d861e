/*
 * Changes the type of up to args[0] random drops, taken from the list ChangeDrop_PickupExceptDrops
 * gives for the 1-based attribute in args[1]. args[2] is the extra value for
 * ChangeDropType_ExecSkill. CheckSkillEnable only requires at least one candidate. SimulateSkill
 * and ExecSkill rebuild the list, remove random entries until args[0] remain, and run the change
 * with the simulation flag set or cleared.
 */
using System;
using System.Collections.Generic;

public class EnemyActiveSkill_030 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_030( EnemyActiveSkillEventClass events ) : base( events )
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
		int w_attr = args[1]-1;
		int w_disType = args[2];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops( w_attr, true );
		if( w_dropsList.Count == 0 ){
			ret = false;
		}
		return( ret );
	}

	public override bool SimulateSkill( int enemyId, int[] args, Handler Finish )
	{
		bool ret = true;
		int w_attr = args[1]-1;
		int w_disType = args[2];
		// remainNum caps how many candidates survive the loop below: 8 candidates with args[0]=2
		// lose six at random.
		int remainNum = args[0];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops( w_attr, true );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			// 選択肢をnum個に制限
			while( w_dropsList.Count > remainNum ){
				// 対象外にします
				int targetNum = UnityEngine.Random.Range( 0, w_dropsList.Count );
				w_dropsList.RemoveAt( targetNum );
			}
			ret = SkillExecutorManager.GetInstance().ChangeDropType_ExecSkill( w_dropsList, w_attr, w_disType, null, Finish, true );
		} else {
			ret = false;
		}
		return( ret );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		bool ret = true;
		int w_attr = esd.args[1]-1;
		int w_disType = esd.args[2];
		int remainNum = esd.args[0];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops( w_attr, false );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			while( w_dropsList.Count > remainNum ){
				// 対象外にします
				int targetNum = UnityEngine.Random.Range( 0, w_dropsList.Count );
				w_dropsList.RemoveAt( targetNum );
			}

			// args[2] is passed without the 1-based shift used for args[1]; args {2, 4, 5} give a
			// cap of 2, attribute 3 and the value 5.
			ret = SkillExecutorManager.GetInstance().ChangeDropType_ExecSkill( w_dropsList, w_attr, w_disType, esd.effName, Finish, false );
		} else {
			ret = false;
		}
		return( ret );
	}
}
