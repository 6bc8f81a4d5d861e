/*
 * Applies DefDown to the enemies and registers a timed skill that reduces damage taken. The
 * coroutine yields a frame before doing anything, so ExecSkill's synchronous work runs first. That
 * work clears existing DefDown on all enemies, removes enemy active skills of kinds 7 and 8, and
 * sets DefDown for args[0] turns. The coroutine then plays the player effect, registers with count
 * timing B and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_047 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_047(PlayerActiveSkillEventClass events) : base(events)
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
        // The coroutine yields before doing anything, so the rest of this method finishes first.
        SkillExecutorManager.GetInstance().StartCoroutine(ExecSkillCoroutine(unitIdx, asd, Finish));

        int e_enemyIndex = 0; // 攻撃対象
        int kind = (int)WavEnemyManager.HealthStatusKind.DefDown;
        WavEnemyManager.HealthStatusKind hsKind = (WavEnemyManager.HealthStatusKind)kind; // 状態異常値(WavEnemyManager.HealthStatusKind)
        // 既存の防御ダウン状態は全て解除後に設定
        EnemyActiveSkillManager.GetInstance().HealthStatusClearForAllEnemies(hsKind);
        // 行動不能と行動遅延も消える
        EnemyActiveSkillManager.GetInstance().RemoveActiveSkillsByKind(-1, 7);
        EnemyActiveSkillManager.GetInstance().RemoveActiveSkillsByKind(-1, 8);

        int statusTurn = asd.args[0];
        // args[2] is a percentage, so 30 gives a status value of 0.7.
        float statusVal = 1.0f - asd.args[2] / 100.0f; // 減算含む
        string effName = asd.effName;

        // This callback is empty, so completion is signalled only by the coroutine's Finish. The
        // returned value is this call's result, not the coroutine's.
        bResult = SkillExecutorManager.GetInstance().PlayerUnitSetsHealthStatusToEnemies_CalcSkill(unitIdx, e_enemyIndex, hsKind, statusTurn, statusVal, 0,
                                                                effName,
                                                                delegate () {
                                                                }
                                                                );
        return bResult;
    }

    IEnumerator ExecSkillCoroutine(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        yield return 0;

        string effName = asd.effName;

        bool bWait = true;
        SkillExecutorManager.GetInstance().SkillEffectAtPlayer(effName,
            delegate () {
                bWait = false;
            });
        while (bWait)
        {
            yield return 0;
        }

        int kind_id = asd.kind_id;
        int nTurnCount = asd.args[0];
        PlayerActiveSkillManager.GetInstance().RegisterActiveSkill(unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.B);

        Finish();
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerActiveSkillManager.PlayerActiveSkillInfo pasi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
        skillResult.bEffective = true;
        int param1_no = 1;
        // param[1] of 20 gives a damage multiplier of 0.8.
        skillResult.damageReduceMul = 1.0f - pasi.param[param1_no] / 100.0f;
        return skillResult;
    }
}
