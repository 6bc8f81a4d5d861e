/*
 * Size preset for WindowController: selection flags, window size, clip rectangle corners, and
 * whether the overlay roots use the over layer.
 */
using System;
using UnityEngine;

[Serializable]
public class WindowStatus
{
	public bool Visible;
	[HideInInspector]
	public bool InnerVisible;
    
	/// <summary>
	/// When true, SetWindowDepth puts the overlay roots on OverLayer; otherwise they go on
	/// ScreenLayer.
	/// </summary>
	public bool UpperDonwFrameInOverCamera;
    
	public float WindowHeight = 100.0f;
	public float WindowWidth = 560.0f;

	public Vector2 InnerCameraTopLeft = Vector2.zero;
    public Vector2 InnerCameraBottomRight = new Vector2(720.0f,1230.0f);


}
