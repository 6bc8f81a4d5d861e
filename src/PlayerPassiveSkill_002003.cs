/*
 * Passive skill 2003 returns false from the stage and linked-drop checks. Its only effect is a
 * recovery multiplier derived from the second parameter.
 */
using UnityEngine;

//각성회복
public class PlayerPassiveSkill_002003 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2003; } }

	public PlayerPassiveSkill_002003(PlayerPassiveSkillEventClass events)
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
		// A param[1] of 20 becomes 1 + 0.2 = 1.2. Dividing by 100f keeps the fraction, and param
		// needs two entries.
		sr.recMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
