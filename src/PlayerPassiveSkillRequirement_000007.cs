/// <summary>
/// Passes the drop check when the number of linked drops is no more than the first argument; the
/// loop only counts the array. Five drops pass for a setting of 5 and fail for 4, and an empty link
/// passes for any setting of 0 or more.
/// </summary>
public class PlayerPassiveSkillRequirement_000007 : PlayerPassiveSkillRequirementBase
{
    public PlayerPassiveSkillRequirement_000007(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.ByDropCountUnder; }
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
        }

        if (currentCount <= dropAll)
        {
            isSucceed = true;
        }

        return isSucceed;
    }
}
