/*
 * Makes the acting unit attack enemy index 0 once with its own attribute. The power is the unit's
 * attack scaled by the percentage in args[0] and then adjusted by active attack-power skills.
 * CheckSkillEnable always allows the skill.
 */
using System;

public class PlayerActiveSkill_037 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_037(PlayerActiveSkillEventClass events) : base(events)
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
        int param1_no = 0; // 倍率

        StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(unitIdx);
        // args[0] is a percentage, so attack 1000 with args[0] of 250 gives 2500.
        float atk = pUnit.mainParam.atk * asd.args[param1_no] / 100.0f;
        atk = StagePlayerManager.GetInstance().AffectPlayerAttackPowerSkills(atk, unitIdx, e_enemyIndex);

        // Math.Round rounds halves to even by default, so 2500.5 becomes 2500 and 2501.5 becomes
        // 2502.
        e_atk = (int)Math.Round(atk); // このタイミングで効果計算
        e_defAttr = -1;

        int atkAttr = pUnit.mainParam.attr;
        bResult = SkillExecutorManager.GetInstance().PlayerUnitAttacksEnemies_SpendSkill(unitIdx, e_enemyIndex, e_atk, e_defAttr, true, 1, 
                                                                                       asd.effName,
                                                                                       Finish, atkAttr);

        return bResult;
    }
}
