// Stand-in for 2D Toolkit (tk2d): the camera component src/tk2dClippedCamera.cs drives. It keeps
// the viewport region it is given and renders through the Camera on the same object.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
	// x, y: lower-left corner, z, w: width and height of the region drawn, in screen units.
	public Vector4 viewportRegion;

	public Camera ScreenCamera
	{
		get { return GetComponent<Camera>(); }
	}
}
