/*
 * Holds name, description and item count texts plus one anchor object for an item entry.
 */
using UnityEngine;

public class HomeItemsBaseModel : MonoBehaviour {
	public tk2dTextMesh[] NameText;
	public tk2dTextMesh[] DescriptionText;
	public tk2dTextMesh[] ItemCountText;
	public GameObject ItemAnchor;
}
