/*
 * Holds two tk2d sprites and the list of sprite names used for them.
 */
using UnityEngine;
/// <summary>
/// バッファーのストック数を数えるモデル
/// </summary>
public class BufferStockCountModel : MonoBehaviour 
{
	public tk2dSprite FirstCount;
	public tk2dSprite SecondCount;

	public string[] SpriteNames;
}
