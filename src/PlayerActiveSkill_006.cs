/*
 * Applies a timed damage-reduction buff whose default effect depends on an attribute. ExecSkill
 * starts a coroutine and returns true immediately. The coroutine waits a frame, picks an effect if
 * none is given, and plays it at the player. It waits for the effect callback, registers the skill
 * for args[0] turns with count timing B, and then calls Finish. GetSkillMul reads the reduction
 * percentage from param[2].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_006 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_006( PlayerActiveSkillEventClass events )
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
			// args[1] is a 1-based attribute. A value outside 1 to 5 matches no case and leaves
			// effName null or empty, as it came in.
			int e_attr = asd.args[1] - 1;
			switch( e_attr ) {
			case 0:
				//火の岩耐性エフェクト
				effName = "eff017";
				break;
			case 1:
				//水の岩耐性エフェクト
				effName = "eff018";
				break;
			case 2:
				//木の岩耐性エフェクト
				effName = "eff019";
				break;
			case 3:
				//光の岩耐性エフェクト
				effName = "eff020";
				break;
			case 4:
				//闇の岩耐性エフェクト
				effName = "eff021";
				break;
			}
		}




		bool bWait = true;
		SkillExecutorManager.GetInstance().SkillEffectAtPlayer( effName,new Handler(() => {
			bWait = false;
		}) );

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

		// Reads param[2]; for example, 25 gives a damage multiplier of 0.75.
		int GUARD_COEF_NO = 2;
		ret.bEffective = true;
		ret.damageReduceMul = 1f - pasi.param[GUARD_COEF_NO] / 100f;	//画面上で加算される量を倍率に変換

		return ret;
	}
}
