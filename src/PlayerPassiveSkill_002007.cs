/*
 * Passive skill 2007 returns false from the stage and linked-drop checks. It provides an attack
 * multiplier, but unlike 2001 it reads the first parameter.
 */
using UnityEngine;

//이기는 투지
public class PlayerPassiveSkill_002007 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2007; } }

	public PlayerPassiveSkill_002007(PlayerPassiveSkillEventClass events)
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
		// Index 0 is read here, so a param[0] of 25 gives 1.25. Only one entry is required.
		sr.atkMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
