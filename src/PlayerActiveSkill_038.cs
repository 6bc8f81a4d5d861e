/*
 * Finds drops with ChangeDrop_PickupDropsByDisturb for the drop type in args[0] and destroys them
 * through DestroyDropAttr_ExecSkill. CheckSkillEnable runs the same query, so on an unchanged
 * board it reports false exactly when ExecSkill would find nothing.
 */
using System.Collections.Generic;

public class PlayerActiveSkill_038 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_038(PlayerActiveSkillEventClass events) : base(events)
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

        List<int> targetList = SkillExecutorManager.GetInstance().ChangeDrop_PickupDropsByDisturb(
            dropType, 5);

        if (targetList.Count > 0)
        {
            bResult = SkillExecutorManager.GetInstance().DestroyDropAttr_ExecSkill(targetList, asd.effName, Finish);
        }
        else
        {
            // With no targets, false is returned and this method never invokes Finish.
            bResult = false;
        }

        return bResult;
    }
}
