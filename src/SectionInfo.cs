/*
 * Tracks one main quest world section: its master record, its area IDs by area number, and its
 * open and clear state. AddAreaID fills the area map, and GetAreaID returns the IDs ordered by
 * number. SetClearType combines ClearFlg with each area's clear type, which it gets from
 * QuestManager, so SetClearFlg should run before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectionInfo
{
    public Dictionary<int, int> AreaIDDict;
    private int MaxNum;
    private MainQuestWorldMasters Master;
    private bool openSection;

    public bool ClearFlg;
    public bool OpenFlg;
    public QuestManager.WorldClearType ClearType;

    public SectionInfo(MainQuestWorldMasters m)
    {
        Master = m;

        AreaIDDict = new Dictionary<int, int>();
        MaxNum = 0;

        ClearFlg = false;
        OpenFlg = false;
        ClearType = QuestManager.WorldClearType.New;
    }

    public int SectionMasterID { get { return Master.Id; } }
    public int SectionNumber { get { return Master.WorldNumber; } }
    public int TarghtChapter { get { return Master.MainQuestChapterMastersChapterNumber; } }
    public int RankType { get { return Master.DifficultyType; } }
    public int QuestLevel { get { return Master.DifficultyLv; } }
    public string SectionName {  get { return Master.Name; } }

    public void AddAreaID(int Num, int ID)
    {
        AreaIDDict.Add(Num, ID);
        // MaxNum is the largest area number added and bounds the scan in GetAreaID. A duplicate
        // Num throws from Dictionary.Add.
        if (Num > MaxNum)
        {
            MaxNum = Num;
        }
    }
    public void SetClearFlg(int flg)
    {
        // Only the value 1 counts as cleared; any other value sets false.
        ClearFlg = flg == 1;
    }

    public void SetOpenFlg()
    {
        OpenFlg = true;
    }

    public int[] GetAreaID()
    {
        List<int> AreaIDList = new List<int>();
        // Scans 1 to MaxNum and skips gaps. For example, adding (3,30) and (1,10) returns [10,30];
        // numbers of 0 or below are never returned.
        for (int i = 1; i <= MaxNum; i++)
        {
            if (AreaIDDict.ContainsKey(i))
            {
                AreaIDList.Add(AreaIDDict[i]);
            }
        }

        return AreaIDList.ToArray();
    }


    //クリアタイプ(新規、全クリア、クリア済み含む、未クリア)
    public void SetClearType()
    {
        bool allClearFlg = true;
        bool AllIgnor = true;

        AreaInfo[] info = AbstractManager<QuestManager>.GetInstance().GetAreaInfos(SectionMasterID);
        for (int i = 0; i < info.Length; i++)
        {
            QuestManager.WorldClearType type = info[i].GetClearType(SectionMasterID);

            if (type != QuestManager.WorldClearType.New)
            {
                AllIgnor = false;
            }

            // Stops at the first area that is not AllClear. AllIgnor only reflects the areas up to
            // that one, so a New first area gives New whatever follows.
            if (type != QuestManager.WorldClearType.AllClear)
            {
                allClearFlg = false;
                break;
            }
        }

        // This Clear is always overwritten just below by New or None. A cleared section becomes
        // Clear, or AllClear when every examined area is AllClear; an empty area list leaves both
        // flags true.
        ClearType = QuestManager.WorldClearType.Clear;

        if (AllIgnor)
        {
            ClearType = QuestManager.WorldClearType.New;
        }
        else
        {
            ClearType = QuestManager.WorldClearType.None;
        }

        //このセクションをクリアしていたら
        if (ClearFlg == true)
        {
            ClearType = QuestManager.WorldClearType.Clear;
            if (allClearFlg == true)
            {
                ClearType = QuestManager.WorldClearType.AllClear;
            }
        }
    }

}
