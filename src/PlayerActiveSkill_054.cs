/*
 * Plays an effect on every player unit, then registers a timed attack buff for the caster lasting
 * args[0] turns. The coroutine counts the effects it starts and waits until each completion
 * handler has run before it registers the skill and calls Finish. ExecSkill hands the coroutine to
 * the skill executor and returns true without waiting. GetSkillMul turns param[1] into an attack
 * multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Consts;

public class PlayerActiveSkill_054 : PlayerActiveSkillBase {
	public PlayerActiveSkill_054(PlayerActiveSkillEventClass events) : base(events){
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
	
	private IEnumerator ExecSkillCoroutine( int unitIdx, PlayerActiveSkillData asd, Handler Finish ) {
		yield return 0;
		string	effName			= asd.effName;
		if ( string.IsNullOrEmpty(effName) ) {
			effName = "eff027";
		}
		int	nCnt = 0;
		for( int uIdx=0; uIdx<AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ ) {
			StagePlayerMonsterManager.MonsterStatus		pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( uIdx );
			// No filter is applied, so each unit reported by GetPlayerMonstersCount gets the
			// effect and adds one to the pending count.
			nCnt++;
			AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, new Handler( () => { nCnt--; } ) );
		}
		while( nCnt > 0 ) {	yield return 0;		}
		int		kind_id			= asd.kind_id;
		int		nTurnCount		= asd.args[0];
		// Registration happens only after the effects finish, so the buff is not counted while the
		// effects are still playing.
		AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );
		Finish();
	}
	public override SkillAffectResult.SkillResult GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi ) {
		SkillAffectResult.SkillResult	sr = new SkillAffectResult.SkillResult();
		const int param_no				= 1;
		sr.bEffective					= true;
		// param[1] = 30 gives atkMul 1.3.
		sr.atkMul						= 1.0f + pasi.param[param_no] / 100.0f;		// 攻撃倍率
		return ( sr );
	}
}
