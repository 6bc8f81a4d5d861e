/*
 * Same flow as the tribe-based recovery buff, but units are picked by attack type. An effect plays
 * on each player unit whose AttackType equals args[1], the coroutine waits for every effect's
 * completion handler, then registers the skill for args[0] turns with CountTiming.A and calls
 * Finish. ExecSkill returns true as soon as the coroutine is started. GetSkillMul reads param[2]
 * as a recovery percentage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Consts;

public class PlayerActiveSkill_053 : PlayerActiveSkillBase {
	public PlayerActiveSkill_053(PlayerActiveSkillEventClass events) : base(events){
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
		const int param2_no		= 1;
		int		atkTypeNo		= asd.args[param2_no];
		// Attack types 1 to 3 supply a default effect only when none is given; any other value
		// keeps the blank name.
		if ( string.IsNullOrEmpty(effName) ) {
			switch( atkTypeNo ) {
				case 1:		effName = "eff060";		break;	// 単
				case 2:		effName = "eff060";		break;	// 複
				case 3:		effName = "eff060";		break;	// 範
			}
		}
		int	nCnt = 0;
		for( int uIdx=0; uIdx<AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); uIdx++ ) {
			StagePlayerMonsterManager.MonsterStatus		pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( uIdx );
			if ( pUnit.m_statusInfo.MainInfo.baseStatus.AttackType != atkTypeNo ) continue;
			// The counter is raised before the effect call, so a handler that runs at once cannot
			// leave it below zero.
			nCnt++;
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
		// param[2] = 20 gives recMul 1.2.
		sr.recMul						= 1.0f + pasi.param[param2_no] / 100.0f;		// 回復倍率
		return ( sr );
	}
}
