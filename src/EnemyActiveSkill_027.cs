/*
 * Changes the type of the drops gathered for the fixed value -1, using args[0] as a 1-based
 * attribute and args[1] as the extra value for ChangeDropType_ExecSkill. CheckSkillEnable compares
 * the -1 group with the drops of the target attribute. It fails when the -1 group is empty or no
 * larger than the target group. SimulateSkill and ExecSkill only need the -1 group to be
 * non-empty.
 */
using System;
using System.Collections.Generic;

public class EnemyActiveSkill_027 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_027( EnemyActiveSkillEventClass events ) : base( events )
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
		int w_attr = -1;		// 邪魔属性を固定
		int w_dis = args[0]-1;
		int w_disType = args[1];
		List<int> w_attrDropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( w_attr, true );
		// こっちは変更値
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( w_dis, true );
		if( w_attrDropsList.Count <= 0 ){			// 邪魔が無い
			ret = false;
		} else if( w_attrDropsList.Count <= w_dropsList.Count ){	// かぶってる
			ret = false;
		}
		return( ret );
	}

	public override bool SimulateSkill( int enemyId, int[] args, Handler Finish )
	{
		bool ret = true;
		int w_attr = -1;		// 邪魔属性を固定
		int w_dis = args[0]-1;
		// args[1] goes to ChangeDropType_ExecSkill as is, while args[0] is shifted to 0-based:
		// args {2, 7} give 1 and 7.
		int w_disType = args[1];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( w_attr, true );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = SkillExecutorManager.GetInstance().ChangeDropType_ExecSkill( w_dropsList, w_dis, w_disType, null, Finish, true );
		} else {
			ret = false;
		}
		return( ret );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		bool ret = true;
		int w_attr = -1;		// 邪魔属性を固定
		int w_dis = esd.args[0]-1;
		int w_disType = esd.args[1];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( w_attr, false );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = SkillExecutorManager.GetInstance().ChangeDropType_ExecSkill( w_dropsList, w_dis, w_disType, esd.effName, Finish, false );
		} else {
			ret = false;
		}
		return( ret );
	}
}
