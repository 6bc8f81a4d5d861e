/*
 * Gathers drops from ChangeDrop_PickupExceptDrops using the zero-based attribute in args[0] and
 * passes them to ChangeDropAttr_ExecSkill with -1 as the target attribute.
 */
using System.Collections.Generic;

public class PlayerActiveSkill_036 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_036(PlayerActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get { return 0; }
    }

    public override bool CheckSkillEnable(int unitIdx, int[] args)
    {
        bool bResult = true;

        int e_attr = args[0] - 1;
        List<int> targetList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops(e_attr);

        if (targetList.Count == 0)
        {
            bResult = false;
        }

        return bResult;
    }

    public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        bool bResult = true;

        int paramNo = 0;
        // args[0] is one-based, so 3 becomes attribute 2. CheckSkillEnable takes the same value
        // from the same slot, so both methods query the same drops.
        int attr = asd.args[paramNo] - 1;

        List<int> targetList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops(attr);

        if (targetList.Count > 0)
        {
            bResult = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill(targetList, -1, asd.effName, Finish);
        }
        else
        {
            // An empty list returns false without calling Finish.
            bResult = false;
        }

        return bResult;
    }
}
