/*
 * Heals the player by a percentage of the caster main unit's REC, then scales the amount by
 * passive and active skill recovery multipliers. The skill can be used only while the player's HP
 * is not full.
 */
using UnityEngine;

public class PlayerActiveSkill_008 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_008( PlayerActiveSkillEventClass events )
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
		StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit( unitIdx );				
		
		//倍率補正
		float fRecVal = pUnit.mainParam.rec * asd.args[0] / 100f;
		SkillAffectResult.SkillResult cure_passive_ret 
			= PlayerPassiveSkillManager.GetInstance().GetPlayerPassiveSkillMul(
				unitIdx, uIdx, delegate() {}, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All
			);
		// Both multiplier lookups use uIdx 0 and an empty callback. A recMul of exactly 1 leaves
		// the value untouched.
		if( cure_passive_ret.recMul != 1f ){
			fRecVal *= cure_passive_ret.recMul;
		}
		SkillAffectResult.SkillResult cure_skill_ret 
			= PlayerActiveSkillManager.GetInstance().GetPlayerActiveSkillMul( 
				unitIdx, uIdx, delegate() {}
			);
		if( cure_skill_ret.recMul != 1f ){
			fRecVal *= cure_skill_ret.recMul;
		}
		nTargetVal = (int)fRecVal;
		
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
