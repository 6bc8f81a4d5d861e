/// <summary>
/// Passes the player-unit check only when two things hold at once. First, the chosen parameter's
/// attribute, from mainParam for mainsub 0 or subParam otherwise, must equal the first argument
/// minus one. Second, StagePlayerManager must report HP full. A null parameter fails before HP is
/// read, and a setting of 2 matches attribute 1.
/// </summary>
public class PlayerPassiveSkillRequirement_003005 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_003005(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.PlayerHpMaxForAttr; }
    }

    //発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
    {
        bool isSucceed = false;

        StagePlayerMonsterManager.MonsterStatus.UnitParam param;

        if (mainsub == 0)
        {
            param = targetPUnit.mainParam;
        }
        else
        {
            param = targetPUnit.subParam;
        }

        if (param != null)
        {
            int idxSetting = 0;
            int attrSetting = mIntegerArgs[idxSetting] - 1;
            int attrUnit = param.attr;

            if (attrSetting == attrUnit && AbstractManager<StagePlayerManager>.GetInstance().IsHpFull())
            {
                isSucceed = true;
            }
        }

        return isSucceed;
    }
}
