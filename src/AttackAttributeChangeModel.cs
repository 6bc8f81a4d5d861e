/*
 * Pairs one sprite with the list of frame sprite names it can switch between.
 */
using UnityEngine;

public class AttackAttributeChangeModel : MonoBehaviour
{
	public tk2dSprite	Sprite;				/** スプライトを変えるスプライト */

	public string[]		SpriteNames;		/** アイコン外枠スプライト名一覧　0：LINE、1：TYPE、2：TECH、3：POWER*/
}
