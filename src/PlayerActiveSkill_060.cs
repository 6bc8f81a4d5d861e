/*
 * Plays the given effect on every player unit, waits for all of those effects to complete, then
 * registers a timed drop buff for the caster lasting args[0] turns and calls Finish. ExecSkill
 * only starts the coroutine and returns true. GetSkillMul exposes param[1] as a percentage bonus
 * on bombMul.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Consts;

public class PlayerActiveSkill_060 : PlayerActiveSkillBase {
	public PlayerActiveSkill_060(PlayerActiveSkillEventClass events) : base(events){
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
		// Unlike the other buffs, no default effect is chosen here, so asd.effName is passed on as
		// is, blank or not.
		string	effName			= asd.effName;
		int	nCnt = 0;
		for( int uIdx=0; uIdx<AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ ) {
			StagePlayerMonsterManager.MonsterStatus		pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( uIdx );
			nCnt++;
			AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, new Handler( () => { nCnt--; } ) );
		}
		// The buff is registered only after every started effect's handler has lowered nCnt back
		// to 0.
		while( nCnt > 0 ) {	yield return 0;		}
		int		kind_id			= asd.kind_id;
		int		nTurnCount		= asd.args[0];
		AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );
		Finish();
	}

	public override SkillAffectResult.SkillResult GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi ) {
		SkillAffectResult.SkillResult	sr = new SkillAffectResult.SkillResult();
		const int param_no				= 1;
		sr.bEffective					= true;
		// param[1] = 25 gives bombMul 1.25.
		sr.bombMul						= 1.0f + pasi.param[param_no] / 100.0f;		// ドロップ倍率
		return ( sr );
	}
}
