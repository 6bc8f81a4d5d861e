/// <summary>
/// Passes the drop check only for a unit whose attribute equals the second argument minus one. The
/// attribute comes from mainParam when mainsub is 0 and from subParam for any other value. Once
/// that matches, the check needs at least the first argument's number of linked drops, whatever
/// their colors, and a count setting of 0 or less never succeeds.
/// </summary>
public class PlayerPassiveSkillRequirement_001003 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_001003(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.ByDropCountForAttr; }
    }

    //発動条件判定
    //ドロップした宝石の検査　フィールドに出る前の確認
    public override bool CheckRequirementAfter(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, TouchColliderInfo[] linkedDrops)
    {
        bool isSucceed = false;

        int attr = mIntegerArgs[1] - 1;
        int unitAttr;

        if (mainsub == 0)
        {
            unitAttr = targetPUnit.mainParam.attr;
        }
        else
        {
            unitAttr = targetPUnit.subParam.attr;
        }

        if (attr == unitAttr)
        {
            int count = mIntegerArgs[0];

            int currentCount = 0;

            for (int i = 0; i < linkedDrops.Length; i++)
            {
                ++currentCount;

                if (currentCount == count)
                {
                    isSucceed = true;
                    break;
                }

            }
        }

        return isSucceed;
    }
}
