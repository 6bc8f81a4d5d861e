using UnityEngine;

/// <summary>
/// Colours every text mesh of this object and its children at once, so a text and its shadow
/// fade together.
/// </summary>
public class tk2dTextColor : MonoBehaviour
{
	[SerializeField]
	private Color mainColor = Color.white;

	public Color MainColor
	{
		get { return this.mainColor; }
		set
		{
			this.mainColor = value;
			foreach (tk2dTextMesh text in GetComponentsInChildren<tk2dTextMesh>())
			{
				text.color = value;
			}
		}
	}
}
