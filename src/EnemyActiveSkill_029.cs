/*
 * Changes up to args[0] randomly chosen drops from ChangeDrop_PickupExceptDrops into the 1-based
 * attribute in args[1]. CheckSkillEnable only needs the candidate list to be non-empty.
 * SimulateSkill and ExecSkill each build the list again, trim it at random to args[0] entries, and
 * pass it to ChangeDropAttr_ExecSkill with the simulation flag set or cleared.
 */
using System;
using System.Collections.Generic;

public class EnemyActiveSkill_029 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_029( EnemyActiveSkillEventClass events ) : base( events )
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

			ret = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill( w_dropsList, w_attr, null, Finish, true );
		} else {
			ret = false;
		}
		return( ret );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		bool ret = true;
		int w_attr = esd.args[1]-1;
		int remainNum = esd.args[0];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops( w_attr, false );
		// Trimming happens after the emptiness test: with 10 candidates and args[0]=3, seven
		// random removals leave 3, and a list already at or under args[0] is kept whole.
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			while( w_dropsList.Count > remainNum ){
				// 対象外にします
				int targetNum = UnityEngine.Random.Range( 0, w_dropsList.Count );
				w_dropsList.RemoveAt( targetNum );
			}

			ret = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill( w_dropsList, w_attr, esd.effName, Finish, false );
		} else {
			ret = false;
		}
		return( ret );
	}
}
