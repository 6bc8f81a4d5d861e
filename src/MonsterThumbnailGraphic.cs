/*
 * Inspector table mapping monster IDs to thumbnail sprite names in a tk2d collection, with each
 * entry held as a Serializable struct.
 */
using System;
using UnityEngine;

public class MonsterThumbnailGraphic : MonoBehaviour
{
    public tk2dSpriteCollection SpriteCollection; 
    public bool SearchStart;
    public tk2dSpriteCollectionData Collection;
    public ThumbnailGraphicAttribute[] ThumbnailGraphicName;

    [Serializable]
    public struct ThumbnailGraphicAttribute
    {
        public int MonsterID;
        public string GraphicName;
    }
}
