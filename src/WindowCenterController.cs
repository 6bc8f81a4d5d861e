/*
 * Sets the left line, right line and background tiled sprites to one height, and remembers it for
 * GetNowHeight.
 */
using UnityEngine;


public class WindowCenterController : MonoBehaviour
{
	public tk2dTiledSprite FrameLineRight;
	public tk2dTiledSprite FrameLineLeft;
	public tk2dTiledSprite FrameBG;
	public GameObject MoveRoot;
	private float Height;

	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void SetNowHeight(float NowHeight){
		Vector2 Dim = FrameLineRight.dimensions;
		Dim.y = NowHeight;
		FrameLineRight.dimensions = Dim;
		
		Dim = FrameLineLeft.dimensions;
		Dim.y = NowHeight;
		FrameLineLeft.dimensions = Dim;
		
		Dim = FrameBG.dimensions;
		Dim.y = NowHeight;
		FrameBG.dimensions = Dim;

		Height = NowHeight;
	}

	public float GetNowHeight(){
		// 0 means no height has been set yet, so the background sprite's height is reported
		// instead.
		if(Height != 0.0f){
			return Height;
		}else{
			return FrameBG.dimensions.y;
		}
	}
}
