/*
 * Groups the window object, its tk2d text mesh and its OK button for setup in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class MessageWindow {
	public GameObject Window;
	public tk2dTextMesh TextMesh;
	public tk2dButton ButtonOK;
	}
