/*
 * Serializable group of references for a friend-application plate on the stage-clear screen: root
 * objects, rank, name and point texts, icon anchors and two friend-type objects.
 */
using UnityEngine;

/// <summary>
/// ステージクリア時の フレンド申請モデル
/// </summary>
[System.Serializable]
public class HomeQuestClear01FriendApplication
{
	public GameObject PlateRoot;
	public GameObject PointRoot;
	public HomeInnerFriendCheckModel ButtonRoot;
	
	public tk2dTextMesh[] FriendRank;
	public GameObject FriendType_NonFriend;
	public GameObject FriendType_Friend;
	public tk2dTextMesh[] FriendName;
	public GameObject FriendIconAnchor;
	public GameObject UnitIconAnchor;
	public tk2dTextMesh[] FriendGetPoint;
}
