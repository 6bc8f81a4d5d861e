/*
 * Passive skill 2027 returns false from both checks. It provides an attack multiplier taken from
 * the first parameter.
 */
using UnityEngine;

//압도적 무력
public class PlayerPassiveSkill_002027 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2027; } }

	public PlayerPassiveSkill_002027(PlayerPassiveSkillEventClass events)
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
		int iIndex = 0;
		sr.bEffective = true;
		// Index 0 is read here, so a param[0] of 40 gives 1.4. Only one entry is needed.
		sr.atkMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
