/*
 * Enemy skill that stops fever-skill charging on the player side. ExecSkill returns true and
 * leaves the work to a coroutine, which waits a frame, plays one effect for the whole player side
 * and waits for its callback. It then registers the skill for args[0] turns against target -1 and
 * calls Finish. GetSkillMul only raises the epFeverSkillChargeDisable flag.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//ゲージストーンカット
public class EnemyActiveSkill_041 : EnemyActiveSkillBase {
	public EnemyActiveSkill_041(EnemyActiveSkillEventClass events) : base(events) {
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
            effName = "eff078";
        }

		//プレイヤー全員にエフェクト
		bool bWait = true;
		// A single effect call covers the player side here, so one boolean is enough to wait on
		// instead of a per-unit counter.
		SkillExecutorManager.GetInstance().SkillEffectAtPlayer( 
			effName, 
			()=>{
				bWait = false;
			});

		while ( bWait ){
			yield return 0;
		}


		//スキルを登録	
		int kind_id	 = esd_org.kind_id;
		// args[0] sets how many turns the registration lasts.
		int nTurnCount = esd_org.args[0];
		int targetEnemyId = -1; //主人公全員を指定したい場合は -1を指定
		EnemyActiveSkillManager.GetInstance().RegisterActiveSkill(enemyId, targetEnemyId, kind_id, esd_org.args, nTurnCount);

		Finish();
	}

	//--------------------------------------
	public override SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
	{
		var affect = new SkillAffectResult.SkillResult();

		affect.bEffective = true;
		affect.epFeverSkillChargeDisable = true;

		return affect;
	}
}
