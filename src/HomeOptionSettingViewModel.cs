using UnityEngine;

/// <summary>
/// OPTION_SETTING シーンのビュー
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /OPTION_SETTING
/// ホーム＞オプション＞
/// </summary>
public class HomeOptionSettingViewModel : MonoBehaviour
{
	/// <summary>
	/// サウンドのON状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OnSoundButtonObjs;
	/// <summary>
	/// プッシュ通知のON状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OnPushButtonObjs;
	/// <summary>
	/// 60fps表示のON状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OnFpsButtonObjs;
	/// <summary>
	/// エフェクト表示のON状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OnEffectButtonObjs;
	/// <summary>
	/// ダメージ表示のON状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OnAttackGageButtonObjs;
	
	/// <summary>
	/// サウンドのOFF状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OffSoundButtonObjs;
	/// <summary>
	/// プッシュ通知のOFF状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OffPushButtonObjs;
	/// <summary>
	/// 60fps表示のOFF状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OffFpsButtonObjs;
	/// <summary>
	/// エフェクト表示のOFF状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OffEffectButtonObjs;
	/// <summary>
	/// ダメージ表示のOFF状態を示すボタンをリスト化した情報
	/// </summary>
	public GameObject[] OffAttackGageButtonObjs;
	
}
