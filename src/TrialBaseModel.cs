/*
 * Holds a trial panel's accept button, name, description and progress texts, clear object, icon
 * anchors with count texts, and period plate.
 */
using UnityEngine;

public class TrialBaseModel : MonoBehaviour {
	
	public tk2dButton AcceptanceButton;
	public tk2dTextMesh[] TrialName;
	public tk2dTextMesh[] TrialDescription;
	public GameObject ClearObject;
	public GameObject[] IconAnchor;
	public tk2dTextMesh[] IconCount;
	public GameObject PeriodPlate;
	public tk2dTextMesh[] TrialProgressText;
}
