/*
 * Applies a timed recovery buff tied to one tribe. It plays an effect on each player unit whose
 * first tribe equals args[1], waits for all of those effects to report back, then registers the
 * skill for args[0] turns and calls Finish. ExecSkill only starts the coroutine on the skill
 * executor and returns true at once, so callers learn of completion only through Finish.
 * GetSkillMul later turns param[2] into a recovery multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Consts;

public class PlayerActiveSkill_052 : PlayerActiveSkillBase {
	public PlayerActiveSkill_052(PlayerActiveSkillEventClass events) : base(events){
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
		// Yielding 0 puts the work off by one frame before anything is read from asd.
		yield return 0;
		string	effName			= asd.effName;
		const int param2_no		= 1;
		int		tribeTypeNo		= asd.args[param2_no];
		// A default effect is filled in only when asd.effName is blank; a tribe number outside 1
		// to 8 leaves it blank.
		if ( string.IsNullOrEmpty(effName) ) {
			switch( tribeTypeNo ) {
				case 1:		effName = "eff060";		break;	// 獣族
				case 2:		effName = "eff060";		break;	// 霊族
				case 3:		effName = "eff060";		break;	// 妖族
				case 4:		effName = "eff060";		break;	// 機族
				case 5:		effName = "eff060";		break;	// 闇族
				case 6:		effName = "eff060";		break;	// - 
				case 7:		effName = "eff060";		break;	// 星族
				case 8:		effName = "eff060";		break;	// 神族
			}
		}
		int	nCnt = 0;
		for( int uIdx=0; uIdx<AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ ) {
			StagePlayerMonsterManager.MonsterStatus		pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( uIdx );
			if ( pUnit.m_statusInfo.MainInfo.baseStatus.Tribe1 != tribeTypeNo ) continue;
			nCnt++;
			// nCnt goes up before each effect starts and its handler brings it down, so the wait
			// below ends only after every started effect has finished. If no unit matches, nCnt
			// stays 0 and nothing waits.
			AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, new Handler( () => { nCnt--; } ) );
		}
		while( nCnt > 0 ) {	yield return 0;		}
		int		kind_id			= asd.kind_id;
		int		nTurnCount		= asd.args[0];
		AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );
		Finish();
	}
	public override SkillAffectResult.SkillResult GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi ) {
		SkillAffectResult.SkillResult	sr = new SkillAffectResult.SkillResult();
		const int param2_no				= 2;
		sr.bEffective					= true;
		// This is a percent bonus over a base of 1: param[2] = 50 gives 1.5, and 0 gives 1.0.
		sr.recMul						= 1.0f + pasi.param[param2_no] / 100.0f;		// 回復倍率
		return ( sr );
	}
}
