/*
 * Passive skill 2020 returns false from the stage and linked-drop checks. Its GetSkillAfter yields
 * a recovery multiplier from the third parameter, the same computation as skill 2018.
 */
using UnityEngine;

//흑랑
public class PlayerPassiveSkill_002020 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2020; } }

	public PlayerPassiveSkill_002020(PlayerPassiveSkillEventClass events)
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

	public override SkillAffectResult.SkillResult GetSkillAfter(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult sr = new SkillAffectResult.SkillResult();
		int iIndex = 2;
		sr.bEffective = true;
		// A param[2] of 10 gives 1.1. Indexing throws when param holds fewer than three entries.
		sr.recMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
