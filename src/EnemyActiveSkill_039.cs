/*
 * Enemy skill that puts a modifier on the casting enemy itself. ExecSkill starts a coroutine and
 * returns true immediately. One frame later the coroutine plays an effect on the caster and waits
 * for the effect callback. It then registers the skill with the caster as target for args[0] turns
 * and calls Finish. GetSkillMul converts parameter index 1 from percent into epAtkMulAtDamage.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//被攻撃UP(n%)	EPに加算されるダメージ値がn倍になる
public class EnemyActiveSkill_039 : EnemyActiveSkillBase {
    public EnemyActiveSkill_039(EnemyActiveSkillEventClass events) : base(events) {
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
            effName = "eff076";
        }

		//何か出す
		bool bWait = true;
		SkillExecutorManager.GetInstance().SkillEffectAtEnemy( 
			enemyStatus, effName, 
			()=>{
				bWait = false;
			});

		// Finish must not run before the effect's callback clears bWait, so the coroutine polls
		// once per frame.
		while ( bWait ){
			yield return 0;
		}

		//敵にスキルを登録
		int kind_id	 = esd_org.kind_id;
		int nTurnCount = esd_org.args[0];
		int targetEnemyId	= enemyId;
		EnemyActiveSkillManager.GetInstance().RegisterActiveSkill(enemyId, targetEnemyId, kind_id, esd_org.args, nTurnCount);

		Finish();
	}

	//--------------------------------------
	public override SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
    {
		var affect = new SkillAffectResult.SkillResult();

		int muliplierIdx = 1;

		affect.bEffective = true;
		// Percent to factor: a stored 150 gives 1.5.
		affect.epAtkMulAtDamage = easi.param[muliplierIdx] / 100f;

		return affect;
	}
}
