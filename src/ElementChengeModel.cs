using UnityEngine;

public class ElementChengeModel : MonoBehaviour
{
	public tk2dSprite	Sprite;					//!< 属性スプライト

	/// <summary>
	/// The order is the element index; keep it in step with the element values used by callers.
	/// </summary>
	public string[]		ElementSpriteName;		//!< 属性スプライト名	←0:NONE　1:FIRE　2:WATER　3:WIND　4:SOIL
}
