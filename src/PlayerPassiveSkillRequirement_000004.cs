/// <summary>
/// Passes the drop check when the linked drops include both colors named by the first two
/// arguments, each reduced by one and converted through ConvertAttributeToDropColor. The two colors
/// are tracked separately, so order and counts don't matter, and if both arguments name the same
/// color one such drop is enough. Both conversions run again for every drop, and an empty link
/// fails.
/// </summary>
public class PlayerPassiveSkillRequirement_000004 : PlayerPassiveSkillRequirementBase
{
    public PlayerPassiveSkillRequirement_000004(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.ByDropTwoAttributes; }
    }

    //発動条件判定
    //ドロップした宝石の検査　フィールドに出る前の確認
    public override bool CheckRequirementAfter(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, TouchColliderInfo[] linkedDrops)
    {
        bool isSucceed = false;

        bool bDrop1 = false;
        bool bDrop2 = false;

        for (int i = 0; i < linkedDrops.Length; i++)
        {
            if (linkedDrops[i].Color == AbstractManager<StagePlayerManager>.GetInstance().
                ConvertAttributeToDropColor(mIntegerArgs[0] - 1))
            {
                bDrop1 = true;
            }

            if (linkedDrops[i].Color == AbstractManager<StagePlayerManager>.GetInstance().
                ConvertAttributeToDropColor(mIntegerArgs[1] - 1))
            {
                bDrop2 = true;
            }
        }

        if (bDrop1 && bDrop2)
        {
            isSucceed = true;
        }

        return isSucceed;
    }

}
