/*
 * Plays a player effect that defaults to "eff076", then registers a timed active skill with count
 * timing B. While that skill is active, GetSkillMul adds a counterattack entry. ExecSkill returns
 * true right after starting the coroutine. The coroutine waits one frame, waits for the effect
 * callback, registers with args[0] as the turn count and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_042 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_042(PlayerActiveSkillEventClass events) : base(events)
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
            effName = "eff076";
        }

        bool bWait = true;
        SkillExecutorManager.GetInstance().SkillEffectAtPlayer(effName,
            delegate () {
                bWait = false;
            });
        // Finish runs only after the effect callback has cleared bWait.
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
        int param1_no = 1;
        int param2_no = 2;

        skillResult.bEffective = true;
        int attr = pasi.param[param1_no] - 1;
        // param[2] is a percentage, so 150 gives a multiplier of 1.5.
        float bairitsu = pasi.param[param2_no] / 100.0f;

        // The registered info holds a unit ID, so the unit's current slot index is looked up each
        // time the result is built.
        int unitIdx = StagePlayerMonsterManager.GetInstance().GetPlayerUnitIndexByUnitID(pasi.unitID);
        SkillAffectResult.PlayerCounterattack pec = new SkillAffectResult.PlayerCounterattack(unitIdx, attr, bairitsu);
        skillResult.peCounterattacksAtDamage.Add(pec);

        return skillResult;
    }
}
