/*
 * Plays an effect that defaults to "eff060" on every player unit, then registers a timed skill
 * with count timing A whose GetSkillMul raises recovery by a percentage. ExecSkill returns true
 * once the coroutine starts. The coroutine waits a frame, waits for every per-unit callback,
 * registers with args[0] as the turn count and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_050 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_050(PlayerActiveSkillEventClass events) : base(events)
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
        if (string.IsNullOrEmpty(effName))
        {
            effName = "eff060";
        }

        // ユニットの人数分エフェクトを再生
        int nCnt = 0;
        {
            int uIdx = 0;
            while (uIdx < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount())
            {
                StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(uIdx);
                // The increment comes before the call, so the count includes every started effect.
                // With no units, the wait is skipped and registration happens at once.
                nCnt++;
                SkillExecutorManager.GetInstance().SkillEffectAtPlayerUnit(pUnit, effName,
                    delegate () {
                        nCnt--;
                    });
                ++uIdx;
            }
        }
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
        int param1_no = 1;

        skillResult.bEffective = true;
        // param[1] of 20 gives a recovery multiplier of 1.2.
        skillResult.recMul = 1.0f + pasi.param[param1_no] / 100.0f;
        return skillResult;
    }
}
