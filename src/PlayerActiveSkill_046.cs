/*
 * Plays the effect from asd.effName on every player unit and waits for all of them, then plays it
 * once more at the player. It then registers kind 50 and this skill's own kind, both with args,
 * args[0] as the turn count and count timing B. ExecSkill returns true once the coroutine starts,
 * and Finish is called after both registrations. GetSkillMul cuts damage by the percentage in
 * param[2].
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_046 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_046(PlayerActiveSkillEventClass events) : base(events)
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
        SkillExecutorManager.GetInstance().StartCoroutine(ExecSkillCoroutine(unitIdx, asd, Finish));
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
            while (uIdx < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount())
            {
                StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(uIdx);
                // The counter rises before each effect call. With no units it stays 0 and the wait
                // below is skipped.
                nCnt++;
                SkillExecutorManager.GetInstance().SkillEffectAtPlayerUnit(pUnit, effName,
                    delegate () {
                        nCnt--;
                    });
                ++uIdx;
            }
        }
        // Continues only after every per-unit callback has decremented nCnt.
        while (nCnt > 0)
        {
            yield return 0;
        }
        bool bWait = true;
        SkillExecutorManager.GetInstance().SkillEffectAtPlayer(effName,
            delegate () {
                bWait = false;
            });
        while (bWait)
        {
            yield return 0;
        }

        // スキル50を登録
        int nTurnCount = asd.args[0];
        int kind_id = 50;
        PlayerActiveSkillManager.GetInstance().RegisterActiveSkill(unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.B);
        // 本スキルを登録
        kind_id = asd.kind_id;
        PlayerActiveSkillManager.GetInstance().RegisterActiveSkill(unitIdx, kind_id, asd.args, nTurnCount, PlayerActiveSkillManager.CountTiming.B);

        Finish();
    }

    public override SkillAffectResult.SkillResult GetSkillMul(PlayerActiveSkillManager.PlayerActiveSkillInfo pasi)
    {
        SkillAffectResult.SkillResult skillResult = new SkillAffectResult.SkillResult();
        skillResult.bEffective = true;
        int param2_no = 2;
        // param[2] of 40 gives 1.0 - 0.4 = 0.6.
        skillResult.damageReduceMul = 1.0f - pasi.param[param2_no] / 100.0f;
        return skillResult;
    }
}
