using UnityEngine;

/// <summary>
/// メールボックスのビュー
/// シーン上に配置
/// 
/// 利用箇所
/// /MAIL_LIST
/// ホーム＞メールボックス
/// </summary>
public class HomeMailListViewModel : MonoBehaviour
{
	/// <summary>
	/// プレートリストを表示するための親情報
	/// </summary>
	public HomeVariableModel PanelRoot;
	/// <summary>
	/// メッセージ内のプレゼントの数を表示する文字
	/// </summary>
	public tk2dTextMesh PresentValueText;
	
	/// <summary>
	/// 一括削除ボタン
	/// </summary>
	public GameObject OnBulkDelete;
	
	/// <summary>
	/// The disabled state of the bulk delete button. It is shown in place of OnBulkDelete.
	/// </summary>
	public GameObject OffBulkDelete;
	
	/// <summary>
	/// 一括受け取りボタン
	/// </summary>
	public GameObject OnBulkReceive;
	/// <summary>
	/// The disabled state of the bulk receive button. It is shown in place of OnBulkReceive.
	/// </summary>
	public GameObject OffBulkReceive;
	
	/// <summary>
	/// プレゼントが0件用のメッセージ
	/// </summary>
	public GameObject NoPresentText;
}
