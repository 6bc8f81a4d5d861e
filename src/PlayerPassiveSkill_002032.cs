/*
 * Passive skill 2032 ignores its parameters and returns a result that only sets the effective and
 * undead flags.
 */
using UnityEngine;

//언데드 바인딩
public class PlayerPassiveSkill_002032 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2032; } }

	public PlayerPassiveSkill_002032(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		// Every field other than the two flags keeps its default value, and ppsi is not read.
		return new SkillAffectResult.SkillResult()
		{
			bEffective = true, 
			bUndead = true,
		};
	}
}
