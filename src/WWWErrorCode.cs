/*
 * Holds error code values for cancellation and asset loading failures.
 */
using UnityEngine;

internal class WWWErrorCode 
{
	public enum eErrorCode
	{
		//　キャンセル.
		Cancel = 0,
		
		//　アセット読み込み失敗.
		LoadAssetFailed = 11,
		//　アセットエリアロード失敗.
		LoadAssetAreaFailed = 12,
	}
}
