/// <summary>
/// Compares the second argument, unchanged, with Tribe1 from the base status of the main info when
/// mainsub is 0 or the sub info otherwise, passing on equality. Its ID reports UnitType_1, the same
/// value as the first-argument version, and at least two settings are required.
/// </summary>
public class PlayerPassiveSkillRequirement_003002_2 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_003002_2(int unitId, int[] args)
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
