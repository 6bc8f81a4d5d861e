/*
 * Changes the drops gathered by ChangeDrop_PickupFromDrops for the fixed value -1 into the 1-based
 * attribute in args[0]. CheckSkillEnable also gathers the drops of that target attribute. It
 * refuses when the -1 group is empty or is not larger than the target group. SimulateSkill and
 * ExecSkill only require the -1 group to be non-empty.
 */
using System;
using System.Collections.Generic;

public class EnemyActiveSkill_026 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_026( EnemyActiveSkillEventClass events ) : base( events )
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
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( w_attr, true );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill( w_dropsList, w_dis, null, Finish, true );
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
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( w_attr, false );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill( w_dropsList, w_dis, esd.effName, Finish, false );
		} else {
			ret = false;
		}
		return( ret );
	}
}
