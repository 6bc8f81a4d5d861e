/*
 * Plays a player effect that defaults to "eff016", then registers a timed active skill with count
 * timing A whose GetSkillMul reduces damage by a percentage. ExecSkill returns true as soon as the
 * coroutine starts, and the coroutine calls Finish after registering.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_044 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_044(PlayerActiveSkillEventClass events) : base(events)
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

    /// <summary>
    /// There is no initial yield, so the effect is started while StartCoroutine runs, before
    /// ExecSkill returns.
    /// </summary>
    IEnumerator ExecSkillCoroutine(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        string effName = asd.effName;
        if (string.IsNullOrEmpty(effName))
        {
            effName = "eff016";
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
        // param[1] is the percentage cut, so 30 gives 1.0 - 0.3 = 0.7 and 100 gives 0.
        skillResult.damageReduceMul = 1.0f - pasi.param[param1_no] / 100.0f;
        return skillResult;
    }
}
