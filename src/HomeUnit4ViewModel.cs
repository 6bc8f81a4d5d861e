/*
 * Holds references for a unit view that shows only current stats. It has no passive anchors, no
 * plus or plus-value texts for HP, ATK or Rec, and no favorite or level-max objects. It adds
 * fields for a profile button root, an off object and a touch effect. Its bomb range root is named
 * BombSkillRoot, where the other unit views use BombSkillRangeRoot.
 */
using UnityEngine;

public class HomeUnit4ViewModel : MonoBehaviour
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


    [Tooltip("攻撃力")]
    public tk2dTextMesh[] ATK;


    [Tooltip("回復力")]
    public tk2dTextMesh[] Rec;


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
    public GameObject BombSkillRoot;
    /// <summary>
    /// This field has no tooltip; the one above applies only to BombSkillRoot.
    /// </summary>
    public GameObject[] BombSkillRange;

    [Tooltip("Profile")]
    public GameObject SubjButtonRoot;
    /// <summary>
    /// The Profile tooltip covers only SubjButtonRoot, so SubjButtonOff has none.
    /// </summary>
    public GameObject SubjButtonOff;

    [Tooltip("プロフィールボタンタッチ時エフェクトオブジェクト")]
    public GameObject SubjEffectObject;

    [Tooltip("モンスターとボタンのエフェクトオブジェクト")]
    public GameObject EffectAnchor;

    //-----------リーダースキル-----------
    public SkillTabStructure UnitLeaderSkill;
    /// <summary>
    /// Uses the SkillTabStructure shape declared with HomeUnit1ViewModel.
    /// </summary>
    public SkillTabStructure ActiveSkill;
    public SkillTabStructure BombSkill;
}
