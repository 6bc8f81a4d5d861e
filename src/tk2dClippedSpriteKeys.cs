/*
 * Keeps the sibling tk2dClippedSprite's ClipRect equal to a serialized rect, copying it in
 * LateUpdate only when the two differ; this also runs in edit mode.
 */
using UnityEngine;

/// <summary>
/// tk2dClippedSprite でクリップサイズ変更をアニメーション等で行う為の、クリップサイズ操作用コンポーネント
/// </summary>
[ExecuteInEditMode]
[RequireComponent (typeof (tk2dClippedSprite))]
public class tk2dClippedSpriteKeys : MonoBehaviour
{
	/// <summary>
	/// tk2dClippedSprite
	/// </summary>
	private tk2dClippedSprite m_clippedSprite;

	/// <summary>
	/// クリップ範囲
	/// </summary>
	[SerializeField]
	private Rect m_clipRegion = new Rect(0, 0, 1, 1);

	void OnEnable()
	{	
		if (m_clippedSprite == null){
			m_clippedSprite = GetComponent<tk2dClippedSprite>();
		}
	}
	
	void LateUpdate()
	{	
		// サイズが変わっていなければ、処理しない
		if (m_clippedSprite.ClipRect == m_clipRegion) {
			return;
		}
		// サイズを更新
		m_clippedSprite.ClipRect = m_clipRegion;
	}

	/// <summary>
	/// クリップ範囲をセット
	/// </summary>
	public void SetClipRegion( float w, float h )
	{
		// x and y are kept: from the default rect, SetClipRegion(0.5f, 1f) gives (0, 0, 0.5, 1).
		m_clipRegion.width = w;
		m_clipRegion.height = h;
	}
}
