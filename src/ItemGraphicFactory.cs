/*
 * Loads numbered thumbnail asset bundles into a fixed array of ItemThumbnailGraphic holders and
 * builds sprite objects for item IDs from their sprite collections. LoadThumbnailPrefab must
 * finish before CreateThumbnail or GetDummyItemThumbnail can find anything, since both search only
 * the filled slots. When an ID has no entry, the ID parsed from DummyNumber is used instead.
 * AddDownloadFirstItemModel queues the same bundle file names for download, ItemDestroy empties
 * the slots, and CreateItemFrame instantiates a prefab from Resources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


//UI表示処理
public class ItemGraphicFactory : AbstractManager<ItemGraphicFactory>
{
	/// <summary>
	/// Sized once in Awake to ThumbnailCount, so later changes to ThumbnailCount do not resize it;
	/// slot i holds the bundle numbered i+1, and null slots are skipped by lookups.
	/// </summary>
	private ItemThumbnailGraphic[] ThumbnailObjects = null;
	private Coroutine CreateThumbnailCoroutineData = null;
	//アルファブレンディング用マテリアル
	public Material AlphaBlendedMaterial = null;
	//サムネイルパス
	public string ThumbnailPath = "Item/Thumbnail/";
    public string ThumbnailName = "itemthumbnail";
	public int ThumbnailCount = 1;
    //無限アイテムパス
    public string ItemFramePath = "Item/Frame/";
	public string ItemFrameName = "ItemFrame";
	/// <summary>
	/// Parsed with int.Parse as the fallback item ID, so it must be numeric text or the parse
	/// throws.
	/// </summary>
	public string DummyNumber = "000000";
    
    void Awake()
    {
        ThumbnailObjects = new ItemThumbnailGraphic[ThumbnailCount];
    }

    /// <summary>
    /// サムネイル読込処理開始
    /// </summary>
    /// <param name="Finish">終了時処理</param>
	public void LoadThumbnailPrefab(Handler Finish)
	{
		StartCoroutine(LoadThumbnailPrefabCoroutine(Finish));
	}
	/// <summary>
	/// サムネイル読込処理
	/// </summary>
	/// <param name="Finish">終了時処理</param>
	public IEnumerator LoadThumbnailPrefabCoroutine(Handler Finish)
	{
        List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();

		// Bundle numbers start at 1: with the default fields, i = 0 gives ItemBaseDirectoryPath +
		// "itemthumbnail1.unity3d".
		for (int i = 0; i < ThumbnailCount; i++)
		{
			string FileName = DirectoryManager.GetInstance().ItemBaseDirectoryPath + ThumbnailName + (i + 1).ToString() + ".unity3d";
			FileList.Add(new DownloadAssetCollection((int)DirectoryManager.Directories.ItemThumbGraphic, FileName));
		}

		bool loop = true;
		int[] outType = null;
		string[] outFileName = null;
		CacheLoadManager.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);
		// The callback clears loop, and the loop below yields once per frame until it does.
		CacheLoadManager.GetInstance().AssetBundleLoad(outType, outFileName, new Handler(delegate() { loop = false; }), null);
		while (loop == true)
		{
			yield return 0;
		}

		for (int i = 0; i < ThumbnailCount; i++)
		{
			// Only empty slots are loaded, so a second call keeps the entries already loaded.
			if (ThumbnailObjects[i] == null)
			{
				string url = FileManager.GetCachePath() + FileList[i].FilePathName;
				string objName = ThumbnailName + (i + 1).ToString();
                
                GameObject obj = null;
				loop = true;
				CacheLoadManager.GetInstance().CacheLoad((int)DirectoryManager.Directories.ItemThumbGraphic, url, objName, objName,
					new HandlerObject(delegate(GameObject o) { obj = o; loop = false; }));
				while (loop == true)
				{
					yield return 0;
				}

				// The loaded object must carry ItemThumbnailGraphic; the shader of its
				// collection's first material is then replaced with AlphaBlendedMaterial's shader.
				ThumbnailObjects[i] = obj.GetComponent<ItemThumbnailGraphic>();
				ThumbnailObjects[i].Collection.materials[0].shader = AlphaBlendedMaterial.shader;
			}
		}

		// Runs only after every slot has been checked or loaded.
		Finish();
	}

	/// <summary>
	/// サムネイル作成処理
	/// </summary>
	/// <param name="ItemGraphicID">アイテムグラフィックID</param>
	/// <param name="Finish">終了時処理</param>
	public void CreateThumbnail(int ItemGraphicID, HandlerObject Finish, Handler Error)
	{
		GameObject hitObject = GetThumbnailObject(ItemGraphicID);

		if (hitObject == null)
		{
			// If the fallback ID is also missing, Finish receives null.
			hitObject = GetThumbnailObject(int.Parse(DummyNumber));
		}

		Finish(hitObject);
	}

	/// <summary>
	/// Polls every frame until CreateThumbnailCoroutineData is null, then calls Finish.
	/// </summary>
	private IEnumerator CreateThumbnailCoroutine_Wait(Handler Finish)
	{
		while(CreateThumbnailCoroutineData != null)
		{
			yield return 0;
		}

		Finish();
	}

	/// <summary>
	/// Does the same search as GetThumbnailObject for the fallback ID but returns the collection
	/// and sprite name without creating an object; if nothing matches, the outputs stay null and
	/// empty.
	/// </summary>
	public void GetDummyItemThumbnail(out tk2dSpriteCollectionData collection, out string name)
	{
		collection = null;
		name = string.Empty;

		int itemID = int.Parse(DummyNumber);

		for (int i = 0; i < ThumbnailCount; i++)
		{
			if (ThumbnailObjects[i] != null)
			{
				for (int j = 0; j < ThumbnailObjects[i].ItemGraphicName.Length; j++)
				{
					if (ThumbnailObjects[i].ItemGraphicName[j].ItemID == itemID)
					{
						collection = ThumbnailObjects[i].Collection;
						name = ThumbnailObjects[i].ItemGraphicName[j].GraphicName;
						return;
					}
				}
			}
		}
	}

	private GameObject GetThumbnailObject(int ItemGraphicID)
	{
		GameObject hitObject = null;

		// The first match wins: the inner break leaves the name loop, and the check below leaves
		// the slot loop.
		for (int i = 0; i < ThumbnailCount; i++)
		{
			if (ThumbnailObjects[i] != null)
			{
				for (int j = 0; j < ThumbnailObjects[i].ItemGraphicName.Length; j++)
				{
					if (ThumbnailObjects[i].ItemGraphicName[j].ItemID == ItemGraphicID)
					{
						// Each call creates a new GameObject, which then belongs to the caller.
						hitObject = new GameObject();
						tk2dSprite tempSpt = hitObject.AddComponent<tk2dSprite>();

						tempSpt.SetSprite(ThumbnailObjects[i].Collection, ThumbnailObjects[i].ItemGraphicName[j].GraphicName);
						hitObject.layer = ThumbnailObjects[i].gameObject.layer;
						break;
					}
				}
			}

			if (hitObject != null)
			{
				break;
			}
		}

		return hitObject;
	}

	/// <summary>
	/// 無限アイテム枠作成処理
	/// </summary>
	/// <param name="Finish">終了時処理</param>
	public void CreateItemFrame(HandlerObject Finish)
	{
		GameObject hitObject = null;
        // With the default fields this loads the Resources path "Item/Frame/ItemFrame".
        hitObject = Instantiate(Resources.Load(ItemFramePath + ItemFrameName)) as GameObject;
		Finish(hitObject);
    }

    //アイテム情報を追加
    public void AddDownloadFirstItemModel()
    {
        List<string> files = new List<string>();
        List<int> types = new List<int>();
        for (int i = 0; i < ThumbnailCount; i++)
        {
            // Uses the same file names and directory type as LoadThumbnailPrefabCoroutine.
            string FileName = DirectoryManager.GetInstance().ItemBaseDirectoryPath + ThumbnailName + (i + 1).ToString() + ".unity3d";
            files.Add(FileName);
            types.Add((int)DirectoryManager.Directories.ItemThumbGraphic);
        }
        DownloadManager.GetInstance().AddAssetDownload(types.ToArray(), files.ToArray());
    }


    //開放処理

    public void ItemDestroy()
    {
        // Only the references are cleared, so the next LoadThumbnailPrefab call loads every slot
        // again.
        if (ThumbnailObjects != null)
        {
            for (int i = 0; i < ThumbnailObjects.Length; i++)
            {
                if (ThumbnailObjects[i] != null)
                {
                    ThumbnailObjects[i] = null;
                }
            }
        }
    }
}
