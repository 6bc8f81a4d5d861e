using UnityEngine;

/// <summary>
/// ボックス満杯を告知するビュー
/// 
/// 利用箇所
/// /BOX_LIMIT_WARNING
/// - ギルド(のトップ)
/// - QL
/// - ガチャ
/// </summary>
public class HomeBoxLimitViewModel : MonoBehaviour
{
	// 超えた場合は「XXXXがたまりました」
	public tk2dTextMesh MaxWarningText;
	// 超過値を表示(Xは超過分を表示)
	public tk2dTextMesh[] SpendValue;
}
