/*
 * Passive skill 2034 supplies a coin multiplier taken from its first parameter.
 */
using UnityEngine;

//동전 주인의 손길
public class PlayerPassiveSkill_002034 : PlayerPassiveSkillBase
{
	public override int ID { get { return 2034; } }

	public PlayerPassiveSkill_002034(PlayerPassiveSkillEventClass events)
		: base(events)
	{
	}

	public override SkillAffectResult.SkillResult GetSkillMul(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi)
	{
		SkillAffectResult.SkillResult sr = new SkillAffectResult.SkillResult();
		int iIndex = 0;
		sr.bEffective = true;
		// A param[0] of 50 gives 1.5. Param must hold at least one entry.
		sr.coinMul = 1f + ppsi.param[iIndex] / 100f;
		return sr;
	}
}
