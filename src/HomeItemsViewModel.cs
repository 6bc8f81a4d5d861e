using UnityEngine;

/// <summary>
/// ギルドのアイテム一覧画面用のビュー
/// 
/// 利用箇所
/// /ITEMS
/// ギルド＞アイテム一覧
/// </summary>
public class HomeItemsViewModel : MonoBehaviour
{
	/// <summary>
	/// ユニット情報
	/// </summary>
	public HomeVariableModel VariableModel;
	
	/// <summary>
	/// 0件用のメッセージ
	/// </summary>
	public GameObject NoItemMessage;
}
