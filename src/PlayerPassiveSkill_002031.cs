/*
 * Passive skill 2031 turns its first parameter into a damage-reduction multiplier.
 */
using UnityEngine;

public class PlayerPassiveSkill_002031 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2031; } }

	public PlayerPassiveSkill_002031(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult sr = new SkillAffectResult.SkillResult();
		int iIndex = 0;
		sr.bEffective = true;
		// The percentage is subtracted from 1, not added, so a param[0] of 20 gives 0.8. A value
		// of 100 gives 0, and a value above 100 gives a negative multiplier.
		sr.damageReduceMul = 1f - ppsi.param[iIndex] / 100f;		
		return sr;
	}
}
