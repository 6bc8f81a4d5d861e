/*
 * Holds a helper panel's icon anchor, rank, last login and name texts, and panel button.
 */
using UnityEngine;

public class HomeHelperPanelInfoModel : MonoBehaviour {
	public GameObject IconAnchor;
	public tk2dTextMesh[] Rank;
	public tk2dTextMesh[] LastLoginText;
	public tk2dTextMesh[] Name;
	public tk2dButton PanelCollider;
}
