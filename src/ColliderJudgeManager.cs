/*
 * Registers box colliders for stones, enemy parts and the board. It resolves a screen position to
 * what is under it by casting a ray from the assigned camera against each registered collider
 * individually. Stones are tested before enemies, each list in insertion order, and the first hit
 * decides the result and the out IDs. If no stone or enemy collider is hit, the board collider
 * decides between BoardOut, when the ray misses it, and none, when the ray hits it. Awake creates
 * the lists, so registration must come after it, and AddBoardCollider must run before
 * ColliderJudge reaches the board test.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderJudgeManager : AbstractManager<ColliderJudgeManager>
{
	public enum ColliderType
	{
		none,
		Stone,
		Enemy,
		BoardOut,
	}

	public struct ColliderCollection
	{
		public BoxCollider coll1;
		public BoxCollider coll2;	// Enemyの場合coll2が本当に当たっているか判定本体

		public int ID;
		public int partId;          //おまけの部位
	}

	public List<ColliderCollection> StoneColliderStatus;
	public List<ColliderCollection> EnemyColliderStatus;
	[HideInInspector]
	public ColliderCollection BoardCollider;

    public Camera camera;

	protected override void Awake()
	{
		Initialize();
	}

	/// <summary>
	/// Stone IDs stay unique: adding a second entry with an existing ID does nothing.
	/// </summary>
	public void AddStonesCollider(BoxCollider collider1, BoxCollider collider2, int ID)
	{
		ColliderCollection tmp = new ColliderCollection();
		for (int i = 0; i < StoneColliderStatus.Count; i++)
		{
            if (StoneColliderStatus[i].ID == ID)
			{
				return;
			}
		}
		tmp.coll1 = collider1;
		tmp.coll2 = collider2;
		tmp.ID = ID;
		StoneColliderStatus.Add(tmp);
	}

	/// <summary>
	/// Enemy entries may share an ID, one entry per part, so every call appends a new entry.
	/// </summary>
	public void AddEnemyCollider(BoxCollider collider1, BoxCollider collider2, int ID, int partId)
	{
		ColliderCollection tmp = new ColliderCollection();
		for (int i = 0; i < EnemyColliderStatus.Count; i++)
		{
		}
		tmp.coll1 = collider1;
		tmp.coll2 = collider2;
		tmp.ID = ID;
		tmp.partId = partId;
		EnemyColliderStatus.Add(tmp);
	}

	public void AddBoardCollider(BoxCollider collider)
	{
		BoardCollider = new ColliderCollection();
		BoardCollider.coll1 = collider;
		BoardCollider.ID = 0;
	}

	public void DeleteStoneCollider(int ID)
	{
		int num = -1;
		for (int i = 0; i < StoneColliderStatus.Count; i++)
		{
			if (StoneColliderStatus[i].ID == ID)
			{
				num = i;
				break;
			}
		}
		if (num != -1)
		{
			StoneColliderStatus.RemoveAt(num);
		}
	}

	/// <summary>
	/// Scans again from the start after each removal until no entry carries the ID, so every part
	/// registered under it is deleted.
	/// </summary>
	public void DeleteEnemyCollider(int ID)
	{
		while (true)
		{
			int num = -1;
			for (int i = 0; i < EnemyColliderStatus.Count; i++)
			{
				if (EnemyColliderStatus[i].ID == ID)
				{
					num = i;
					break;
				}
			}
			if (num != -1)
			{
				EnemyColliderStatus.RemoveAt(num);
			}
			else
			{
				break;
			}
		}
	}

	public ColliderType ColliderJudge(Vector2 pos, out int ID, out int pPartId)
	{
		ID = -1;
        pPartId = -1;
		// Collider.Raycast tests only that one collider, so other scene geometry never blocks a
		// hit on a registered collider.
		Ray ray = camera.ScreenPointToRay(new Vector3(pos.x, pos.y));
		// A stone wins over an enemy even when the enemy is nearer the camera, because hit
		// distances are not compared.
		for (int i = 0; i < StoneColliderStatus.Count; i++)
		{
			RaycastHit hit;
			if ( StoneColliderStatus[i].coll1.Raycast( ray, out hit, Mathf.Infinity ) )
			{
				ID = StoneColliderStatus[i].ID;
                return ColliderType.Stone;
			}
			if ( StoneColliderStatus[i].coll2.Raycast( ray, out hit, Mathf.Infinity ) )
			{
				ID = StoneColliderStatus[i].ID;
				return ColliderType.Stone;
			}
		}
		for (int i = 0; i < EnemyColliderStatus.Count; i++)
		{
			RaycastHit hit;
			if ( EnemyColliderStatus[i].coll1.Raycast( ray, out hit, Mathf.Infinity ) )
			{
				ID = EnemyColliderStatus[i].ID;
                pPartId = EnemyColliderStatus[i].partId;
                return ColliderType.Enemy;
			}
			if ( EnemyColliderStatus[i].coll2.Raycast( ray, out hit, Mathf.Infinity ) )
			{
				ID = EnemyColliderStatus[i].ID;
                pPartId = EnemyColliderStatus[i].partId;
                return ColliderType.Enemy;
			}
		}
		RaycastHit Bhit;
		// When the pointer is off the board, the result is BoardOut and both out values stay -1.
		if (!BoardCollider.coll1.Raycast(ray, out Bhit, Mathf.Infinity))
		{
			return ColliderType.BoardOut;
		}
        return ColliderType.none;
	}

	private void Initialize()
	{
		this.StoneColliderStatus = new List<ColliderCollection>();
		this.EnemyColliderStatus = new List<ColliderCollection>();
	}
}
