using UnityEngine;

/// <summary>
/// ガチャの詳細を知らせるビュー
/// ボタンを押すと表示されるダイアログのビュー
/// シーン上に配置
/// 
/// 利用箇所
/// /GATYA_DETAIL
/// ガチャ＞詳細ボタン
/// </summary>
public class HomeGatyaDetailViewModel : MonoBehaviour
{
	/// <summary>
	/// 詳細情報を知らせるテキスト
	/// </summary>
	public tk2dTextMesh DetailText;
	
	/// <summary>
	/// ダイアログ開閉を管理するルートオブジェクト
	/// ルートオブジェクトのゲームオブジェクトを Active/ Inactive する
	/// </summary>
	public HomeVariableModel VariableModel;
}
