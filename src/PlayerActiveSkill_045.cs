/*
 * Runs two drop swaps: drops of args[0] become args[1], and drops of args[2] become args[3], all
 * one-based. CheckSkillEnable allows the skill when either source has drops. ExecSkill runs only
 * the swaps that have targets.
 */
using System.Collections.Generic;

public class PlayerActiveSkill_045 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_045(PlayerActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get { return 0; }
    }

    public override bool CheckSkillEnable(int unitIdx, int[] args)
    {
        bool bResult = true;
        List<int> targetList1;
        List<int> targetList2;

        int e_attr1 = args[0] - 1;
        int e_attr2 = args[2] - 1;

        targetList1 = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops(e_attr1);
        targetList2 = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops(e_attr2);

        if (targetList1.Count == 0 && targetList2.Count == 0)
        {
            bResult = false;
        }

        return bResult;
    }

    public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        bool bResult = false;

        int param0_no = 0; // 変化条件１
        int param1_no = 1; // 変化後１
        int param2_no = 2; // 変化条件２
        int param3_no = 3; // 変化後２

        int e_attr1 = asd.args[param0_no] - 1;
        int e_attr2 = asd.args[param2_no] - 1;
        int e_attr3 = asd.args[param1_no] - 1;
        int e_attr4 = asd.args[param3_no] - 1;

        List<int> targetList1 = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops(e_attr1);
        // Both lists are gathered before either swap runs, so the second list reflects the board
        // before the first swap.
        List<int> targetList2 = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops(e_attr2);
        // Finish runs once, after every swap that runs has ended.
        int rest = (targetList1.Count > 0 ? 1 : 0) + (targetList2.Count > 0 ? 1 : 0);
        // With both lists filled, rest starts at 2 and Finish fires on the second callback. With
        // both empty, rest is 0, nothing runs, Finish is never called and false is returned.
        Handler fin = delegate { if (--rest == 0) Finish(); };
        if (targetList1.Count > 0)
        {
            // Using |= makes the result true if either swap call returns true.
            bResult |= SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill(targetList1, e_attr3, asd.effName, fin);
        }
        if (targetList2.Count > 0)
        {
            bResult |= SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill(targetList2, e_attr4, asd.effName, fin);
        }
        return bResult;
    }
}
