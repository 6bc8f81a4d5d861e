/*
 * Inspector table mapping monster IDs to plate sprite names in a tk2d collection, with one
 * Serializable struct per entry.
 */
using System;
using UnityEngine;

public class MonsterPlateGraphic : MonoBehaviour
{
    public tk2dSpriteCollection SpriteCollection; 
    public bool SearchStart;
    public tk2dSpriteCollectionData Collection;
    public PlateGraphicAttribute[] PlateGraphicName;

    [Serializable]
    public struct PlateGraphicAttribute
    {
        public int MonsterID;
        public string GraphicName;
    }
}
