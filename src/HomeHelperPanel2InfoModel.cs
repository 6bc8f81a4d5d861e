/*
 * Holds a helper panel's icon anchor, rank and name texts, two point panels with point texts, two
 * friend type objects and the panel button.
 */
using UnityEngine;

public class HomeHelperPanel2InfoModel : MonoBehaviour
{
	public GameObject IconAnchor;
	public tk2dTextMesh[] Rank;
	public GameObject NoFriendPointPanel;
	public GameObject FriendPointPanel;
	public tk2dTextMesh[] Point;
	public tk2dTextMesh[] Name;
	public GameObject FriendType1;
	public GameObject FriendType2;
	public tk2dButton PanelCollider;
}
