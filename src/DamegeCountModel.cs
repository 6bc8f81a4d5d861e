/*
 * Inspector-set data for the damage count: count objects, sprite length and names, an animation
 * name and rainbow objects.
 */
using UnityEngine;

/// <summary>
/// ダメージカウントのモデル
/// </summary>
public class DamegeCountModel : MonoBehaviour {

	public GameObject[] CountObject;

	// スプライトの長さ
	public float SpriteLength;
	public string[] NumberSpriteName;

	public string AnimationName;

	// レインボー用
	public GameObject[] CountObject_Rainbow;
}
