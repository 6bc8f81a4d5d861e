/*
 * Randomly picks a source attribute that has drops and is not the target attribute, then turns
 * those drops into the target attribute from args[0]. CheckSkillEnable stores the chosen source in
 * m_fromAttr and ExecSkill reads it. ExecSkill therefore relies on CheckSkillEnable having run
 * first on the same instance. The source is queried again at execution but is not chosen again.
 */
using System;
using System.Collections.Generic;

public class PlayerActiveSkill_043 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_043(PlayerActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get { return 0; }
    }

    /// <summary>
    /// -2 means no source has been chosen, and CheckSkillEnable resets it to -2 before every
    /// search.
    /// </summary>
    int m_fromAttr = -2;

    public override bool CheckSkillEnable(int unitIdx, int[] args)
    {
        bool bResult = false;

        int param1_no = 0; // 変化後の属性
        int attr = args[param1_no] - 1;
        bool[] aBPickedAttr = new bool[5];
        int nPickedAttrCount = 0;
        {
            for (int i = 0; i < aBPickedAttr.Length; i++)
            {
                aBPickedAttr[i] = false;
            }
        }
        nPickedAttrCount = 0;
        // Marking the target attribute as picked keeps it from being drawn as a source. args[0]
        // must be 1 to 5, or this index throws.
        aBPickedAttr[attr] = true;
        nPickedAttrCount++;

        m_fromAttr = -2;

        while (!bResult)
        {
            // Random.Range with int bounds excludes the maximum, so this draws 0 to 4.
            int e_attr = UnityEngine.Random.Range(0, aBPickedAttr.Length);
            if (!aBPickedAttr[e_attr])
            {
                aBPickedAttr[e_attr] = true;
                nPickedAttrCount++;
            }
            else
            {
                // まだ選んでない攻撃属性が見つかるまで、続ける
                continue;
            }
            // 属性変化可能か確認
            List<int> targetList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops(e_attr);
            if (targetList.Count > 0)
            {
                m_fromAttr = e_attr;
                bResult = true;
                break;
            }
            else if (nPickedAttrCount >= aBPickedAttr.Length)
            {
                // All five attributes have been tried and none had drops, so the search ends and
                // returns false.
                break;
            }
        }

        return bResult;
    }

    public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        bool bResult = true;

        // 変化条件
        AttrDefine.StoneAttr fromAttr = (AttrDefine.StoneAttr)m_fromAttr;
        // 変化後の属性
        int param0_no = 0;
        int toAttr = asd.args[param0_no] - 1;

        List<int> targetList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops((int)fromAttr);
        if (targetList.Count > 0)
        {
            bResult = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill(targetList, toAttr, asd.effName, Finish);
        }
        else
        {
            bResult = false;
        }

        return bResult;
    }
}
