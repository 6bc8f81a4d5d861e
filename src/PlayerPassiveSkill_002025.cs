/*
 * Passive skill 2025 overrides neither check. It only returns a bomb multiplier from
 * GetSkillAfter.
 */
using UnityEngine;

//광란의 도가니
public class PlayerPassiveSkill_002025 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2025; } }

	public PlayerPassiveSkill_002025(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override SkillAffectResult.SkillResult GetSkillAfter(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult sr = new SkillAffectResult.SkillResult();
		int iIndex = 1;
		sr.bEffective = true;
		// A param[1] of 50 gives 1.5. Param must hold at least two entries.
		sr.bombMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
