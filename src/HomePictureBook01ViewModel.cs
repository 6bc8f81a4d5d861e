using UnityEngine;

/// <summary>
/// 図鑑のシーンのビュー
/// シーン上に配置
/// 
/// 利用箇所
/// ギルド＞図鑑＞図鑑選択
/// </summary>
public class HomePictureBook01ViewModel : MonoBehaviour
{
	/// <summary>
	/// The picture book panels are switched through this model.
	/// </summary>
	public HomeVariableModel VariableObject;
}
