/*
 * Sets the frame height and a background that is BGSpriteMinusDimy shorter, and remembers the
 * height last set.
 */
using UnityEngine;


public class SimpleWindowCenterController : MonoBehaviour
{
	public tk2dSlicedSprite FrameSprite;
	public tk2dSlicedSprite FrameBG;
	private float Height;

	public float BGSpriteMinusDimy = 10.0f;


	public void SetNowHeight(float NowHeight){
		Vector2 Dim = FrameSprite.dimensions;
		Dim.y = NowHeight;
		FrameSprite.dimensions = Dim;
		
		Dim = FrameBG.dimensions;
		Dim.y = NowHeight - BGSpriteMinusDimy;
		FrameBG.dimensions = Dim;

		Height = NowHeight;
	}

	public float GetNowHeight(){
		// Height is 0 until SetNowHeight runs; until then the background sprite's own height is
		// reported.
		if(Height != 0.0f){
			return Height;
		}else{
			return FrameBG.dimensions.y;
		}
	}
}
