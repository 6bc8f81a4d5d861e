/*
 * Passive skill 1015 turns its first parameter, a percentage, into a ratio of damage to recover.
 */
using UnityEngine;

public class PlayerPassiveSkill_001015 : PlayerPassiveSkillBase
{
	public override int ID { get { return 1015; } }

	public PlayerPassiveSkill_001015(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		//데미지의 %를 회복합니다.
		SkillAffectResult.SkillResult sr = new SkillAffectResult.SkillResult();
		int iIndex = 0;
		sr.bEffective = true;
		// A param[0] of 25 gives 0.25. Dividing by 100f keeps the fraction even for whole-number
		// params, and param must hold at least one entry or the indexing throws.
		sr.recRatioByDamage = ppsi.param[iIndex] / 100f;
		return sr;
	}
}
