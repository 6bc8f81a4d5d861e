/*
 * Holds an all-clear item object and three mission entries, each with a root, a text, clear and
 * clear item objects, and item count texts.
 */
using UnityEngine;

[System.Serializable]
public class HomeMissionInfoModel
{
	public GameObject Root;
	public tk2dTextMesh Text;
	public GameObject ClearObj;
	public GameObject ClearItemObj;
	public tk2dTextMesh[] ItemCount;
}

public class HomeMissionModel : MonoBehaviour {
	
	public GameObject AllClearItemObj;
	public HomeMissionInfoModel Mission_One;
	public HomeMissionInfoModel Mission_Two;
	public HomeMissionInfoModel Mission_Three;
}
