/*
 * Holds references for one friend entry: user ID, name and rank texts, two state objects, an icon
 * anchor, delete, apply and request buttons, and a text object.
 */
using UnityEngine;

public class HomeFriendDataViewModel : MonoBehaviour {
	
	public tk2dTextMesh[] UserIDText;
	public tk2dTextMesh[] UserName;
	public tk2dTextMesh[] RankText;
	public GameObject FriendState_F;
	public GameObject FriendState_A;
	public GameObject FriendIconAnchor;
	public GameObject FriendDeleteButton;
	public GameObject FriendApplyButton;
	public GameObject FriendRequestButton;
	public GameObject FriendFiledText;
}
