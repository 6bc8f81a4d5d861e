/*
 * Keeps the geometry of the puzzle grid and creates drop objects. SetLineGameObject must run
 * first: it finds each cell's anchor under the lane anchors, caches its world position and derives
 * cell width and height from neighbouring cells. GetPosition, GetStoneWidth and GetStoneHeight
 * return those cached values. MakeDrop and MakeRainbow instantiate their prefabs at the origin
 * with no rotation.
 */
using UnityEngine;

public class DropFactory : AbstractManager<DropFactory>
{
    public enum DropColor
    {
        Enemy = 1,//敵キャラ用
        None = 0,
        Fire = 2,
        Water = 3,
        Wood = 4,
        Light = 5,
        Dark = 6,
        NoColor = 7,
		RainBow = 8,
        NOUSE = 100
    }

    public enum StoneType
    {
        Normal = 0,					// 通常
        Bougai = 1,					// 防
        Poison = 2,					// 毒
        Paralyze = 3,				// 麻
        Lock = 4,					// 封印
		Wall = 5,					// 石壁
    }

    #region objects

    public GameObject DropPrefab;
    public GameObject Drop_Rainbow_Prefab;

    #endregion

    #region valiable

    private string DropName = "Drop_";

    private int dropColorCount = 7;
    public int DropColorCount { get { return dropColorCount; } }

    public int[] DropSpriteColorIDs = new int[]{0, 1, 2, 3, 4, 5, 6};
    public int[] StoneSpriteTypeIDs = new int[]{0, 1, 2, 3, 4, 5};

    private GameObject[,] puzleAnchor;
    private Vector3[,] puzlePosition;

    private GameObject DropAnchor;
    [HideInInspector]public float width;
    [HideInInspector]public float height;
    [HideInInspector]public int MaxLine;
    [HideInInspector]public int MaxLane;

    #endregion

    #region shaders
    public Shader HarfShader;
    #endregion

    public void SetLineGameObject(GameObject Anchor, GameObject[] LaneAnchor, int HeightCount)
    {
        // Both arrays are indexed [line, lane].
        puzleAnchor = new GameObject[HeightCount, LaneAnchor.Length];
        puzlePosition = new Vector3[HeightCount, LaneAnchor.Length];

        DropAnchor = Anchor;
        MaxLane = LaneAnchor.Length;
        MaxLine = HeightCount;
        for (int i = 0; i < HeightCount ; i++) {
            for (int j = 0; j < LaneAnchor.Length; j++) {
                // Children are named "Drop_{lane}-{row}", numbered from 1, and row order is
                // reversed into lines: with HeightCount 5, "Drop_2-1" lands at [4, 1].
                puzleAnchor[HeightCount - 1 - i, j] = LaneAnchor[j].transform.FindChild(DropName + (j + 1) + "-" + (i + 1)).gameObject;
                puzlePosition[HeightCount - 1 - i, j] = puzleAnchor[HeightCount - 1 - i, j].transform.position; 
            }
        }
        height = Mathf.Abs(puzleAnchor[0, 0].transform.position.y - puzleAnchor[1, 0].transform.position.y);
        width = Mathf.Abs(puzleAnchor[0, 0].transform.position.x - puzleAnchor[0, 1].transform.position.x);
    }

    public Vector3 GetPosition(int li, int la)
    {
        // Same [line, lane] order as the cached array.
        return puzlePosition[li, la];
    }

    public GameObject MakeDrop()
    {
        GameObject go = Instantiate(DropPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
        return go;
    }

	public GameObject MakeRainbow()
	{
		GameObject go = Instantiate(Drop_Rainbow_Prefab, Vector3.zero, Quaternion.Euler(Vector3.zero)) as GameObject;
		return go;
	}

    public float GetStoneWidth()
    {
        return width;
    }
    public float GetStoneHeight()
    {
        return height;
    }

    public int CheckHEXLineLevel(int line)
    {
        int num = line % 2;
        if (num == 0) {
            return 0;
        } else {
            return 1;
        }
    }
}
