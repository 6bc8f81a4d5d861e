/*
 * Runs two other active skills in sequence for the same unit: kind 1 with args[0] and args[1] and
 * the caller's effect, then kind 7 with args[2] and a fixed effect. Each step waits on its own
 * handler before the next starts, and Finish is called after the second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Consts;

public class PlayerActiveSkill_056 : PlayerActiveSkillBase {
	public PlayerActiveSkill_056(PlayerActiveSkillEventClass events) : base(events){
	}
	
	public override int ID {get{return 0;}}

	public	override bool	CheckSkillEnable( int unitIdx, int[] args ){
		bool bResult = true;														// validate	
		return(bResult);	
	}
	
	public	override bool	ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish ) {
		bool	bResult = true;														// validate	
		AbstractManager<SkillExecutorManager>.GetInstance().StartCoroutine( ExecSkillCoroutine( unitIdx, asd, Finish ) );
		return(bResult);
	}
	
	private IEnumerator ExecSkillCoroutine( int unitIdx, PlayerActiveSkillData asd_org, Handler Finish ) {
		yield return 0;
		// This relies on a new PlayerActiveSkillData already holding an args array large enough
		// for these writes.
		PlayerActiveSkillData		asd = new PlayerActiveSkillData();
		asd.kind_id		= 1;
		asd.args[0]		= asd_org.args[0];
		asd.args[1]		= asd_org.args[1];
		asd.effName		= asd_org.effName;
		{	bool	bWait = true;
			// The returned value replaces bWait, so a false result skips the wait; otherwise the
			// loop spins until the handler clears the flag.
			bWait = AbstractManager<PlayerActiveSkillManager>.GetInstance().ExecSkill( unitIdx, asd, new Handler( () => { bWait = false; } ) );
			while( bWait ) {	yield return 0;		}
		}
		PlayerActiveSkillData		asd2 = new PlayerActiveSkillData();
		asd2.kind_id		= 7;
		asd2.args[0]		= asd_org.args[2];
		asd2.effName		= "eff000";
		{	bool	bWait = true;
			bWait = AbstractManager<PlayerActiveSkillManager>.GetInstance().ExecSkill( unitIdx, asd2, new Handler( () => { bWait = false; } ) );
			while( bWait ) {	yield return 0;		}
		}
		Finish();
	}
}
