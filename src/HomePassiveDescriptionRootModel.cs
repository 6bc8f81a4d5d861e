/*
 * Holds slot name, skill name and description texts, plus a fixing object and an icon anchor.
 */
using UnityEngine;

public class HomePassiveDescriptionRootModel : MonoBehaviour
{
	public tk2dTextMesh[] SlotName;
	public tk2dTextMesh[] SkillName;
	public tk2dTextMesh[] DescriptionText;
	public GameObject FixingObject;
	public GameObject IconAnchor;	
}
