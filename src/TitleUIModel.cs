/*
 * Inspector-set references for the title screen: user ID and version texts, the push button and
 * camera, debug buttons, the logo root with its triggers, and FPS and effect toggle buttons with
 * their text meshes. It holds no logic.
 */
using UnityEngine;

/// <summary>
/// タイトル画面のモデル
/// </summary>
public class TitleUIModel : MonoBehaviour 
{
	// ユーザーの番号を突っ込むゲームオブジェクトと文字
	public GameObject MyUserIdObject;
	public tk2dTextMesh[] MyUserIdTexts;

	// アプリバージョンの文字
	public tk2dTextMesh[] AppliVersionTexts;
	
	// Pushボタン
	public tk2dButton PushButton;

	// 画面のカメラ 
	public Camera ViewCamera;

    // デバック用セーブデータ破棄ボタン
    public tk2dButton SaveBreakButton;

    // デバック用キャッシュ破棄ボタン
    public tk2dButton CacheClearButton;

    // デバック用 名前入力ボタン
    public GameObject NameInputRoot;
    public tk2dButton NameInputButton;
    public tk2dButton NameInputOkButton;
    public tk2dTextMesh[] NameText;
    // デバック用 購入制限解除
    public tk2dButton PurchaseClearButton;

    // Google信者アイコン
    public GameObject GoogleIconButton;

    // デバック用 データ引継ぎ
    public tk2dButton InheritingButton;

    //デバック用　魚再配布
    public tk2dButton RepairButton;

    public tk2dButton DALTALORButton;

    /////////////////////////////////////////////////
    public GameObject DALTALORLogoRoot;
    public string LogoAnimationStartTrigger;
    public EffectTrigger DALTALORLogoTrigger;
    public string TitleCutTriggerName;


    /// <summary>
    /// The FPS and effect settings each pair a button with an array of text meshes.
    /// </summary>
    public tk2dButton FPSButton;
    public tk2dTextMesh[] FPSTexts; 

    public tk2dButton EffectEnableButton;
    public tk2dTextMesh[] EffectEnableTexts; 


}
