/*
 * Heals the player by args[0] percent of max HP and can be used only while HP is not full.
 */
using UnityEngine;

public class PlayerActiveSkill_013 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_013( PlayerActiveSkillEventClass events )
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
		nTargetVal = (int)( StagePlayerManager.GetInstance().GetMaxHP() *  asd.args[0] / 100f );		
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
