/*
 * Raises attack for the party units of one attribute. args[1] is a 1-based attribute and args[0]
 * is the turn count. The coroutine plays an effect on each main unit whose attribute matches and
 * waits on a counter for every effect callback. It then registers the skill with count timing A
 * and calls Finish. GetSkillMul converts param[2] into an attack multiplier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_017 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_017( PlayerActiveSkillEventClass events )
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
		int param2_no = 1;
		int attr = asd.args[param2_no] - 1;
		// A null or empty effName falls back to an effect chosen by attribute. An attribute
		// outside 0 to 4 keeps the empty name.
		if( effName == null || effName.Length == 0 ){
			switch( attr ){
			case 0:
				effName = "eff028";	//火属性アップ
				break;
			case 1:
				effName = "eff029";	//水属性アップ
				break;
			case 2:
				effName = "eff030";	//木属性アップ
				break;
			case 3:
				effName = "eff031";	//光属性アップ
				break;
			case 4:
				effName = "eff032";	//闇属性アップ
				break;
			}
		}
		
		int nCnt = 0;

		//スキル効果付与実行
		for( int uIdx = 0; uIdx < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); uIdx++ ){
			StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit( uIdx );
			if( pUnit.mainParam.attr == attr ){
				// The counter goes up before each effect starts and down in its callback. If no
				// unit matches, it stays 0 and registration follows at once.
				nCnt++;
				SkillExecutorManager.GetInstance().SkillEffectAtPlayerUnit( pUnit, effName, new Handler(() => {
					nCnt--;
				}) );
			}
		}
		             
		while( nCnt > 0 ) {
			yield return 0;
		}
		
		int kind_id = asd.kind_id;
		int nTurnCount = asd.args[0];
		PlayerActiveSkillManager.GetInstance().RegisterActiveSkill( unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A );		
		
		//エフェクト終了
		Finish();
		
	}

	//スキル効果係数参照
	public override SkillAffectResult.SkillResult GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi ) {
		SkillAffectResult.SkillResult ret = new SkillAffectResult.SkillResult();
		
		int STATUS_COEF_NO = 2;
		ret.bEffective = true;
		// For example, a param[2] of 50 gives an atkMul of 1.5.
		ret.atkMul =  1f + pasi.param[STATUS_COEF_NO] / 100f;	//画面上で加算される量を倍率に変換
		
		return ret;
	}
}
