/*
 * Every frame, including in edit mode, sizes the camera's viewport to keep the reference aspect
 * from NewGameManager, centring it with bars on the longer screen axis.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class ClippedCamera : MonoBehaviour {
	
	[SerializeField]
	private Vector2 topLeft = Vector2.zero;
	[SerializeField]
	private Vector2 bottomRight = Vector2.one;

	private Camera camera;
	private Vector4 newRect;
		
	void Start () {
	}
	
	void Update () {
		camera = gameObject.GetComponent<Camera>();
		float rateX = Screen.width / (float)NewGameManager.GetInstance().ScreenMaxWidth;
		float rateY = Screen.height / (float)NewGameManager.GetInstance().ScreenMaxHeight;
		// Example: a 640x960 reference on a 1280x960 screen gives width 0.5, x 0.25 and height 1.
		float rateRateX = rateY / rateX;
		float rateRateY = rateX / rateY;

		if(rateRateX > 1f)
		{
			rateRateX = 1f;
		}
		else
		{
			rateRateY = 1f;
		}
		float fixPointX = (1f - rateRateX)/2f;
		float fixPointY = (1f - rateRateY)/2f;

		camera.rect = new Rect(fixPointX, fixPointY, rateRateX, rateRateY);
	}
	private enum eScaleMode
	{
		Height	= 0,
		Width	= 1,
		Visible = 2,
	}
}
