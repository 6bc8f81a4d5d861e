/*
 * Passive skill 2033 builds a damage-reduction multiplier from its second parameter.
 */
using UnityEngine;

public class PlayerPassiveSkill_002033 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2033; } }

	public PlayerPassiveSkill_002033(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult sr = new SkillAffectResult.SkillResult();
		int iIndex = 1;
		sr.bEffective = true;
		// A param[1] of 30 gives 1 - 0.3 = 0.7. Param needs two entries or the indexing throws.
		sr.damageReduceMul = 1f - ppsi.param[iIndex] / 100f;
		return sr;
	}
}
