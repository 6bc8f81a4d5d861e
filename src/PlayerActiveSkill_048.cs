/*
 * Applies DefDown to the enemies and registers a timed skill with count timing A that raises
 * attack. The coroutine yields a frame first, so ExecSkill's synchronous work runs before it. That
 * work clears existing DefDown on all enemies, removes enemy active skills of kinds 7 and 8, and
 * sets DefDown for args[0] turns. The coroutine then plays the effect on every player unit, waits
 * for all of them, registers the skill and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_048 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_048(PlayerActiveSkillEventClass events) : base(events)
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
        // The value returned comes from the status call below and not from the coroutine, which
        // reports only through Finish.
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
        // args[2] of 25 gives a status value of 0.75.
        float statusVal = 1.0f - asd.args[2] / 100.0f; // 減算含む
        string effName = asd.effName;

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

        // ユニットの人数分エフェクトを再生
        int nCnt = 0;
        {
            int uIdx = 0;
            while(uIdx < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount())
            {
                StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(uIdx);
                // The count includes each started effect before the wait begins. With no units it
                // stays 0 and the wait is skipped.
                nCnt++;
                SkillExecutorManager.GetInstance().SkillEffectAtPlayerUnit(pUnit, effName,
                    delegate () {
                        nCnt--;
                    });
                ++uIdx;
            }
        }
        // Registration waits until every per-unit effect has called back.
        while (nCnt > 0)
        {
            yield return 0;
        }

        int kind_id = asd.kind_id;
        int nTurnCount = asd.args[0];
        PlayerActiveSkillManager.GetInstance().RegisterActiveSkill(unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.A);

        Finish();
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerActiveSkillManager.PlayerActiveSkillInfo pasi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
        skillResult.bEffective = true;
        int param1_no = 1;
        // param[1] of 50 gives an attack multiplier of 1.5.
        skillResult.atkMul = 1.0f + pasi.param[param1_no] / 100.0f;
        return skillResult;
    }
}
