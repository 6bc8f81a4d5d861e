/// <summary>
/// Passes the player-unit check when the first argument equals Tribe1 from the base status of the
/// main info (mainsub 0) or the sub info (any other value). Unlike the attribute checks there is no
/// minus-one step, so a setting of 3 matches Tribe1 3.
/// </summary>
public class PlayerPassiveSkillRequirement_003002 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_003002(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.UnitType_1; }
    }

    //発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public override bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
    {
        bool isSucceed = false;

        int typeSetting;
        int typePUnit;

        int typeIdxSetting = 0;

        typeSetting = mIntegerArgs[typeIdxSetting];

        if (mainsub == 0)
        {
            typePUnit = targetPUnit.m_statusInfo.MainInfo.baseStatus.Tribe1;
        }
        else
        {
            typePUnit = targetPUnit.m_statusInfo.SubInfo.baseStatus.Tribe1;
        }
        if (typeSetting == typePUnit)
        {
            isSucceed = true;
        }

        return isSucceed;
    }
}
