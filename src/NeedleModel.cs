/*
 * Exposes a single tk2d sprite reference for a needle.
 */
using UnityEngine;

public class NeedleModel : MonoBehaviour
{
    public tk2dSprite NeedleSprite;
}
