/*
 * Enemy skill that stops active-skill charging on the player side. ExecSkill returns true at once
 * and starts a coroutine, which waits a frame, plays an effect on every player unit and waits for
 * all their callbacks. It then registers the skill for args[0] turns against target -1 and calls
 * Finish. CheckSkillEnable and SimulateSkill always return true. GetSkillMul sets only
 * epActiveSkillChargeDisable and reads no parameter.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//シールドゲージ禁止
public class EnemyActiveSkill_040 : EnemyActiveSkillBase {
	public EnemyActiveSkill_040(EnemyActiveSkillEventClass events) : base(events) {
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
            effName = "eff077";
        }

		//主人公全員にエフェクト
		int nCnt=0;
		for( int uIdx=0; uIdx<StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); uIdx++ ){
			var pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(uIdx);
			// The count goes up before each effect call and down in its callback, so the loop
			// below holds registration until every unit's effect has ended.
			nCnt++;
		    SkillExecutorManager.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, ()=>{ nCnt--; } );
		}
		while( nCnt > 0 ){
			yield return 0;
		}

		//主人公にスキルを登録
		int kind_id	 = esd_org.kind_id;
		// The duration comes from args[0]; the full args array is stored with the registration.
		int nTurnCount = esd_org.args[0];
		int targetEnemyId	= -1; //主人公全員を指定したい場合は -1を指定
		EnemyActiveSkillManager.GetInstance().RegisterActiveSkill(enemyId, targetEnemyId, kind_id, esd_org.args, nTurnCount);

		Finish();
	}

	//--------------------------------------
	public override SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
	{
		var affect = new SkillAffectResult.SkillResult();

		affect.bEffective = true;
		affect.epActiveSkillChargeDisable = true;

		return affect;
	}
}
