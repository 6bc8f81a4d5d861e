/*
 * Heals the player by a percentage of the whole party's recovery. For each slot, the main unit's
 * REC and, when a sub unit exists, its current total REC are each scaled by that unit's passive
 * and active recMul. These values are summed and multiplied by args[0] percent. The skill can be
 * used only while HP is not full.
 */
using UnityEngine;

public class PlayerActiveSkill_012 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_012( PlayerActiveSkillEventClass events )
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
		bool ret = false;
		ret = !StagePlayerManager.GetInstance().IsHpFull();
		return ret;
	}

	public override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
	{
		bool ret = true;

		int uIdx = 0;

		int nTargetVal;

		float fRecSum = 0f;
		for(int mIdx = 0; mIdx < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount(); mIdx++ ){
			StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(mIdx);

			for( int pos = 0; pos < 2; pos++ ) {	//メインサブ
				StagePlayerMonsterManager.MonsterStatus.UnitParam param;
				float fRecVal;
				if( pos == 0 ){
					param = pUnit.mainParam;
					fRecVal = param.rec;
				}else{
					param = pUnit.subParam;
					if( param != null ){
						fRecVal = pUnit.m_statusInfo.SubInfo.NowAllREC();
					}else{
						fRecVal = 0;
					}
				}


				// Multipliers are looked up for each slot mIdx and position pos, so main and sub
				// units can scale differently.
				SkillAffectResult.SkillResult cure_passive_ret 
					= PlayerPassiveSkillManager.GetInstance().GetPlayerPassiveSkillMul(
						mIdx, pos, delegate() {}, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All
						);
				if( cure_passive_ret.recMul != 1f ){
					fRecVal *= cure_passive_ret.recMul;
				}
				SkillAffectResult.SkillResult cure_skill_ret 
					= PlayerActiveSkillManager.GetInstance().GetPlayerActiveSkillMul( 
						mIdx, pos, delegate() {}
						);
				if( cure_skill_ret.recMul != 1f ){
					fRecVal *= cure_skill_ret.recMul;
				}

				fRecSum += fRecVal;
			}
		}
		
		//倍率補正
		nTargetVal = (int)( fRecSum * asd.args[0] / 100f );
		
		ret = SkillExecutorManager.GetInstance().PlayerUnitRecovers_CalcSkill(
			unitIdx,
			uIdx,
			nTargetVal,
			1,
			asd.effName,
			Finish
		);
		
		return ret;
	}
}
