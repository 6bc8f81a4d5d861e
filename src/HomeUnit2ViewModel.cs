/*
 * Uses the same reference layout as HomeUnit1ViewModel, with a few differences. It has
 * UnitStandAnchor instead of UnitAnchor and adds a FavoriteIcon. It has no glow effect model and
 * no evolution button or evolution effect objects. Its level-max field is named LevelMaxObjext.
 * Three SkillTabStructure fields hold the leader, active and bomb skill tabs.
 */
using UnityEngine;

public class HomeUnit2ViewModel : MonoBehaviour
{
    //--基本情報--
    [Tooltip("モンスター画像の表示位置")]
    public GameObject UnitStandAnchor;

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

    /// <summary>
    /// HP, ATK and Rec each come as three arrays: the current value, the plus amount and the plus
    /// value.
    /// </summary>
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
    /// This field has no tooltip; the tooltip above belongs only to BombSkillRangeRoot.
    /// </summary>
    public GameObject[] BombSkillRange;


    [Tooltip("モンスターとボタンのエフェクトオブジェクト")]
    public GameObject EffectAnchor;

    [Tooltip("一覧画面では表示しない")]
    public GameObject FavoriteIcon;

    [Tooltip("Favoriteオフ")]
    public GameObject FavoriteOff;

    [Tooltip("Favoriteオン")]
    public GameObject FavoriteOn;

    [Tooltip("最大進化済ボタンオフ")]
    public GameObject LevelMaxObjext;

    //-----------リーダースキル-----------
    public SkillTabStructure UnitLeaderSkill;
    /// <summary>
    /// SkillTabStructure is declared in HomeUnit1ViewModel.cs and shared with that view.
    /// </summary>
    public SkillTabStructure ActiveSkill;
    public SkillTabStructure BombSkill;
}
