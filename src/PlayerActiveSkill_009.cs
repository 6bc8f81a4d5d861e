/*
 * Heals the player by the flat amount in args[0] and can be used only while the player's HP is not
 * full. The caster's index, uIdx 0 and a count of 1 are passed to the recovery call.
 */
using UnityEngine;

public class PlayerActiveSkill_009 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_009( PlayerActiveSkillEventClass events )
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
		bool ret = false;
		ret = !StagePlayerManager.GetInstance().IsHpFull();
		return ret;
	}

	public override bool ExecSkill( int unitIdx, PlayerActiveSkillData asd, Handler Finish )
	{
		bool ret = true;

		int uIdx = 0;

		int nTargetVal;
		
		//倍率補正
		float fRecVal = asd.args[0];
		nTargetVal = (int)fRecVal;
		
		ret = SkillExecutorManager.GetInstance().PlayerUnitRecovers_CalcSkill(
			unitIdx,
			uIdx,
			nTargetVal,
			1,
			asd.effName,
			Finish
		);
		
		return ret;
	}
}
