/*
 * Holds twelve tk2d sprites, four each for HP, REC and ATK counts, plus an array of sprite names,
 * all set in the inspector; it has no behaviour.
 */
using UnityEngine;

public class HomeEffectLevelUpTextModel : MonoBehaviour
{
	public tk2dSprite HP_Count_1;

	public tk2dSprite HP_Count_2;

	public tk2dSprite HP_Count_3;

	public tk2dSprite HP_Count_4;

	public tk2dSprite REC_Count_1;

	public tk2dSprite REC_Count_2;

	public tk2dSprite REC_Count_3;

	public tk2dSprite REC_Count_4;

	public tk2dSprite ATK_Count_1;

	public tk2dSprite ATK_Count_2;

	public tk2dSprite ATK_Count_3;

	public tk2dSprite ATK_Count_4;

	public string[] SpriteNames;
}
