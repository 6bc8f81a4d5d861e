/*
 * Holds a tk2d sprite collection and one card sprite name.
 */
using UnityEngine;

public class MonsterCardGraphic : MonoBehaviour
{

    public tk2dSpriteCollectionData Collection;
    public string CardGraphicName;
}
