/*
 * Supplies rod thumbnails, needle sprites, rod icon frames and rod 3D models. Thumbnail sprite
 * collections come from asset bundles loaded through CacheLoadManager into ThumbnailObjects.
 * Needle patterns come from Resources into NeedleObjects, and rod models come from per-ID bundles
 * cached in RodGraphicObjectDict. LoadThumbnailPrefab must finish before CreateThumbnail or
 * GetDummyItemThumbnail, and NeedleLoad before CreateNeedle, because lookups only search filled
 * slots; RodDestroy and NeedleUnload empty the slots so the next load fills them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RodFactory : AbstractManager<RodFactory>
{
    private Coroutine CreateThumbnailCoroutineData = null;
    public string ThumbnailPath = "Rod/Thumbnail/";
    public string ThumbnailName = "rodthumbnail";
    public int ThumbnailCount = 1;

    public string FramePath = "Rod/Frame/";
    public string FrameName = "LodBase";

    public string RodModelPath = "Rod/3DModel/";
    public string RodModelName = "rdm";

    public string NeedlePath = "Needle/";
    public string NeedleName = "NeedlePattern";
    public string NeedleDummyObjectName;
    public int NeedlePatternCount = 1;

    /// <summary>
    /// DummyID is the fallback needle ID and the suffix of the fallback rod model prefab;
    /// ThumbDummyNum is the fallback thumbnail ID. Both go through int.Parse where used, which
    /// throws FormatException on non-numeric text.
    /// </summary>
    public string DummyID = "00000";
    public string ThumbDummyNum = "99999";

    private RodThumbnailGraphic[] ThumbnailObjects;
    private NeedlePatternModel[] NeedleObjects;
    private GameObject FrameOrigin = null;
    /// <summary>
    /// One rod model prefab per graphic ID, kept for the life of this manager.
    /// </summary>
    private Dictionary<int, GameObject> RodGraphicObjectDict;

    public Material AlphaBlendedMaterial;

    void Awake()
    {
        // Sized once here from the counts; later loops index these arrays by ThumbnailCount and
        // NeedlePatternCount, so those counts must not change after Awake.
        ThumbnailObjects = new RodThumbnailGraphic[ThumbnailCount];
        RodGraphicObjectDict = new Dictionary<int, GameObject>();
        NeedleObjects = new NeedlePatternModel[NeedlePatternCount];
    }

    public void LoadThumbnailPrefab(Handler Finish)
    {
        StartCoroutine(LoadThumbnailPrefabCoroutine(Finish));
    }

    public IEnumerator LoadThumbnailPrefabCoroutine(Handler Finish)
    {
        List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();

        for (int i = 0; i < ThumbnailCount; i++)
        {
            // Bundles are numbered from 1: with ThumbnailCount 2 they are rodthumbnail1.unity3d
            // and rodthumbnail2.unity3d under RodThumbDirectoryPath.
            string FileName = AbstractManager<DirectoryManager>.GetInstance().RodThumbDirectoryPath + ThumbnailName + (i + 1) + ".unity3d";
            FileList.Add(new DownloadAssetCollection((int)DirectoryManager.Directories.RodThumbGraphic, FileName));
        }

        bool loop = true;
        int[] outType;
        string[] outFileName;
        // CheckFileName turns the list into parallel type and name arrays; the wait ends only when
        // AssetBundleLoad calls its finish callback.
        AbstractManager<CacheLoadManager>.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);
        AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoad(
            outType, outFileName,
            () =>
            {
                loop = false;
            },
            null
        );
        while (loop)
        {
            yield return 0;
        }

        for (int i = 0; i < ThumbnailCount; i++)
        {
            // Filled slots are skipped, so a repeated call only fetches slots that are still
            // empty.
            if (ThumbnailObjects[i] == null)
            {

                string url = FileManager.GetCachePath() + FileList[i].FilePathName;
                string objName = ThumbnailName + (i + 1);
                GameObject obj = null;

                loop = true;
                AbstractManager<CacheLoadManager>.GetInstance().CacheLoad(
                    (int)DirectoryManager.Directories.RodThumbGraphic,
                    url,
                    objName,
                    objName,
                    o =>
                    {
                        obj = o;
                        loop = false;
                    }
                );
                while (loop)
                {
                    yield return 0;
                }
                // A failed load leaves the slot null and every lookup passes over it; on success
                // the collection's first material takes AlphaBlendedMaterial's shader, so that
                // material must be assigned.
                if (obj != null)
                {
                    ThumbnailObjects[i] = obj.GetComponent<RodThumbnailGraphic>();
                    ThumbnailObjects[i].Collection.materials[0].shader = AlphaBlendedMaterial.shader;
                }
            }
        }
        Finish();
    }

    public void GetDummyItemThumbnail(out tk2dSpriteCollectionData collection, out string name)
    {
        collection = null;
        name = string.Empty;

        // Finds the first entry in slot order whose RodID equals ThumbDummyNum; if none is loaded,
        // collection stays null and name stays empty.
        int i = int.Parse(ThumbDummyNum);
        for (int j = 0; j < ThumbnailCount; j++)
        {
            if (ThumbnailObjects[j] != null)
            {
                for (int k = 0; k < ThumbnailObjects[j].RodGraphicName.Length; k++)
                {
                    if (ThumbnailObjects[j].RodGraphicName[k].RodID == i)
                    {
                        collection = ThumbnailObjects[j].Collection;
                        name = ThumbnailObjects[j].RodGraphicName[k].GraphicName;
                        return;
                    }
                }
            }
        }
        return;
    }

    public void NeedleLoad(Handler Finish)
    {
        for (int i = 0; i < NeedlePatternCount; i++)
        {
            if (NeedleObjects[i] == null)
            {
                // Loads synchronously, the first pattern being "Needle/NeedlePattern1" with the
                // default fields; Finish runs before this method returns.
                GameObject Obj = Resources.Load(NeedlePath + NeedleName + (i + 1)) as GameObject;
                NeedleObjects[i] = Obj.GetComponent<NeedlePatternModel>();
            }
        }
        Finish();
    }

    public void CreateNeedle(int NeedleID, HandlerObject Finish, Handler Error)
    {
        GameObject RtnObj = GetNeedleObject(NeedleID);

        if( RtnObj == null )
        {
            // Unknown IDs fall back to the DummyID entry; if that is missing too, Finish receives
            // null.
            RtnObj = GetNeedleObject(int.Parse(DummyID));
        }
        Finish(RtnObj);
    }

    public void NeedleUnload()
    {
        for (int i = 0; i < NeedlePatternCount; i++)
        {
            if (NeedleObjects[i] != null)
            {
                // Only references are dropped; the next NeedleLoad reloads every slot.
                NeedleObjects[i] = null;
            }
        }
    }

    /// <summary>
    /// 引数のIDを持つオブジェクトをスプライトコレクションから探し、
    /// 存在すれば、ダミーオブジェクトにスプライトを張り付けてそれを返す
    /// </summary>
    /// <param name="NeedleID"></param>
    /// <returns></returns>
    private GameObject GetNeedleObject(int NeedleID)
    {
        // Searches slots in order and stops at the first match, which loads and instantiates a new
        // dummy needle object, paints the matched sprite on its NeedleModel and copies the
        // pattern's layer.
        GameObject ReturnObject = null;
        for (int i = 0; i < NeedlePatternCount; i++)
        {
            if (NeedleObjects[i] != null)
            {
                for (int j = 0; j < NeedleObjects[i].NeedleGraphicName.Length; j++)
                {
                    if (NeedleObjects[i].NeedleGraphicName[j].NeedleID == NeedleID)
                    {
                        ReturnObject = Instantiate(Resources.Load(NeedlePath + NeedleDummyObjectName)) as GameObject;
                        NeedleModel nModel = ReturnObject.GetComponent<NeedleModel>();
                        nModel.NeedleSprite.SetSprite(NeedleObjects[i].Collection, NeedleObjects[i].NeedleGraphicName[j].GraphicName);
                        ReturnObject.layer = NeedleObjects[i].gameObject.layer;
                        break;
                    }
                }
            }
            if (ReturnObject != null)
            {
                break;
            }
        }
        return ReturnObject;
    }

    /// <summary>
    /// 竿画像取得関数
    /// </summary>
    /// <param name="RodGraphicID"></param>
    /// <param name="Finish"></param>
    /// <param name="Error"></param>
    public void CreateThumbnail(int RodGraphicID, HandlerObject Finish, Handler Error)
    {
        GameObject RtnObj = GetThumbnailObject(RodGraphicID);

        if (RtnObj == null)
        {
            // Missing IDs fall back to ThumbDummyNum; when that is also absent Finish gets null.
            RtnObj = GetThumbnailObject(int.Parse(ThumbDummyNum));
        }
        Finish(RtnObj);
    }

    private GameObject GetThumbnailObject(int RodGraphicID)
    {
        GameObject ReturnObject = null;
        for (int i = 0; i < ThumbnailCount; i++)
        {
            if (ThumbnailObjects[i] != null)
            {
                for (int j = 0; j < ThumbnailObjects[i].RodGraphicName.Length; j++)
                {
                    if (ThumbnailObjects[i].RodGraphicName[j].RodID == RodGraphicID)
                    {
                        // A new bare object with its own tk2dSprite is built on each call, so
                        // every caller owns a separate instance.
                        ReturnObject = new GameObject();
                        tk2dSprite nsprite = ReturnObject.AddComponent<tk2dSprite>();
                        nsprite.SetSprite(ThumbnailObjects[i].Collection, ThumbnailObjects[i].RodGraphicName[j].GraphicName);
                        ReturnObject.layer = ThumbnailObjects[i].gameObject.layer;
                        break;
                    }
                }
            }
            if (ReturnObject != null)
            {
                break;
            }
        }
        return ReturnObject;
    }

    /// <summary>
    /// 竿アイコンフレーム取得関数。
    /// 常に同じオブジェクトが帰ってくる
    /// </summary>
    /// <param name="Finish"></param>
    /// <param name="Error"></param>
    public void CreateFrame(HandlerObject Finish, Handler Error)
    {
        // The prefab is loaded once and cached, but each call instantiates a new copy from it.
        if (FrameOrigin == null)
        {
            FrameOrigin = Resources.Load(FramePath + FrameName) as GameObject;
        }

        GameObject RtnObj = null;
        RtnObj = Instantiate(FrameOrigin) as GameObject;

        Finish(RtnObj);
    }

    public void CreateRodModel(int GraphicID, HandlerObject Finish, Handler Error)
    {
        StartCoroutine(CreateRodModelCoroutine(GraphicID, Finish, Error));
    }

    private IEnumerator CreateRodModelCoroutine(int GraphicID, HandlerObject Finish, Handler Error)
    {
        List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();

        // The ID is zero-padded to five digits: GraphicID 123 gives rdm00123.unity3d, and the
        // object inside is looked up as rdm00123.
        string FileName = AbstractManager<DirectoryManager>.GetInstance().RodModelDirectoryPath + RodModelName + (string.Format("{0:00000}", GraphicID)) + ".unity3d";
        FileList.Add(new DownloadAssetCollection((int)DirectoryManager.Directories.RodModelGraphic, FileName));
        bool loop = true;
        int[] outType;
        string[] outFileName;
        AbstractManager<CacheLoadManager>.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);
        AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoad(
            outType, outFileName,
            () =>
            {
                loop = false;
            },
            null
        );
        // The bundle check and load run on every call, even for an ID already held in
        // RodGraphicObjectDict.
        while (loop)
        {
            yield return 0;
        }

        if (!RodGraphicObjectDict.ContainsKey(GraphicID))
        {
            string url = FileManager.GetCachePath() + FileList[0].FilePathName;
            string objName = RodModelName + (string.Format("{0:00000}", GraphicID));
            GameObject obj = null;
            loop = true;
            AbstractManager<CacheLoadManager>.GetInstance().CacheLoad(
                (int)DirectoryManager.Directories.RodModelGraphic,
                url,
                objName,
                objName,
                o =>
                {
                    obj = o;
                    loop = false;
                }
            );
            while (loop)
            {
                yield return 0;
            }
            // If the cache load yields nothing, the Resources prefab RodModelPath + RodModelName +
            // DummyID is used and stored under the requested ID.
            if (obj == null)
            {
                obj = Resources.Load(RodModelPath + RodModelName + DummyID) as GameObject;
            }

            // Checked again because another coroutine for the same ID may have added it while this
            // one waited; Dictionary.Add throws on a duplicate key.
            if (!RodGraphicObjectDict.ContainsKey(GraphicID))
            {
                RodGraphicObjectDict.Add(GraphicID, obj);
            }
        }

        // The cached prefab must carry a RodInfoModel; its RodObject is instantiated so each
        // caller gets its own rod.
        RodInfoModel MonsterCardModel = RodGraphicObjectDict[GraphicID].GetComponent<RodInfoModel>();
        GameObject Obj = Instantiate(MonsterCardModel.RodObject) as GameObject;
        Finish(Obj);
    }

    public void AddDownloadFirstRodModel()
    {
        List<string> fileNameList = new List<string>();
        List<int> fileTypeList = new List<int>();
        // Queues the same thumbnail bundle names that LoadThumbnailPrefabCoroutine loads, so both
        // loops must build names the same way.
        for (int i = 0; i < ThumbnailCount; ++i)
        {
            string FileName = AbstractManager<DirectoryManager>.GetInstance().RodThumbDirectoryPath + ThumbnailName + (i + 1) + ".unity3d";
            fileNameList.Add(FileName);
            fileTypeList.Add((int)DirectoryManager.Directories.RodThumbGraphic);
        }
        AbstractManager<DownloadManager>.GetInstance().AddAssetDownload(fileTypeList.ToArray(), fileNameList.ToArray());
    }

    public void RodDestroy()
    {
        // Only references are cleared; the next LoadThumbnailPrefab fills every slot again.
        for (int i = 0; i < ThumbnailObjects.Length; i++)
        {
            if (ThumbnailObjects[i] != null)
            {
                ThumbnailObjects[i] = null;
            }
        }
    }
}
