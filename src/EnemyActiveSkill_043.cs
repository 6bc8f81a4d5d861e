/*
 * Enemy skill that changes the caster's own wait between actions. ExecSkill starts a coroutine and
 * returns true. The coroutine waits a frame, plays an effect on the caster and waits for its
 * callback. It then registers the skill on the caster for args[0] turns and calls Finish.
 * GetSkillMul hands parameter index 1 over as enemyActionTurnMax.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//自分のターン発動後待機ターン変更
public class EnemyActiveSkill_043 : EnemyActiveSkillBase {
	public EnemyActiveSkill_043(EnemyActiveSkillEventClass events) : base(events) {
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
            effName = "eff073";
        }

		//何か出す
		bool bWait = true;
		SkillExecutorManager.GetInstance().SkillEffectAtEnemy( enemyStatus, effName, ()=>{
			bWait = false;
		});

		// The flag is cleared only by the effect callback, so registration waits until the effect
		// is over.
		while ( bWait ){
			yield return 0;
		}

		//スキルを登録	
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
		// This value is not divided by 100, unlike the percent factors: a stored 2 stays 2.
		affect.enemyActionTurnMax = easi.param[muliplierIdx];

		return affect;
	}
}
