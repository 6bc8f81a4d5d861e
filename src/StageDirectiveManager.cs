/*
 * Keeps a stage's tracked counts (highest and lowest combo, two kinds of skill use, and continues)
 * in one SaveDirectiveInfo so they can be carried from one scene to the next. Awake creates a
 * zeroed record only if none exists, Initialize swaps in a carried-over record, and GetSaveInfo
 * returns the live instance for the next scene.
 */
using UnityEngine;


/// <summary>
/// ステージ指令を確認するマネージャー
/// 内部管理をしている変数
/// ①最大コンボ数
/// ②最小コンボ数
/// ③属性者スキル数
/// ④アクティブスキル使用数
/// ⑤コンティニュー数
/// </summary>
public class StageDirectiveManager : AbstractManager<StageDirectiveManager>
{
    /// <summary>
    /// Null until Awake or a non-null Initialize runs; every property and method here dereferences
    /// it.
    /// </summary>
    private SaveDirectiveInfo DirectiveInfo;

    #region 現在の所持数確認

    public int MaxCombo
    {
        get { return DirectiveInfo.MaxCombo; }
        private set { DirectiveInfo.MaxCombo = value; }
    }

    public void SetMaxCombo(int count)
    {
        // Stored as given with no comparison; callers decide whether a value beats the current
        // one.
        DirectiveInfo.MaxCombo = count;
    }

    public int MinCombo
    {
        get { return DirectiveInfo.MinCombo; }
        private set { DirectiveInfo.MinCombo = value; }
    }

    public void SetMinCombo(int count)
    {
        DirectiveInfo.MinCombo = count;
    }

    public int RodSkillCount
    {
        get { return DirectiveInfo.RodSkillCount; }
        private set { DirectiveInfo.RodSkillCount = value; }
    }

    public void AddRodSkillCount()
    {
        DirectiveInfo.RodSkillCount++;
    }

    public int ActiveSkillCount
    {
        get { return DirectiveInfo.ActiveSkillCount; }
        private set { DirectiveInfo.ActiveSkillCount = value; }
    }

    public void AddActiveSkillCount()
    {
        DirectiveInfo.ActiveSkillCount++;
    }

    public int ContinueCount
    {
        get { return DirectiveInfo.ContinueCount; }
        private set { DirectiveInfo.ContinueCount = value; }
    }

    public void AddContinueCount()
    {
        DirectiveInfo.ContinueCount++;
    }

    #endregion

    public void Awake()
    {
        // If Initialize already supplied a record, Awake keeps it rather than resetting it to
        // zero.
        if(DirectiveInfo == null)
        {
            //各々の値を初期化
            DirectiveInfo = new SaveDirectiveInfo();
            DirectiveInfo.MaxCombo = 0;
            DirectiveInfo.MinCombo = 0;
            DirectiveInfo.RodSkillCount = 0;
            DirectiveInfo.ActiveSkillCount = 0;
            DirectiveInfo.ContinueCount = 0;
        }
    }
    /// <summary>
    /// シーン跨ぎの時に値を引き継がないと怒られるため
    /// </summary>
    public void Initialize(SaveDirectiveInfo save)
    {
        // A null save is ignored and the current record stays.
        if(save != null){
            DirectiveInfo = save;
        }
    }
    /// <summary>
    /// シーン跨ぎの時に値を引継ぎ
    /// </summary>
    public SaveDirectiveInfo GetSaveInfo()
    {
        // Returns the same object, not a copy, so later changes made here also show in it.
        return DirectiveInfo;
    }
}

/// <summary>
/// Plain holder; all fields start at 0.
/// </summary>
public class SaveDirectiveInfo
{
    public int MaxCombo;
    public int MinCombo;
    public int RodSkillCount;
    public int ActiveSkillCount;
    public int ContinueCount;
}
