/// <summary>
/// Passes the drop check when at least the second argument's number of linked drops have the color
/// made from the first argument minus one. The loop stops once the count reaches the target, so
/// with a target of 2 and three matching drops it succeeds at the second. A target of 0 or less
/// never succeeds.
/// </summary>
public class PlayerPassiveSkillRequirement_000006 : PlayerPassiveSkillRequirementBase
{
    public PlayerPassiveSkillRequirement_000006(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.ByAttributeDropCount; }
    }

    //発動条件判定
    //ドロップした宝石の検査　フィールドに出る前の確認
    public override bool CheckRequirementAfter(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, TouchColliderInfo[] linkedDrops)
    {
        bool isSucceed = false;

        DropFactory.DropColor dropColor = AbstractManager<StagePlayerManager>.GetInstance().
            ConvertAttributeToDropColor(mIntegerArgs[0] - 1);

        int dropCount = mIntegerArgs[1];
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

        return isSucceed;
    }
}
