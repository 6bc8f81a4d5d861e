using UnityEngine;

/// <summary>
/// ニュースウィンドウ用のビューモデル
/// Nguiの「AddComponent」ではなく、シーン上に設置して使用するビュー。
/// 
/// 利用箇所
/// /NEWS
/// ホーム＞お知らせ
/// </summary>
public class HomeNewsViewModel : MonoBehaviour
{
	/// <summary>
	/// 各パネルのルートオブジェクト
	/// 遷移時は、表示する側が Active になる
	/// </summary>
	public HomeVariableModel PanelRoot;
	
	/// <summary>
	/// タブボタンのルートオブジェクト
	/// </summary>
	public GameObject TabButtonRoot;
	
	/// <summary>
	/// 「お知らせ」オブジェクト群
	/// On = ボタンが選択状態
	/// Off = ボタンが非選択状態
	/// </summary>
	public GameObject NoticeOn;
	/// <summary>
	/// The unselected state of the notice tab, the counterpart of NoticeOn.
	/// </summary>
	public GameObject NoticeOff;
	
	/// <summary>
	/// 「メンテナンス」オブジェクト群
	/// On = ボタンが選択状態
	/// Off = ボタンが非選択状態
	/// </summary>
	public GameObject MaintenanceOn;
	/// <summary>
	/// The unselected state of the maintenance tab, the counterpart of MaintenanceOn.
	/// </summary>
	public GameObject MaintenanceOff;
	
	/// <summary>
	/// 「不具合情報」オブジェクト群
	/// On = ボタンが選択状態
	/// Off = ボタンが非選択状態
	/// </summary>
	public GameObject BugOn;
	/// <summary>
	/// The unselected state of the bug-info tab, the counterpart of BugOn.
	/// </summary>
	public GameObject BugOff;
	
	/// <summary>
	/// 新規お知らせサインのオブジェクト
	/// </summary>
	public GameObject NoticeExclamation;
	
	/// <summary>
	/// 新規メンテナンスサインのオブジェクト
	/// </summary>
	public GameObject MaintenanceExclamation;
	
	/// <summary>
	/// 新規不具合情報サインのオブジェクト
	/// </summary>
	public GameObject BugExclamation;
}
