/*
 * Passive skill 2021 returns false from both checks. Its GetSkillAfter returns an attack
 * multiplier built from the second parameter.
 */
using UnityEngine;

//호방하게
public class PlayerPassiveSkill_002021 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2021; } }

	public PlayerPassiveSkill_002021(PlayerPassiveSkillEventClass events)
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
		// A param[1] of 30 gives 1.3. Param must contain at least two entries.
		sr.atkMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
