/*
 * Inspector-set references for the buffer log effect: a root object and text meshes for each of
 * five entry kinds, plus anchors, the plate animator, trigger names and numbers, and move offsets.
 * It holds no logic.
 */
using UnityEngine;

/// <summary>
/// バッファーログエフェクトを統括するモデル
/// </summary>
public class BufferLogEffectModel : MonoBehaviour
{
	// サポートに関するGameObject
	public GameObject SupportObject;
	/// <summary>
	/// Each category pairs a root object with an array of text meshes, and the same pattern repeats
	/// for the four kinds below.
	/// </summary>
	public tk2dTextMesh[] SupportText;

	// アクティブスキル に関するGameObject
	public GameObject ActiveSkillObject;
	public tk2dTextMesh[] ActiveSkillText;

	// アクティブパッシブ に関するGameObject
	public GameObject PassiveObject;
	public tk2dTextMesh[] PassiveText;

	// ロッドスキル に関するGameObject
	public GameObject RodSkillObject;
	public tk2dTextMesh[] RodSkillText;

	// リーダースキルに関するGameObject
	public GameObject LeaderSkillObject;
	public tk2dTextMesh[] LeaderSkillText;

	/// <summary>
	/// ライフにアタッチされてるGameObject
	/// </summary>
	public GameObject[] LogAnchorObject;	
    /// <summary>
    /// 帯アニメーション関連
    /// </summary>
    public GameObject PlateRoot;
    public Animator BufferLogAnimator;
    public EffectTrigger EffectEndTrigegr;

    public string[] StartAnimationTrigger;

    // 演出発生チェックイベント

    public int FirstTriggerNum;
    public int SecondTriggerNum;
    public int ThirdTriggerNum;
    public int FourthTriggerNum;
    public int FifthTriggerNum;

    public int LeftTriggerNum;
    public int RightTriggerNum;
    public int ShortTriggerNum;
    public int NormalTriggerNum;

	/// <summary>
	/// The object to move, with inspector-set x values for moving right and left.
	/// </summary>
	public GameObject MoveRootObject;
	public float RightMoveX;
	public float LeftMoveX;
    /// <summary>
    /// アニメーション終了をモデルに通達するトリガー名
    /// </summary>
    public string EndTriggerName;


}
