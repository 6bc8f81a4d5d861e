/*
 * Enemy skill that raises the attack of other enemies on the field. ExecSkill starts a coroutine
 * on SkillExecutorManager and returns at once. The coroutine picks up to args[0] random enemies
 * other than the caster, plays an effect on each, and waits until every effect callback has fired.
 * It then registers the skill on each target for args[1] turns and calls Finish. GetSkillMul later
 * turns the registered parameter at index 2 into an attack multiplier.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//モンスターの攻撃UP
public class EnemyActiveSkill_032 : EnemyActiveSkillBase {
    public EnemyActiveSkill_032(EnemyActiveSkillEventClass events) : base(events) {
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

		int skillKind	= args[0];

		//対象の敵がいなければ発動停止
		//自分以外がいなければ発動停止
		int enemyCnt = WavEnemyManager.GetInstance().GetEnemyCount();
		// The count includes the caster, so one enemy or fewer leaves no target and disables the
		// skill.
		if (enemyCnt-1 <= 0){
			flag = false;
		}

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

		SkillExecutorManager.GetInstance().StartCoroutine(ExecSkillCoroutine(enemyId, esd, Finish));

		return flag;
	}

	//--------------------------------------
	IEnumerator ExecSkillCoroutine(int enemyId, EnemyActiveSkillData esd_org, Handler Finish)
	{
		//対象の敵を決める
		int eCnt = esd_org.args[0];

		//自分以外から対象を決める
		int exceptEnemyId = enemyId;

		List<int> targetEnemyIds = new List<int>();
		for (int i = 0; i < WavEnemyManager.GetInstance().GetEnemyCount(); i++) {
			var enemyStatus = WavEnemyManager.GetInstance().GetEnemyStatusByIdx(i);
			if (enemyStatus.sStatus.EnemyID != exceptEnemyId) {
				targetEnemyIds.Add(enemyStatus.sStatus.EnemyID);
			}
		}

		// Random removal continues until the list holds eCnt ids: five other enemies with args[0]
		// 2 drop three at random. An eCnt of zero or less empties the list, so effects and
		// registration are skipped and Finish still runs.
		while (targetEnemyIds.Count > eCnt) {
			int dIdx = Random.Range(0, targetEnemyIds.Count);
			targetEnemyIds.RemoveAt(dIdx);
		}

		yield return 0;

		string effName = esd_org.effName;
		if (effName == null || effName.Length == 0) {
			effName = "eff027";
		}

		//対象の敵の上にエフェクト
		int nCnt = 0;
		for (int i = 0; i < targetEnemyIds.Count; i++) {
			int targetEnemyId = targetEnemyIds[i];
			var targetEnemy = WavEnemyManager.GetInstance().GetEnemyStatus(targetEnemyId);

			// Counting up before each effect call and down in its callback lets the loop below
			// wait for all effects; with no targets the count stays 0 and nothing waits.
			nCnt++;
			SkillExecutorManager.GetInstance().SkillEffectAtEnemy(targetEnemy, effName, () => {
				nCnt--;
			});
		}
		
		while (nCnt > 0) {
			yield return 0;
		}

		//対象の敵にスキルを登録
		int kind_id	 = esd_org.kind_id;
		int nTurnCount = esd_org.args[1];

		for (int i = 0; i < targetEnemyIds.Count; i++) {
			int targetEnemyId = targetEnemyIds[i];
			EnemyActiveSkillManager.GetInstance().RegisterActiveSkill( enemyId, targetEnemyId, kind_id, esd_org.args, nTurnCount);
		}

		Finish();
	}

    //--------------------------------------
	public override SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
    {
		var affect = new SkillAffectResult.SkillResult();

		int muliplierIdx = 2;

		affect.bEffective = true;
		// Percent to factor: a stored 150 gives 1.5.
		affect.atkMul = easi.param[muliplierIdx] / 100f;

		return affect;
	}
}
