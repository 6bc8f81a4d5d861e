/*
 * Passive skill 2004 returns false from both the stage and linked-drop checks. It yields an attack
 * multiplier from the second parameter, the same computation as skill 2001.
 */
using UnityEngine;

//각성공격력
public class PlayerPassiveSkill_002004 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2004; } }

	public PlayerPassiveSkill_002004(PlayerPassiveSkillEventClass events)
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
		// A param[1] of 50 gives 1.5, and a param[1] of 0 leaves attack unchanged at 1.0. Param
		// must have at least two entries.
		sr.atkMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
