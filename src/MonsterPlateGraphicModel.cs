/*
 * Holds one tk2d sprite collection and a single plate sprite name.
 */
using UnityEngine;

public class MonsterPlateGraphicModel : MonoBehaviour {
    public tk2dSpriteCollectionData Collection;
    public string PlateGraphicName;
}
