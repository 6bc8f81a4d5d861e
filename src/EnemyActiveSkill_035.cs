/*
 * Enemy skill that applies an attack modifier to the player side. The coroutine started by
 * ExecSkill waits a frame, plays an effect on each player unit, and waits until all those effects
 * report back. It then registers the skill for args[0] turns with target -1 and calls Finish. The
 * enable check and simulation always report true. GetSkillMul turns parameter index 1 into
 * epAtkMul.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//攻撃UP
public class EnemyActiveSkill_035 : EnemyActiveSkillBase {
	public EnemyActiveSkill_035(EnemyActiveSkillEventClass events) : base(events) {
	}

	//--------------------------------------
	public override int ID {
		get {
			return 0;
		}
	}

	//--------------------------------------
	public override bool CheckSkillEnable(int enemyId,int[] args)
	{
		bool flag = true;


		return flag;
	}
	
	//--------------------------------------
	public override bool SimulateSkill(int enemyId,int[] args, Handler Finish) {
		bool flag = true;

		return flag;
	}

	//--------------------------------------
	public override bool ExecSkill(int enemyId,EnemyActiveSkillData esd, Handler Finish) {
		bool flag = true;

		SkillExecutorManager.GetInstance().StartCoroutine( ExecSkillCoroutine( enemyId, esd, Finish ) );

		return flag;
	}

	//--------------------------------------
	IEnumerator ExecSkillCoroutine(int enemyId, EnemyActiveSkillData esd_org, Handler Finish)
	{
		yield return 0;

		//対象の敵
		var enemyStatus = WavEnemyManager.GetInstance().GetEnemyStatus(enemyId);

        string effName = esd_org.effName;
        if( effName == null || effName.Length==0 ){
            effName = "eff074";
        }

		//主人公全員にエフェクト
		int nCnt=0;
		for( int uIdx=0; uIdx<StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); uIdx++ ){
			var pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(uIdx);
			// The counter rises before each effect call and falls in its callback, so the wait
			// below ends only when every unit's effect is done; with zero units it never waits.
			nCnt++;
		    SkillExecutorManager.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, ()=>{ nCnt--; } );
		}
		while( nCnt > 0 ){
			yield return 0;
		}

		//主人公にスキルを登録
		int kind_id  = esd_org.kind_id;
		int nTurnCount = esd_org.args[0];
		int targetEnemyId  = -1; //主人公全員を指定したい場合は -1を指定
		EnemyActiveSkillManager.GetInstance().RegisterActiveSkill(enemyId, targetEnemyId, kind_id, esd_org.args, nTurnCount);

		Finish();
	}

	//--------------------------------------
	public override SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
	{
		var affect = new SkillAffectResult.SkillResult();

		int muliplierIdx = 1;

		affect.bEffective = true;
		// Percent to factor: a stored 130 gives 1.3.
		affect.epAtkMul = easi.param[muliplierIdx] / 100f;

		return affect;
	}
}
