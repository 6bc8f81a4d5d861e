using UnityEngine;

/// <summary>
/// ラ・ロッド出現一覧のビューモデル
/// シーン上に配置
/// 
/// 利用箇所
/// ゲーム＞クエスト＞進行中ステージ一覧＞(詳細)＞湧くもの一覧
/// </summary>
public class HomeQuestAppearanceViewModel : MonoBehaviour
{
	public HomeVariableModel VariableObject;
	
	/// <summary>
	/// The thumbnail anchor for the target.
	/// </summary>
	public GameObject TartghtThumbAnchor;
	public tk2dTextMesh[] TarghtName;
	
	/// <summary>
	/// ターゲットが０件の時に出現させるオブジェクト
	/// </summary>
	public GameObject NoAppearanceObject;
}
