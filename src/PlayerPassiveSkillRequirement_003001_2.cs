/// <summary>
/// Passes the player-unit check when mainParam (mainsub 0) or subParam (other values) exists and
/// its attribute equals the second argument minus one. This is the same test as the
/// single-attribute unit requirement, but it reads the second argument instead. A null parameter
/// fails, and the settings list must hold at least two entries or the index throws.
/// </summary>
public class PlayerPassiveSkillRequirement_003001_2 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_003001_2(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.UnitAttr_2; }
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

            int attrSetting;
            int attrUnit;

            int attrIdxSetting = 1;

            attrSetting = mIntegerArgs[attrIdxSetting] - 1;
            attrUnit = param.attr;

            if (attrSetting == attrUnit)
            {
                isSucceed = true;
            }
        }

        return isSucceed;
    }
}
