/*
 * Holds inspector references for difficulty panels, each pairing a GameObject with text meshes,
 * plus three clear type objects.
 */
using UnityEngine;

[System.Serializable]
public class DifficultPanels
{
	public tk2dButton Button
	{
		get
		{
			// Looked up on every read rather than cached, so ThisObj must be assigned before
			// Button is used.
			return this.ThisObj.GetComponent<tk2dButton>();
		}
	}
	
	public GameObject ThisObj;
	public tk2dTextMesh[] Text;
}

public class HomeDifficultyPanelModel : MonoBehaviour
{
	public DifficultPanels[] Panels;
	public GameObject ClearType1;
	public GameObject ClearType2;
	public GameObject ClearType3;
}
