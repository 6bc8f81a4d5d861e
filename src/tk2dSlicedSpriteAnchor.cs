/*
 * Moves this object's local position, each LateUpdate, to one of nine points on the bounds of
 * slicedSprite's MainMesh, chosen by anchorPoint: a corner, an edge midpoint or the centre.
 * Because it runs in edit mode as well, changes to the anchor or the mesh size show without
 * entering play mode. The bounds values are copied straight into localPosition with z set to 0.
 */
using UnityEngine;

/// <summary>
/// tk2dSlicedSpriteのアンカーポイントを変更するためのコンポーネント
/// </summary>
[ExecuteInEditMode]
public class tk2dSlicedSpriteAnchor : MonoBehaviour
{
	/// <summary>
	/// tk2dSlicedSprite
	/// </summary>
	[SerializeField]
	private tk2dSlicedSprite slicedSprite;

	/// <summary>
	/// Transform
	/// </summary>
	private Transform thisTransform;

	/// <summary>
	/// アンカーポイント
	/// </summary>
	[SerializeField]
	private tk2dBaseSprite.Anchor anchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;

	/// <summary>
	/// アンカーポイントの取得/セット
	/// </summary>
	public tk2dBaseSprite.Anchor Anchor {
		// Setting Anchor only stores the value; the position moves on the next LateUpdate.
		get { return this.anchorPoint; }
		set { this.anchorPoint = value; }
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// Cached once so that LateUpdate does not fetch the transform every frame.
		this.thisTransform = this.gameObject.transform;
	}

	void OnEnable()
	{
		
	}

	/// <summary>
	/// 毎Tick後処理
	/// </summary>
	void LateUpdate ()
	{
		// Example: bounds centre (0, 0) with extents (50, 20) place LowerLeft at (-50, -20),
		// UpperCenter at (0, 20) and MiddleRight at (50, 0).
		var bounds = this.slicedSprite.MainMesh.bounds;
		// slicedSprite has to be assigned in the inspector, since nothing here looks it up.
		switch (anchorPoint)
		{
		case tk2dBaseSprite.Anchor.LowerLeft:
			// extents are half the size, so centre minus extents gives the minimum corner.
			var lowerLeft = new Vector3(bounds.center.x - bounds.extents.x,
			                      bounds.center.y - bounds.extents.y);
			this.thisTransform.localPosition = lowerLeft;
			break;
		case tk2dBaseSprite.Anchor.LowerCenter:
			var lowerCenter = new Vector3(bounds.center.x,
			                      bounds.center.y - bounds.extents.y);
			this.thisTransform.localPosition = lowerCenter;
			break;
		case tk2dBaseSprite.Anchor.LowerRight:
			var lowerRight = new Vector3(bounds.center.x + bounds.extents.x,
			                      bounds.center.y - bounds.extents.y);
			this.thisTransform.localPosition = lowerRight;
			break;
		case tk2dBaseSprite.Anchor.MiddleLeft:
			var middleLeft = new Vector3(bounds.center.x - bounds.extents.x,
			                            bounds.center.y);
			this.thisTransform.localPosition = middleLeft;
			break;
		case tk2dBaseSprite.Anchor.MiddleCenter:
			var middleCenter = new Vector3(bounds.center.x,
			                             bounds.center.y);
			this.thisTransform.localPosition = middleCenter;
			break;
		case tk2dBaseSprite.Anchor.MiddleRight:
			var middleRight = new Vector3(bounds.center.x + bounds.extents.x,
			                             bounds.center.y);
			this.thisTransform.localPosition = middleRight;
			break;
		case tk2dBaseSprite.Anchor.UpperLeft:
			var upperLeft = new Vector3(bounds.center.x - bounds.extents.x,
			                             bounds.center.y + bounds.extents.y);
			this.thisTransform.localPosition = upperLeft;
			break;
		case tk2dBaseSprite.Anchor.UpperCenter:
			var upperCenter = new Vector3(bounds.center.x,
			                             bounds.center.y + bounds.extents.y);
			this.thisTransform.localPosition = upperCenter;
			break;
		case tk2dBaseSprite.Anchor.UpperRight:
			var upperRight = new Vector3(bounds.center.x + bounds.extents.x,
			                             bounds.center.y + bounds.extents.y);
			this.thisTransform.localPosition = upperRight;
			break;
		}
	}
}
