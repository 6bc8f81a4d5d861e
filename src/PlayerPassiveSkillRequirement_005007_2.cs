/// <summary>
/// Passes the post-damage drop check when the number of linked drops is no more than the second
/// argument; with a setting of 3, three drops pass and four fail. Its ID reports ByDropCountUnder,
/// and the enemy is not read.
/// </summary>
public class PlayerPassiveSkillRequirement_005007_2 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_005007_2(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.ByDropCountUnder; }
    }
    //発動条件判定
    //ドロップした宝石の検査　ダメージを受けた後の確認
    public override bool CheckRequirementVsPlayerAfter(WavEnemyManager.EnemyStatus targetEUnit, TouchColliderInfo[] linkedDrops)
    {
        bool isSucceed = false;

        int dropAll = mIntegerArgs[1];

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
