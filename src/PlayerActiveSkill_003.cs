/*
 * Deals a skill attack from the caster to the enemies. The value of args[0], rounded to an int, is
 * passed as the attack value, and the caster main unit's attribute is passed as the attack
 * attribute.
 */
using UnityEngine;

public class PlayerActiveSkill_003 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_003( PlayerActiveSkillEventClass events )
		: base( events )
	{
	}

	public override int ID {
		get {
			return 0;
		}
	}

	public override bool CheckSkillEnable( int unitIdx, int[] args )
	{
		bool ret = true;
		return ret;
	}


	public override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
	{
		bool ret = true;
		int uIdx = 0;

		int nTargetVal, defSideUIdx;
		StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit( unitIdx );				

		//倍率補正
		float fAtkVal = asd.args[0];
		nTargetVal = (int)System.Math.Round( fAtkVal );
		defSideUIdx = -1;

		int atk_attr = pUnit.mainParam.attr;

		// Passes uIdx 0, a side index of -1 and a count of 1. The bool this call returns is what
		// ExecSkill returns.
		ret = SkillExecutorManager.GetInstance().PlayerUnitAttacksEnemies_SpendSkill(
			unitIdx,
			uIdx,
			nTargetVal,
			defSideUIdx,
			true,
			1,
			asd.effName,
			Finish,
			atk_attr
		);

		return ret;
	}
}
