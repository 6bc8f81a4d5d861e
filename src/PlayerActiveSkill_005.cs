/*
 * Applies a timed damage-reduction buff. ExecSkill starts a coroutine on the SkillExecutorManager
 * and returns true at once. The coroutine waits a frame, plays an effect at the player and waits
 * for that effect's callback. It then registers the skill for args[0] turns with count timing B
 * and only afterwards calls Finish. While the skill is registered, GetSkillMul turns the stored
 * param[1] percentage into a damage multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_005 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_005( PlayerActiveSkillEventClass events )
		: base( events )
	{
	}

	public override int ID {
		get {
			return 0;
		}
	}

	public override bool CheckSkillEnable( int unitIdx, int[] args )
	{
		bool ret = true;
		return ret;
	}


	public override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
	{
		bool ret = true;
		
		SkillExecutorManager.GetInstance().StartCoroutine( ExecSkillCoroutine( unitIdx, asd, Finish ) );
		
		return ret;
	}
	private IEnumerator ExecSkillCoroutine( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
	{
		yield return 0;	//1フレーム待つ
		string effName = asd.effName;
		if( effName == null || effName.Length == 0 ){
			//バフ範囲エフェクト
			effName = "eff016";
		}
		
		bool bWait = true;
		SkillExecutorManager.GetInstance().SkillEffectAtPlayer( effName,new Handler(() => {
			bWait = false;
		}) );


		// bWait is cleared only by the effect callback, so this loops one frame at a time until
		// the effect ends.
		while( bWait ){
			yield return 0;
		}

		int kind_id = asd.kind_id;
		int nTurnCount = asd.args[0];
		PlayerActiveSkillManager.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.B );
		
		//エフェクト終了
		Finish();

	}

	//スキル効果係数参照
	public override SkillAffectResult.SkillResult GetSkillMul(PlayerActiveSkillManager.PlayerActiveSkillInfo pasi) {
		SkillAffectResult.SkillResult ret = new SkillAffectResult.SkillResult();

		int GUARD_COEF_NO = 1;
		ret.bEffective = true;
		// A param[1] of 30 gives 1 - 0.3 = 0.7, so damage is scaled to 70%.
		ret.damageReduceMul = 1f - pasi.param[GUARD_COEF_NO] / 100f;	//画面上で加算される量を倍率に変換
		
		return ret;
	}
}
