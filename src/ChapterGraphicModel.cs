/*
 * Holds one sprite collection and the names of the sprites in it that are used for the chapter
 * map, the three mini maps and the world map screen.
 */
using UnityEngine;

public class ChapterGraphicModel : MonoBehaviour
{
	public tk2dSpriteCollectionData	Collection;	   		/** スプライトコレクション */

	public string ChapterMapSpriteName;					/** チャプター選択画面のマップスプライト名 */
	public string MiniMap1SpriteName;					/** チャプター選択画面の右下マップ1スプライト名 */
	public string MiniMap2SpriteName;					/** チャプター選択画面の右下マップ2スプライト名 */
	public string MiniMap3SpriteName;					/** チャプター選択画面の右下マップ3スプライト名 */
	public string WorldMapSpriteName;					/** ワールドチャプター選択画面の画面のスプライト */
}
