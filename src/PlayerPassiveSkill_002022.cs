/*
 * Passive skill 2022 returns false from the stage and linked-drop checks. Its GetSkillAfter
 * supplies a recovery multiplier from the second parameter.
 */
using UnityEngine;

//청룡출시
public class PlayerPassiveSkill_002022 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2022; } }

	public PlayerPassiveSkill_002022(PlayerPassiveSkillEventClass events)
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

	public override SkillAffectResult.SkillResult GetSkillAfter(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult sr = new SkillAffectResult.SkillResult();
		int iIndex = 1;
		sr.bEffective = true;
		// A param[1] of 25 gives 1.25. Dividing by 100f keeps the fraction for whole-number
		// params.
		sr.recMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
