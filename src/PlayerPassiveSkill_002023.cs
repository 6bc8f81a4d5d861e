/*
 * Passive skill 2023 returns false from both checks. Its GetSkillAfter builds an attack multiplier
 * from the third parameter.
 */
using UnityEngine;

//청룡출시2
public class PlayerPassiveSkill_002023 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2023; } }

	public PlayerPassiveSkill_002023(PlayerPassiveSkillEventClass events)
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
		int iIndex = 2;
		sr.bEffective = true;
		// A param[2] of 45 gives 1.45. Param needs three entries or the indexing throws.
		sr.atkMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
