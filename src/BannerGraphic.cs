/*
 * Holds a source sprite collection, its collection data, a search-start flag and a serializable
 * table that maps banner IDs to graphic names.
 */
using UnityEngine;

public class BannerGraphic : MonoBehaviour
{
	/// バナーグラフィックのデータ構造
	[System.Serializable]
	public struct BannerAttribute
	{
		public int BannerID;					/// バナーID
		public string GraphicName;				/// バナーグラフィック名
	}

	public tk2dSpriteCollection		SpriteCollection;		/** もとになるスプライトコレクションデータ */
	public bool						SearchStart;			/** サーチ開始フラグ */
	public tk2dSpriteCollectionData	Collection;				/** コレクションデータ */
	public BannerAttribute[]		BannerGraphicName;		/** バナーグラフィック配列 */
}
