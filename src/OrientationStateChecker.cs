/*
 * Forces the screen back to portrait whenever the application resumes from a pause.
 */
using UnityEngine;
using Eclair;

//=============================================================================
/// <summary>
/// 画面回転状態のチェッカー
/// </summary>
//=============================================================================
public class OrientationStateChecker : MonoBehaviour
{
	//=========================================================================
	///<summary>
	/// アプリケーションのポーズ
	///</summary>
	//=========================================================================
	private void OnApplicationPause(bool pause)
	{
		// Unity passes true when pausing and false when resuming, so only the resume call resets
		// the orientation.
		if(pause) {
			return;
		}

		//	強制的に縦にしなおす
		Screen.orientation = ScreenOrientation.Portrait;
	}

}
