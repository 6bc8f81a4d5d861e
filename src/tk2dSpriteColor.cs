using UnityEngine;

/// <summary>
/// Colours every sprite of this object and its children at once, so a whole page fades together.
/// </summary>
public class tk2dSpriteColor : MonoBehaviour
{
	[SerializeField]
	private Color spriteColor = Color.white;

	public Color color
	{
		get { return this.spriteColor; }
		set
		{
			this.spriteColor = value;
			foreach (tk2dBaseSprite sprite in GetComponentsInChildren<tk2dBaseSprite>())
			{
				sprite.color = value;
			}
		}
	}
}
