/// <summary>
/// Passes the drop check when at least as many drops are linked as the first argument asks, because
/// the loop counts up and stops on reaching that number. With an argument of 3, four drops succeed
/// at the third. An argument of 0 or less never matches, and an empty link never does.
/// </summary>
public class PlayerPassiveSkillRequirement_000002 : PlayerPassiveSkillRequirementBase
{
    public PlayerPassiveSkillRequirement_000002(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.ByDropCount; }
    }

    //発動条件判定
    //ドロップした宝石の検査　フィールドに出る前の確認
    public override bool CheckRequirementAfter(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, TouchColliderInfo[] linkedDrops)
    {
        bool isSucceed = false;

        int dropAll = mIntegerArgs[0];

        int currentCount = 0;

        for (int i = 0; i < linkedDrops.Length; i++)
        {
            ++currentCount;

            if (currentCount == dropAll)
            {
                isSucceed = true;
                break;
            }

        }

        return isSucceed;
    }

}
