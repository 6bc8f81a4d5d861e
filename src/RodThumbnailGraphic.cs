/*
 * Maps rod IDs to sprite names in a tk2d collection via an inspector array of Serializable
 * structs.
 */
using System;
using UnityEngine;

public class RodThumbnailGraphic : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public RodGraphicAttribute[] RodGraphicName;

    [Serializable]
    public struct RodGraphicAttribute
    {
        public int RodID;
        public string GraphicName;
    }
}
