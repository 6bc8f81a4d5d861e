/*
 * Passive skill 2009 returns false from the stage and linked-drop checks. It contributes a
 * recovery multiplier taken from the first parameter.
 */
using UnityEngine;

//이기는 회복
public class PlayerPassiveSkill_002009 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2009; } }

	public PlayerPassiveSkill_002009(PlayerPassiveSkillEventClass events)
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
		// A param[0] of 30 gives 1.3. Dividing by 100f keeps the fraction for whole-number params.
		sr.recMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
