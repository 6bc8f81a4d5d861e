/*
 * References the root object of the download screen and the root object of its loading bar.
 */
using UnityEngine;

public class DownloadScreenModel : MonoBehaviour
{
	public GameObject	ScreenRoot;			/** スクリーンのルートオブジェクト */

	public GameObject	LoadingBarRoot;		/** ローディングバールートオブジェクト */	
}
