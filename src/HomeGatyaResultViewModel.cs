using UnityEngine;

/// <summary>
/// ガチャ結果画面のビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /GATYA_RESULT
/// </summary>
public class HomeGatyaResultViewModel : MonoBehaviour
{
	/// <summary>
	/// １０連ガチャのサイズのオブジェクト
	/// </summary>
	public GameObject UnitMainRoot_10;
	/// <summary>
	/// Unit slots used for the ten-draw result. Their count should match the number of units shown
	/// for a ten-draw.
	/// </summary>
	public GachaUnitObject[] Models;
	public GameObject RetryButton_10;
	/// <summary>
	/// 消費ポイントを示す数値
	/// </summary>
	public tk2dTextMesh[] ExpendText_10;
	
	#region ステップアップ演出用ガンマ
	
	/// <summary>
	/// The same step-up group as in the gacha screens, shown here on the result screen.
	/// </summary>
	public GameObject StepupRoot;
	public GameObject[] StepIcons;
	/// <summary>
	/// 現在のステップアップ回数を表すテキスト
	/// </summary>
	public tk2dSprite StepNumber;
	/// <summary>
	/// ステップアップガチャまでの残り回数文言
	/// </summary>
	public tk2dTextMesh[] AssuranceText;
	
	#endregion
	
	
	/// <summary>
	/// シングルガチャのサイズのオブジェクト
	/// </summary>
	public GameObject UnitMainRoot_1;
	/// <summary>
	/// Slots for the single-draw result. They are kept apart from Models so each layout has its own
	/// roots.
	/// </summary>
	public GachaUnitObject[] Model;
	public GameObject RetryButton_1;
	/// <summary>
	/// 消費ポイントを示す数値
	/// </summary>
	public tk2dTextMesh[] ExpendText_1;
	
	/// <summary>
	/// The button parent shared by both layouts.
	/// </summary>
	public GameObject ButtonObject;
	
	public GameObject CompensationButton;
	
	/// <summary>
	/// Animation names and sound triggers that are played as the results appear. AppearEnd marks
	/// the end of that appearance.
	/// </summary>
	public string[] AnimationNames;
	public EffectTrigger AppearEnd;
	public AnimationSoundTrigger[] SoundTriggers;
}
