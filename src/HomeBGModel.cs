/*
 * Holds the background object names for the home, quest, team, gacha and other screens, the object
 * they go under, and the camera that shows them.
 */
using UnityEngine;

public class HomeBGModel : MonoBehaviour
{
	public string	HomeBGName;		/** HomeBGの配置オブジェクト名称 */
	public string	QuestBGName;	/** QuestBGの配置オブジェクト名 */
	public string	TeamBGName;		/** TeamBGの配置オブジェクト名 */
	public string	GatyaBGName;	/** ガチャBGの配置オブジェクト名 */
	public string	OtherBGName;	/** 他BGの配置オブジェクト名 */

	public GameObject	BGObject;	/** BG配置オブジェクト */
	public Camera		ViewCamera;	/** BG表示カメラ */
}
