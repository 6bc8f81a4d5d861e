/*
 * Defines the common shape of an enemy active skill. Each concrete skill receives the shared event
 * object, exposes an ID and overrides only the steps it needs. Callers use CheckSkillEnable to ask
 * whether the skill can fire, SimulateSkill to run a preview, ExecSkill to perform it with loaded
 * skill data, and GetSkillMul to get the modifiers a registered lasting skill applies. In every
 * default here the checks and actions return false, and GetSkillMul returns a fresh SkillResult.
 */
using System.Collections.Generic;

public abstract class EnemyActiveSkillBase
{
    public enum EnemyActiveSkillID
    {
        None,
    }

    /// <summary>
    /// Skill kind number of the enemy unit master (13 and 14 have no skill).
    /// </summary>
    public enum Kind
    {
        /// <summary>
        /// Values are written explicitly, so skipping 13 and 14 leaves every later member equal to
        /// its kind number.
        /// </summary>
        S000_None = 0,
        S001_PlayerStatusEffect = 1,
        S002_PlayerBombDirectionChange = 2,
        S003_PlayerStatusEffect = 3,
        S004_PlayerNavigationChange = 4,
        S005_PlayerStatusEffect = 5,
        S006_PlayerPowerShieldChange = 6,
        S007_PlayerLimitationEffect = 7,
        S008_PlayerOperateCutInEffect = 8,
        S009_PlayerOperateCircleChange = 9,
        S010_PlayerOperateFunnelOnOff = 10,
        S011_PlayerStatusEffect = 11,
        S012_PlayerStatusEffect = 12,
        S015_PlayerUnitLimitationEffect = 15,
        S016_PlayerUnitLimitationEffect = 16,
        S017_PlayerMonsterEffect = 17,
        S018_PlayerMonsterEffect = 18,
        S019_PlayerMonsterEffect = 19,
        S020_PlayerMonsterEffect = 20,
        S021_PlayerMonsterEffect = 21,
        S022_PlayerStatusEffect = 22,
        S023_PlayerStatusEffect = 23,
        S024_PlayerStatusEffect = 24,
        S025_PlayerStatusEffect = 25,
        S026_PlayerMonsterEffect = 26,
        S027_PlayerMonsterEffect = 27,
        S028_PlayerOperateEffect = 28,
        S029_StoneChange = 29,
        S030_StoneGravityChange = 30,
        S031_StoneSticking = 31,
        S032_PlayerStatusEffect = 32,
        S033_StonePointingAttack = 33,
        S034_PlayerStatusEffect = 34,
        S035_PlayerStatusEffect = 35,
        S036_PlayerStatusEffect = 36,
        S037_PlayerOperateEffect = 37,
        S038_PlayerStatusEffect = 38,
        S039_PlayerStatusEffect = 39,
        S040_PlayerStatusEffect = 40,
        S041_PlayerStatusEffect = 41,
        S042_StoneBombBlock = 42,
        S043_PlayerStatusEffect = 43,
        S044_StoneGravityChange = 44,
    }

    /// <summary>
    /// Set once by the constructor and available to every subclass.
    /// </summary>
    protected EnemyActiveSkillEventClass Events;

    public EnemyActiveSkillBase(EnemyActiveSkillEventClass events)
    {
        Events = events;
        // Starts empty. IntegerArgs hands out this same list, so values added through it are what
        // Initialize reads.
        mIntegerArgs = new List<int>();
    }

    public abstract int ID { get; }

    protected List<int> mIntegerArgs;
    public List<int> IntegerArgs
    {
        get { return mIntegerArgs; }
    }

    /// <summary>
    /// ファイルを読む
    /// </summary>
    /// <returns>次に処理するオフセット</returns>
    public virtual int Read(byte[] buffer, int offset)
    {
        return 0;
    }

    /// <summary>
    /// 読み込んだ値を設定する
    /// </summary>
    public virtual void Initialize()
    {
        // Expects the layout id, count, then count values. For example, {7, 2, 30, 4} gives ID 7
        // and args {30, 4}. A list shorter than count + 2 throws when indexed.
        int n = 0;
        int ID = mIntegerArgs[n]; n++;
        int[] args = new int[mIntegerArgs[n]]; n++;
        for (int i = 0; i < args.Length; ++i)
        {
            args[i] = mIntegerArgs[n];
            n++;
        }
    }

    /// <summary>
    /// 発動条件を満たしているか
    /// </summary>
    public virtual bool CheckSkillEnable(int enemyId, int[] args)
    {
        // By default a skill never reports itself usable.
        bool ret = false;
        return ret;
    }

    /// <summary>
    /// スキルシュミレート 必要ならオーバーライドする
    /// </summary>
    public virtual bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        // The default preview does nothing and returns false.
        bool ret = false;
        return ret;
    }

    /// <summary>
    /// スキルを実行する
    /// </summary>
    public virtual bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        // The default execution does nothing and returns false.
        bool ret = false;
        return ret;
    }

    /// <summary>
    /// スキル効果による変更値を返す
    /// </summary>
    public virtual SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
    {
        // The default carries the field values of a new SkillResult.
        SkillAffectResult.SkillResult ret = new SkillAffectResult.SkillResult();
        return ret;
    }
}
