/// <summary>
/// Passes the drop check only while this requirement's own unit is an attacking unit: the unit's
/// index is looked up from m_UnitID and passed to IsAttackUnit. Then the first argument, passed
/// unchanged, is converted to a drop color. The check succeeds as soon as one linked drop has that
/// color, because the target count is fixed at 1. An empty link, or a unit that is not attacking,
/// gives false, and targetPUnit and mainsub are not read.
/// </summary>
public class PlayerPassiveSkillRequirement_000001 : PlayerPassiveSkillRequirementBase
{
    public PlayerPassiveSkillRequirement_000001(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.ByAttributeDropAtActiveUnit; }
    }

    //発動条件判定
    //ドロップした宝石の検査　フィールドに出る前の確認
    public override bool CheckRequirementAfter(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, TouchColliderInfo[] linkedDrops)
    {
        bool isSucceed = false;

        bool bAttack = AbstractManager<StagePlayerMonsterManager>.GetInstance().IsAttackUnit(AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnitIndexByUnitID(m_UnitID));

        if (bAttack)
        {
            DropFactory.DropColor dropColor = AbstractManager<StagePlayerManager>.GetInstance().
                ConvertAttributeToDropColor(mIntegerArgs[0]);

            int dropCount = 1;
            int currentCount = 0;

            for (int i = 0; i < linkedDrops.Length; i++)
            {
                if (linkedDrops[i].Color == dropColor)
                {
                    ++currentCount;
                    if (currentCount == dropCount)
                    {
                        isSucceed = true;
                        break;
                    }
                }
            }
        }

        return isSucceed;
    }
}
