/*
 * Passive skill 2001 returns false from both the stage check and the linked-drop check. Its only
 * effect is an attack multiplier built from the second parameter.
 */
using UnityEngine;

//각성공격력
public class PlayerPassiveSkill_002001 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2001; } }

	public PlayerPassiveSkill_002001(PlayerPassiveSkillEventClass events)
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
		// The percentage is added to 1, so a param[1] of 30 gives 1.3 and a negative value lowers
		// attack. Param needs at least two entries.
		sr.atkMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
