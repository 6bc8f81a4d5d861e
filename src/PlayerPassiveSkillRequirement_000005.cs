/*
 * Passes the drop check when the linked drops show at least as many distinct colors as the first
 * argument, with Enemy, NoColor and RainBow drops left out of the tally.
 */
using System.Collections.Generic;


public class PlayerPassiveSkillRequirement_000005 : PlayerPassiveSkillRequirementBase
{
    public PlayerPassiveSkillRequirement_000005(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.ByDropAttributeCount; }
    }

    //発動条件判定
    //ドロップした宝石の検査　フィールドに出る前の確認
    public override bool CheckRequirementAfter(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, TouchColliderInfo[] linkedDrops)
    {
        bool isSucceed = false;

        List<int> attrs = new List<int>();

        for (int i = 0; i < linkedDrops.Length; i++)
        {
            // These three colors never add to the count, so a link made only of such drops counts
            // zero distinct colors.
            if (linkedDrops[i].Color == DropFactory.DropColor.Enemy ||
                linkedDrops[i].Color == DropFactory.DropColor.NoColor ||
                linkedDrops[i].Color == DropFactory.DropColor.RainBow)
            {
                continue;
            }
            int attr = (int)linkedDrops[i].Color;

            if (!attrs.Contains(attr))
            {
                attrs.Add(attr);
            }

        }

        // Example: colors A, A, B and a RainBow give two distinct colors, which passes for a
        // setting of 2 or less.
        if (attrs.Count >= mIntegerArgs[0])
        {
            isSucceed = true;
        }

        return isSucceed;
    }

}
