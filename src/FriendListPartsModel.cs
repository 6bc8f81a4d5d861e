/*
 * Holds the parts of one friend list entry: the icon anchor, the rank, last-login and name text
 * arrays, and the accept, cancel and plate buttons.
 */
using UnityEngine;

public class FriendListPartsModel : MonoBehaviour
{
	public GameObject			IconAnchor;				/** アイコンのアンカー */
	public tk2dTextMesh[]		Rank;					/** ランク */
	public GameObject			LastLoginAnchor;		/** 最終ログインのテキストアンカー */
	public tk2dTextMesh[]		LastLoginText;			/** 最終ログイン */
	public tk2dTextMesh[]		Name;					/** プレイヤー名 */
	public tk2dButton			FriendOk;				/** よかったねボタン */
	public tk2dButton			FriendCancel;			/** さよならボタン */
	public tk2dButton			PlateButton;			/** プレートボタン */
}
