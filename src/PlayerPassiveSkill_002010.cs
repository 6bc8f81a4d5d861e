/*
 * Passive skill 2010 returns false from both the stage and linked-drop checks. It builds one
 * result that raises attack, defence, recovery and max HP together, all from the same second
 * parameter.
 */
using UnityEngine;

//결의의 힘
public class PlayerPassiveSkill_002010 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2010; } }

	public PlayerPassiveSkill_002010(PlayerPassiveSkillEventClass events)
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
		// Each of the four lines below repeats the same formula on param[1]. A value of 10
		// therefore sets atkMul, defMul, recMul and mhpMul each to 1.1, and changing param[1]
		// moves all four together. Param needs two entries.
		sr.atkMul = 1f + ppsi.param[iIndex] / 100f;
		sr.defMul = 1f + ppsi.param[iIndex] / 100f;
		sr.recMul = 1f + ppsi.param[iIndex] / 100f;
		sr.mhpMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
