/*
 * Holds next and current money texts, a level text, a bar sprite, and MaxBarX and MinBarX floats.
 */
using UnityEngine;

public class HomeUnitGlowEffectModel : MonoBehaviour {
	
	public tk2dTextMesh [] NextMoneyText;
	public tk2dTextMesh [] NowMoneyText;
	public tk2dTextMesh LevelText;
	public tk2dSlicedSprite Bar;
	public float MaxBarX;
	public float MinBarX;
}
