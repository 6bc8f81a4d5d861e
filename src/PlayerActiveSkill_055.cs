/*
 * Makes a player unit active through the skill executor, except the unit that is currently the
 * attack unit, and returns whatever the executor reports.
 */
using UnityEngine;
using Consts;

public class PlayerActiveSkill_055 : PlayerActiveSkillBase
{
	public PlayerActiveSkill_055(PlayerActiveSkillEventClass events) : base(events)
	{
	}

	public override int ID { get { return 0; } }

	public override bool CheckSkillEnable(int unitIdx, int[] args)
	{
		bool bResult = true;														// validate	
		if (unitIdx == AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().m_unitIdx)
			bResult = false;
		return(bResult);
	}

	public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
	{
		bool	bResult = false;														// validate	
		// Finish is passed straight to the executor, which decides when completion is signalled.
		bResult = AbstractManager<SkillExecutorManager>.GetInstance().PlayerUnitSetActive_CalcSkill( unitIdx, asd.effName, Finish, false );
		return(bResult);
	}
}
