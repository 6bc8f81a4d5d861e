/*
 * Holds a mail plate's button, unread object, day and title texts, and received object.
 */
using UnityEngine;

public class HomeMailPlateModel : MonoBehaviour {
	
	public tk2dButton Button;
	public GameObject Unread;
	public tk2dTextMesh[] DayText;
	public tk2dTextMesh[] Title;
	public GameObject AleadyReceived;
}
