/*
 * Holds a tk2d sprite collection plus the mini, player cut-in and enemy cut-in sprite names.
 */
using UnityEngine;

public class MonsterMiniGraphic : MonoBehaviour
{

    public tk2dSpriteCollectionData Collection;
    public string MiniGraphicName;
    public string PlayerCutInGraphicName;
    public string EnemyCutInGraphic;
}
