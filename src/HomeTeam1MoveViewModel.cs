/*
 * Component with no methods that holds inspector references for a party information view. It
 * covers per-unit stat texts, where HP, ATK and REC each come as a base, plus and plus-value
 * array, along with rarity and element models and the monster and stand anchors. It also holds
 * party totals for HP, ATK and cost, a rod block with element, skill, rank and power fields, and a
 * level-max object.
 */
using UnityEngine;

/// <summary>
/// 共通パーティ情報V1の動的ビューモデル
/// </summary>
public class HomeTeam1MoveViewModel : MonoBehaviour
{
    [Tooltip("モンスター氏名")]
    public tk2dTextMesh[] UnitName;

    [Tooltip("モンスターNo")]
    public tk2dTextMesh[] UnitNo;

    [Tooltip("モンスターEXP")]
    public tk2dTextMesh[] EXP;

    [Tooltip("モンスターCOST")]
    public tk2dTextMesh[] Cost;

    [Tooltip("モンスターレベル")]
    public tk2dTextMesh[] Level;

    [Tooltip("モンスターHP")]
    public tk2dTextMesh[] HP;

    [Tooltip("モンスターHPプラス")]
    public tk2dTextMesh[] HPPlus;

    [Tooltip("モンスターHPプラス値")]
    public tk2dTextMesh[] HPPlusValue;

    [Tooltip("モンスターATK")]
    public tk2dTextMesh[] ATK;

    [Tooltip("モンスターATKプラス")]
    public tk2dTextMesh[] ATKPlus;

    [Tooltip("モンスターATKプラス値")]
    public tk2dTextMesh[] ATKPlusValue;

    [Tooltip("モンスターREC")]
    public tk2dTextMesh[] REC;

    [Tooltip("モンスターRECプラス")]
    public tk2dTextMesh[] RECPlus;

    [Tooltip("モンスターRECプラス値")]
    public tk2dTextMesh[] RECPlusValue;

    [Tooltip("レア度の★")]
    public RareCountModel RareValueModel;

    [Tooltip("モンスター属性紋章")]
    public ElementChengeModel UnitElement;

    [Tooltip("モンスター画像の表示位置")]
    public GameObject[] MonsterAnchors;

    [Tooltip("モンスター立ち絵の表示位置")]
    public GameObject MonsterStandAnchor;

    [Tooltip("HP合計テキスト")]
    public tk2dTextMesh[] AllHP;

    [Tooltip("ATK合計テキスト")]
    public tk2dTextMesh[] AllATK;

    //武器
    [Tooltip("武器情報の表示位置")]
    public GameObject RodAnchor;

    /// <summary>
    /// Kept separate from UnitElement above: that field marks the monster's element, and this one
    /// marks the rod's.
    /// </summary>
    [Tooltip("属性マーク")]
    public ElementChengeModel RodElement;

    [Tooltip("スキル名")]
    public tk2dTextMesh[] RodSkillName;

    [Tooltip("スキル威力")]
    public tk2dTextMesh[] RodSkillFraver;

    /// <summary>
    /// The Tooltip attribute applies only to RankBaseObject, so RankObject and RodRank below show
    /// no tooltip in the inspector.
    /// </summary>
    [Tooltip("武器ランク")]
    public GameObject RankBaseObject;
    public GameObject RankObject;
    public tk2dTextMesh[] RodRank;

    [Tooltip("武器威力")]
    public tk2dTextMesh[] RodPower;

    [Tooltip("コスト合計テキスト")]
    public tk2dTextMesh[] AllCost;

    [Tooltip("進化済みのObject")]
    public GameObject LevelMaxObject;
}
