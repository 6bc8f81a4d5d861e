/*
 * Holds one tk2d sprite collection and a single thumbnail sprite name.
 */
using UnityEngine;

public class MonsterThumbnailGraphicModel : MonoBehaviour {
    public tk2dSpriteCollectionData Collection;
    public string ThumbnailGraphicName;
}
