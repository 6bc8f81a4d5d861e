/*
 * Chains two active skills for one unit. Kind 5 runs first with args[0] and args[1] and the
 * caller's effect. Once it signals completion, kind 42 runs with args[2] to args[4] moved to its
 * slots 0 to 2 and a fixed effect. Finish is called only after both have completed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Consts;

public class PlayerActiveSkill_057 : PlayerActiveSkillBase {
	public PlayerActiveSkill_057(PlayerActiveSkillEventClass events) : base(events){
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
		PlayerActiveSkillData		asd = new PlayerActiveSkillData();
		asd.kind_id		= 5;
		asd.args[0]		= asd_org.args[0];
		asd.args[1]		= asd_org.args[1];
		asd.effName		= asd_org.effName;
		{	bool	bWait = true;
			bWait = AbstractManager<PlayerActiveSkillManager>.GetInstance().ExecSkill( unitIdx, asd, new Handler( () => { bWait = false; } ) );
			while( bWait ) {	yield return 0;		}
		}
		PlayerActiveSkillData		asd2 = new PlayerActiveSkillData();
		asd2.kind_id		= 42;
		// The caller's arguments shift down by two, so asd_org.args[4] becomes asd2.args[2].
		asd2.args[0]		= asd_org.args[2];
		asd2.args[1]		= asd_org.args[3];
		asd2.args[2]		= asd_org.args[4];
		asd2.effName		= "eff000";
		{	bool	bWait = true;
			// If the second ExecSkill returns false, its handler is not waited for and Finish
			// follows at once.
			bWait = AbstractManager<PlayerActiveSkillManager>.GetInstance().ExecSkill( unitIdx, asd2, new Handler( () => { bWait = false; } ) );
			while( bWait ) {	yield return 0;		}
		}
		Finish();
	}
}
