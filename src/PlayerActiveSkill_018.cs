/*
 * Raises attack for the party units of one tribe. args[1] is a tribe number compared against each
 * main unit's Tribe1, and args[0] is the turn count. The coroutine waits one frame and plays an
 * effect on each matching unit. It waits until every effect callback has lowered the counter,
 * registers the skill with count timing A and then calls Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_018 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_018( PlayerActiveSkillEventClass events )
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
		int tribeTypeNo = asd.args[param2_no];
		// When no effect name is given, tribe numbers 1 to 8 each choose a default effect. Any
		// other number keeps the empty name.
		if( effName == null || effName.Length == 0 ){
			switch( tribeTypeNo ){
			case 1:
				effName = "eff033";	//シェイプ属性アップ
				break;
			case 2:
				effName = "eff034";	//アニマ属性アップ
				break;
			case 3:
				effName = "eff035";	//メタル属性アップ
				break;
			case 4:
				effName = "eff036";	//アクエ属性アップ
				break;
			case 5:
				effName = "eff037";	//ルーナ属性アップ
				break;
			case 6:
				effName = "eff038";	//プラント属性アップ
				break;
			case 7:
				effName = "eff039";	//ライダー属性アップ
				break;
			case 8:
				effName = "eff040";	//ガレオス属性アップ
				break;
			}
		}
		
		int nCnt = 0;
		//スキル効果付与実行
		for( int uIdx = 0; uIdx < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); uIdx++ ){
			StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit( uIdx );
			// The tribe number is compared as stored, with nothing subtracted, so an args[1] of 3
			// matches units whose Tribe1 is 3.
			if( pUnit.m_statusInfo.MainInfo.baseStatus.Tribe1 == tribeTypeNo ){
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
		
		Finish();
		
	}
	
	//スキル効果係数参照
	public override SkillAffectResult.SkillResult GetSkillMul( PlayerActiveSkillManager.PlayerActiveSkillInfo pasi ) {
		SkillAffectResult.SkillResult ret = new SkillAffectResult.SkillResult();
		
		int STATUS_COEF_NO = 2;
		ret.bEffective = true;
		// A param[2] of 20 gives an atkMul of 1.2. bEffective is set to true on every call.
		ret.atkMul =  1f + pasi.param[STATUS_COEF_NO] / 100f;	//画面上で加算される量を倍率に変換
		
		return ret;
	}
}
