/*
 * Holds the relative directory prefixes for each kind of downloaded asset, lets master data
 * replace them, maps a Directories value to its prefix, and removes cache folders this app
 * created. The public fields start with built-in defaults. InitPath overwrites the fields whose
 * ids appear in the master data, so it must run after that data is loaded for GetSavePath and
 * IsLocalCreatePath to see the overrides. DeleteLocalCreatePath uses IsLocalCreatePath to choose
 * which top-level cache folders to delete.
 */
using UnityEngine;
using System.IO;

public class DirectoryManager : AbstractManager<DirectoryManager>
{
    //アセットのパスの名前を格納
    [HideInInspector]
    public string MonsterBaseDirectoryPath = "MonsterGraphic/MonsterAsset/";
    [HideInInspector]
    public string MonsterThumbnailDirectoryPath = "MonsterGraphic/MonsterThumbnail/";
    [HideInInspector]
    public string ItemBaseDirectoryPath = "ItemGraphic/Thumbnail/";
    [HideInInspector]
    public string RodThumbDirectoryPath = "RodGraphic/Thumbnail/";
    [HideInInspector]
    public string RodModelDirectoryPath = "RodGraphic/RodModel/";
    [HideInInspector]
    public string EffectSkillDirectoryPath = "EffectGraphic/Skill/";
    [HideInInspector]
    public string EffectUniqueDirectoryPath = "EffectGraphic/UniqueFinishEffect/";
    [HideInInspector]
    public string BannerBaseDirectoryPath = "BannerGraphic/";
    [HideInInspector]
    public string EffectGeneralDirectoryPath = "EffectGraphic/Generalpurpose/";
    [HideInInspector]
    public string AdvBustupDirectoryPath = "Adventure/Bustup/";
    [HideInInspector]
    public string AdvScenarioDirectoryPath = "Adventure/Scenario/";
    [HideInInspector]
    public string SoundBaseDirectoryPath = "Sounds/";
    [HideInInspector]
    public static readonly string MasteBaserDirectoryPath = "master/";


    /// <summary>
    /// Values 1 to 11 are consecutive and double as one-based indexes into GetSavePath's array;
    /// MonsterThumbnail sits apart at 15.
    /// </summary>
    public enum Directories
    {
        MonsterGraphic = 1,
        ItemThumbGraphic,
        RodThumbGraphic,
        RodModelGraphic,
        EffectSkillGraphic,
        EffectUniqueGraphic,
        BannerGraphic,
        EffectGeneralGraphic,
        AdventureBustup,
        AdventureScenario,
        Sounds,

        MonsterThumbnail = 15,
    }

    public DirectoryManager()
    {

    }

    public void InitPath()
    {
        //アセットパスの初期化は永続データから取得する。
        AssetPassMasters[] AsPasMas = GetInstance<MasterDataManager>().GetAssetPassMasters();
        for (int i = 0; i < AsPasMas.Length; i++)
        {
            // Each master row's Id is cast to Directories; ids with no matching case, such as 12
            // to 14, are skipped and keep the default. A slash is appended to each Pass, e.g. Pass
            // "Sounds" becomes "Sounds/", and a later row with the same id overwrites an earlier
            // one.
            switch ((Directories)AsPasMas[i].Id)
            {
                case Directories.MonsterGraphic:
                    MonsterBaseDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
				case Directories.MonsterThumbnail:
                    MonsterThumbnailDirectoryPath = AsPasMas[i].Pass + "/";
					break;
                case Directories.ItemThumbGraphic:
                    ItemBaseDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
                case Directories.RodThumbGraphic:
                    RodThumbDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
                case Directories.RodModelGraphic:
                    RodModelDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
                case Directories.EffectSkillGraphic:
                    EffectSkillDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
                case Directories.EffectUniqueGraphic:
                    EffectUniqueDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
                case Directories.BannerGraphic:
                    BannerBaseDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
                case Directories.EffectGeneralGraphic:
                    EffectGeneralDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
                case Directories.AdventureBustup:
                    AdvBustupDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
                case Directories.AdventureScenario:
                    AdvScenarioDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
                case Directories.Sounds:
                    SoundBaseDirectoryPath = AsPasMas[i].Pass + "/";
                    break;
            }
        }
    }

    public string GetSavePath(Directories type)
    {
        string[] str = { MonsterBaseDirectoryPath,
        ItemBaseDirectoryPath,
        RodThumbDirectoryPath,
        RodModelDirectoryPath,
        EffectSkillDirectoryPath,
        EffectUniqueDirectoryPath,
        BannerBaseDirectoryPath,
        EffectGeneralDirectoryPath,
        AdvBustupDirectoryPath,
        AdvScenarioDirectoryPath,
        SoundBaseDirectoryPath,
        };

        // The array holds the eleven consecutive entries in enum order, so the value minus one is
        // the index, e.g. ItemThumbGraphic (2) gives index 1, ItemBaseDirectoryPath; only values 1
        // through 11 have an entry.
        return str[(int)type - 1];
    }

    /// <summary>
    /// 自分で作製したパスかの確認
    /// </summary>
    /// <param name="_path"></param>
    /// <returns></returns>
    public bool IsLocalCreatePath(string _path)
    {
        string[] str = { MonsterBaseDirectoryPath,
        ItemBaseDirectoryPath,
        RodThumbDirectoryPath,
        RodModelDirectoryPath,
        EffectSkillDirectoryPath,
        EffectUniqueDirectoryPath,
        BannerBaseDirectoryPath,
        EffectGeneralDirectoryPath,
        AdvBustupDirectoryPath,
        AdvScenarioDirectoryPath,
        SoundBaseDirectoryPath, MasteBaserDirectoryPath
        };

        // A slash is appended so a folder path without one still matches, e.g. ".../Sounds"
        // becomes ".../Sounds/" and matches the prefix "Sounds/".
        string path = _path + "/";

        for (int i = 0; i < str.Length; i++)
        {
            // Only the first segment of each prefix is compared, e.g. "EffectGraphic/Skill/"
            // reduces to "EffectGraphic/"; the test is a substring match anywhere in the path, not
            // a comparison anchored at its start.
            string s = str[i].Split('/')[0] + "/";
            if (path.Contains(s))
                return true;
        }

        return false;
    }

    /// <summary>
    /// キャッシュパスの確認して自分で作製したパスを消す。
    /// </summary>
    public void DeleteLocalCreatePath()
    {
        string path = FileManager.GetCachePath();
        // Only the immediate subdirectories of the cache folder are examined; each match is
        // deleted recursively, and a failed delete is ignored so the remaining folders are still
        // tried.
        string[] PathList = Directory.GetDirectories(path);

        foreach (string p in PathList)
        {
            if (GetInstance<DirectoryManager>().IsLocalCreatePath(p))
            {
                try
                {
                    Directory.Delete(p, true);
                }
                catch
                {
                }
            }
        }

        // After the folders are gone, the saved graphic version file is removed and
        // Caching.CleanCache empties Unity's own asset bundle cache.
        GetInstance<SaveFileManager>().DeleteGraphicVersionSaveFile();

        //キャッシュクリア
        Caching.CleanCache();
    }
}
