/*
 * Holds a root object and text meshes for the friend list count and for the friend application
 * count.
 */
using UnityEngine;

public class HomeFriendInfoModel : MonoBehaviour {
	
	public GameObject FriendListCountRoot;
	public tk2dTextMesh[] FriendListCountText;
	public GameObject FriendApplicationCountRoot;
	public tk2dTextMesh[] FriendApplicationCountText;
}
