/*
 * Steps a sprite-sheet face by shifting one material's main texture offset: Start finds that
 * material on the renderer by name, and SetFaceIndex turns a cell index into a UV offset for it.
 */
using System;
using System.Linq;

using UnityEngine;

public class TextureAnimation : MonoBehaviour
{
	// serialized fields

	[SerializeField] Renderer		m_Renderer;
	[SerializeField] PatternData	m_FaceData;


	// public functions

	void Start()
	{
		if ((m_Renderer != null) && (m_Renderer.materials != null) && (m_FaceData != null))
		{
			// Renderer.materials returns per-renderer copies named with an " (Instance)" suffix,
			// so both forms are matched; with no match Material stays null and SetOffsetUV ignores
			// later calls.
			m_FaceData.Material = m_Renderer.materials.FirstOrDefault(x =>
			{
				string name = x.name;
				return (m_FaceData.MaterialName == name) || (m_FaceData.MaterialName + " (Instance)" == name);
			});
		}
	}

	public void SetFaceIndex(int _idx)
	{
		SetUVIndex(_idx, m_FaceData);
	}

	public void ResetFace()
	{
		SetFaceIndex(0);
	}
	

	// private functions

	private void SetUVIndex(int _idx, PatternData _pattern_data)
	{
		Vector2 uv = CalculateOffsetUV(_pattern_data.Pattern, _idx);
		SetOffsetUV(_pattern_data.Material, uv);
	}

	static private void SetOffsetUV(Material _material, Vector2 _uv)
	{
		if (_material == null) return;
		_material.SetTextureOffset("_MainTex", _uv);
	}
	
	static private Vector2 CalculateOffsetUV(IntVector2 _pattern, int _idx)
	{
		// Cells run left to right, then down: with a 4x4 pattern, index 5 gives (1/4, -1/4) =
		// (0.25, -0.25).
		return new Vector2((float)(_idx % _pattern.x) / _pattern.x, -(float)(_idx / _pattern.x) / _pattern.y);
	}


	// inner class

	[Serializable]
	public class PatternData
	{
		public Material Material { get; set; }
		public string MaterialName = string.Empty;
		public string TextureName = "_MainTex";
		public IntVector2 Pattern = new IntVector2(4, 4);
	}
}
