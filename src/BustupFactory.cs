/*
 * Loads bust-up GameObjects from asset bundles through CacheLoadManager, with file names built
 * from a character number and a pose number. CacheDownLoadBustup loads one bundle and passes the
 * object to Finish; SummaryDownload collects the bundle paths that are not yet downloaded, drops
 * duplicates and requests them in one batch before calling Finish. Both turn the loader's callback
 * into a coroutine that polls a flag each frame and calls Finish once the flag clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// バストアップ生成管理クラス
/// </summary>
public class BustupFactory : AbstractManager<BustupFactory>
{
    /// <summary>
    /// 参照中のバストアップAssetBundle名初期値
    /// </summary>
    const string SPLIT_INITIALS = "bug{0}{1}";
    /// <summary>
    /// バストアップファイルの拡張子
    /// </summary>
    const string SPLIT_EXTENSION = ".unity3d";
    /// <summary>
    /// バストアップ描画用シェーダー
    /// </summary>
    public Shader Shader;
    /// <summary>
    /// ダウンロード済みのバストアップ管理
    /// </summary>
    Dictionary<string, GameObject> bustupCacheDict;

    #region AbstractManager implemented members
    /// <summary>
    /// 内部変数の解放
    /// </summary>
    public override void Clear()
    {
        // Tolerates the table never having been created.
        if(bustupCacheDict != null)
        {
            bustupCacheDict.Clear();
        }
    }
    #endregion

    /// <summary>
    /// キャラクターバストCGの生成
    /// </summary>
    /// <param name="charIndex">キャラクターID</param>
    /// <returns>生成されたオブジェクト</returns>
    public GameObject CreateCharaBustup(int charIndex)
    {
        return null;
    }

    /// <summary>
    /// バストアップキャッシュダウンロード
    /// </summary>
    /// <param name="who">キャラクター番号</param>
    /// <param name="pose">ポーズ番号</param>
    public void CacheDownLoadBustup(int who, int pose, HandlerObject Finish)
    {
        // For who 3 and pose 1 this gives "bug31"; DownLoadCoroutine then appends ".unity3d".
        var path = string.Format(SPLIT_INITIALS, who, pose);
        StartCoroutine(DownLoadCoroutine(path, Finish));
    }

    /// <summary>
    /// Takes a ready-made bundle name without the extension.
    /// </summary>
    public void CacheDownLoadBustup(string path, HandlerObject Finish)
    {
        StartCoroutine(DownLoadCoroutine(path, Finish));
    }

    private IEnumerator DownLoadCoroutine(string fileName, HandlerObject Finish)
    {
        var loop = false;
        GameObject obj = null;
        loop = true;
        // Loads the named file from the bust-up directory; the callback stores the object and
        // clears the flag.
        AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoadFromFile(AbstractManager<DirectoryManager>.GetInstance().AdvBustupDirectoryPath,
            fileName + SPLIT_EXTENSION,
            (GameObject go) =>
            {
                obj = go;
                loop = false;
            },
            string.Empty);
        //バストアップ切り替えまで時間をズラしたい
        while (loop)
        {
            // Checks once per frame until the load callback has run.
            yield return 0;
        }
        // Passes on whatever object the loader returned.
        Finish(obj);
    }

    /// <summary>
    /// シナリオファイルの解析時、使われるバストアップの一括ダウンロード
    /// まだダウンロード済みかどうかの判定も行う
    /// </summary>
    /// <param name="characters">キャラクター番号</param>
    /// <param name="poses">ポーズ番号</param>
    /// <param name="Finish">パス配列作成後に返ってくる</param>
    public void SummaryDownload(int[] characters, int[] poses, Handler Finish)
    {
        // Parallel to paths: every entry is 9, the same value given to IsAssetBundleDownloaded.
        var types = new List<int>();
        var paths = new List<string>();
        // Characters and poses are read in pairs by index, so poses must be at least as long as
        // characters or indexing throws.
        for (var i = 0; i < characters.Length; i++)
        {
            // Unlike DownLoadCoroutine, this builds the full path, directory included.
            var path = AbstractManager<DirectoryManager>.GetInstance().AdvBustupDirectoryPath + string.Format(SPLIT_INITIALS, characters[i], poses[i]) + SPLIT_EXTENSION;
            // Skips bundles already downloaded or already queued; characters {1,1} with poses
            // {2,2} queue one path.
            if (AbstractManager<CacheLoadManager>.GetInstance().IsAssetBundleDownloaded(9, path) == false
                && paths.Contains(path) == false)
            {
                types.Add(9);
                paths.Add(path);
            }
        }
        // Even when nothing needs downloading, the empty arrays still go through AssetBundleLoad,
        // so Finish waits for its callback.
        StartCoroutine(SummaryDownloadCoroutine(types.ToArray(), paths.ToArray(), Finish));
    }

    private IEnumerator SummaryDownloadCoroutine(int[] types, string[] paths, Handler Finish)
    {
        var loop = true;
        AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoad(
            types, 
            paths, 
            () =>
            {
                loop = false;
            },
            null);
        while (loop)
        {
            yield return 0;
        }
        Finish();
    }

}
