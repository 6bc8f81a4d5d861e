using System.Collections.Generic;

/// <summary>
/// Base for enemy active skills; by default a skill is never enabled and does nothing.
/// </summary>
public abstract class EnemyActiveSkillBase
{
    public enum EnemyActiveSkillID
    {
        None,
    }

    protected EnemyActiveSkillEventClass Events;

    public EnemyActiveSkillBase(EnemyActiveSkillEventClass events)
    {
        Events = events;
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
        bool ret = false;
        return ret;
    }

    /// <summary>
    /// スキルシュミレート 必要ならオーバーライドする
    /// </summary>
    public virtual bool SimulateSkill(int enemyId, int[] args, Handler Finish)
    {
        bool ret = false;
        return ret;
    }

    /// <summary>
    /// スキルを実行する
    /// </summary>
    public virtual bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish)
    {
        bool ret = false;
        return ret;
    }

    /// <summary>
    /// スキル効果による変更値を返す
    /// </summary>
    public virtual SkillAffectResult.SkillResult GetSkillMul(EnemyActiveSkillManager.EnemyActiveSkillInfo easi)
    {
        SkillAffectResult.SkillResult ret = new SkillAffectResult.SkillResult();
        return ret;
    }
}
