/// <summary>
/// Passes the vs-player check when the incoming attack attribute equals the second argument minus
/// one. The enemy itself is not read, and a setting of 2 matches attack attribute 1.
/// </summary>
public class PlayerPassiveSkillRequirement_005001_2 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_005001_2(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.PlayerAttr_2; }
    }

    //攻撃を受けた時の条件検査
    public override bool CheckRequirementVsPlayer(WavEnemyManager.EnemyStatus targetEUnit, int atkAttr)
    {
        bool isSucceed = false;

        int attrIdxSetting = 1;

        int attrSetting = mIntegerArgs[attrIdxSetting] - 1;

        if (attrSetting == atkAttr)
        {
            isSucceed = true;
        }

        return isSucceed;
    }

}
