/*
 * One size preset for SimpleWindowController: selection flags, window size and the corners of the
 * inner camera's clip rectangle.
 */
using System;
using UnityEngine;

[Serializable]
public class SimpleWindowStatus
{
	public bool Visible;
	[HideInInspector]
	public bool InnerVisible;
    
	public float WindowHeight = 220.0f;
	public float WindowWidth = 600.0f;

	public Vector2 InnerCameraTopLeft = Vector2.zero;
    public Vector2 InnerCameraBottomRight = new Vector2(720.0f,1230.0f);


}
