// Stand-in for 2D Toolkit (tk2d): sprite collections and fonts. There is no art: a collection is
// a list of named sprite definitions with their materials, and a name not yet in it gets a blank
// definition, so the id GetSpriteIdByName gives always maps back to that name.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class tk2dSpriteDefinition
{
	public string name;
	public Material material;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public Material[] materials = new Material[0];

	void Awake()
	{
		// A collection built without art gets one blank material for its sprites.
		if (materials.Length == 0)
		{
			materials = new Material[] { new Material((Shader)null) };
		}
	}

	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
		{
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		System.Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
		spriteDefinitions[spriteDefinitions.Length - 1] = new tk2dSpriteDefinition { name = name, material = materials.Length > 0 ? materials[0] : null };
		return spriteDefinitions.Length - 1;
	}
}

// The editor-side source of a collection; src/ only keeps references to it.
public class tk2dSpriteCollection : MonoBehaviour
{
}

public class tk2dFontData : MonoBehaviour
{
	// Character code -> glyph index in the font texture.
	public Dictionary<int, int> charDict = new Dictionary<int, int>();
}
