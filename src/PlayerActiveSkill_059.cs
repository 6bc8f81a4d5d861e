/*
 * Combines two existing skills whose IDs are held in args[0] and args[1]. CheckSkillEnable asks
 * the manager about each, and ExecSkill runs them by ID one after the other, waiting for each to
 * finish before the next starts and calling Finish after both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Consts;

public class PlayerActiveSkill_059 : PlayerActiveSkillBase {
	public PlayerActiveSkill_059(PlayerActiveSkillEventClass events) : base(events){
	}
	
	public override int ID {get{return 0;}}

	public	override bool	CheckSkillEnable( int unitIdx, int[] args ){
		bool bResult1 = false;														// validate	
		{
			int	kind_id1 = args[0];
			// The checks are ORed, so the combined skill counts as usable when either referenced
			// skill is usable, even if the other is not.
			bResult1 |= AbstractManager<PlayerActiveSkillManager>.GetInstance().CheckSkillEnable( unitIdx, kind_id1 );
			int	kind_id2 = args[1];
			bResult1 |= AbstractManager<PlayerActiveSkillManager>.GetInstance().CheckSkillEnable( unitIdx, kind_id2 );
		}
		return(bResult1);	
	}
	
	public	override bool	ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish ) {
		bool	bResult = true;														// validate	
		AbstractManager<SkillExecutorManager>.GetInstance().StartCoroutine( ExecSkillCoroutine( unitIdx, asd, Finish ) );
		return(bResult);
	}
	
	private IEnumerator ExecSkillCoroutine( int unitIdx, PlayerActiveSkillData asd_org, Handler Finish ) {
		yield return 0;
		{
			int	skillId = asd_org.args[0];
			bool	bWait = true;
			// The second skill starts only after this one's handler clears bWait, or at once if
			// the manager returns false.
			bWait = AbstractManager<PlayerActiveSkillManager>.GetInstance().ExecSkill( unitIdx, skillId, new Handler( () => { bWait = false; } ) );
			while( bWait ) {	yield return 0;		}
		}
		{
			int	skillId = asd_org.args[1];
			bool	bWait = true;
			bWait = AbstractManager<PlayerActiveSkillManager>.GetInstance().ExecSkill( unitIdx, skillId, new Handler( () => { bWait = false; } ) );
			while( bWait ) {	yield return 0;		}
		}
		Finish();
	}
}
