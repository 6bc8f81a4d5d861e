/*
 * Plays a player effect, then registers a timed active skill whose GetSkillMul sets the attack
 * attribute. ExecSkill only starts a coroutine and returns true at once. The coroutine waits a
 * frame and chooses a default effect from args[1] if none is set. It then waits for the effect
 * callback, registers with args[0] as the turn count and count timing A, and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;

public class PlayerActiveSkill_040 : PlayerActiveSkillBase
{
    public PlayerActiveSkill_040(PlayerActiveSkillEventClass events) : base(events)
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
        // true here means only that the coroutine has started. Finish is called later, from the
        // coroutine.
        SkillExecutorManager.GetInstance().StartCoroutine(ExecSkillCoroutine(unitIdx, asd, Finish));
        return bResult;
    }

    IEnumerator ExecSkillCoroutine(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
    {
        yield return 0;

        string effName = asd.effName;
        if (string.IsNullOrEmpty(effName))
        {
            int param2_no = 1;
            int e_attr = asd.args[param2_no] - 1;
            // This maps one-based args[1] to an effect: args[1] of 3 gives e_attr 2 and "eff009".
            // Values outside 0 to 4 leave effName as it was.
            switch (e_attr)
            {
                case 0:
                    effName = "eff007";
                    break;
                case 1:
                    effName = "eff008";
                    break;
                case 2:
                    effName = "eff009";
                    break;
                case 3:
                    effName = "eff010";
                    break;
                case 4:
                    effName = "eff011";
                    break;
            }
        }

        bool bWait = true;
        SkillExecutorManager.GetInstance().SkillEffectAtPlayer(effName,
            delegate () {
                bWait = false;
            });
        // Polls once per frame, and Finish is reached only after the effect callback clears bWait.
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
        // param[1] is one-based here as well, so 1 yields attribute 0.
        skillResult.pAtkAttr = pasi.param[param1_no] - 1;
        return skillResult;
    }
}
