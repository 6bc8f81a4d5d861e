/// <summary>
/// Passes the player-unit check when the second argument equals AttackType from the base status of
/// the main info (mainsub 0) or the sub info (other values), compared with no offset. Its ID
/// reports UnitType_1, the value the Tribe1 requirements also report.
/// </summary>
public class PlayerPassiveSkillRequirement_003009_2 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_003009_2(int unitId, int[] args)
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

        int typeIdxSetting = 1;

        typeSetting = mIntegerArgs[typeIdxSetting];

        if (mainsub == 0)
        {
            typePUnit = targetPUnit.m_statusInfo.MainInfo.baseStatus.AttackType;
        }
        else
        {
            typePUnit = targetPUnit.m_statusInfo.SubInfo.baseStatus.AttackType;
        }
        if (typeSetting == typePUnit)
        {
            isSucceed = true;
        }

        return isSucceed;
    }
}
