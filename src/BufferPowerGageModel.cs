/*
 * Inspector-set data for the power gauge: a color array, seven integer values, two sprite names, a
 * clipped sprite with its keys, and a flush animator with its trigger name.
 */
using UnityEngine;
/// <summary>
/// バッファーパワーゲージのモデル
/// </summary>
public class BufferPowerGageModel : MonoBehaviour 
{
	public Color[] GageColors;
	
	public int GageColorFirstNum;
	public int GageColorSecondNum;
	public int GageColorThirdNum;
	public int GageColorFourthNum;
	public int GageColorFifthNum;
	public int GageColorSixthNum;
	public int GageColorSeventhNum;

	public string DefaultSpriteName;
	public string GageEighthSpriteName;

    public tk2dClippedSprite Sprite;
	public tk2dClippedSpriteKeys SpriteKeys;	
	
	public Animator PowerGageFlushAnimator;
    public string PowerGageFlushTriggerName;
}
