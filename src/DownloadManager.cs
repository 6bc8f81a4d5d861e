/*
 * Collects the asset bundles to fetch, asks CacheLoadManager which of them still need downloading,
 * and runs that download with completion callbacks. The expected order is: queue entries with
 * AddAssetDownload (SetFirstDonwload queues the startup set), call CheckDownLoadFile to fill
 * DownloadNames and DownloadType, then read GetDLMaxCount and call AddAssetDownloadStart. Finish
 * handlers registered while queueing accumulate in DownloadFinishEvent and run before the caller's
 * own Finish when the bundle load completes. DownloadAssetCollection splits each queued path into
 * directory, name and extension.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// ダウンロードを行うクラス
/// </summary>
public class DownloadManager : AbstractManager<DownloadManager>
{
    //ダウンロードファイル名
    private string[] DownloadNames;
    //ダウンロードのタイプ
    private int[] DownloadType;
    //終わった時に呼ぶHandler
    private Handler DownloadFinishEvent;
    //ダウンロードするアセットのリスト
    private List<DownloadAssetCollection> DownloadCollectionList;

    public DownloadManager()
    {

    }

    /// <summary>
    /// 最初に行うダウンロード
    /// </summary>
    public void SetFirstDonwload()
    {
        List<string> names = new List<string>();
        List<int> types = new List<int>();

        // All six effect bundles use the current EffectGeneralDirectoryPath, so a master-data
        // override only applies if DirectoryManager.InitPath has already run.
        string basePath = GetInstance<DirectoryManager>().EffectGeneralDirectoryPath;
        names.Add(basePath + "generalpurposeenemyeffectprefab.unity3d");
        types.Add((int)DirectoryManager.Directories.EffectGeneralGraphic);
        names.Add(basePath + "generalpurposebombeffectprefab.unity3d");
        types.Add((int)DirectoryManager.Directories.EffectGeneralGraphic);
        names.Add(basePath + "generalpurposeelementattackeffectprefab.unity3d");
        types.Add((int)DirectoryManager.Directories.EffectGeneralGraphic);
        names.Add(basePath + "generalpurposeplayereffectprefab.unity3d");
        types.Add((int)DirectoryManager.Directories.EffectGeneralGraphic);
        names.Add(basePath + "generalpurposeattackeffectprefab.unity3d");
        types.Add((int)DirectoryManager.Directories.EffectGeneralGraphic);
        names.Add(basePath + "generalpurposeadventureeffectprefab.unity3d");
        types.Add((int)DirectoryManager.Directories.EffectGeneralGraphic);

        AddAssetDownload(types.ToArray(), names.ToArray());

        //サウンド関係のダウンロード
        GetInstance<SoundFileFactory>().FirstDownloadAllGroupFile();

        //ロッドモデルのダウンロード
        GetInstance<RodFactory>().AddDownloadFirstRodModel();

        //モンスターモデルのダウンロード
        GetInstance<MonsterFactory>().AddDownloadFirstMonsterModel();

        //アイテムモデルの再生成
        GetInstance<ItemGraphicFactory>().AddDownloadFirstItemModel();

        //アドベンチャーのファイルの再生成
        GetInstance<AdventureFactory>().FirstDownloadFile();

        //以前セーブされている中断ダウンロードファイルのリスト
        DownloadAssetCollection[] cols = GetInstance<SaveFileManager>()
            .LoadDownloadAssets();
        // Interrupted entries saved earlier are queued again after the defaults; a null result
        // means none were saved.
        if (cols != null)
        {
            for (int i = 0; i < cols.Length; i++)
            {
                AddAssetDownload(cols[i].FileType, cols[i].FilePathName);
            }
        }
    }

    /// <summary>
    /// ダウンロードファイルが存在するかのチェック
    /// </summary>
    public bool CheckDownLoadFile ()
    {
        // CheckFileName fills DownloadType and DownloadNames through out parameters from the
        // queued list, and true is returned only when at least one name comes back; with nothing
        // queued, both arrays keep their previous values.
        if (DownloadCollectionList != null)
        {
            GetInstance<CacheLoadManager>().CheckFileName(
                DownloadCollectionList.ToArray(), out DownloadType, out DownloadNames);

            if (DownloadNames != null && DownloadNames.Length > 0)
                return true;
        }
        return false;
    }

    /// <summary>
    /// ダウンロードを開始する
    /// </summary>
    public void DownloadStart()
    {

    }

    /// <summary>
    /// データのダウンロードリストにアセットを追加する
    /// </summary>
    /// <param name="name">パス名＋ファイル名＋拡張子</param>
    public void AddAssetDownload(int type, string name)
    {
        if (DownloadCollectionList == null)
            DownloadCollectionList = new List<DownloadAssetCollection>();

        DownloadAssetCollection add 
            = new DownloadAssetCollection(type,name);

        if (!DownloadCollectionList.Contains(add))
            DownloadCollectionList.Add(add);
    }
    /// <summary>
    ///  データのダウンロードリストにアセットを追加する終了時に呼ぶHandlerを登録
    /// </summary>
    /// <param name="type"></param>
    /// <param name="name"></param>
    /// <param name="Finish"></param>
    public void AddAssetDownload(int type, string name, Handler Finish)
    {
        AddAssetDownload(type, name);
        // Handlers accumulate with +=, so several queued assets can each register one, and all of
        // them run together after the next completed download.
        DownloadFinishEvent += Finish;
    }
    /// <summary>
    ///  データのダウンロードリストにアセットを追加する終了時に呼ぶHandlerを登録
    /// </summary>
    /// <param name="type"></param>
    /// <param name="name"></param>
    /// <param name="Finish"></param>
    public void AddAssetDownload(int[] type, string[] name,Handler Finish)
    {
        AddAssetDownload(type, name);
        DownloadFinishEvent += Finish;
    }

    /// <summary>
    /// データのダウンロードリストにアセットを追加する
    /// </summary>
    /// <param name="name">パス名＋ファイル名＋拡張子</param>
    public void AddAssetDownload(int[] type, string[] name)
    {
        if (DownloadCollectionList == null)
            DownloadCollectionList = new List<DownloadAssetCollection>();

        // type and name are paired by index, so name needs at least as many entries as type.
        for (int i = 0; i < type.Length; i++)
        {
            DownloadAssetCollection add
            = new DownloadAssetCollection(type[i], name[i]);

            if (!DownloadCollectionList.Contains(add))
                DownloadCollectionList.Add(add);
        }
    }

    /// <summary>
    /// ダウンロードフラグを強制的に解除する。
    /// </summary>
    public void AddAssetDownloadListDelete()
    {
        if (DownloadCollectionList == null)
            DownloadCollectionList = new List<DownloadAssetCollection>();

        // Only the queue is cleared; DownloadNames, DownloadType and any registered finish
        // handlers stay as they were.
        DownloadCollectionList.Clear();
    }

    public int GetDLMaxCount()
    {
        if (DownloadNames != null)
            return DownloadNames.Length;
        return 0;
    }

    /// <summary>
    /// アセットのダウンロードを行う。
    /// </summary>
    /// <param name="Finish">終了時の処理</param>
    public void AddAssetDownloadStart(Handler Finish, HandlerINTINT ParcentCheck)
    {
        // DownloadNames is null until CheckDownLoadFile has filled it, and in that case Finish
        // runs at once. Otherwise, when loading completes, the accumulated handlers run and are
        // cleared so they fire only once, and then Finish runs; ParcentCheck goes to the loader
        // for progress reports.
        if (DownloadNames != null)
        {
            GetInstance<CacheLoadManager>().AssetBundleLoad(
                 DownloadType, DownloadNames,
                () =>
                {
                    if (DownloadFinishEvent != null)
                        DownloadFinishEvent();
                    DownloadFinishEvent = null;
                    Finish();
                },
                    ParcentCheck);
        }
        else
        {
            //ダウンロードが必要ないとき。
            Finish();
        }
    }

    public void GameStageSoundDownload()
    {
        StartCoroutine(_GameStageSoundDownloadCoroutine());
    }

    private IEnumerator _GameStageSoundDownloadCoroutine()
    {
        // Each PreDownload call returns whether to wait, and its callback clears the flag; the
        // loop after each call yields one frame per pass, so the four groups load strictly one
        // after another.
        bool wait;

        // 717: BGM_01_名前決めてない _bgmfieldmap
        wait = GetInstance<SoundManager>().PreDownloadSoundGroup(717,
            () => { wait = false; });
        while (wait) { yield return 0; }

        // group_se_jin_ingame: SE_Jin:冒険時のジンの声
        wait = GetInstance<SoundManager>().
            PreDownloadSoundGroupByGroupName("group_se_jin_ingame", 
            () => { wait = false; });
        while (wait) { yield return 0; }
        
        // group_se_ingame: 冒険時SE
        wait = GetInstance<SoundManager>().
            PreDownloadSoundGroupByGroupName("group_se_ingame", 
            () => { wait = false; });
        while (wait) { yield return 0; }
        
        // group_in_voice_01: モンスターの効果音
        wait = GetInstance<SoundManager>().
            PreDownloadSoundGroupByGroupName("group_in_voice_01", 
            () => { wait = false; });
        while (wait) { yield return 0; }
    }
}

/// <summary>
/// Record of one queued asset: its Directories type and full relative path, with the name parts
/// derived in the constructor and set nowhere else.
/// </summary>
public class DownloadAssetCollection
{
    public DownloadAssetCollection(int type,string pathname)
    {
        FileType = type;
        FilePathName = pathname;
        // For "EffectGraphic/Generalpurpose/generalpurposebombeffectprefab.unity3d", AssetName is
        // "generalpurposebombeffectprefab" and FileExtension is ".unity3d"; FileDirectoryPath is
        // the directory part with a trailing slash added.
        AssetName = Path.GetFileNameWithoutExtension(pathname);
        FileDirectoryPath = Path.GetDirectoryName(pathname) + "/";
        FileExtension = Path.GetExtension(pathname);
    }

    public int FileType { get; private set; }
    public string FilePathName { get; private set; }
    public string AssetName { get; private set; }
    public string FileDirectoryPath { get; private set; }
    public string FileExtension { get; private set; }
}
