/// <summary>
/// Passes the vs-enemy check when the enemy's attribute equals the second argument minus one, so a
/// setting of 4 matches attribute 3. The settings need at least two entries, and the player unit
/// and mainsub are not read.
/// </summary>
public class PlayerPassiveSkillRequirement_004001_2 : PlayerPassiveSkillRequirementBase
{

    public PlayerPassiveSkillRequirement_004001_2(int unitId, int[] args)
        : base(unitId, args)
    {

    }

    public override int ID
    {
        get { return (int)PassiveSkillRequirementID.EnemyAttr_2; }
    }

    //攻撃時の条件検査
    public override bool CheckRequirementVsEnemy(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, WavEnemyManager.EnemyStatus enemy)
    {
        bool isSucceed = false;

        int attrSetting;
        int attrEnemy;

        int attrIdxSetting = 1;

        attrSetting = mIntegerArgs[attrIdxSetting] - 1;
        attrEnemy = enemy.attr;

        if (attrSetting == attrEnemy)
        {
            isSucceed = true;
        }

        return isSucceed;
    }
}
