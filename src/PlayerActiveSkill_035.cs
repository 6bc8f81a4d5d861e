/*
 * Finds drops with ChangeDrop_PickupDropsByDisturb for the drop type in args[0] and changes them
 * to the attribute in args[1]. CheckSkillEnable and ExecSkill run the same query, so on an
 * unchanged board the skill is offered only when ExecSkill will find targets.
 */
using System.Collections.Generic;

public class PlayerActiveSkill_035 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_035(PlayerActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get { return 0; }
    }

    public override bool CheckSkillEnable(int unitIdx, int[] args)
    {
        bool bResult = true;

        DropFactory.StoneType dropType = (DropFactory.StoneType)args[0];
        List<int> targetList = SkillExecutorManager.GetInstance().ChangeDrop_PickupDropsByDisturb(
            dropType, 5);

        if (targetList.Count == 0)
        {
            bResult = false;
        }

        return bResult;
    }

    public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        bool bResult = true;

        DropFactory.StoneType dropType = (DropFactory.StoneType)asd.args[0];

        int paramNo = 1;
        // args[1] is one-based, and subtracting one gives the zero-based attribute, so 1 becomes 0
        // and 5 becomes 4.
        int attr = asd.args[paramNo] - 1;

        List<int> targetList = SkillExecutorManager.GetInstance().ChangeDrop_PickupDropsByDisturb(
            dropType, 5);

        if (targetList.Count > 0)
        {
            bResult = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill(targetList, attr, asd.effName, Finish);
        }
        else
        {
            // With no targets, this method never calls Finish and returns false.
            bResult = false;
        }

        return bResult;
    }
}
