/*
 * Base for passive-skill requirement checks. Each subclass reports an ID from the nested enum and
 * overrides only the check hooks its condition needs. It reads its settings from an integer list
 * filled at construction. The hooks take a player unit with a main/sub selector, linked drops, an
 * enemy, or an incoming attack attribute. A hook a subclass leaves alone answers false, so a
 * requirement can pass only where it is overridden.
 */
using System.Collections.Generic;

public abstract class PlayerPassiveSkillRequirementBase
{

    /// <summary>
    /// Subclasses cast one of these values to int for ID, and some values are returned by more than
    /// one subclass, so an ID alone does not pick out a class.
    /// </summary>
    protected enum PassiveSkillRequirementID
    {
        None = 0,
        ByAttributeDropAtActiveUnit = 1,    // 発動属性の宝石をつなげた時（属性:単属性・属性数）
        ByDropCount = 2,                    // 指定の個数つなげた時（個数）
        ByDropCountForAttr = 3,             // 発動:ユニットの属性(単属性に対応)
        ByDropTwoAttributes = 4,            // 指定した2色の宝石をつなげた時（属性値の配列）
        ByDropAttributeCount = 5,           // 指定属性数分つなげた時（個数）
        ByAttributeDropCount = 6,           // 指定属性をつなげて指定個数以上（属性と個数）
        ByDropCountUnder = 7,               // 指定の個数以下つなげた時（個数）
        Always = 8,                         // 常時
        UnitAttr_1 = 9,                     // 指定属性のユニット(単属性)
        UnitAttr_2 = 10,                    // 指定属性のユニット(複属性)
        UnitType_1 = 11,                    // 指定タイプのユニット(タイプ1)
        UnitType_2 = 12,                    // 指定タイプのユニット(タイプ2)
        PartyAttrCount = 13,                // パーティユニットの属性数に依存
        PlayerHpMax = 14,                   // プレイヤーのHPが最大時
        PlayerHpMaxForAttr = 15,            // 指定属性のユニットでプレイヤーMAX時
        PlayerHpOver = 16,                  // プレイヤーのHPが指定％以上時
        PlayerHpUnder = 17,                 // プレイヤーのHPが指定％以下時
        PlayerFerverMode = 18,              // プレイヤーがフィーバーモード時
        UnitAttackType_2 = 19,              // 指定攻撃タイプのユニット(複属性) 三国志用
        UnitMyself = 20,                    // 自分自身が生存時
        EnemyAttr_1 = 21,                   // 指定属性の敵(単属性)
        EnemyAttr_2 = 22,                   // 指定属性の敵(複属性)
        PlayerAttr_2 = 23,                  // 指定属性の攻撃を受けた時(複属性)
    }

    /// <summary>
    /// Settings are indexed directly by subclasses, so a requirement that reads index 1 needs at
    /// least two entries or the list indexer throws.
    /// </summary>
    protected List<int> mIntegerArgs;
    protected int m_UnitID = 0;

    public PlayerPassiveSkillRequirementBase(int unitId, int[] args)
    {
        m_UnitID = unitId;
        // A fresh list is filled one element at a time, so later changes to the caller's array do
        // not reach the checks; a null array throws at args.Length.
        mIntegerArgs = new List<int>();
        for (int i = 0; i < args.Length; ++i)
        {
            mIntegerArgs.Add(args[i]);
        }

    }

    public List<int> IntegerArgs
    {
        get { return this.mIntegerArgs; }
    }

    public abstract int ID
    {
        get;
    }

    //発動条件判定
    //ユニットの属性条件　フィールドに出る前の確認
    public virtual bool CheckRequirementPlayerUnit(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub)
    {
        // Default for every hook: false, so a subclass passes only in the checks it overrides.
        return false;
    }
    //ドロップした宝石の検査　フィールドに出る前の確認
    public virtual bool CheckRequirementAfter(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, TouchColliderInfo[] linkedDrops)
    {
        return false;
    }
    //攻撃時の条件検査
    public virtual bool CheckRequirementVsEnemy(StagePlayerMonsterManager.MonsterStatus targetPUnit, int mainsub, WavEnemyManager.EnemyStatus enemy)
    {
        return false;
    }

    //敵ユニットの属性条件　フィールドに出る前の確認
    public virtual bool CheckRequirementEnemyUnit(WavEnemyManager.EnemyStatus targetEUnit)
    {
        return false;
    }

    //攻撃を受けた時の条件検査
    public virtual bool CheckRequirementVsPlayer(WavEnemyManager.EnemyStatus targetEUnit, int atkAttr)
    {
        return false;
    }
    //ドロップした宝石の検査　ダメージを受けた後の確認
    public virtual bool CheckRequirementVsPlayerAfter(WavEnemyManager.EnemyStatus targetEUnit, TouchColliderInfo[] linkedDrops)
    {
        return false;
    }

}
