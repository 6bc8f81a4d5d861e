/*
 * Concrete enemy active skills, one class for each of skills 000 to 012, each turning its integer
 * args into calls on the stage managers. Drop skills ask SkillExecutorManager for the indexes of
 * drops with one attribute and convert them. Attack skills derive damage from the enemy's attack
 * or the player's HP and pass it to EnemyUnitAttacksPlayer_CalcSkill. Lasting skills play an
 * effect on the enemy, register with EnemyActiveSkillManager and later supply multipliers through
 * GetSkillMul. SimulateSkill passes a null effect name and the simulation flag, while ExecSkill
 * passes the data's effect name; attribute args are one-based and shifted down by one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps every base default, so it never reports itself usable and performs nothing.
/// </summary>
public class EnemyActiveSkill_000 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_000(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }
}

public class EnemyActiveSkill_001 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_001(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// No precondition is checked; the skill can always fire.
    /// </summary>
    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        // The preview passes a null effect name and sets bSimulation to true.
        return AttackToPlayer(enemyId, args, null, Finish, true);
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        return AttackToPlayer(enemyId, esd.args, esd.effName, Finish);
    }

    /// <summary>
    /// Damage is the enemy's attack times args[0] percent, scaled by any active attack multiplier
    /// and truncated. For example, atk 1200 with args[0] 150 gives 1800, and atkMul 1.5 makes it
    /// 2700. args[1] 3 becomes attribute 2.
    /// </summary>
    bool AttackToPlayer(int enemyId, int[] args, string effName, Handler Finish, bool bSimulation = false)
    {
        bool ret = true;

        WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

        float raw_attack = enemy.atk * (float)args[0] / 100.0f;
        // Gets the attack multiplier in effect for this enemy, such as the one skill 012 supplies.
        // The callback passed here is empty.
        SkillAffectResult.SkillResult skill_mul = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(enemyId, () => { return; });
        if (skill_mul.atkMul != 1.0f)
        {
            raw_attack *= skill_mul.atkMul;
        }

        // The cast truncates toward zero, so 2699.9 becomes 2699.
        int attack = (int)raw_attack;
        int attr = args[1] - 1;

        ret = AbstractManager<SkillExecutorManager>.GetInstance().EnemyUnitAttacksPlayer_CalcSkill(enemyId, attack, attr, 1, effName, Finish, bSimulation);
        return ret;
    }
}

public class EnemyActiveSkill_002 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_002(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        return AttackToPlayer(enemyId, args, null, Finish, true);
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        return AttackToPlayer(enemyId, esd.args, esd.effName, Finish);
    }

    /// <summary>
    /// Fixed damage: args[0] is the attack value as it stands, with no enemy attack or multiplier.
    /// For example, args {500, 2} deals 500 with attribute 1.
    /// </summary>
    bool AttackToPlayer(int enemyId, int[] args, string effName, Handler Finish, bool bSimulation = false)
    {
        bool ret = true;

        WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

        float raw_attack = args[0];

        int attack = (int)raw_attack;
        int attr = args[1] - 1;

        ret = AbstractManager<SkillExecutorManager>.GetInstance().EnemyUnitAttacksPlayer_CalcSkill(enemyId, attack, attr, 1, effName, Finish, bSimulation);
        return ret;
    }
}

public class EnemyActiveSkill_003 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_003(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// Usable only when at least one drop has attribute args[0] − 1. The true flag passed here is
    /// also used by the preview, while ExecSkill passes false.
    /// </summary>
    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;

        int beforeAttr = args[0] - 1;
        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, true);
        if (findIndexes.Count == 0)
        {
            ret = false;
        }
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        bool ret = true;

        int beforeAttr = args[0] - 1;
        int afterAttr = args[1] - 1;

        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, true);
        // With no matching drops the method returns false and does not pass Finish on.
        if (findIndexes.Count > 0)
        {
            ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropAttr_ExecSkill(findIndexes, afterAttr, null, Finish, true);
        }
        else
        {
            ret = false;
        }

        return ret;
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        bool ret = true;

        int beforeAttr = esd.args[0] - 1;
        int afterAttr = esd.args[1] - 1;

        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, false);
        if (findIndexes.Count > 0)
        {
            ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropAttr_ExecSkill(findIndexes, afterAttr, esd.effName, Finish, false);
        }
        else
        {
            ret = false;
        }

        return ret;
    }
}

/// <summary>
/// Converts drops as skill 003 does, then attacks. The args layout is before attribute, after
/// attribute, attack percent and attack attribute, and both steps receive the same Finish.
/// </summary>
public class EnemyActiveSkill_004 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_004(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        bool ret = true;

        int beforeAttr = args[0] - 1;
        int afterAttr = args[1] - 1;

        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, true);
        if (findIndexes.Count > 0)
        {
            ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropAttr_ExecSkill(findIndexes, afterAttr, null, Finish, true);
        }
        else
        {
            ret = false;
        }

        // The method returns the attack call's result, whatever the conversion returned.
        ret = AttackToPlayer_3_4(enemyId, args, null, Finish, true);
        return ret;
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        bool ret = true;

        int beforeAttr = esd.args[0] - 1;
        int afterAttr = esd.args[1] - 1;

        // Conversion and attack use the same effect name from the data.
        string changeEffName = esd.effName;
        string atkEffName = esd.effName;

        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, false);
        if (findIndexes.Count > 0)
        {
            ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropAttr_ExecSkill(findIndexes, afterAttr, changeEffName, Finish, false);
        }
        else
        {
            ret = false;
        }

        ret = AttackToPlayer_3_4(enemyId, esd.args, atkEffName, Finish);
        return ret;
    }

    /// <summary>
    /// Uses the same formula as skill 001 but reads args[2] and args[3]. For example, atk 1000 with
    /// args[2] 80 and args[3] 4 deals 800 with attribute 3.
    /// </summary>
    bool AttackToPlayer_3_4(int enemyId, int[] args, string effName, Handler Finish, bool bSimulation = false)
    {
        bool ret = true;

        WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

        float raw_attack = enemy.atk * (float)args[2] / 100.0f;
        SkillAffectResult.SkillResult skill_mul = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(enemyId, () => { return; });
        if (skill_mul.atkMul != 1.0f)
        {
            raw_attack *= skill_mul.atkMul;
        }

        int attack = (int)raw_attack;
        int attr = args[3] - 1;

        ret = AbstractManager<SkillExecutorManager>.GetInstance().EnemyUnitAttacksPlayer_CalcSkill(enemyId, attack, attr, 1, effName, Finish, bSimulation);
        return ret;
    }
}

/// <summary>
/// Changes the type of matching drops. The args layout is before attribute, after attribute, after
/// type; the type is passed unshifted.
/// </summary>
public class EnemyActiveSkill_005 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_005(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// Same precondition as skill 003: at least one drop of attribute args[0] − 1 must exist.
    /// </summary>
    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;

        int beforeAttr = args[0] - 1;

        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, true);
        if (findIndexes.Count == 0)
        {
            ret = false;
        }

        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        bool ret = true;

        int beforeAttr = args[0] - 1;
        int afterAttr = args[1] - 1;
        int afterType = args[2];

        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, true);
        if (findIndexes.Count > 0)
        {
            ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropType_ExecSkill(findIndexes, afterAttr, afterType, null, Finish, true);
        }
        else
        {
            ret = false;
        }

        return ret;
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        bool ret = true;

        int beforeAttr = esd.args[0] - 1;
        int afterAttr = esd.args[1] - 1;
        int afterType = esd.args[2];

        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, false);
        if (findIndexes.Count > 0)
        {
            ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropType_ExecSkill(findIndexes, afterAttr, afterType, esd.effName, Finish, false);
        }
        else
        {
            ret = false;
        }

        return ret;
    }
}

/// <summary>
/// Combines skill 005's type change with an attack using args[3] percent and attribute args[4] − 1.
/// </summary>
public class EnemyActiveSkill_006 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_006(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        bool ret = true;

        int beforeAttr = args[0] - 1;
        int afterAttr = args[1] - 1;
        int afterType = args[2];

        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, true);
        if (findIndexes.Count > 0)
        {
            ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropType_ExecSkill(findIndexes, afterAttr, afterType, null, Finish, true);
        }
        else
        {
            ret = false;
        }

        // The method returns the attack call's result, whatever the type change returned.
        ret = AttackToPlayer_4_5(enemyId, args, null, Finish, true);
        return ret;
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        bool ret = true;

        int beforeAttr = esd.args[0] - 1;
        int afterAttr = esd.args[1] - 1;
        int afterType = esd.args[2];

        string changeEffName = esd.effName;
        string atkEffName = esd.effName;

        List<int> findIndexes = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(beforeAttr, false);
        if (findIndexes.Count > 0)
        {
            ret = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropType_ExecSkill(findIndexes, afterAttr, afterType, changeEffName, Finish, false);
        }
        else
        {
            ret = false;
        }

        ret = AttackToPlayer_4_5(enemyId, esd.args, atkEffName, Finish);
        return ret;
    }

    /// <summary>
    /// For example, atk 900 with args[3] 200 gives 1800 before any multiplier, and args[4] 1
    /// becomes attribute 0.
    /// </summary>
    bool AttackToPlayer_4_5(int enemyId, int[] args, string effName, Handler Finish, bool bSimulation = false)
    {
        bool ret = true;

        WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

        float raw_attack = enemy.atk * (float)args[3] / 100.0f;
        SkillAffectResult.SkillResult skill_mul = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(enemyId, () => { return; });
        if (skill_mul.atkMul != 1.0f)
        {
            raw_attack *= skill_mul.atkMul;
        }

        int attack = (int)raw_attack;
        int attr = args[4] - 1;

        ret = AbstractManager<SkillExecutorManager>.GetInstance().EnemyUnitAttacksPlayer_CalcSkill(enemyId, attack, attr, 1, effName, Finish, bSimulation);
        return ret;
    }
}

/// <summary>
/// A lasting skill. ExecSkill returns true at once, and Finish is called only after the effect on
/// the enemy ends and the skill is registered. The preview returns true without calling Finish.
/// </summary>
public class EnemyActiveSkill_007 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_007(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        bool ret = true;
        return ret;
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        bool ret = true;

        // The coroutine runs on SkillExecutorManager because this plain class can't start
        // coroutines itself.
        AbstractManager<SkillExecutorManager>.GetInstance().StartCoroutine(ExecSkillCoroutine(enemyId, esd, Finish));
        return ret;
    }

    IEnumerator ExecSkillCoroutine(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        // The first yield defers all work by one frame, so ExecSkill has already returned before
        // anything plays.
        yield return 0;

        WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

        string effName = esd.effName;
        // A null or empty effect name falls back to a fixed default.
        if (effName == null || effName.Length == 0)
        {
            effName = "eff016";
        }
        bool bWait = true;
        AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtEnemy(enemy, effName, () =>
        {
            bWait = false;
        });
        // Polls each frame until SkillEffectAtEnemy reports the effect finished.
        while (bWait)
        {
            yield return 0;
        }

        int kind_id = esd.kind_id;
        // args[0] is the turn count. The enemy registers the skill on itself, and the whole args
        // array is stored with it.
        int nTurnCount = esd.args[0];
        int targetEnemyId = enemyId;
        AbstractManager<EnemyActiveSkillManager>.GetInstance().RegisterActiveSkill(enemyId, targetEnemyId, kind_id, esd.args, nTurnCount);

        Finish();

        yield break;
    }

    /// <summary>
    /// param[1] is read as a percentage cut: 30 gives damageReduceMul 0.7, and 100 gives 0.
    /// </summary>
    public override SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
    {
        SkillAffectResult.SkillResult ret = new SkillAffectResult.SkillResult();

        int d = 1;

        ret.bEffective = true;
        ret.damageReduceMul = 1.0f - easi.param[d] / 100.0f;

        return ret;
    }
}

/// <summary>
/// Works like skill 007, but the default effect depends on attribute args[1] − 1 and the reduction
/// reads param[2].
/// </summary>
public class EnemyActiveSkill_008 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_008(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        bool ret = true;
        return ret;
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        bool ret = true;
        AbstractManager<SkillExecutorManager>.GetInstance().StartCoroutine(ExecSkillCoroutine(enemyId, esd, Finish));
        return ret;
    }

    IEnumerator ExecSkillCoroutine(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        yield return 0;

        WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

        string effName = esd.effName;
        if (effName == null || effName.Length == 0)
        {
            // Attributes 0 to 4 each pick their own default. Any other value leaves effName null
            // or empty, and it is passed on as it is.
            int e_attr = esd.args[1] - 1;
            switch (e_attr)
            {
                case 0:
                    effName = "eff017";
                    break;
                case 1:
                    effName = "eff018";
                    break;
                case 2:
                    effName = "eff019";
                    break;
                case 3:
                    effName = "eff020";
                    break;
                case 4:
                    effName = "eff021";
                    break;
            }
        }
        bool bWait = true;
        AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtEnemy(enemy, effName, () =>
        {
            bWait = false;
        });
        while (bWait)
        {
            yield return 0;
        }

        int kind_id = esd.kind_id;
        int nTurnCount = esd.args[0];
        int targetEnemyId = enemyId;
        AbstractManager<EnemyActiveSkillManager>.GetInstance().RegisterActiveSkill(enemyId, targetEnemyId, kind_id, esd.args, nTurnCount);

        Finish();

        yield break;
    }

    public override SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
    {
        SkillAffectResult.SkillResult ret = new SkillAffectResult.SkillResult();

        int d = 2;

        ret.bEffective = true;
        // For example, param[2] 50 gives a damageReduceMul of 0.5.
        ret.damageReduceMul = 1.0f - easi.param[d] / 100.0f;

        return ret;
    }
}

/// <summary>
/// Heals this enemy by a factor of args[0] / 100.
/// </summary>
public class EnemyActiveSkill_009 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_009(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        return RecoverHp(enemyId, args, null, Finish, true);
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        return RecoverHp(enemyId, esd.args, esd.effName, Finish);
    }

    bool RecoverHp(int enemyId, int[] args, string effName, Handler Finish, bool bSimulation = false)
    {
        bool ret = true;

        // Dividing by 100.0f keeps the fraction, so args[0] 25 gives 0.25, not 0.
        float multi = (float)(args[0] / 100.0f);
        ret = AbstractManager<SkillExecutorManager>.GetInstance().EnemyUnitRecovers_CalcSkill(enemyId, multi, effName, Finish, bSimulation);
        return ret;
    }
}

/// <summary>
/// Takes the same factor as skill 009 but goes through EnemyUnitRecoversAll_CalcSkill.
/// </summary>
public class EnemyActiveSkill_010 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_010(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        return RecoverHp(enemyId, args, null, Finish, true);
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        return RecoverHp(enemyId, esd.args, esd.effName, Finish);
    }

    bool RecoverHp(int enemyId, int[] args, string effName, Handler Finish, bool bSimulation = false)
    {
        bool ret = true;

        float multi = (float)(args[0] / 100.0f);
        ret = AbstractManager<SkillExecutorManager>.GetInstance().EnemyUnitRecoversAll_CalcSkill(enemyId, multi, effName, Finish, bSimulation);
        return ret;
    }
}

public class EnemyActiveSkill_011 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_011(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        return AttackToPlayer(enemyId, args, null, Finish, true);
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        return AttackToPlayer(enemyId, esd.args, esd.effName, Finish);
    }

    bool AttackToPlayer(int enemyId, int[] args, string effName, Handler Finish, bool bSimulation = false)
    {
        bool ret = true;

        WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

        // Damage comes from the player's current HP, not the enemy's attack. For example, HP 3000
        // with args[0] 20 deals 600, with no attack multiplier applied.
        float raw_attack = AbstractManager<StagePlayerManager>.GetInstance().GetHP() * (float)args[0] / 100.0f;

        int attack = (int)raw_attack;
        // The enemy's own attribute is used unshifted, unlike the one-based args in other skills.
        int attr = enemy.attr;

        ret = AbstractManager<SkillExecutorManager>.GetInstance().EnemyUnitAttacksPlayer_CalcSkill(enemyId, attack, attr, 1, effName, Finish, bSimulation);
        return ret;
    }
}

/// <summary>
/// A lasting attack boost, registered the same way as skill 007 with its own default effect.
/// </summary>
public class EnemyActiveSkill_012 : EnemyActiveSkillBase
{
    public EnemyActiveSkill_012(EnemyActiveSkillEventClass events) : base(events)
    {
    }

    public override int ID
    {
        get
        {
            return 0;
        }
    }

    public override bool CheckSkillEnable(int enemyId, int[] args)
    {
        bool ret = true;
        return ret;
    }

    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        bool ret = true;
        return ret;
    }

    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        bool ret = true;

        AbstractManager<SkillExecutorManager>.GetInstance().StartCoroutine(ExecSkillCoroutine(enemyId, esd, Finish));
        return ret;
    }

    IEnumerator ExecSkillCoroutine(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        yield return 0;

        WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

        string effName = esd.effName;
        if (effName == null || effName.Length == 0)
        {
            effName = "eff027";
        }
        bool bWait = true;
        AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtEnemy(enemy, effName, () =>
        {
            bWait = false;
        });
        while (bWait)
        {
            yield return 0;
        }

        int kind_id = esd.kind_id;
        // The turn count is args[0], and the skill targets the casting enemy itself.
        int nTurnCount = esd.args[0];
        int targetEnemyId = enemyId;
        AbstractManager<EnemyActiveSkillManager>.GetInstance().RegisterActiveSkill(enemyId, targetEnemyId, kind_id, esd.args, nTurnCount);

        Finish();

        yield break;
    }

    public override SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
    {
        SkillAffectResult.SkillResult ret = new SkillAffectResult.SkillResult();

        int d = 1;

        ret.bEffective = true;
        // param[1] is a percentage factor: 150 gives atkMul 1.5. Skills 001, 004 and 006 read
        // atkMul from GetEnemyActiveSkillMul.
        ret.atkMul = easi.param[d] / 100.0f;

        return ret;
    }
}
