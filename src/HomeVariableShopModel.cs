/*
 * Holds a shop item's goods and price texts, bonus plate and texts, goods anchor, button, icon
 * sprite with sprite names, filter, and time limit root with texts.
 */
using UnityEngine;

public class HomeVariableShopModel : MonoBehaviour {

	public tk2dTextMesh[] GoodsTexts;
	public tk2dTextMesh PriceText;
	public GameObject BonusPlate;
	public tk2dTextMesh[] BonusTexts;
	public GameObject GoodsAnchor;
	public tk2dButton Button;
	public tk2dSprite Icon;
	public string[] SpriteNames;
	public GameObject Filter;
	public GameObject TimeLimitRoot;
	public tk2dTextMesh[] TimeLimitText;
}
