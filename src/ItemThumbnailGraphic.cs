/*
 * Inspector table pairing item IDs with sprite names in a tk2d collection. The struct is
 * Serializable, so each pair appears as an array element in the inspector.
 */
using System;
using UnityEngine;

public class ItemThumbnailGraphic : MonoBehaviour
{
    public tk2dSpriteCollection SpriteCollection; 
    public bool SearchStart;
    public tk2dSpriteCollectionData Collection;
    public ItemGraphicAttribute[] ItemGraphicName;

    [Serializable]
    public struct ItemGraphicAttribute
    {
        public int ItemID;
        public string GraphicName;
    }
}
