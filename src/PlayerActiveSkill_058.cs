/*
 * Gives a timed attack buff to the casting unit alone. The coroutine plays one effect on that
 * unit, falling back to a default when none is named. It waits for that effect's handler,
 * registers the skill for args[0] turns with CountTiming.A, then calls Finish. ExecSkill returns
 * true once the coroutine is started, and GetSkillMul reads param[1] as an attack percentage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Consts;

public class PlayerActiveSkill_058 : PlayerActiveSkillBase {
	public PlayerActiveSkill_058(PlayerActiveSkillEventClass events) : base(events){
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
		{
			// The target is the caster's own index, so exactly one effect is started and nCnt
			// reaches at most 1.
			int uIdx = unitIdx;
			StagePlayerMonsterManager.MonsterStatus		pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit( uIdx );
			nCnt++;
			AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, new Handler( () => { nCnt--; } ) );
		}
		while( nCnt > 0 ) {	yield return 0;		}
		int		kind_id			= asd.kind_id;
		// args[0] is the turn count, and the whole args array is registered along with it.
		int		nTurnCount		= asd.args[0];
		AbstractManager<PlayerActiveSkillManager>.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );
		Finish();
	}
	public override SkillAffectResult.SkillResult GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi ) {
		SkillAffectResult.SkillResult	sr = new SkillAffectResult.SkillResult();
		const int param_no				= 1;
		sr.bEffective					= true;
		// param[1] = 100 doubles attack: 1 + 100/100 = 2.0.
		sr.atkMul						= 1.0f + pasi.param[param_no] / 100.0f;		// 攻撃倍率
		return ( sr );
	}
}
