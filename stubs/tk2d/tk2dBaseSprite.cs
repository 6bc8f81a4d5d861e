// Stand-in for 2D Toolkit (tk2d): the sprite components src/ uses. Nothing is drawn; a sprite
// keeps the collection, sprite id, colour, scale and size the game gives it. A sprite with no
// collection uses one shared blank collection, so SetSprite(name) works without art.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	private static tk2dSpriteCollectionData blankCollection;
	private tk2dSpriteCollectionData collection;

	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (collection == null)
			{
				if (blankCollection == null)
				{
					blankCollection = new GameObject("tk2d blank collection").AddComponent<tk2dSpriteCollectionData>();
				}
				collection = blankCollection;
			}
			return collection;
		}
		set { collection = value; }
	}

	// The sprite's renderer draws with its collection's material, as a built sprite's does.
	void Awake()
	{
		MeshRenderer r = GetComponent<MeshRenderer>();
		if (r.sharedMaterial == null) r.sharedMaterial = Collection.materials.Length > 0 ? Collection.materials[0] : new Material((Shader)null);
	}

	public int GetSpriteIdByName(string name) { return Collection.GetSpriteIdByName(name); }
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
	public void SetSprite(string spriteName) { spriteId = GetSpriteIdByName(spriteName); }
	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) { Collection = newCollection; spriteId = newSpriteId; }
	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName) { Collection = newCollection; SetSprite(spriteName); }

	// The local bounds of the drawn mesh: a blank sprite has no size.
	public virtual Bounds GetBounds() { return new Bounds(Vector3.zero, Vector3.zero); }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
	private Mesh mainMesh;

	// The sprite's mesh, centred on the object and as large as dimensions (scaled by scale).
	public Mesh MainMesh
	{
		get
		{
			if (mainMesh == null)
			{
				mainMesh = new Mesh();
			}
			mainMesh.bounds = GetBounds();
			return mainMesh;
		}
	}

	public override Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(dimensions.x * scale.x, dimensions.y * scale.y, 0f)); }
}

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions;

	public override Bounds GetBounds() { return new Bounds(Vector3.zero, new Vector3(dimensions.x * scale.x, dimensions.y * scale.y, 0f)); }
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

[RequireComponent(typeof(tk2dSpriteAnimator))]
public class tk2dAnimatedSprite : tk2dSprite
{
	public tk2dSpriteAnimator Animator
	{
		get { return GetComponent<tk2dSpriteAnimator>(); }
	}

	public void PlayFromFrame(int frame) { Animator.PlayFromFrame(frame); }
}

// A clip: the sprite ids shown in turn, fps of them a second, looping.
[System.Serializable]
public class tk2dSpriteAnimationClip
{
	public string name;
	public int[] frames = new int[0];
	public float fps = 30f;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip DefaultClip;
	private float clipTime;

	public tk2dSpriteAnimationClip CurrentClip { get; private set; }

	public int CurrentFrame
	{
		get { return CurrentClip == null || CurrentClip.frames.Length == 0 ? 0 : (int)clipTime % CurrentClip.frames.Length; }
	}

	// Plays the default clip from the given frame; with no default clip nothing plays.
	public void PlayFromFrame(int frame)
	{
		CurrentClip = DefaultClip;
		clipTime = frame;
		ShowFrame();
	}

	void Update()
	{
		if (CurrentClip != null)
		{
			clipTime += Time.deltaTime * CurrentClip.fps;
			ShowFrame();
		}
	}

	private void ShowFrame()
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null && CurrentClip != null && CurrentClip.frames.Length > 0)
		{
			sprite.SetSprite(CurrentClip.frames[CurrentFrame]);
		}
	}
}
