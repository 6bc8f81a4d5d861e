/// <summary>
/// Passes the player-unit check when the chosen parameter's attribute equals the first argument
/// minus one, using mainParam for mainsub 0 and subParam otherwise. A null parameter fails. The
/// setting is one higher than the attribute it names, so a setting of 3 matches attribute 2.
/// </summary>
public class PlayerPassiveSkillRequirement_003001 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_003001(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.UnitAttr_1; }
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

            int attrIdxSetting = 0;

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
