/// <summary>
/// Makes the acting unit attack args[1] times through PlayerUnitAttacksAnyEnemies_SpendSkill,
/// passing enemy index 0. It uses its skill-adjusted attack and the zero-based attack attribute
/// from args[0]. CheckSkillEnable always allows the skill.
/// </summary>
public class PlayerActiveSkill_041 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_041(PlayerActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get { return 0; }
    }

    public override bool CheckSkillEnable(int unitIdx, int[] args)
    {
        bool bResult = true;
        return bResult;
    }

    public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        bool bResult = true;

        int e_enemyIndex = 0; // 攻撃対象
        int e_atk;
        int e_defAttr;

        StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(unitIdx);
        float atk = pUnit.mainParam.atk;
        atk = StagePlayerManager.GetInstance().AffectPlayerAttackPowerSkills(atk, unitIdx, e_enemyIndex);
        // The cast truncates instead of rounding, so 1234.9 becomes 1234.
        e_atk = (int)atk;

        int param0_no = 0; // 攻撃属性

        // args[0] is one-based, so 2 selects attribute 1.
        e_defAttr = asd.args[param0_no] - 1; // 選択攻撃属性

        int param1_no = 1; // 攻撃回数
        int nAtkCount = asd.args[param1_no];

        bResult = SkillExecutorManager.GetInstance().PlayerUnitAttacksAnyEnemies_SpendSkill(unitIdx, e_enemyIndex, e_atk, e_defAttr, false, nAtkCount,
                                                                                       asd.effName,
                                                                                       Finish);

        return bResult;
    }
}
