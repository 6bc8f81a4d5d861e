/// <summary>
/// Passes the vs-enemy check when the enemy's attribute equals the first argument minus one, so a
/// setting of 1 matches attribute 0. The player unit and mainsub are ignored, and other hooks stay
/// false.
/// </summary>
public class PlayerPassiveSkillRequirement_004001 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_004001(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.EnemyAttr_1; }
    }

    //攻撃時の条件検査
    public override bool CheckRequirementVsEnemy(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, WavEnemyManager.EnemyStatus enemy)
    {
        bool isSucceed = false;

        int attrSetting;
        int attrEnemy;

        int attrIdxSetting = 0;

        attrSetting = mIntegerArgs[attrIdxSetting] - 1;
        attrEnemy = enemy.attr;

        if (attrSetting == attrEnemy)
        {
            isSucceed = true;
        }

        return isSucceed;
    }
}
