// Stand-in for 2D Toolkit (tk2d): the text mesh. Nothing is drawn; it holds the text, colour and
// settings the game gives it. With no glyph metrics, each character cell is 1 x 1 local unit.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public bool inlineStyling;
	// The most characters the mesh shows; the text itself is kept whole.
	public int maxChars = 1024;

	// Builds the mesh from the current values at once; there is no mesh in the stand-in.
	public void Commit()
	{
	}

	// Local bounds the given string would take, laid out from the top-left corner down, one line
	// per '\n', cut at maxChars characters.
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		if (str.Length > maxChars)
		{
			str = str.Substring(0, maxChars);
		}
		string[] lines = str.Split('\n');
		int width = 0;
		foreach (string line in lines)
		{
			width = Mathf.Max(width, line.Length);
		}
		Vector3 size = new Vector3(width, lines.Length, 0f);
		return new Bounds(new Vector3(size.x / 2f, -size.y / 2f, 0f), size);
	}
}
