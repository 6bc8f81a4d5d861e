/*
 * Passive skill 2008 returns false from both checks. It supplies a max-HP multiplier taken from
 * the first parameter rather than the second.
 */
using UnityEngine;

//이기는 체력
public class PlayerPassiveSkill_002008 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2008; } }

	public PlayerPassiveSkill_002008(PlayerPassiveSkillEventClass events)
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
		int iIndex = 0;
		sr.bEffective = true;
		// A param[0] of 12 gives 1.12. Param needs at least one entry.
		sr.mhpMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
