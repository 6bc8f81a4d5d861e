/*
 * Holds references for a unit view that shows a main unit and a sub unit. The level, cost, ATK and
 * level-max objects are split into Main and Sub fields, while HP and Rec and their plus fields
 * appear once. Unlike the other unit views, it adds a bomb skill CT text and has no favorite
 * objects, no EXP text and no ATK plus fields.
 */
using UnityEngine;

public class HomeUnit3ViewModel : MonoBehaviour
{
    //--基本情報--
    [Tooltip("モンスター画像の表示位置")]
    public GameObject UnitStandAnchor;

    [Tooltip("アイコン画像の表示位置")]
    public GameObject UnitMainIconAnchor;

    [Tooltip("更新予定なし")]
    public GameObject UnitSubIconAnchor;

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

    [Tooltip("メインモンスターのレベルビューオブジェクト")]
    public tk2dTextMesh[] Main_Level;

    [Tooltip("サブモンスターのレベルビューオブジェクト")]
    public tk2dTextMesh[] Sub_Level;

    [Tooltip("メインモンスターのコストビューオブジェクト")]
    public tk2dTextMesh[] Main_Cost;

    [Tooltip("サブモンスターのコストビューオブジェクト")]
    public tk2dTextMesh[] Sub_Cost;

    [Tooltip("攻撃力")]
    public tk2dTextMesh[] Main_ATK;

    /// <summary>
    /// Main_ATK and Sub_ATK carry the same tooltip text, so in the inspector only the field names
    /// tell them apart.
    /// </summary>
    [Tooltip("攻撃力")]
    public tk2dTextMesh[] Sub_ATK;

    [Tooltip("回復力")]
    public tk2dTextMesh[] Rec;

    [Tooltip("回復力上昇量")]
    public tk2dTextMesh[] RecPlus;

    [Tooltip("回復力上昇値")]
    public tk2dTextMesh[] RecPlusValue;

    [Tooltip("現在のHPビューオブジェクト")]
    public tk2dTextMesh[] HP;

    [Tooltip("HP上昇量")]
    public tk2dTextMesh[] HPPlus;

    [Tooltip("HP上昇値")]
    public tk2dTextMesh[] HPPlusValue;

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

    /// <summary>
    /// A bomb skill CT text that the other unit views do not declare.
    /// </summary>
    [Tooltip("ボムスキルのCT")]
    public tk2dTextMesh[] BombSkillCost;

    [Tooltip("ボムスキルフレーバー")]
    public tk2dTextMesh[] BombSkillFlaver;

    [Tooltip("ボムスキル射程範囲")]
    public GameObject BombSkillRangeRoot;
    /// <summary>
    /// This field has no tooltip; the attribute above applies only to BombSkillRangeRoot.
    /// </summary>
    public GameObject[] BombSkillRange;


    [Tooltip("モンスターとボタンのエフェクトオブジェクト")]
    public GameObject EffectAnchor;

    [Tooltip("レベルMAXオブジェクトを表示")]
    public GameObject MainLevelMaxObject;

    /// <summary>
    /// Its tooltip matches MainLevelMaxObject's; only the Sub prefix marks it as the sub unit's
    /// object.
    /// </summary>
    [Tooltip("レベルMAXオブジェクトを表示")]
    public GameObject SubLevelMaxObject;

    //-----------リーダースキル-----------
    public SkillTabStructure UnitLeaderSkill;
    public SkillTabStructure ActiveSkill;
    public SkillTabStructure BombSkill;


    //-----------Favoriteはない為-----------
}
