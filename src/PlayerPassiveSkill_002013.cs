/*
 * Passive skill 2013 returns false from both checks. It supplies a max-HP multiplier built from
 * the second parameter.
 */
using UnityEngine;

//생명의 기원
public class PlayerPassiveSkill_002013 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2013; } }

	public PlayerPassiveSkill_002013(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override bool CheckSkillForStage(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	public override bool CheckSkillAfter(TouchColliderInfo[] linkedDrops, PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		return false;
	}

	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult sr = new SkillAffectResult.SkillResult();
		int iIndex = 1;
		sr.bEffective = true;
		// A param[1] of 8 gives 1.08. Param must have at least two entries.
		sr.mhpMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
