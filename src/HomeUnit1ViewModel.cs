/*
 * Holds inspector references for a unit detail view. It covers portrait and icon anchors, name and
 * number texts, element, race, attack attribute and rarity models, and stat texts where HP, ATK
 * and Rec each have base, plus and plus-value arrays. It also holds active and bomb skill texts,
 * bomb range objects, a glow effect model, evolution and favorite objects, and three skill tabs.
 * The file also declares SkillTabStructure, which the HomeUnit1 through HomeUnit4 view models each
 * use for their leader, active and bomb skill tabs.
 */
using System;
using UnityEngine;

public class HomeUnit1ViewModel : MonoBehaviour
{
    [Tooltip("モンスター画像の表示位置")]
    public GameObject UnitAnchor;

    [Tooltip("アイコン画像の表示位置")]
    public GameObject UnitIconAnchor;

    [Tooltip("モンスター氏名用ビューオブジェクト配列要素")]
    public tk2dTextMesh[] MonsterName;

    [Tooltip("モンスターのNoを表示するビューオブジェクト配列要素")]
    public tk2dTextMesh[] NumberText;

    [Tooltip("属性表示要素")]
    public ElementChengeModel ElementModel;

    [Tooltip("パッシブ紋章表示位置")]
    public GameObject[] PassiveAnchor;

    [Tooltip("種族表示モデル")]
    public RaceChangeModel[] RaceModels;

    [Tooltip("攻撃属性表示")]
    public AttackAttributeChangeModel AttackAttribute;

    [Tooltip("レア度表示")]
    public RareCountModel RareModel;

    [Tooltip("現在のレベルビューオブジェクト")]
    public tk2dTextMesh[] Level;

    [Tooltip("コストビューオブジェクト")]
    public tk2dTextMesh[] Cost;

    [Tooltip("現在EXPビューオブジェクト")]
    public tk2dTextMesh[] Exp;

    [Tooltip("現在のHPビューオブジェクト")]
    public tk2dTextMesh[] HP;

    [Tooltip("HP上昇量")]
    public tk2dTextMesh[] HPPlus;

    [Tooltip("HP上昇値")]
    public tk2dTextMesh[] HPPlusValue;

    [Tooltip("攻撃力")]
    public tk2dTextMesh[] ATK;

    [Tooltip("攻撃力上昇量")]
    public tk2dTextMesh[] ATKPlus;

    [Tooltip("攻撃力上昇値")]
    public tk2dTextMesh[] ATKPlusValue;

    [Tooltip("回復力")]
    public tk2dTextMesh[] Rec;

    [Tooltip("回復力上昇量")]
    public tk2dTextMesh[] RecPlus;

    [Tooltip("回復力上昇値")]
    public tk2dTextMesh[] RecPlusValue;

    //--アクティブ--
    [Tooltip("アクティブスキル名")]
    public tk2dTextMesh[] ActiveSkillName;

    [Tooltip("アクティブスキルのCT")]
    public tk2dTextMesh[] ActiveSkillCost;

    [Tooltip("アクティブスキルの威力値")]
    public tk2dTextMesh[] ActiveSkillLevel;

    [Tooltip("アクティブスキルフレーバー")]
    public tk2dTextMesh[] ActiveSkillFlaver;

    //--ボム--
    [Tooltip("ボムスキル名")]
    public tk2dTextMesh[] BombSkillName;

    [Tooltip("ボムスキルの威力値")]
    public tk2dTextMesh[] BombSkillPower;

    [Tooltip("ボムスキルフレーバー")]
    public tk2dTextMesh[] BombSkillFlaver;

    [Tooltip("ボムスキル射程範囲")]
    public GameObject BombSkillRangeRoot;
    /// <summary>
    /// This field has no tooltip of its own; the one above applies only to BombSkillRangeRoot.
    /// </summary>
    public GameObject[] BombSkillRange;

    [Tooltip("モンスター光エフェクトModel")]
    public HomeUnitGlowEffectModel EffectModel;

    [Tooltip("進化ボタンオフ")]
    public GameObject EvolutionButtonOff;

    [Tooltip("モンスターとボタンのエフェクトオブジェクト")]
    public GameObject EffectAnchor;

    [Tooltip("進化ボタンタッチ時エフェクトオブジェクト")]
    public GameObject EvolutionEffectObject;

    [Tooltip("Favoriteオフ")]
    public GameObject FavoriteOff;

    [Tooltip("Favoriteオン")]
    public GameObject FavoriteOn;

    [Tooltip("レベルMAXオブジェクトを表示")]
    public GameObject LevelMaxObject;

    //-----------リーダースキル-----------
    public SkillTabStructure UnitLeaderSkill;
    /// <summary>
    /// ActiveSkill and BombSkill use the same SkillTabStructure shape as UnitLeaderSkill.
    /// </summary>
    public SkillTabStructure ActiveSkill;
    public SkillTabStructure BombSkill;
}

/// <summary>
/// Marked Serializable so Unity shows each tab's root, hit area and on and off objects as nested
/// fields wherever a view model declares one.
/// </summary>
[Serializable]
public class SkillTabStructure
{
    [Tooltip("スキルの親ObjectRoot")]
    public GameObject ObjectRoot;

    [Tooltip("当たり判定")]
    public GameObject TabButton;

    [Tooltip("ボタンオンObject")]
    public GameObject ButtonOn;

    [Tooltip("ボタンオフObject")]
    public GameObject ButtonOff;
}
