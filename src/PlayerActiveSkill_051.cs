/*
 * Plays an effect on each player unit whose main attribute matches the one-based attribute in
 * args[1]. It then registers a timed skill with count timing A whose GetSkillMul raises recovery
 * by the percentage in param[2]. ExecSkill returns true once the coroutine starts, and the
 * coroutine calls Finish after registering.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_051 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_051(PlayerActiveSkillEventClass events) : base(events)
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
        int param2_no = 1;
        int attr = asd.args[param2_no] - 1; // 選択属性
        if (string.IsNullOrEmpty(effName))
        {
            // args[1] of 2 gives attr 1 and "eff062". Attributes outside 0 to 4 leave effName as
            // it was given.
            switch (attr)
            {
                case 0:
                    effName = "eff061";
                    break;
                case 1:
                    effName = "eff062";
                    break;
                case 2:
                    effName = "eff063";
                    break;
                case 3:
                    effName = "eff064";
                    break;
                case 4:
                    effName = "eff065";
                    break;
            }
        }

        // 属性指定のユニットがスキルを発動
        int nCnt = 0;
        {
            int uIdx = 0;
            while (uIdx < StagePlayerMonsterManager.GetInstance().GetPlayerMonstersCount())
            {
                StagePlayerMonsterManager.MonsterStatus pUnit = StagePlayerMonsterManager.GetInstance().GetPlayerUnit(uIdx);
                // Only units of the selected attribute get the effect and are counted. If none
                // match, nCnt stays 0 and registration happens without waiting.
                if (pUnit.mainParam.attr == attr)
                {
                    nCnt++;
                    SkillExecutorManager.GetInstance().SkillEffectAtPlayerUnit(pUnit, effName,
                        delegate () {
                            nCnt--;
                        });
                }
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
        int param2_no = 2;

        skillResult.bEffective = true;
        // param[2] of 30 gives a recovery multiplier of 1.3. param[1], the attribute, is not read
        // here.
        skillResult.recMul = 1.0f + pasi.param[param2_no] / 100.0f;
        return skillResult;
    }
}
