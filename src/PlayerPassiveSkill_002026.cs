/*
 * Passive skill 2026 overrides no checks. Its GetSkillAfter returns a bomb multiplier, the same
 * computation as skill 2025.
 */
using UnityEngine;

//불굴의 의지
public class PlayerPassiveSkill_002026 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2026; } }

	public PlayerPassiveSkill_002026(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override SkillAffectResult.SkillResult GetSkillAfter(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult sr = new SkillAffectResult.SkillResult();
		int iIndex = 1;
		sr.bEffective = true;
		// A param[1] of 20 gives 1.2. Indexing fails when param has fewer than two entries.
		sr.bombMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
