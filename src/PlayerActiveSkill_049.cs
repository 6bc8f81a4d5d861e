/*
 * Destroys the drops that ChangeDrop_PickupFromDrops returns for attribute -1, using
 * DestroyDropAttr_ExecSkill. CheckSkillEnable always allows the skill, so an empty target list is
 * caught only in ExecSkill.
 */
using System.Collections.Generic;

public class PlayerActiveSkill_049 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_049(PlayerActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get { return 0; }
    }

    public override bool CheckSkillEnable(int unitIdx, int[] args)
    {
        bool bResult = true;
        return bResult;
    }

    public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        bool bResult = true;

        List<int> targetList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops(-1);
        if (targetList.Count > 0)
        {
            bResult = SkillExecutorManager.GetInstance().DestroyDropAttr_ExecSkill(targetList, asd.effName, Finish);
        }
        else
        {
            // With no targets, false is returned and this method never calls Finish.
            bResult = false;
        }

        return bResult;
    }
}
