using UnityEngine;

/// <summary>
/// タイプアイコンのモデル
/// </summary>
public class TypeIconModel : MonoBehaviour 
{
    /// <summary>
    /// The type icon sprite and its magnification sprite.
    /// </summary>
    public tk2dSprite TypeIconSprite;
    public tk2dSprite TypeIconMagSprite;
}
