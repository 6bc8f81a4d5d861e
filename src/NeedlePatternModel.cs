/*
 * Maps needle IDs to sprite names in a tk2d collection through an inspector array of Serializable
 * structs.
 */
using System;
using UnityEngine;

public class NeedlePatternModel : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public NeedlePatternAttribute[] NeedleGraphicName;

    [Serializable]
    public struct NeedlePatternAttribute
    {
        public int NeedleID;
        public string GraphicName;
    }
}
