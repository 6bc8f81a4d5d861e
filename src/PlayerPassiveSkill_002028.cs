/*
 * Passive skill 2028 returns false from the stage and linked-drop checks. It supplies an attack
 * multiplier from the second parameter.
 */
using UnityEngine;

//일평군두
public class PlayerPassiveSkill_002028 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2028; } }

	public PlayerPassiveSkill_002028(PlayerPassiveSkillEventClass events)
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
		// A param[1] of 15 gives 1.15. Param needs at least two entries or the indexing throws.
		sr.atkMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
