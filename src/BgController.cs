/*
 * Shows and hides background graphics for the adventure scene. Each graphic ID is created once
 * through the AdventureFactory, parented under this object, given this controller's shader and
 * cached. Later requests for the same ID only move it and reactivate it. The special ID BG_DARK
 * toggles the shared BlackFilter object instead of a cached graphic. Clear and OnDestroy destroy
 * the cached objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgController : MonoBehaviour {
    /// <summary>
    /// Horizontal slot positions indexed by the pos argument of SetBg.
    /// </summary>
    public float[]      PositionX = new float[] { -1.5f, 1.5f, 0f };
    public Shader       Shader;
    public GameObject   BgBlack;
    public GameObject   BlackFilter;

#region Dictionary
    private Dictionary<int, GameObject> GraphicDictionary = null;
#endregion

    private const int   BG_BLACK = -1;
    /// <summary>
    /// Sentinel ID that means the dark filter, not a factory graphic.
    /// </summary>
    private const int   BG_DARK = -2;
    private int         nowBg = BG_BLACK;

    void Awake()
    {
        GraphicDictionary = new Dictionary<int, GameObject>();
    }

    void OnDestroy()
    {
        if (GraphicDictionary != null)
        {
            foreach (KeyValuePair<int, GameObject> val in GraphicDictionary)
            {
                Destroy(val.Value);
            }
            GraphicDictionary.Clear();
            // The dictionary is nulled here, so SetBg, DisableBg or Clear called after destruction
            // would throw.
            GraphicDictionary = null;
        }
    }


    /// <summary>
    /// 背景を設定します
    /// </summary>
    /// <param name="num">背景の種類　masterDataBg外部キーのGraphicID</param>
    /// <param name="pos">配置ポジション  0:左 1:右 2:中央 </param>
    public void SetBg(int num ,int pos ,int depth = 0)
    {
        nowBg = num;           
        
        if (num == BG_DARK) {
			BlackFilter.SetActive (true);
        }
        else {
            if (!GraphicDictionary.ContainsKey(num))
            {
                // If the factory returns null, nothing is cached, so the next call for this ID
                // tries creating it again.
                GameObject _obj = AbstractManager<AdventureFactory>.GetInstance().CreateGraphicModel(num);
                if (_obj != null)
                {
                    _obj.transform.parent = this.gameObject.transform;
                    _obj.transform.localScale = Vector3.one;
                    _obj.ChangeLayer(this.gameObject.layer);
                    Vector3 temp = _obj.transform.localPosition;
                    temp.x = PositionX[pos];
                    temp.y = -1.85f;
                    temp.z = -0.05f;
                    _obj.transform.localPosition = temp;
                
                    MeshRenderer mr = _obj.GetComponent<MeshRenderer>();
                    // Swaps only the first material's shader, through the materials copy that
                    // Unity hands out for this renderer.
                    mr.materials[0].shader = this.Shader;
                    GraphicDictionary.Add(num, _obj);
                }
            }
            else
            {
                // A reused graphic keeps its earlier y position; only x and depth z are reset.
                GameObject go = GraphicDictionary[num];
                Vector3 v = go.transform.localPosition;
                v.x = PositionX[pos];
                v.z = -0.05f;
                go.transform.localPosition = v;
                go.SetActive(true);
            }
        }
    }

    public void DisableBg(int num)
    {
		// Throws KeyNotFoundException for an ID that SetBg never created.
		if(num != BG_DARK)GraphicDictionary[num].SetActive(false);
		else
		{
			BlackFilter.SetActive(false);
		}
    }

	public void Clear()
	{
		foreach(KeyValuePair<int, GameObject> t in GraphicDictionary)
		{
            // Entries keyed BG_BLACK are not destroyed, yet the Clear below still drops them from
            // the cache.
            if (t.Key != BG_BLACK)
            {
                Destroy(t.Value);
            }
		}

		BlackFilter.SetActive(false);
		GraphicDictionary.Clear();
	}
}
