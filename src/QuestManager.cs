/*
 * Builds and holds the quest map that the quest screens and battle setup read: chapters, sections
 * (worlds), areas and stages come from master data in SetQuestMasters, and event worlds come from
 * the server event lists in GetEventQuestList. The UI stores a selection (chapter, rank and level,
 * section index, area, stage, event section), and NowSectionID derives the section ID from that
 * selection whenever it is read. Starting a quest runs DungeonConnectCheck, a coroutine that posts
 * QuestStart, waits on a flag set by the API callbacks, then SetQuestInfo builds Quest from the
 * selected StageInfo and the enemies in the response. DungeonResultCoroutine posts the result and
 * keeps the response in ResultValue for the GetResult getters, while SetQuestProgresses and
 * SetQuestClearProgressList update open and clear flags. Initialize must run before any of this,
 * because it creates the dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// ゲーム内クエスト進行を管理するマネージャクラス
/// </summary>
public class QuestManager : AbstractManager<QuestManager>
{
    /// <summary>
    /// ダンジョンタイプ
    /// </summary>
    public enum WorldType
    {
        /// <summary>
        /// メインクエスト
        /// </summary>
        Main = 1,
        /// <summary>
        /// 開発装備
        /// </summary>
        Technical = 2,
        /// <summary>
        /// DungeonConnectCheck casts these values straight to QuestType, so Main (1) and Technical
        /// (2) equal QuestType.Main and QuestType.Technical; for Event (3) the event section ID is
        /// used instead.
        /// </summary>
        Event = 3,
    }

    /// <summary>
    /// Event worlds are stored in EventWorldDict under the int value of these members, and
    /// DailyRanking and PeriodRanking go to RankingManager slots 1 and 2 when a result arrives.
    /// </summary>
    public enum QuestType
    {
        None = -1,
        Tutorial = 0,
        Main = 1,
        Technical = 2,
        DailyRanking = 3,
        PeriodRanking = 4,
        SingleEvent =5,
        WeekDay =6,
    }

    /// <summary>
    /// RankClearCheck counts None and New as not cleared and Clear as cleared; a rank is AllClear
    /// only when every world in it is AllClear.
    /// </summary>
    public enum WorldClearType
    {
        None = 0,
        New=1,
        Clear = 2,
        AllClear = 3,
    }

    /// <summary>
    /// Decides whether the stage, area and master ID lookups use StageDict and AreaDict (Main) or
    /// EventWorldDict (Event); Initialize sets it to Main.
    /// </summary>
    WorldType NowDugeonType;

    /// <summary>
    /// ランク表示文
    /// </summary>
    string[] RankName = { "初級", "中級", "上級" ,"超級"};
    
    /// <summary>
    /// 表示順
    /// </summary>
    int[,] RankOrder = new int[,] { { 1, 1 }, { 2, 1 }, { 3, 1 }, { 3, 2 }, { 3, 3 }, { 3, 4 },{3,5} };

    /// <summary>
    /// チャプター一覧
    /// </summary>
    Dictionary<int, ChapterInfo> ChapterDict;

    /// <summary>
    /// ワールド一覧
    /// </summary>
    Dictionary<int, SectionInfo> SectionDict;

    /// <summary>
    /// エリア一覧
    /// </summary>
    Dictionary<int, AreaInfo> AreaDict;

    /// <summary>
    /// ステージ一覧
    /// </summary>
    Dictionary<int, StageInfo> StageDict;
    Dictionary<int, AreaInfo> TecAreaDict;
    Dictionary<int, StageInfo> TecStageDict;
    /// <summary>
    /// クエスト情報
    /// </summary>
    QuestInfo Quest;
    /// <summary>
    /// Built by DummyQuestCreate on the first GetQuestInfo call made while Quest is null, and
    /// reused after that, so its random enemy pick is made only once.
    /// </summary>
    QuestInfo DummyQuest;
    /// <summary>
    /// The most recent QuestSetResult response, replaced on every successful result pass (null
    /// after a tutorial); each result getter below returns a fixed default while it is null.
    /// </summary>
    QuestSetResultReceived ResultValue;
    bool questInfoFlg;
    /// <summary>
    /// Set from the dungeon type or the event section ID in DungeonConnectCheck, copied into Quest
    /// by SetQuestInfo, and used as the EventWorldDict key in NowStageNumber.
    /// </summary>
    QuestType nowQuestType;
    int mResultUnitIndex;
    int mResultItemIndex;

    /// <summary>
    /// 最大チャプター数
    /// </summary>
    int maxChapterCount;

    /// <summary>
    /// 選択チャプター番号
    /// </summary>
    int nowChapterID;

    /// <summary>
    /// ランク
    /// </summary>
    int nowRank;

    /// <summary>
    /// ランクのレベル
    /// </summary>
    int nowLevel;

    /// <summary>
    /// Key into EventWorldDict for the selected event; SetNowAreaID sets it to -1 when a main area
    /// is chosen.
    /// </summary>
    int nowEventSectionID;
    /// <summary>
    /// 選択ワールド番号
    /// </summary>
    int nowSectionNumber;

    /// <summary>
    /// 選択エリア番号
    /// </summary>
    int nowAreaID;
    /// <summary>
    /// Cached AreaInfo for the selection, refreshed by SetNowAreaID, SetNowAreaInfoOrID and
    /// SetNowAreaInfo; for events it is the only source of the area's stage IDs.
    /// </summary>
    AreaInfo nowAreaInfo;
    /// <summary>
    /// The Num passed to SetNowAreaID: an index into the section's area list for Main, an area
    /// master ID for Event.
    /// </summary>
    int nowAreaNum;

    /// <summary>
    /// 選択クエスト番号
    /// </summary>
    int nowStageID;
    /// <summary>
    /// Keyed by event type; cleared and rebuilt in GetEventQuestList, and created empty by
    /// Initialize.
    /// </summary>
    Dictionary<int, EventWorldInfo> EventWorldDict;

    /// <summary>
    /// 現在の難易度のクエストが初クリアされたかどうか
    /// </summary>
    public bool BeforeQuestFirstClear
    {
        // True only when a result exists and it carries a first-clear reward object; the reward's
        // contents are not checked.
        get
        {
            if (ResultValue == null)
            {
                return false;
            }
            if (ResultValue.MergeFirstClearReward == null)
            {
                return false;
            }
            
            return true;
        }
    }

    /// <summary>
    /// 現在チャレンジしているクエストはランクでやっているかどうか
    /// </summary>
    public bool NowStageRankCheck { get; private set; }

    public void SetNowStageRankCheck(bool flg)
    {
        NowStageRankCheck = flg;
    }


    /// <summary>
    /// リロードによる強制戻りフラグ
    /// </summary>
    public bool ReturnQuestFlg { get; private set; }
    /// <summary>
    /// Only this setter changes the flag, and Initialize resets it to false.
    /// </summary>
    public void SetReturnQuestFlg(bool flg)
    {
        ReturnQuestFlg = flg;
    }

    /// <summary>
    /// 現在チャレンジしているクエストはランクでやっているかどうか
    /// </summary>
    public bool NowAreaRankCheck { get; private set; }

    /// <summary>
    /// The two rank-check flags pick which branch RankClearCheck and DifficultyOpenCheck take: area
    /// off uses the chapter's worlds for the rank, area and stage on use the current area's target
    /// sections, and area on with stage off uses one area of the current section.
    /// </summary>
    public void SetNowAreaRankCheck(bool flg)
    {
        NowAreaRankCheck = flg;
    }
    /// <summary>
    /// 選択ランクとレベルをセット
    /// </summary>
    /// <param name="RankNum"></param>
    public void SetRankLevel(int RankNum)
    {
        // RankNum is a row index into RankOrder, valid from 0 to 6; for example 3 gives rank 3,
        // level 2, and any other index throws IndexOutOfRangeException.
        int Rank = RankOrder[RankNum, 0];
        int Level = RankOrder[RankNum, 1];
        nowRank = Rank;
        nowLevel = Level;
    }

    /// <summary>
    /// 選択ランクとレベルをセット
    /// </summary>
    /// <param name="RankNum"></param>
    public void SetRankLevel(int Rank,int Level)
    {
        // Sets the pair directly without checking that RankOrder contains it, so GetNowRankOrder
        // can fall back to 0 afterwards.
        nowRank = Rank;
        nowLevel = Level;
    }

    /// <summary>
    /// ランクとレベルから配列番号を取得
    /// </summary>
    /// <returns></returns>
    public int GetNowRankOrder()
    {
        // Linear search that inverts SetRankLevel(int); rank 3, level 2 returns 3, and a pair not
        // in the table also returns 0, the same as the first row.
        for (int i = 0; i < RankOrder.GetLength(0); i++)
        {
            if (RankOrder[i, 0] == NowRank && RankOrder[i, 1] == NowLevel)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// ランクの表示文を取得
    /// </summary>
    /// <returns></returns>
    public string[] GetRankNames()
    {
        // Closed difficulties are skipped and the scan goes on, so an open row after a closed one
        // is still listed; GetRankClear stops at the first closed row instead.
        int MaxCount = RankOrder.GetLength(0);
        List<string> RankNames = new List<string>();
        for (int i = 0; i < MaxCount; i++)
        {
            int Rank = RankOrder[i, 0];
            int Level = RankOrder[i, 1];
            if (DifficultyOpenCheck(Rank, Level))
            {
                RankNames.Add(GetRankName(Rank, Level));
            }
        }
        return RankNames.ToArray();
    }

    /// <summary>
    /// ランクのクリアステータスを取得
    /// </summary>
    /// <returns></returns>
    public WorldClearType[] GetRankClear()
    {
        int MaxCount = RankOrder.GetLength(0);
        List<WorldClearType> RankClears = new List<WorldClearType>();
        for (int i = 0; i < MaxCount; i++)
        {
            int Rank = RankOrder[i, 0];
            int Level = RankOrder[i, 1];
            if (DifficultyOpenCheck(Rank, Level))
            {
                RankClears.Add(RankClearCheck(Rank, Level));
            }
            else
            {
                // Ends the list at the first difficulty that is not open, so its length is the
                // number of leading open rows.
                break;
            }
        }
        return RankClears.ToArray();
    }

    /// <summary>
    /// 表示内容のクリアステータスをチェック
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    WorldClearType RankClearCheck(int rank,int level)
    {
        // The result starts at None, and only a matched section can change it.
        WorldClearType ClearType = WorldClearType.None;

        if (NowAreaRankCheck)
        {
            if (NowStageRankCheck)
            {
                int[] AreaIDs = SectionDict[NowSectionID].GetAreaID();
                // Maps the rank and level pair to an index into the area's TargetSectionIDs: (1,1)
                // gives 0, (2,1) gives 1, (3,1) gives 2 and (3,2) to (3,5) give 3 to 6, so the
                // seven RankOrder rows map to 0 to 6 in order.
                int Keyord = (rank + level) - 2;
                for (int i = 0; i < AreaIDs.Length; i++)
                {
                    // Only the area whose ID equals NowAreaID is used, and the bounds check skips
                    // pairs past the end of its target list, leaving None.
                    if (AreaIDs[i] == NowAreaID)
                    {
                        if (AreaDict[AreaIDs[i]].TargetSectionIDs.Count > Keyord && Keyord >= 0)
                        {
                            int SectionID = AreaDict[AreaIDs[i]].TargetSectionIDs[Keyord];
                            ClearType = AreaDict[AreaIDs[i]].GetClearType(SectionID);
                            
                        }
                    }
                }
            }
            else
            {
                // This branch reads the last area of the current section, while the same branch in
                // DifficultyOpenCheck reads the first.
                int[] AreaIDs = SectionDict[NowSectionID].GetAreaID();
                int MaxNumber = AreaIDs.Length - 1;
                int AreaID = AreaIDs[MaxNumber];
                int Keyord = (rank + level) - 2;
                if (AreaDict[AreaID].TargetSectionIDs.Count > Keyord && Keyord >= 0)
                {
                    int SectionID = AreaDict[AreaID].TargetSectionIDs[Keyord];
                    ClearType = SectionDict[SectionID].ClearType;
                }
            }
        }
        else
        {
            // The result starts at AllClear when the rank has worlds; a None or New world sets
            // None and stops the scan, and a Clear world lowers it to Clear. For example
            // [AllClear, Clear] gives Clear, [Clear, New] gives None, and no worlds gives None.
            int[] SectionIDs = ChapterDict[nowChapterID].GetWorldIDs(rank,level);
            if (SectionIDs != null)
            {
                if (SectionIDs.Length > 0)
                {
                    ClearType = WorldClearType.AllClear;
                }
                for (int i = 0; i < SectionIDs.Length; i++)
                {
                    if (SectionDict.ContainsKey(SectionIDs[i]))
                    {
                        if (SectionDict[SectionIDs[i]].ClearType==WorldClearType.None ||
                            SectionDict[SectionIDs[i]].ClearType == WorldClearType.New)
                        {
                            ClearType = WorldClearType.None;
                            break;
                        }
                        else if (SectionDict[SectionIDs[i]].ClearType == WorldClearType.Clear)
                        {
                            ClearType = WorldClearType.Clear;
                        }
                    }
                }
            }
        }

        return ClearType;
    }

    /// <summary>
    /// 次のランクを取得
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="Level"></param>
    /// <returns></returns>
    public int[] GetNextRank(int rank,int level)
    {
        // Returns the row after the given pair as {rank, level}; (3,3) gives {3,4}, while the last
        // row (3,5) and any pair not in RankOrder give null.
        int[] Rankings = new int[2];
        int num = RankOrder.GetLength(0);
        for (int i = 0; i < num; i++)
        {
            if(RankOrder[i,0] == rank && RankOrder[i, 1] == level)
            {
                if ((i + 1) < num)
                {
                    Rankings[0] = RankOrder[i + 1, 0];
                    Rankings[1] = RankOrder[i + 1, 1];
                    return Rankings;

                }
                return null;
            }
        }

        return null;
    }

    /// <summary>
    /// 表示難度のオープンチェック
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    bool DifficultyOpenCheck(int rank ,int level)
    {
        // Uses the same three branches as RankClearCheck, but returns true as soon as one matching
        // section has its open flag set.
        bool open = false;
        if (NowAreaRankCheck)
        {
            if (NowStageRankCheck)
            {
                int[] AreaIDs = SectionDict[NowSectionID].GetAreaID();
                int Keyord = (rank + level) - 2;
                for (int i = 0; i < AreaIDs.Length; i++)
                {
                    if (AreaIDs[i] == NowAreaID)
                    {
                        if (AreaDict[AreaIDs[i]].TargetSectionIDs.Count > Keyord && Keyord >= 0)
                        {
                            int SectionID = AreaDict[AreaIDs[i]].TargetSectionIDs[Keyord];
                            if (AreaDict[AreaIDs[i]].GetOpenFlag(SectionID))
                            {
                                open = true;
                            }
                        }
                    }
                }
            }
            else
            {
                int[] AreaIDs = SectionDict[NowSectionID].GetAreaID();
                // Uses the first area of the current section to find the target section for this
                // rank.
                int AreaID = AreaIDs[0];
                int Keyord = (rank + level) - 2;
                if (AreaDict[AreaID].TargetSectionIDs.Count > Keyord && Keyord >= 0)
                {
                    int SectionID = AreaDict[AreaID].TargetSectionIDs[Keyord];
                    if (SectionDict[SectionID].OpenFlg)
                    {
                        open = true;
                    }
                }
            }
        }
        else
        {
            // A rank counts as open in a chapter if at least one of its worlds present in
            // SectionDict is open.
            int[] SectionIDs = ChapterDict[nowChapterID].GetWorldIDs(rank, level);
            if (SectionIDs != null)
            {
                for (int i = 0; i < SectionIDs.Length; i++)
                {
                    if (SectionDict.ContainsKey(SectionIDs[i]))
                    {
                        if (SectionDict[SectionIDs[i]].OpenFlg)
                        {
                            open = true;
                        }
                    }
                }
            }
        }
        return open;
    }

    /// <summary>
    /// ランクの表示文を取得
    /// </summary>
    /// <param name="Num"></param>
    /// <param name="Level"></param>
    /// <returns></returns>
    public string GetRankName(int Num,int Level)
    {
        // Num is a 1-based index into RankName, so it must be 1 to 4; a level above 1 adds "LV"
        // and the level, so (3,2) gives the third label followed by "LV2", and level 1 adds
        // nothing.
        string levelName = string.Empty;
        if (Level > 1)
        {
            levelName = "LV" + Level.ToString();
        }
        return RankName[Num - 1]+levelName;
    }

    /// <summary>
    /// 現在選択しているランクの表示文を取得
    /// </summary>
    /// <returns></returns>
    public string GetNowRankName()
    {
        int num = nowRank;
        int level = nowLevel;
        return GetRankName(num, level);
    }

    public bool QuestInfoFlg
    {
        get
        {
            return questInfoFlg;
        }
    }

    public void SetQuestInfoOn(bool Flg)
    {
        questInfoFlg = Flg;
    }

    /// <summary>
    /// Returns 0 when no result is held, for example before any result pass or after a tutorial.
    /// </summary>
    public int GetRankingPoint()
    {
        if (ResultValue != null)
        {
            return ResultValue.GetAcquirePoint;
        }
        return 0;
    }

    public CMergeUserRanking GetRankingInfo()
    {
        if (ResultValue != null)
        {
            return ResultValue.MergeUserRanking;
        }
        return null;
    }

    /// <summary>
    /// True only when the response flag equals exactly 1; any other value, or no result, gives
    /// false.
    /// </summary>
    public bool GetRankingPointNewRecode()
    {
        if (ResultValue != null)
        {
            return ResultValue.UpdateAcquirePointFlag == 1;
        }
        return false;
    }

    /// <summary>
    /// Falls back to rank 1 when no result is held.
    /// </summary>
    public int GetResultRank()
    {
        if (ResultValue != null)
        {
            return ResultValue.UserStatus.Rank;
        }
        return 1;
    }
    public int GetResultNextExp()
    {
        if (ResultValue != null)
        {
            return ResultValue.NeedNextExp;
        }
        return 0;
    }
    public int GetResultMoney()
    {
        if (ResultValue != null)
        {
            return ResultValue.GetCoin;
        }
        return 0;
    }
    public int GetResultExp()
    {
        if (ResultValue != null)
        {
            return ResultValue.GetExp;
        }
        return 0;
    }

    public int GetResultFriendPoint()
    {
        if (ResultValue != null)
        {
            return ResultValue.GetBondsPoint;
        }
        return 0;
    }

    /// <summary>
    /// Null when there is no result or when the result has no unit list; callers must handle both.
    /// </summary>
    public CRewardUnitList[] GetResultGetMonsterData()
    {
        if (ResultValue != null)
        {
            if (ResultValue.RewardUnitList != null)
            {
                return ResultValue.RewardUnitList;
            }
        }
        return null;
    }

    public CRewardItemList[] GetResultGetItemData()
    {
        if (ResultValue != null)
        {
            if (ResultValue.RewardItemList != null)
            {
                return ResultValue.RewardItemList;
            }
        }
        return null;
    }

    public CMergeDirectiveRewards[] GetResultMissionInfo()
    {
        if (ResultValue != null)
        {
            return ResultValue.MergeDirectiveRewards;
        }
        return null;
    }

    public CMergeFirstClearReward GetResultMergeFirstClearReward()
    {
        if (ResultValue != null)
        {
            return ResultValue.MergeFirstClearReward;
        }
        return null;
    }
    public CAccumulationPointRewardItemList[] GetAccumulationRewards()
    {
        if (ResultValue != null)
        {
            return ResultValue.AccumulationPointRewardItemList;
        }
        return null;
    }

    /// <summary>
    /// Returns null for an unknown key instead of throwing, unlike GetChapterIDForSectionID and the
    /// other section getters below.
    /// </summary>
    public SectionInfo GetSectionInfo(int key)
    {
        if (SectionDict.ContainsKey(key))
        {
            return SectionDict[key];
        }
        return null;
    }

    public QuestType NowQuestType
    {
        get
        {
            return nowQuestType;
        }
    }
    /// <summary>
    /// DungeonConnectCheck overwrites this value when a quest is started.
    /// </summary>
    public void SetNowQuestType(QuestType type)
    {
        nowQuestType = type;
    }


    public int ResultUnitIndex
    {
        get
        {
            return mResultUnitIndex;
        }
        set
        {
            mResultUnitIndex = value;
        }
    }

    public int ResultItemIndex
    {
        get
        {
            return mResultItemIndex;
        }
        set
        {
            mResultItemIndex = value;
        }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize()
    {
        // Recreates the four map dictionaries and EventWorldDict, so calling it again drops all
        // loaded masters and event data.
        ChapterDict = new Dictionary<int, ChapterInfo>();
        SectionDict = new Dictionary<int, SectionInfo>();
        AreaDict = new Dictionary<int, AreaInfo>();
        StageDict = new Dictionary<int, StageInfo>();

        nowLevel = 1;
        nowRank = 1;
        maxChapterCount = 1;
        nowChapterID = 1;
        // With -1 sentinels for section, area and stage, NowSectionID returns 0 until
        // SetNowSectionNumber is called.
        nowSectionNumber = -1;
        nowAreaID = -1;
        nowStageID = -1;
        questInfoFlg = true;
        NowDugeonType = WorldType.Main;
        EventWorldDict = new Dictionary<int, EventWorldInfo>();
        ReturnQuestFlg = false;
    }

    /// <summary>
    /// 現在のクエスト情報を取得
    /// </summary>
    /// <returns></returns>
    public QuestInfo GetQuestInfo()
    {
        // Quest is set by SetQuestInfo or SetTutorialInfo, and cleared by QuestInfoClear and
        // SetQuestMasters.
        if (Quest == null)
        {
            // With no quest built (the debug menu's start), the quest of the test stage is played.
            return DummyQuest ?? (DummyQuest = DummyQuestCreate());
        }
        return Quest;
    }

    /// <summary>
    /// Exactly one of the two callbacks is called, from the coroutine once the API reply arrives.
    /// </summary>
    public void DungeonConnectRetire(Handler Finish, HandlerINT Error)
    {
        StartCoroutine(DungeonConnectRetireCoroutine(Finish, Error));
    }
    /// <summary>
    /// 退出処理(通信)
    /// </summary>
    IEnumerator DungeonConnectRetireCoroutine(Handler Finish, HandlerINT Error) {
         //ロード開始
        bool loop = true;
        // The retire request is sent with no fields set.
        QuestRetirePost post = new QuestRetirePost();
        int errornum = 0;

        QuestRetireReceived Value;
        AbstractManager<APIManager>.GetInstance().QuestRetire((QuestRetireReceived receive) =>
        {
            Value = receive;
            loop = false;
        }, (int e) =>
        {
            errornum = e;
            loop = false;
        }, post);

        //ローディングが終わるまで待機
        while (loop == true) yield return 0;

        // A non-zero error code calls Error and ends without Finish.
        if (errornum != 0)
        {
            Error(errornum);
            yield break;
        }
        Finish();
    }

    /// <summary>
    /// クエスト情報(通信)
    /// </summary>
    public void DungeonConnectCheck(int QuestMaster_ID, Handler Finish, HandlerINT Error)
    {
        // A stage master ID of -1 selects the tutorial path, which sends no QuestStart request.
        if (QuestMaster_ID != -1)
        {
            // The quest type sent is 1 or 2 for Main or Technical; for events it is the event
            // section ID, which is also the EventWorldDict key that NowStageNumber later uses.
            int type = (int)NowDugeonType;
            nowQuestType = (QuestType)NowDugeonType;
            if (NowDugeonType == QuestManager.WorldType.Event)
            {//イベントの場合はイベントIDをタイプとして使う
                type = GetNowEventSectionID;
                nowQuestType = (QuestType)GetNowEventSectionID;
            }
            StartCoroutine(DungeonConnectCoroutine(type, QuestMaster_ID, Finish, Error, false));
        }
        else
        {
            // The tutorial path always passes type 1 and the tutorial flag.
            StartCoroutine(DungeonConnectCoroutine(1, QuestMaster_ID, Finish, Error, true));
        }
    }

    /// <summary>
    /// クエスト情報会得(通信)
    /// </summary>
    IEnumerator DungeonConnectCoroutine(int type, int QuestMaster_ID, Handler Finish, HandlerINT Error,bool Tutorial = false)
    {

        // The tutorial branch loads the helper list, picks helper 0, registers its main and
        // optional sub monster with PlayerInfoManager, then builds a local quest with
        // SetTutorialInfo.
        if (Tutorial)
        {
             //チュートリアル時のみ
            bool loop = true;
            AbstractManager<FriendHelperManager>.GetInstance().GetHelperListConnect(()=> {loop = false;});
            while (loop) { yield return 0; }
            AbstractManager<FriendHelperManager>.GetInstance().SetHelper(0);
            //フレンドサポート情報を読み込む
            FriendHelperStatusModel NowHelper = AbstractManager<FriendHelperManager>.GetInstance().GetSelectHelperInfo();
            
            MonsterStatusInfo SubModel = null;
            // A SubUnitMasterID of -1 means the helper has no sub unit, so null is passed as the
            // sub model.
            if (NowHelper.SubUnitMasterID != -1)
            {
                SubModel = new MonsterStatusInfo(NowHelper.SubUnitLevel, NowHelper.SubUnitHPPlus, NowHelper.SubUnitATKPlus, NowHelper.SubUnitRecoveryPlus, 1, NowHelper.SubUnitMasterID);
            }
            AbstractManager<PlayerInfoManager>.GetInstance().SetHellper(new MonsterStatusInfo(NowHelper.MainUnitLevel, NowHelper.MainUnitHPPlus,NowHelper.MainUnitATKPlus, NowHelper.MainUnitRecoveryPlus, NowHelper.MainActiveSkillLv, NowHelper.MainUnitMasterID), SubModel);
            //仮(チュートリアル)
            SetTutorialInfo();
            Finish();
        }
        else
        {
            //ロード開始
            bool loop = true;
            int ErrorNum = 0;
            QuestStartReceived Value = null;
            QuestStartPost post = new QuestStartPost();
            
            post.SetQuestStageMastersID(QuestMaster_ID);
            post.SetQuestTypeMastersID(type);
            // The selected team number is 0-based here and 1-based on the server, so team index 0
            // is sent as 1.
            post.SetTeamID(AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber+1);
            UnitMonsterStatusInfo[] MonsterInfos = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnit();
            List<int> UnitNumberList = new List<int>();
            List<int> UnitIDList = new List<int>();
            List<int> UnitLevel = new List<int>();
           
            // Only slots with a main monster and a BoxID other than -1 are sent; box IDs are sent
            // plus one (BoxID 4 is sent as 5), and the three lists stay parallel by position.
            for (int i = 0; i < MonsterInfos.Length; i++)
            {
                if (MonsterInfos[i].Main != null)
                {
                    if (MonsterInfos[i].Main.BoxID != -1)
                    {
                        var u_num = MonsterInfos[i].Main.BoxID + 1;
                        UnitNumberList.Add(u_num);
                        UnitIDList.Add(MonsterInfos[i].Main.MonsterStatus.MonsterID);
                        UnitLevel.Add(MonsterInfos[i].Main.MonsterStatus.Level);
                    }
                }
            }
            post.SetUserUnits(UnitNumberList.ToArray(), UnitIDList.ToArray(), UnitLevel.ToArray());
            // The selected helper's user ID is sent even when no helper was chosen by the player,
            // so GetSelectHelperInfo must return a value.
            post.SetHelperUserMastersId(AbstractManager<FriendHelperManager>.GetInstance().GetSelectHelperInfo().UserID);
            AbstractManager<APIManager>.GetInstance().QuestStart((QuestStartReceived receive) =>
            {
                loop = false;
                Value = receive;
            }, (int e) =>
            {
                loop = false;
                ErrorNum = e;
            }, post);

            //ローディングが終わるまで待機
            while (loop == true) yield return 0;

            bool ErrorFinish = false;
            // For error code 73 the coroutine asks CheckAlreadyStartQuest for a quest the server
            // already holds; if that succeeds, Value is replaced and the normal success path runs
            // as if QuestStart had worked.
            if (ErrorNum != 0)
            {
                //チケット不足の場合のみ再度コネクト
                //リロードしている可能性
                if (ErrorNum == 73)
                {
                    //ロード開始
                    loop = true;
                    // These flags record whether the recovery request failed and with which code.
                    bool TemporaryErrorFlg = false;
                    int TemporaryErrorNum = 0;
                    CheckAlreadyStartQuest(type, QuestMaster_ID, (QuestStartReceived receive) =>
                    {
                        Value = receive;
                        loop = false;
                    }, (int error) =>
                    {
                        TemporaryErrorNum = error;
                        TemporaryErrorFlg = true;
                        loop = false;
                    });

                    //ローディングが終わるまで待機
                    while (loop == true) yield return 0;
                    // A recovery error of 0 means the server held no matching quest, so the first
                    // QuestStart error is reported; any other recovery code is reported in its
                    // place.
                    if (TemporaryErrorFlg)
                    {
                        if (TemporaryErrorNum == 0)
                        {
                            ErrorFinish = true;
                            Error(ErrorNum);
                        }
                        else
                        {

                            ErrorFinish = true;
                            Error(TemporaryErrorNum);
                        }
                    }
                }
                else
                {
                    // Every other QuestStart error ends the coroutine through Error without
                    // building a quest.
                    ErrorFinish = true;
                    Error(ErrorNum);
                }
            }

            //通信に成功した場合の処理
            if (!ErrorFinish)
            {
                //ユーザー情報格納
                AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(Value.UserStatus);
                //クエスト情報作成
                SetQuestInfo(Value, () => {
                    // These steps run only after SetQuestInfo has built Quest, because StartStage
                    // receives the new Quest; if the build fails, Error is called and nothing is
                    // saved.
                    AbstractManager<NewGameManager>.GetInstance().SavePlayerInfo();
                    AbstractManager<GameReturnSaveManager>.GetInstance().StartStage(Quest);
                    Finish();
                    }, Error);
            }
        }
    }


    /// <summary>
    /// クエスト情報会得(通信)
    /// </summary>
    public void CheckAlreadyStartQuest(int type, int QuestMaster_ID, HandlerQuestStartReceive Finish, HandlerINT Error)
    {
        // Calls Finish with the server's stored start response, or Error, once the temporary-quest
        // request completes.
        StartCoroutine(CheckAlreadyStartQuestCoroutine(type, QuestMaster_ID, Finish, Error));
    }
    /// <summary>
    /// クエスト情報会得(通信)
    /// </summary>
    IEnumerator CheckAlreadyStartQuestCoroutine(int type, int QuestMaster_ID, HandlerQuestStartReceive Finish, HandlerINT Error)
    {
        
        QuestStartReceived Value = null;
        QuestGetQuestTemporaryReceived TemporaryValue = null;
        QuestGetQuestTemporaryPost TemporaryPost = new QuestGetQuestTemporaryPost();
        //ロード開始
        bool loop = true;
        bool ErrorFinish = false;
        int TemporaryErrorNum = 0;
        AbstractManager<APIManager>.GetInstance().QuestGetQuestTemporary((QuestGetQuestTemporaryReceived receive) =>
        {
            TemporaryValue = receive;
            loop = false;
        }, (int e) =>
        {
            loop = false;
            TemporaryErrorNum = e;
        }, TemporaryPost);

        //ローディングが終わるまで待機
        while (loop == true) yield return 0;

        // Error code 1 is handled like a missing quest and reported as Error(0); every other
        // non-zero code is passed through unchanged.
        if (TemporaryErrorNum != 0 && TemporaryErrorNum != 1)
        {
            ErrorFinish = true;
            Error(TemporaryErrorNum);
        }
        else if (TemporaryErrorNum == 1 || TemporaryValue == null || TemporaryValue.Quest_Data == null)
        {
            ErrorFinish = true;
            Error(0);
        }
        else
        {
            bool Retire = false;
            // The stored quest is reused only when type, stage and team all match; for example the
            // same type and stage stored with team 2 while index 0 (team 1) is selected is
            // rejected with Error(0).
            if(TemporaryValue.Quest_Type_Masters_ID == type)
            {
                if (TemporaryValue.Quest_Stage_Masters_ID == QuestMaster_ID)
                {
                    // Same +1 conversion of the team number as the QuestStart post.
                    int Tnumber = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber + 1;
                    if (TemporaryValue.Team_ID != Tnumber)
                    {
                        Retire = true;
                    }
                }
                else
                {

                    Retire = true;
                }
            }
            else
            {

                Retire = true;
            }

            if (!Retire)
            {
                // The stored data is the original QuestStartReceived, so the caller can build the
                // quest from it unchanged.
                Value = TemporaryValue.Quest_Data;
            }
            else
            {
                
                ErrorFinish = true;
                Error(0);
            }
        }

        //通信に成功した場合の処理
        if (!ErrorFinish)
        {
            //クエスト情報作成
            Finish(Value);
        }
    }

    public void DungeonReturnStart(Handler Finish, HandlerINT Error)
    {
        // Rebuilds Quest from the saved start response; the selection (NowDugeonType, nowStageID,
        // nowAreaID or event section) must already point at the saved stage, because SetQuestInfo
        // looks the stage up by it.
        SetQuestInfo(AbstractManager<GameReturnSaveManager>.GetInstance().GetQuestStartReceived(), Finish, Error);
    }


    public void DungeonResultCheck(Handler Finish, HandlerINT Error)
    {
        // Unlike the other network helpers, the coroutine itself is public, so callers can also
        // yield on it directly.
        StartCoroutine(DungeonResultCoroutine(Finish, Error));
    }
    /// <summary>
    /// クエスト結果取得(通信)
    /// </summary>
    public IEnumerator DungeonResultCoroutine(Handler Finish, HandlerINT Error)
    {
        // Builds the play report and unit list, posts the result (skipped for a tutorial quest),
        // stores it, and pushes the returned state into the other managers before Finish.
        QuestSetResultPost post = new QuestSetResultPost();
        DirectiveInfoManager directiveinfo = new DirectiveInfoManager();
        directiveinfo.Initialize();
        // These flags are 1 when the event did not happen: NoContinueFlg stays 1 only if
        // ContinueCount is 0, and the same pattern is used for active skills and fever.
        int NoContinueFlg = 1;
        if(AbstractManager<StageDirectiveManager>.GetInstance().ContinueCount > 0)
        {
            NoContinueFlg = 0;
        }
        directiveinfo.SetNoContinue(NoContinueFlg);
        directiveinfo.SetMaxCombo(AbstractManager<StageDirectiveManager>.GetInstance().MaxCombo);
        directiveinfo.SetEveryCombo(AbstractManager<StageDirectiveManager>.GetInstance().MinCombo);
        directiveinfo.SetNoActiveSkill(AbstractManager<StageDirectiveManager>.GetInstance().MaxCombo);
        int NoSkillFlg = 1;
        if (AbstractManager<StageDirectiveManager>.GetInstance().ActiveSkillCount > 0)
        {
            NoSkillFlg = 0;
        }
        directiveinfo.SetNoActiveSkill(NoSkillFlg);
        int NoFeverFlg = 1;
        if (AbstractManager<StageDirectiveManager>.GetInstance().RodSkillCount > 0)
        {
            NoFeverFlg = 0;
        }
        directiveinfo.SetNoFeverMode(NoFeverFlg);
        // The clear flag is always reported as 1.
        directiveinfo.SetClearFlag(1);

        
        //ロード開始
        bool loop = true;
        int ErrorNum = 0;

        // Quest must be non-null here, since its code and its Tutorial flag are read.
        post.SetQuestCode(Quest.GetJsonCodeServerTime());
        post.SetPlayInfoJson(directiveinfo.GetJson());
        UnitMonsterStatusInfo[] MonsterInfos = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnit();
        List<int> UnitNumberList = new List<int>();
        List<int> UnitIDList = new List<int>();
        List<int> UnitLevel = new List<int>();
        for (int i = 0; i < MonsterInfos.Length; i++)
        {
            if (MonsterInfos[i].Main != null)
            {
                if (MonsterInfos[i].Main.BoxID != -1)
                {
                    var u_num = MonsterInfos[i].Main.BoxID + 1;
                    UnitNumberList.Add(u_num);
                    UnitIDList.Add(MonsterInfos[i].Main.MonsterStatus.MonsterID);
                    UnitLevel.Add(MonsterInfos[i].Main.MonsterStatus.Level);
                }
            }
        }
        post.SetUserUnits(UnitNumberList.ToArray(), UnitIDList.ToArray(), UnitLevel.ToArray());
        //ロードから受け取り
        QuestSetResultReceived Value = null;
        // For a tutorial quest no request is made, so Value stays null and ErrorNum stays 0, and
        // the success path runs with no response.
        if (!Quest.Tutorial)
        {
            // The base time is reset just before the result request is sent.
            NetworkUtility.SetBaseTime();
            AbstractManager<APIManager>.GetInstance().QuestSetResult((QuestSetResultReceived received) =>
            {
                loop = false;
                Value = received;
            }, (int e) =>
            {
                loop = false;
                ErrorNum = e;
            }, post);

            //ローディングが終わるまで待機
            while (loop == true) yield return 0;
        }
        else
        {
            AbstractManager<PlayerInfoManager>.GetInstance().SetTutorialType(1);
        }

        //通信に成功した場合の処理
        if (ErrorNum == 0)
        {
            // ResultValue is replaced even when Value is null, so after a tutorial the result
            // getters return their defaults instead of a stale result.
            ResultValue = Value;
            if (Value != null)
            {
                // Everything in this block needs a real response; the save of the running stage
                // ends first, then user, stone, monster, rod and item state are reloaded.
                AbstractManager<GameReturnSaveManager>.GetInstance().EndStage();
                //userInfo
                AbstractManager<PlayerInfoManager>.GetInstance().ResultUserDataSet(Value.UserStatus);
                //StoneInfo
                AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone(Value.UserStone);
                //モンスターBox
                AbstractManager<PlayerInfoManager>.GetInstance().InitializeBoxMonster(Value.UserUnits);
                //ロッドボックス
                AbstractManager<RodBoxManager>.GetInstance().InitInfo(Value.MergeUserRods);
                //アイテム格納
                if (Value.UserRodMaterials != null)
                {
                    AbstractManager<ItemPossessionManager>.GetInstance().Initialize(Value.UserRodMaterials);
                }


                // An entry of main-quest type triggers one full SetQuestProgresses pass over the
                // whole array after the loop; every other entry goes to
                // SetEventStageInformationSsv, which throws if that event type is not in
                // EventWorldDict.
                bool progress_update = false;
                if (Value.MergeUserQuestProgresses != null)
                {
                    for (int i = 0; i < Value.MergeUserQuestProgresses.Length; i++)
                    {
                        var prog = Value.MergeUserQuestProgresses[i];
                        if (prog.QuestTypeMastersId == TYPE_EVENT_MAIN_QUEST)
                        {
                            progress_update = true;
                        }
                        else
                        {
                            SetEventStageInformationSsv(prog.QuestTypeMastersId, prog.StageInformationSsv);
                        }
                    }
                }

                //プロゲレス格納調整
                if (progress_update)
                {
                    SetQuestProgresses(Value.MergeUserQuestProgresses);
                }

                // Daily and period ranking points are stored in RankingManager slots 1 and 2;
                // MergeUserRanking must be present for these quest types.
                if(Quest.QuestType == QuestManager.QuestType.DailyRanking)
                {
                    AbstractManager<RankingManager>.GetInstance().SetQuestViewRankingPoint(1, Value.MergeUserRanking.AcquirePoint);
                }
                else if (Quest.QuestType == QuestType.PeriodRanking)
                {
                    AbstractManager<RankingManager>.GetInstance().SetQuestViewRankingPoint(2, Value.MergeUserRanking.AcquirePoint);
                }

            }
            // Any TutorialType other than 999 saves tutorial progress with the current selection,
            // and when GoToHome is true the coroutine waits for the server step before closing the
            // window.
            if(AbstractManager<PlayerInfoManager>.GetInstance().TutorialType != 999)
            {
                //サーバーとチュートリアルのセーブ
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                //セーブなので現在のまま送る
                AbstractManager<TutorialManager>.GetInstance().TutorialProgressUpdate(nowChapterID, NowSectionID, nowAreaID, nowStageID);
                if (AbstractManager<TutorialManager>.GetInstance().GoToHome())
                {
                    bool wait = true;
                    AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer(AbstractManager<PlayerInfoManager>.GetInstance().TutorialType,0, (bool x)=> { wait = false; });
                    while (wait) { yield return 0; }
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                }
            }
            // The first-dungeon flag is cleared once, after the first result is processed.
            if(AbstractManager<PlayerInfoManager>.GetInstance().FirstDungeon)
            {
                AbstractManager<PlayerInfoManager>.GetInstance().SetFirstOff();
            }

            // Main quests report an achievement for the cleared world's RankType: 1, 2 and 3
            // report the rank 2, 3 and 4 clear achievements; other values report nothing.
            if(Quest.QuestType == QuestManager.QuestType.Main)
            {
                int world_id = Quest.Stage_Info.Master.MainQuestWorldMastersId;
                if (SectionDict.ContainsKey(world_id))
                {
                    int dif_rank = SectionDict[world_id].RankType;
                    if (dif_rank == 1)
                    {
                        // The report callback ignores the result, so a failed report changes
                        // nothing here.
                        AbstractManager<SocialAPIManager>.GetInstance().Report((bool result) =>
                        {
                            if (result) { }
                        }, AchievementIds.GetAchievementId(AchievementIds.AchievementType.CLEAR_QUEST_RANK_2));
                    }
                    else if (dif_rank == 2)
                    {
                        AbstractManager<SocialAPIManager>.GetInstance().Report((bool result) =>
                        {
                            if (result) { }
                        }, AchievementIds.GetAchievementId(AchievementIds.AchievementType.CLEAR_QUEST_RANK_3));
                    }
                    else if (dif_rank == 3)
                    {
                        AbstractManager<SocialAPIManager>.GetInstance().Report((bool result) =>
                        {
                            if (result) { }
                        }, AchievementIds.GetAchievementId(AchievementIds.AchievementType.CLEAR_QUEST_RANK_4));
                    }
                }
                
                if (Value != null && Value.MergeUserQuestProgresses != null)
                {
                    // This loop runs only when a main quest result carries a progress list, matching
                    // the null check made when progress is applied above.
                    for (int i = 0; i < Value.MergeUserQuestProgresses.Length; i++)
                    {
                        var progress = Value.MergeUserQuestProgresses[i];
                        // The world master ID constants pick the tutorial, normal and party world
                        // achievements, reported only for entries whose WorldClearFlag is 1.
                        if (progress.QuestWorldMastersId == WORLD_MASTER_ID_TUTORIAL && progress.WorldClearFlag == 1)
                        {
                            AbstractManager<SocialAPIManager>.GetInstance().Report((bool result) =>
                            {
                                if (result) { }
                            }, AchievementIds.GetAchievementId(AchievementIds.AchievementType.CLEAR_TUTORIAL_WORLD));
                        }
                        if (progress.QuestWorldMastersId == WORLD_MASTER_ID_NORMAL && progress.WorldClearFlag == 1)
                        {
                            AbstractManager<SocialAPIManager>.GetInstance().Report((bool result) =>
                            {
                                if (result) { }
                            }, AchievementIds.GetAchievementId(AchievementIds.AchievementType.CLEAR_NORMAL_WORLD));
                        }
                        if (progress.QuestWorldMastersId == WORLD_MASTER_ID_PARTY && progress.WorldClearFlag == 1)
                        {
                            AbstractManager<SocialAPIManager>.GetInstance().Report((bool result) =>
                            {
                                if (result) { }
                            }, AchievementIds.GetAchievementId(AchievementIds.AchievementType.CLEAR_PARTY_WORLD));
                        }
                    }
                }
            }
            // Finish runs for every successful pass, including a tutorial with no response; Error
            // runs only when the request failed.
            Finish();
        }
        else
        {
            
            Error(ErrorNum);
        }
    }


    /// <summary>
    /// Collects the graphic IDs of all reward units plus the selected helper's main unit, and lets
    /// LoadThumbnail call Finish once loaded; with no result, Finish is called at once.
    /// </summary>
    public void QuestResultLoadData(Handler Finish)
    {
        List<int> monster_graphics = new List<int>();
        if (ResultValue != null)
        {
            if (ResultValue.RewardUnitList != null)
            {
                var reward_units = ResultValue.RewardUnitList;
                foreach (var ru in reward_units)
                {
                    var munum = ru.UnitMastersId;
                    var gnum = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(munum).GraphicID;
                    monster_graphics.Add(gnum);
                }
            }

            //サポート表示のためのキャラ表示
            var subid = AbstractManager<FriendHelperManager>.GetInstance().GetSelectHelperInfo().GetInfo().MainUnitMasterID;
            var subgraNo = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(subid).GraphicID;
            monster_graphics.Add(subgraNo);

            AbstractManager<MonsterFactory>.GetInstance().LoadThumbnail(monster_graphics.ToArray(), Finish);
        }
        else
        {
            Finish();
        }
    }

    /// <summary>
    /// 情報のセット(チュートリアル時仮)
    /// </summary>
    void SetTutorialInfo()
    {
        // The tutorial quest has seven waves: even waves use command type 1 with battle ID -1 and
        // the fourth value 1 to 4, odd waves use command type 2 with battle IDs 0 to 2 and 5 to 7.
        Quest = new QuestInfo();
        Quest.SetTutorialFlg(true);
        Quest.SetAllWaveCount(7);
        Quest.SetWaveInfo(0, 1, -1, 1);
        Quest.SetWaveInfo(1, 2, 0,5);
        Quest.SetWaveInfo(2, 1, -1, 2);
        Quest.SetWaveInfo(3, 2, 1,6);
        Quest.SetWaveInfo(4, 1, -1, 3);
        Quest.SetWaveInfo(5, 2, 2,7);
        Quest.SetWaveInfo(6, 1, -1, 4);
        // All five stone colors are enabled for the tutorial.
        Quest.SetBornStoneColor(true, true, true,true, true);
        Quest.AddDummyEnemy(0, 0,2, 3, 1,MonsterSizeDefine.MonsterSize.Normal,false, 0, 0, 0, 0);
        Quest.AddDummyEnemy(0, 1,2, 3, 1, MonsterSizeDefine.MonsterSize.Normal, false, 0, 0, 0, 0);
        Quest.AddDummyEnemy(1333, 2,2, 3, 1, MonsterSizeDefine.MonsterSize.Medium1, true, 0, 0, 0, 0);
        // Stage and area use -1 IDs and the stage has a null master, so code that reads
        // Stage_Info.Master must not run for this quest.
        Quest.Stage_Info = new StageInfo(-1, -1, -1, "最終卒業試験", 1, null);
        Quest.Area_Info = new AreaInfo(-1, -1, "火の国神つり師学院",string.Empty);
    }

    /// <summary>
    /// 情報のセット(通信)
    /// </summary>
    void SetQuestInfo(QuestStartReceived recive, Handler Finish, HandlerINT Error)
    {
        // A null response reports -1 and leaves the current Quest untouched.
        if (recive == null)
        {
            Error(-1);
            return;
        }


        Quest = new QuestInfo();
        Quest.ServerTime = recive.Header.servertime;
        Quest.xxx_Quest_Term_Masters_Id = recive.xxx_Quest_Term_Masters_Id;
        Quest.JsonCode = recive.JsonCode;
        Quest.SetTutorialFlg(false);
        // This count is replaced below by the highest WaveID in the stage's wave table.
        Quest.SetAllWaveCount(recive.AllWave);
        Dictionary<int, WaveInfo> WaveInfoDict = null;
        StageInfo stage_info = null;
        AreaInfo area_info = null;
        // The main branch reads StageDict and AreaDict with the stored IDs and throws
        // KeyNotFoundException if either is missing.
        if (NowDugeonType == WorldType.Main)
        {
            stage_info = StageDict[nowStageID];
            WaveInfoDict = StageDict[nowStageID].WaveDict;
            area_info = AreaDict[nowAreaID];
        }
        else if (NowDugeonType == WorldType.Event)
        {
            // The event branch needs the event world, the stage and the stage's area all present,
            // else it reports -2.
            if (EventWorldDict.ContainsKey(nowEventSectionID) && EventWorldDict[nowEventSectionID].EventStageDict.ContainsKey(NowStageID))
            {
                stage_info = EventWorldDict[nowEventSectionID].EventStageDict[nowStageID];
                WaveInfoDict = EventWorldDict[nowEventSectionID].EventStageDict[nowStageID].WaveDict;
                if(EventWorldDict[nowEventSectionID].EventAreaDict.ContainsKey(stage_info.Master.QuestAreaMastersId))
                {
                    area_info = EventWorldDict[nowEventSectionID].EventAreaDict[stage_info.Master.QuestAreaMastersId];
                }
            }
            if (stage_info == null || area_info == null)
            {
                Error(-2);
                return;
            }
        }
        Quest.WorldType = NowDugeonType;
        Quest.QuestType = NowQuestType;
        Quest.Stage_Info = stage_info;
        Quest.Area_Info = area_info;

        var keys = WaveInfoDict.Keys;
        int max_count = 0;
        foreach (var key in keys)
        {
            // WaveIDs are 1-based and wave slots 0-based, so WaveID 1 fills slot 0; the largest
            // WaveID becomes the wave count (WaveIDs 1, 2, 3 give 3).
            Quest.SetWaveInfo(WaveInfoDict[key].WaveID - 1, WaveInfoDict[key].CommandType, WaveInfoDict[key].BattleID, WaveInfoDict[key].AdvID);
            if(max_count < WaveInfoDict[key].WaveID)
            {
                max_count = WaveInfoDict[key].WaveID;
            }
        }
        Quest.SetAllWaveCount(max_count);
        bool fire = stage_info.UseColorTypeFire;
        bool water = stage_info.UseColorTypeWater;
        bool leaf = stage_info.UseColorTypeLeaf;
        bool shine = stage_info.UseColorTypeShine;
        bool dark = stage_info.UseColorTypeDark;
        Quest.SetBornStoneColor(fire, water, leaf,shine, dark);
        for (int i = 0; i < recive.MonsterStatus.Length; i++)
        {
            CMergeQuestEnemies monster_info = recive.MonsterStatus[i];

            MonsterSizeDefine.MonsterSize size = MonsterSizeDefine.MonsterSize.Normal;
            // Server sizes 1 to 4 map to Normal, Medium1, Medium2 and Maximum; any other value
            // stays Normal.
            switch (monster_info.Size)
            {
                case 1:
                    {
                        size = MonsterSizeDefine.MonsterSize.Normal;
                        break;
                    }
                case 2:
                    {
                        size = MonsterSizeDefine.MonsterSize.Medium1;
                        break;
                    }
                case 3:
                    {
                        size = MonsterSizeDefine.MonsterSize.Medium2;
                        break;
                    }
                case 4:
                    {
                        size = MonsterSizeDefine.MonsterSize.Maximum;
                        break;
                    }
            }
            // The enemy level is the server level times the stage's DifficultyMagnification,
            // truncated toward zero: level 7 at 1.5 gives 10.5, stored as 10.
            float def_level = monster_info.Level * stage_info.Master.DifficultyMagnification;
            int level = (int)def_level;
            int drop_rarity = 1;
            // Drop rarity is 1 when nothing drops, the unit's Rare value when DropValue is 1, and
            // otherwise the Rarity of the slot-01 item.
            if (monster_info.DropValue != 0)
            {
                if (monster_info.DropValue == 1)
                {
                    drop_rarity = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(monster_info.EnemyUnitMaster.DropSlot01UnitMastersId).Rare;
                }
                else
                {
                    drop_rarity = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(monster_info.EnemyUnitMaster.DropSlot01ItemCategoryTypeMastersId, monster_info.EnemyUnitMaster.DropSlot01MastersId).Rarity;
                }
            }
            // Server waves are 1-based and are shifted to the 0-based wave slots used above;
            // BossFlag counts as boss only when it is 1.
            Quest.AddEnemy(monster_info.EnemyUnitMaster, monster_info.Wave - 1, monster_info.CoordinateBeside,monster_info.CoordinateLongitudinal, level, size, monster_info.BossFlag == 1, monster_info.DropValue, drop_rarity, monster_info.DropCoin,0);
        }
        Finish();
    }

    /// <summary>
    /// 情報の削除
    /// </summary>
    public void QuestInfoClear()
    {
        // After this, GetQuestInfo falls back to the dummy quest.
        Quest = null;
    }


    /// <summary>
    /// World master IDs compared against result progress entries to choose the world-clear
    /// achievements.
    /// </summary>
    private const int WORLD_MASTER_ID_TUTORIAL = 1;
    private const int WORLD_MASTER_ID_NORMAL = 2;
    private const int WORLD_MASTER_ID_PARTY = 3;
    /// <summary>
    /// Quest type ID of main-quest progress entries, which are sent to the main-map handlers; all
    /// other types go to event handling.
    /// </summary>
    private const int TYPE_EVENT_MAIN_QUEST = 1;
    /// <summary>
    /// The masters must be processed in this order, because worlds attach to chapters, areas to
    /// worlds, stages to areas and waves to stages by lookups into the dictionaries built just
    /// before.
    /// </summary>
    private void SetQuestMasters(MainQuestChapterMasters[] C_Master, MainQuestWorldMasters[] Wo_Master, MainQuestAreaMasters[] A_Master, MainQuestStageMasters[] S_Master, MainQuestWaveMasters[] Wa_Master)
    {
        //管理情報を初期化
        ChapterDict.Clear();
        SectionDict.Clear();
        AreaDict.Clear();
        StageDict.Clear();
        Quest = null;
        // Running 1-based counter over A_Master order, stored in each AreaInfo and in the
        // section's area entry.
        int SecondNumber = 1;
        
        //プログレス情報処理
        foreach (var master in C_Master)
        {
            // Dictionary.Add throws ArgumentException on a duplicate chapter ID, and the same
            // holds for the world, area and stage loops below.
            ChapterDict.Add(master.Id,new ChapterInfo(master));
        }

        foreach (var master in Wo_Master)
        {
            // Worlds with CancelFlag 1 are left out entirely; the rest are filed under their
            // chapter by difficulty type, difficulty level and world number.
            if (master.CancelFlag != 1)
            {
                SectionDict.Add(master.Id, new SectionInfo(master));

                if (ChapterDict.ContainsKey(master.MainQuestChapterMastersChapterNumber))
                {
                    ChapterDict[master.MainQuestChapterMastersChapterNumber].AddSectionID(master.DifficultyType, master.DifficultyLv, master.WorldNumber, master.Id);
                }
            }
        }
        foreach (var master in A_Master)
        {
            AreaDict.Add(master.Id, new AreaInfo(SecondNumber, master.AreaNumber, master.Name, master.FlavorText));
            // An area is linked to every section with the same chapter and world number, that is
            // the same world in each difficulty, so one AreaInfo is shared across difficulties.
            int[] SectionID = GetContainsSectionIDs(master.MainQuestChapterMastersChapterNumber, master.MainQuestChapterMastersWorldNumber);
            for (int i = 0; i < SectionID.Length; i++)
            {
                if (AreaDict.ContainsKey(master.Id))
                {
                    AreaDict[master.Id].SetSectionMasterID(SectionID[i]);
                }
                SectionDict[SectionID[i]].AddAreaID(master.AreaNumber, SecondNumber);
            }
            SecondNumber++;
        }

        foreach (var master in S_Master)
        {
            // Stages whose world is missing or cancelled keep section number -1.
            int sec_num = -1;
            if (SectionDict.ContainsKey(master.MainQuestWorldMastersId))
            {
                sec_num = SectionDict[master.MainQuestWorldMastersId].SectionNumber;
            }
            StageDict.Add(master.Id, new StageInfo(master.Id, master.StageNumber, sec_num, master.Name, (int)WorldType.Main, master));
            int sec_mas = master.MainQuestWorldMastersId;
            if (AreaDict.ContainsKey(master.QuestAreaMastersId))
            {
                AreaDict[master.QuestAreaMastersId].AddStageID(sec_mas, master.Id);
            }
        }

        // Each area takes its boss icon from the last stage it holds in a base-difficulty (rank 1,
        // level 1) world of any chapter.
        var area_keys = AreaDict.Keys;
        var chap_keys = ChapterDict.Keys;
        foreach (var area_k in area_keys)
        {
            foreach(var chap_k in chap_keys)
            {
                int[] sec_ids = ChapterDict[chap_k].GetWorldIDs(1,1);
                for (int j = 0; j < sec_ids.Length; j++)
                {
                    if (AreaDict[area_k].SectionStageIDDict.ContainsKey(sec_ids[j]))
                    {
                        int last_id = AreaDict[area_k].GetLastStageID(sec_ids[j]);
                        if (StageDict.ContainsKey(last_id))
                        {
                            var stage_Master = StageDict[AreaDict[area_k].GetLastStageID(sec_ids[j])].Master;
                            AreaDict[area_k].SetEnemyGraphicStatus(stage_Master.BossEnemyIcon);
                        }
                    }
                }
            }
        }


        foreach (var master in Wa_Master)
        {
            if (StageDict.ContainsKey(master.MainQuestStageMastersId))
            {
                // Waves are keyed by stage master ID; CommandType and WaveIndex are stored both
                // 0-based (minus one) and, for WaveIndex, also as given.
                StageDict[master.MainQuestStageMastersId].AddWaveInfo(master.ProgressNumber, master.CommandType-1, master.WaveIndex-1, master.QuestEventMastersId, master.WaveIndex);
            }
        }

        // The chapter count is the number of chapter masters, not the highest chapter ID.
        maxChapterCount = ChapterDict.Keys.Count;
    }

    /// <summary>
    /// Requires chapter 1 with a base-difficulty world, area and stage; it throws otherwise.
    /// </summary>
    public void SetQuestProgresses(CMergeUserQuestProgresses[] Q_Master)
    {
        //最初は1章の最初のワールドのみ解放
        int sec_id = ChapterDict[1].GetWorldIDs(1,1)[0];
        // The first stage of chapter 1's first base world is always opened, whatever the progress
        // says.
        SectionDict[sec_id].SetOpenFlg();
        int area_id = SectionDict[sec_id].GetAreaID()[0];
        AreaDict[area_id].SetOpenFlg(sec_id);
        int stage_id = AreaDict[area_id].GetID(sec_id)[0];
        StageDict[stage_id].SetOpenFlg();
        StageDict[stage_id].SetClearType(false);


        // Only clear flags are stored in this pass; open flags and clear types are derived from
        // them in the passes below.
        foreach (var progress in Q_Master)
        {
            if (SectionDict.ContainsKey(progress.QuestWorldMastersId))
            {
                //ひとまずクリアフラグだけ保存
                SectionDict[progress.QuestWorldMastersId].SetClearFlg(progress.WorldClearFlag);
            }
        }

        //★★★★開放情報をセット
        var chap_keys = ChapterDict.Keys;
        // For each chapter and difficulty row, a cleared world is opened together with the world
        // at the same index in the next row; in row 0 the first uncleared world after a cleared
        // one also opens. For example row 0 [A cleared, B, C] opens A, the next-row world 0 and B,
        // but not C.
        foreach (var chap_k in chap_keys)
        {
            for (int r = 0; r < RankOrder.GetLength(0); r++)
            {
                int[] SectionIDs = ChapterDict[chap_k].GetWorldIDs(RankOrder[r, 0], RankOrder[r, 1]);
                int[] NextSecctionIDs = null;
                if ((r + 1) < RankOrder.GetLength(0))
                {
                    NextSecctionIDs = ChapterDict[chap_k].GetWorldIDs(RankOrder[r + 1, 0], RankOrder[r + 1, 1]);
                }
                bool DificultyClearFlag = false;
                if (SectionIDs != null)
                {
                    for (int i = 0; i < SectionIDs.Length; i++)
                    {
                        if (SectionDict[SectionIDs[i]].ClearFlg)
                        {
                            SectionDict[SectionIDs[i]].SetOpenFlg();
                            if (r == 0)
                            {
                                DificultyClearFlag = true;
                            }
                            else
                            {
                                DificultyClearFlag = false;
                            }
                            if (NextSecctionIDs != null)
                            {
                                // Indexes the next row's list by the same position, so that list
                                // must be at least as long as this one.
                                SectionDict[NextSecctionIDs[i]].SetOpenFlg();
                                area_id = SectionDict[NextSecctionIDs[i]].GetAreaID()[0];
                                AreaDict[area_id].SetOpenFlg(NextSecctionIDs[i]);
                                stage_id = AreaDict[area_id].GetID(NextSecctionIDs[i])[0];
                                StageDict[stage_id].SetOpenFlg();
                                StageDict[stage_id].SetClearType(false);
                            }
                        }
                        else if (DificultyClearFlag)
                        {
                            SectionDict[SectionIDs[i]].SetOpenFlg();
                            area_id = SectionDict[SectionIDs[i]].GetAreaID()[0];
                            AreaDict[area_id].SetOpenFlg(SectionIDs[i]);
                            stage_id = AreaDict[area_id].GetID(SectionIDs[i])[0];
                            StageDict[stage_id].SetOpenFlg();
                            StageDict[stage_id].SetClearType(false);
                            DificultyClearFlag = false;
                        }
                    }
                }
            }
        }

        //ミッションの達成フラグのセット
        foreach (var progress in Q_Master)
        {
            // The true flag makes SetMissionClearInfo also record first-clear missions when an
            // entry matches the selected stage.
            if (progress.StageInformationSsv != string.Empty)
            {
                SetStageInformationSsv(progress.StageInformationSsv, true);
            }
        }

        //プログレス情報処理(クリアタイプはSectionセット後にしなければ設定できない( ﾉД`))
        foreach (var progress in Q_Master)
        {
            if (SectionDict.ContainsKey(progress.QuestWorldMastersId))
            {
                SectionDict[progress.QuestWorldMastersId].SetClearType();
            }
        }
    }

    /// <summary>
    /// Linear scan that returns every section with the given chapter and world number, one for each
    /// difficulty, in dictionary order.
    /// </summary>
    int[] GetContainsSectionIDs(int chapterId,int worldId)
    {
        List<int> TargetIDList = new List<int>();
        var SectionKeys = SectionDict.Keys;
        foreach(var key in SectionKeys)
        {
            if(SectionDict[key].TarghtChapter == chapterId && SectionDict[key].SectionNumber == worldId)
            {
                TargetIDList.Add(key);
            }
        }
        return TargetIDList.ToArray();
        
    }


    /// <summary>
    /// エリアの表示エリア数を取得
    /// </summary>
    /// <param name="worldID"></param>
    /// <param name="areaMasterID"></param>
    /// <returns></returns>
    public int GetAreaSerialNumber(int worldID,int areaMasterID)
    {
        // Returns the AreaNumber of the first area that has the master ID and links the given
        // world, or 0 if none does.
        var enums = AreaDict.Values;
        foreach (var areaInfo in enums)
        {
            if (areaInfo.AreaMasterID == areaMasterID)
            {
                for (int i = 0; i < areaInfo.TargetSectionIDs.Count; i++)
                {
                    if (areaInfo.TargetSectionIDs[i] == worldID)
                    {
                        return areaInfo.AreaNumber;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 管理IDよりチャプターのIDを取得
    /// </summary>
    /// <param name="SectionID"></param>
    /// <returns></returns>
    public int GetChapterIDForSectionID(int SectionID)
    {
        // Throws KeyNotFoundException for an unknown section, as do the two getters below.
        return SectionDict[SectionID].TarghtChapter;
    }
    /// <summary>
    /// ワールドのナンバーを取得
    /// </summary>
    /// <param name="SectionID"></param>
    /// <returns></returns>
    public int GetSectionNumberForSectionID(int SectionID)
    {
        return SectionDict[SectionID].SectionNumber;
    }

    /// <summary>
    /// チャプターの名称を取得
    /// </summary>
    /// <param name="ChapterID"></param>
    /// <returns></returns>
    public string GetChapterName(int ChapterID)
    {
        return ChapterDict[ChapterID].ChapterName;
    }

    /// <summary>
    /// ワールドのオープン描画を取得
    /// </summary>
    /// <param name="ChapterID"></param>
    /// <returns></returns>
    public bool[] GetWorldOpen(int ChapterID)
    {
        // The open flags, names and clear types below all follow the chapter's world order for the
        // current rank and level and skip IDs missing from SectionDict, so their arrays stay
        // aligned.
        int[] SectionID = ChapterDict[ChapterID].GetWorldIDs(nowRank, nowLevel);
        List<bool> FlgList = new List<bool>();

        for (int i = 0; i < SectionID.Length; i++)
        {
            if (SectionDict.ContainsKey(SectionID[i]))
            {
                FlgList.Add(SectionDict[SectionID[i]].OpenFlg);
            }
        }

        return FlgList.ToArray();
    }
    /// <summary>
    /// ワールドの表示名を取得
    /// </summary>
    /// <param name="ChapterID"></param>
    /// <returns></returns>
    public string[] GetWorldNames(int ChapterID)
    {
        int[] SectionID = ChapterDict[ChapterID].GetWorldIDs(nowRank, nowLevel);
        List<string> NameList = new List<string>();
        for (int i = 0; i < SectionID.Length; i++)
        {
            if (SectionDict.ContainsKey(SectionID[i]))
            {
                NameList.Add(SectionDict[SectionID[i]].SectionName);
            }
        }

        return NameList.ToArray();
    }

    /// <summary>
    /// 現在のワールド名を取得
    /// </summary>
    /// <returns></returns>
    public string GetNowWorldName()
    {
        // Throws when NowSectionID is 0, that is before a section is selected.
        return SectionDict[NowSectionID].SectionName;
    }

    /// <summary>
    /// ワールドのクリアステータス描画を取得
    /// </summary>
    /// <param name="ChapterID"></param>
    /// <returns></returns>
    public WorldClearType[] GetWorldClearType(int ChapterID)
    {
        int[] SectionID = ChapterDict[ChapterID].GetWorldIDs(nowRank, nowLevel);
        List<WorldClearType> Flg = new List<WorldClearType>();
        for (int i = 0; i < SectionID.Length; i++)
        {
            if (SectionDict.ContainsKey(SectionID[i]))
            {
                Flg.Add(SectionDict[SectionID[i]].ClearType);
            }
        }
        return Flg.ToArray();
    }

    /// <summary>
    /// 現在選択されているワールドのエリア情報を取得
    /// </summary>
    /// <returns></returns>
    public AreaInfo[] GetSelectAreaInfos()
    {
        // Areas are returned in the section's area-ID order, skipping IDs that are not in
        // AreaDict.
        int[] AreaIDs = SectionDict[NowSectionID].GetAreaID();
        List<AreaInfo> AreaInfos = new List<AreaInfo>();
        for (int i = 0; i < AreaIDs.Length; i++)
        {
            if (AreaDict.ContainsKey(AreaIDs[i]))
            {
                AreaInfos.Add(AreaDict[AreaIDs[i]]);
            }
        }
        return AreaInfos.ToArray();
    }


    /// <summary>
    /// ワールドのエリア情報を取得
    /// </summary>
    /// <param name="SectionID"></param>
    /// <returns></returns>
    public AreaInfo[] GetAreaInfos(int SectionID)
    {
        int[] AreaIDs = SectionDict[SectionID].GetAreaID();
        List<AreaInfo> AreaInfos = new List<AreaInfo>();
        for (int i = 0; i < AreaIDs.Length; i++)
        {
            if (AreaDict.ContainsKey(AreaIDs[i]))
            {
                AreaInfos.Add(AreaDict[AreaIDs[i]]);
            }
        }
        return AreaInfos.ToArray();
    }

    /// <summary>
    /// 現在のエリア情報を取得
    /// </summary>
    /// <returns></returns>
    public AreaInfo NowSelectAreaInfo()
    {
        // Null when nowAreaID is -1 or unknown, which is what NowAreaInfo caches for Main.
        if (AreaDict.ContainsKey(nowAreaID))
        {
            return AreaDict[nowAreaID];
        }
        return null;
    }


    /// <summary>
    /// 選択されたエリアのステージ一覧を取得
    /// </summary>
    /// <returns></returns>
    public StageInfo[] GetSelectStageInfos()
    {
        // Returns an empty array for Technical or when no matching stages exist.
        List<StageInfo> StageInfos = new List<StageInfo>();
        if (NowDugeonType == WorldType.Main)
        {
            int[] StageIDs = AreaDict[nowAreaID].GetID(NowSectionID);
            for (int i = 0; i < StageIDs.Length; i++)
            {
                if (StageDict.ContainsKey(StageIDs[i]))
                {
                    StageInfos.Add(StageDict[StageIDs[i]]);
                }
            }

        }
        else if ((NowDugeonType == WorldType.Event))//event_based
        {
            // Event stages come from the cached NowAreaInfo keyed by the event section ID, so
            // SetNowAreaID or SetNowAreaInfo must have run first.
            int[] StageIDs = NowAreaInfo.GetID(GetNowEventSectionID);
            for (int i = 0; i < StageIDs.Length; i++)
            {
                if (EventWorldDict[nowEventSectionID].EventStageDict.ContainsKey(StageIDs[i]))
                {
                    StageInfos.Add(EventWorldDict[nowEventSectionID].EventStageDict[StageIDs[i]]);
                }
            }
        }
        return StageInfos.ToArray();
    }

    /// <summary>
    /// ワールドとエリアのクエスト情報を取得
    /// </summary>
    /// <param name="SectionID"></param>
    /// <param name="AreaID"></param>
    /// <returns></returns>
    public StageInfo[] GetStageInfos(int SectionID, int AreaID)
    {
        int[] StageIDs = AreaDict[AreaID].GetID(SectionID);
        List<StageInfo> StageInfos = new List<StageInfo>();
        for (int i = 0; i < StageIDs.Length; i++)
        {
            if (StageDict.ContainsKey(StageIDs[i]))
            {
                StageInfos.Add(StageDict[StageIDs[i]]);
            }
        }
        return StageInfos.ToArray();
    }

    /// <summary>
    /// クエスト情報を取得
    /// </summary>
    /// <param name="StageID"></param>
    public StageInfo GetStageInfo(int StageID)
    {
        if (StageDict.ContainsKey(StageID))
        {
            return StageDict[StageID];
        }
        return null;
    }

    /// <summary>
    /// 選択されたクエスト情報を取得
    /// </summary>
    /// <returns></returns>
    public StageInfo GetNowSelectStageInfo()
    {
        
         // A tutorial quest's placeholder stage takes priority over the stored selection.
         if (Quest != null && Quest.Tutorial)
        {
            return Quest.Stage_Info;
        }
        if (NowDugeonType == WorldType.Main)
        {
            if (StageDict.ContainsKey(nowStageID))
            {
                return StageDict[nowStageID];
            }
        }
        else if(NowDugeonType == WorldType.Event)
        {
            if (EventWorldDict.ContainsKey(nowEventSectionID) && EventWorldDict[nowEventSectionID].EventStageDict.ContainsKey(nowStageID))
            {
                return EventWorldDict[nowEventSectionID].EventStageDict[nowStageID];
            }
        }
        return null;

    }

    //使用色の数からクエストの色表示名を取得
    public string GetUseColorTypeName(StageInfo stageInfo)
    {
        // Counts the enabled colors and picks the matching label; no colors counts as one, and
        // fire plus water gives the second label.
        bool[] useColorTypes = new bool[5] { stageInfo.UseColorTypeFire, stageInfo.UseColorTypeWater, stageInfo.UseColorTypeLeaf, stageInfo.UseColorTypeShine, stageInfo.UseColorTypeDark };
        string[] name = new string[5] { "１色クエスト", "２色クエスト", "３色クエスト", "４色クエスト", "５色クエスト" };

        int onNum = 0;
        for (int i = 0; i < useColorTypes.Length; i++)
        {
            if (useColorTypes[i])
            {
                ++onNum;
            }
        }

        if (onNum == 0)
        {
            onNum = 1;
        }



        return name[onNum - 1];
    }


    /// <summary>
    /// Each wave of the test stage picks one monster group by weight, then takes monsters from that
    /// group by their own probability up to the group's maximum.
    /// </summary>
    QuestInfo DummyQuestCreate()
    {
        TestStageInfo TestStageInfo = AbstractManager<XlsmReaderManagaer>.GetInstance().GetTestStageInfo();
        QuestInfo CreateQuest = new QuestInfo();
        TestStageWaveInfo[] TestStageWaveInfos = TestStageInfo.GetWaveInfo();
        CreateQuest.SetAllWaveCount(TestStageWaveInfos.Length);
        CreateQuest.Boss = false;

        for (int i = 0; i < TestStageWaveInfos.Length; i++)
        {
            TestStageWaveMonsterGroupInfo[] GroupInfos = TestStageWaveInfos[i].GetGroupInfo();
            CreateQuest.SetWaveInfo(i, 0, i, -1);
            //グループを決める
            int GroupNum = 0;
            List<int> MonsterNumList = new List<int>();
            int TotalWeight = 0;
            for (int j = 0; j < GroupInfos.Length; j++)
            {
                TotalWeight += GroupInfos[j].GroupWeight;
            }
            // Weighted pick: weights 3 and 1 give a total of 4 and a roll from 0 to 3, so 0 to 2
            // choose group 0 and 3 chooses group 1; Random.Range(int, int) excludes the maximum,
            // so a total of 0 leaves group 0.
            int RandomNum = UnityEngine.Random.Range(0, TotalWeight);
            TotalWeight = 0;

            for (int j = 0; j < GroupInfos.Length; j++)
            {
                TotalWeight += GroupInfos[j].GroupWeight;
                if (RandomNum < TotalWeight)
                {
                    GroupNum = j;
                    break;
                }
            }

            //モンスターを決める
            int GmaxCount = GroupInfos[GroupNum].GroupMaxCount;
            for (int j = 0; j < GroupInfos[GroupNum].MonsterList.Count; j++)
            {
                // The roll is 1 to 99 because the integer upper bound is excluded, so a
                // Probability of 99 or more always passes and 50 passes 50 times in 99.
                int RandomRabel = UnityEngine.Random.Range(1, 100);
                if (RandomRabel <= GroupInfos[GroupNum].MonsterList[j].Probability)
                {
                    if (MonsterNumList.Count < GmaxCount)
                    {
                        MonsterNumList.Add(j);
                    }
                }
                // Monsters are taken in list order, so once GmaxCount are chosen the later ones
                // never get a roll.
                if (MonsterNumList.Count >= GmaxCount)
                {
                    break;
                }
            }

            //敵配置
            for (int j = 0; j < MonsterNumList.Count; j++)
            {
                TestStageWaveMonsterInfo MonsterNum = GroupInfos[GroupNum].MonsterList[MonsterNumList[j]];
                MonsterSizeDefine.MonsterSize size = MonsterSizeDefine.MonsterSize.Normal;
                switch (MonsterNum.size)
                {
                    case 1:
                        {
                            size = MonsterSizeDefine.MonsterSize.Normal;
                            break;
                        }
                    case 2:
                        {
                            size = MonsterSizeDefine.MonsterSize.Medium1;
                            break;
                        }
                    case 3:
                        {
                            size = MonsterSizeDefine.MonsterSize.Medium2;
                            break;
                        }
                    case 4:
                        {
                            size = MonsterSizeDefine.MonsterSize.Maximum;
                            break;
                        }
                }
                CreateQuest.AddDummyEnemy(MonsterNum.monsterID, i, MonsterNum.X, MonsterNum.Y, MonsterNum.lv, size, MonsterNum.boss, 0, 0, 0, 0);
            }
        }

        // The test quest enables four stone colors and leaves the fifth (dark) off.
        CreateQuest.SetBornStoneColor(true, true, true, true, false);  
        CreateQuest.Stage_Info = new StageInfo(-1, -1, -1, "TestStage", 1, null);
        CreateQuest.Area_Info = new AreaInfo(-1, -1, "TestStage", string.Empty);

        return CreateQuest;
    }


    /// <summary>
    /// クエスト情報の更新
    /// </summary>
    public void QuestInfoUpdate()
    {
        // Rebuilds the map from the master tables and then releases those tables, so the masters
        // must be loaded again before another call.
        AbstractManager<QuestManager>.GetInstance().SetQuestMasters(
            AbstractManager<MasterDataManager>.GetInstance().GetQuestChapterMasters(),
            AbstractManager<MasterDataManager>.GetInstance().GetQuestWorldMasters(),
            AbstractManager<MasterDataManager>.GetInstance().GetQuestAreaMasters(),
            AbstractManager<MasterDataManager>.GetInstance().GetQuestStageMasters(),
            AbstractManager<MasterDataManager>.GetInstance().GetQuestWaveMasters());

        AbstractManager<MasterDataManager>.GetInstance().QuestChapterMastersRelease();
        AbstractManager<MasterDataManager>.GetInstance().QuestWorldMastersRelease();
        AbstractManager<MasterDataManager>.GetInstance().QuestAreaMastersRelease();
        AbstractManager<MasterDataManager>.GetInstance().QuestStageMastersRelease();
        AbstractManager<MasterDataManager>.GetInstance().QuestWaveMastersRelease();

        //念のためここでGCを呼んでおく
        System.GC.Collect();
    }

    public void QuestClearInfoUpdate(Handler Finish)
    {
        StartCoroutine(QuestClearInfoGetCoroutine(Finish));
    }
    /// <summary>
    /// クリアリストのロード
    /// </summary>
    /// <returns></returns>
    IEnumerator QuestClearInfoGetCoroutine(Handler Finish)
    {
        //ロード開始
        bool loop = true;
        //チャプターリストをセットする
        int[] IDs = ChapterDict[nowChapterID].GetWorldIDs(1, 1);

        // Sends one clear-list request for each base-difficulty world of the current chapter, in
        // order, and applies each reply before the next.
        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();        
        for (int i = 0; i < IDs.Length; i++)
        {
            QuestGetClearListPost post = new QuestGetClearListPost();
            post.SetQuestTypeMastersId(1);
            post.SetQuestChapterMastersChapterNumber(nowChapterID);
            post.SetQuestWorldMastersWorldNumber(SectionDict[IDs[i]].SectionNumber);
            QuestGetClearListReceived value = null;
            int e = 0;

            loop = true;
            // On failure the error dialog decides: BackToTitle ends the coroutine without Finish,
            // None stops retrying and goes on with a null reply, and any other choice sends the
            // request again.
            while (true)
            {
                e = 0;
                loop = true;
                AbstractManager<APIManager>.GetInstance().QuestGetClearList((QuestGetClearListReceived receive) =>
                {
                    value = receive;
                    loop = false;
                }, (int error) =>
                {
                    e = error;
                    loop = false;
                }, post);
                //ローディングが終わるまで待機
                while (loop == true) yield return 0;
                
                if (e!=0)
                {
                    //通信失敗時はウインドウを閉じてもう一度通信
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                    bool e_loop = true;
                    ErrorExecute retry = ErrorExecute.None;
                    AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(e, (ErrorExecute x) =>
                    {
                        retry = x;
                        e_loop = false;
                    });
                    while (e_loop) { yield return 0; }
                    if (retry == ErrorExecute.BackToTitle) { yield break; }
                    else if (retry == ErrorExecute.None) { break; }
                    AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                    yield return 0;
                }
                else
                {
                    break;
                }


            }

            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
           
            // A world whose request gave no reply is skipped; the other worlds are still
            // processed.
            if (value != null)
            {
                List<QuestProgressClearList> ClearList = new List<QuestProgressClearList>();
                if (value.MergeUserQuestProgressClearList != null)
                {
                    for (int j = 0; j < value.MergeUserQuestProgressClearList.Length; j++)
                    {
                        ClearList.Add(new QuestProgressClearList(value.MergeUserQuestProgressClearList[j]));
                    }
                }
                SetQuestClearProgressList(ClearList.ToArray());
            }


            yield return 0;

        }

        Finish();

        
    }

    /// <summary>
    /// For each progress entry of a known world: store the clear flag, open areas and stages up to
    /// the latest clear, apply mission flags, then recompute clear types from stages up to areas
    /// and finally the section.
    /// </summary>
    void SetQuestClearProgressList(QuestProgressClearList[] Progress)
    {
        //とりあえず格納
        foreach(var progress in Progress)
        {
            if (SectionDict.ContainsKey(progress.QuestWorldMastersId))
            {
                //ひとまずクリアフラグだけ保存
                SectionDict[progress.QuestWorldMastersId].SetClearFlg(progress.WorldClearFlag);
                SetClearAreaStage(progress.QuestWorldMastersId, progress.LastestClearQuestAreaMastersAreaNumber, progress.LastestClearMainQuestStageMastersId);
                SetStageInformationSsv(progress.StageInformationSsv, false);
                int[] AreaIDs = SectionDict[progress.QuestWorldMastersId].GetAreaID();
                for (int a = 0; a < AreaIDs.Length; a++)
                {
                    int[] StageIDs = AreaDict[AreaIDs[a]].GetID(progress.QuestWorldMastersId);
                    for (int s = 0; s < StageIDs.Length; s++)
                    {
                        StageDict[StageIDs[s]].SetClearType(false);
                    }
                    AreaDict[AreaIDs[a]].SetClearType(false, progress.QuestWorldMastersId);
                }
                SectionDict[progress.QuestWorldMastersId].SetClearType();
            }
        }
    }


    /// <summary>
    /// The SSV holds entries separated by ';', each of the form area,stage,flag1,flag2,flag3; null
    /// and empty strings are skipped.
    /// </summary>
    void SetStageInformationSsv(string Ssv,bool check)
    {
        if (Ssv != null)
        {
            if (Ssv != string.Empty)
            {
                string[] MissionSsvs = Ssv.Split(';');
                for (int j = 0; j < MissionSsvs.Length; j++)
                {
                    SetMissionClearInfo(MissionSsvs[j], check);
                }
            }
        }
    }
    //内部に取得済み情報を入れる
    void SetMissionClearInfo(string cleartext,bool check)
    {
        // Every entry needs five integer fields; int.Parse throws FormatException on an empty or
        // non-numeric field, and fewer fields throw IndexOutOfRangeException.
        string[] ClearInfo = cleartext.Split(',');

            int QuestAreaMastersId = int.Parse(ClearInfo[0]);
            int QuestStageMastersId = int.Parse(ClearInfo[1]);
            int FreeFlg01 = int.Parse(ClearInfo[2]);
            int FreeFlg02 = int.Parse(ClearInfo[3]);
            int FreeFlg03 = int.Parse(ClearInfo[4]);
        if (check)
        {
            // With check set, first-clear missions are recorded only for the entry that matches
            // the selected stage and its area.
            var SelectStageInfo = GetNowSelectStageInfo();
            if (SelectStageInfo != null)
            {
                
                if (SelectStageInfo.StageMasterID == QuestStageMastersId
                    && SelectStageInfo.Master.QuestAreaMastersId == QuestAreaMastersId)
                {
                    StageDict[QuestStageMastersId].SetFirstClearMission(FreeFlg01 == 1, FreeFlg02 == 1, FreeFlg03 == 1);
                }
            }
        }
        
        // Mission flags are written into StageDict, so entries must name main-quest stages.
        StageDict[QuestStageMastersId].SetMissionFlg(FreeFlg01 == 1, FreeFlg02 == 1, FreeFlg03 == 1);
    }


    /// <summary>
    /// エリアと現在のステージをもとに最新のクリアエリア情報を作る
    /// </summary>
    /// <param name="mainWorldID"></param>
    /// <param name="mainAreaID"></param>
    /// <param name="mainStageID"></param>
    void SetClearAreaStage(int mainWorldID,int mainAreaID,int mainStageID)
    {
        // Does nothing when the latest cleared area is not known.
        if (!AreaDict.ContainsKey(mainAreaID))
        {
            return;
        }

        // Holds the section IDs of all worlds in the same chapter and difficulty, used below to
        // find the next world.
        var ChapterIDs = ChapterDict[SectionDict[mainWorldID].TarghtChapter].GetWorldIDs(SectionDict[mainWorldID].RankType,SectionDict[mainWorldID].QuestLevel);
        
        //表示を変える処理もいれる
        int[] Rankings = GetNextRank(SectionDict[mainWorldID].RankType, SectionDict[mainWorldID].QuestLevel);
        int NextSection = -1;
        if (Rankings != null)
        {
            // The same world number one difficulty up: SectionNumber is 1-based, so world 2 of
            // (1,1) is index 1 in the (2,1) list; the last difficulty leaves -1.
            NextSection = ChapterDict[SectionDict[mainWorldID].TarghtChapter].GetWorldIDs(Rankings[0], Rankings[1])[SectionDict[mainWorldID].SectionNumber - 1];
        }
        

        // Areas of the section keyed by AreaNumber; two areas with the same number throw
        // ArgumentException.
        Dictionary<int, AreaInfo> AreaDic = new Dictionary<int, AreaInfo>();
        int NowAreaSerial = AreaDict[mainAreaID].AreaNumber;
        int[] AreaIDs = SectionDict[mainWorldID].GetAreaID();
        List<int> AreaKeys = new List<int>();
        int MaxNumber = 0;
        for (int i = 0; i < AreaIDs.Length; i++)
        {
            AreaDic.Add(AreaDict[AreaIDs[i]].AreaNumber, AreaDict[AreaIDs[i]]);
            if (MaxNumber < AreaDict[AreaIDs[i]].AreaNumber)
            {
                MaxNumber = AreaDict[AreaIDs[i]].AreaNumber;
            }
        }
        //キー情報
        for (int i = 0; i <= MaxNumber; i++)
        {
            // Collects the area numbers in ascending order and skips gaps, so numbers {3, 1, 2}
            // give [1, 2, 3].
            if (AreaDic.ContainsKey(i))
            {
                AreaKeys.Add(i);
            }
        }

        for (int i = 0; i < AreaKeys.Count; i++)
        {
            int[] StageIDs = AreaDic[AreaKeys[i]].GetID(mainWorldID);
            // Areas before the latest-cleared one are fully opened and cleared; the latest one is
            // handled here and the loop then stops, leaving later areas untouched.
            if (AreaKeys[i] == NowAreaSerial)
            {
                Dictionary<int, StageInfo> sDic = new Dictionary<int, StageInfo>();
                List<int> StageKeys = new List<int>();
                int MaxStageNumber = 0;
                AreaDic[AreaKeys[i]].SetOpenFlg(mainWorldID);
                //キー情報
                for (int l = 0; l < StageIDs.Length; l++)
                {
                    // Stages keyed by StageNumber, then listed in ascending order, the same way as
                    // the areas.
                    sDic.Add(StageDict[StageIDs[l]].StageNumber, StageDict[StageIDs[l]]);
                    if (MaxStageNumber < StageDict[StageIDs[l]].StageNumber)
                    {
                        MaxStageNumber = StageDict[StageIDs[l]].StageNumber;
                    }
                }
                //キー情報
                for (int l = 0; l <= MaxStageNumber; l++)
                {
                    if (sDic.ContainsKey(l))
                    {
                        StageKeys.Add(l);
                    }
                }
                bool SetNextArea = false;
                int ThisStageNumber = StageDict[mainStageID].StageNumber;

                for (int l = 0; l < StageKeys.Count; l++)
                {
                    // Stages up to the latest clear are opened and cleared, and the next one is
                    // opened uncleared: stage numbers [1, 2, 3] with 2 cleared give 1 and 2
                    // cleared and 3 open.
                    if (StageKeys[l] > ThisStageNumber)
                    {
                        sDic[StageKeys[l]].SetOpenFlg();
                        sDic[StageKeys[l]].SetClearFlg(false);
                        SetNextArea = true;
                        break;
                    }
                    else
                    {
                        sDic[StageKeys[l]].SetOpenFlg();
                        sDic[StageKeys[l]].SetClearFlg(true);
                    }
                }
                // When the whole area is cleared, the next area's first stage opens; in the last
                // area, a base-difficulty world opens the next world, and the same world one
                // difficulty up opens at its first area and stage.
                if (!SetNextArea)
                {
                    //　Next areaをセット
                    if ((AreaKeys.Count) > (i + 1))
                    {
                        AreaDic[AreaKeys[i + 1]].SetOpenFlg(mainWorldID);
                        int[] NextStageIDs = AreaDic[AreaKeys[i + 1]].GetID(mainWorldID);
                        if (StageDict.ContainsKey(NextStageIDs[0]))
                        {
                            StageDict[NextStageIDs[0]].SetOpenFlg();
                            StageDict[NextStageIDs[0]].SetClearType(false);
                        }
                    }
                    else
                    {
                        //次のエリアは解放しない

                        //Next区間があるなら区間を解放そして次の難易度の一番左のエリアを解放
                        //　初級固定
                        if (SectionDict[mainWorldID].RankType == 1
                            && SectionDict[mainWorldID].QuestLevel == 1)
                        {
                            // -1 means the world was not found and -2 that it is the last world of
                            // the difficulty; neither opens a section.
                            int SetSectionID = -1;
                            for (int j = 0; j < ChapterIDs.Length; j++)
                            {
                                if (ChapterIDs[j] == mainWorldID)
                                {
                                    if ((ChapterIDs.Length) > (j + 1))
                                    {
                                        SetSectionID = ChapterIDs[j + 1];
                                        break;
                                    }
                                    else
                                    {
                                        SetSectionID = -2;
                                    }
                                }
                            }
                            if (SetSectionID != -1 && SetSectionID != -2)
                            {
                                SectionDict[SetSectionID].SetOpenFlg();
                            }
                        }

                        if (NextSection != -1)
                        {
                            SectionDict[NextSection].SetOpenFlg();
                            int[] NextAreaID = SectionDict[NextSection].GetAreaID();
                            AreaDict[NextAreaID[0]].SetOpenFlg(NextSection);
                            int[] NextStageIDs = AreaDict[NextAreaID[0]].GetID(NextSection);
                            StageDict[NextStageIDs[0]].SetOpenFlg();
                            StageDict[NextStageIDs[0]].SetClearType(false);
                        }
                    }
                }
                break;
            }
            else
            {
                AreaDic[AreaKeys[i]].SetOpenFlg(mainWorldID);
                AreaDic[AreaKeys[i]].SetClearFlg(true, mainWorldID);
                for (int l = 0; l < StageIDs.Length; l++)
                {
                    StageDict[StageIDs[l]].SetOpenFlg();
                    StageDict[StageIDs[l]].SetClearFlg(true);
                }
            }
        }
    }

    /// <summary>
    /// ステージのクリアフラグを取得(リザルトシーン用)
    /// </summary>
    /// <param name="id"></param>
    public bool GetStageClear(int id)
    {
        // Unknown stage IDs count as not cleared.
        if (StageDict.ContainsKey(id))
        {
            return StageDict[id].ClearFlg;
        }
        return false;
    }

    /// <summary>
    /// クエストデータの更新
    /// </summary>
    /// <returns></returns>
    public bool QuestUpdateCheck()
    {
        // Always returns false.
        return false;
    }



    /// <summary>
    /// チャプターの最大数を取得
    /// </summary>
    public int MaxChapterCount
    {
        get
        {
            return maxChapterCount;
        }
    }
    /// <summary>
    /// 現在のチャプターの番号を取得
    /// </summary>
    public int NowChapterID
    {
        get
        {
            return nowChapterID;
        }
    }

    /// <summary>
    /// 現在のランクを取得
    /// </summary>
    public int NowRank
    {
        get
        {
            return nowRank;
        }
    }
    /// <summary>
    /// 現在のランクのレベルを取得
    /// </summary>
    public int NowLevel
    {
        get
        {
            return nowLevel;
        }
    }

    /// <summary>
    /// 現在のワールドの番号を取得
    /// </summary>
    public int NowSectionID
    {
        get
        {
            // nowSectionNumber indexes the chapter's world list for the current rank and level:
            // worlds [10, 11, 12] with number 1 give 11, so changing rank or level changes the ID.
            // -1 or an unknown chapter gives 0.
            if (nowSectionNumber != -1)
            {
                if (ChapterDict.ContainsKey(nowChapterID))
                {
                    int[] SectionIDs = ChapterDict[nowChapterID].GetWorldIDs(nowRank, nowLevel);
                    return SectionIDs[nowSectionNumber];
                }
                return 0;
            }
            else
            {
                return 0;
            }
        }
    }
    public int GetNowEventSectionID
    {
        get
        {
            return nowEventSectionID;
        }
    }
    public void SetNowEventSectionID(int num)
    {
        nowEventSectionID = num;
    }

    /// <summary>
    /// 現在のワールドの場所を取得
    /// </summary>
    public int NowSectionNumber
    {
        get
        {
            return nowSectionNumber;
        }
    }

    /// <summary>
    /// 現在のワールドの場所をセット
    /// </summary>
    /// <param name="Num"></param>
    public void SetNowSectionNumber(int Num)
    {
        nowSectionNumber = Num;
    }

    /// <summary>
    /// 現在のエリアの番号を取得
    /// </summary>
    public int NowAreaID
    {
        get
        {
            return nowAreaID;
        }
    }

    public AreaInfo NowAreaInfo
    {
        get
        {
            return nowAreaInfo;
        }
    }
    public int NowAreaNum
    {
        get
        {
            return nowAreaNum;
        }
    }

    /// <summary>
    /// 現在のエリアの場所をセット[0,1,2…]
    /// </summary>
    /// <param name="Num"></param>
    public void SetNowAreaID(int Num,int type,int secId)
    {
        // A secId of -1 means the currently selected section.
        if (secId == -1)
        {
            secId = NowSectionID;
        }
        nowAreaNum = Num;
        switch (type)
        {
            // For Main, Num is an index into the section's area list, and the event section is
            // cleared to -1.
            case (int)QuestManager.WorldType.Main:
                {
                    nowAreaID = SectionDict[secId].GetAreaID()[Num];
                    nowAreaInfo = NowSelectAreaInfo();
                    SetNowEventSectionID(-1);
                    break;
                }
            // For Event, Num is the area master ID and secId the EventWorldDict key; a missing key
            // throws.
            case (int)QuestManager.WorldType.Event:
                {
                    nowAreaID = Num;
                    nowAreaInfo = EventWorldDict[secId].EventAreaDict[NowAreaID];
                    SetNowEventSectionID(secId);
                    break;
                }
        }

       
    }

    /// <summary>
    /// 現在のエリアのインフォまたはIDをセットする
    /// </summary>
    public void SetNowAreaInfoOrID()
    {
        // Restores the area from nowAreaNum or nowAreaID according to the quest type; Technical
        // changes nothing, and the event types look the area up without throwing.
        int area_num = nowAreaNum;
        int now_section = NowSectionID;
        switch (nowQuestType)
        {
            case QuestManager.QuestType.Main:
                {
                    nowAreaID = SectionDict[now_section].GetAreaID()[area_num];
                    nowAreaInfo = NowSelectAreaInfo();
                    break;
                }
            case QuestManager.QuestType.Technical:
                {
                    //ダンジョンタイプ設定しているから
                    //必要はない
                    break;
                }

            case QuestManager.QuestType.DailyRanking:
            case QuestManager.QuestType.PeriodRanking:
            case QuestManager.QuestType.SingleEvent:
            case QuestManager.QuestType.WeekDay:
                {
                    now_section = nowEventSectionID;
                    if (EventWorldDict.ContainsKey(now_section))
                    {
                        if (EventWorldDict[now_section].EventAreaDict.ContainsKey(nowAreaID))
                        {
                            nowAreaInfo = EventWorldDict[now_section].EventAreaDict[nowAreaID];
                        }
                    }
                    SetNowEventSectionID(now_section);
                    break;
                }
            default:break;
        }
    }

    /// <summary>
    /// 現在のエリアのインフォをセットする
    /// </summary>
    public void SetNowAreaInfo()
    {
        // Unlike SetNowAreaInfoOrID, the event branch here indexes EventWorldDict directly and
        // throws when the event or area is missing.
        int section_id = NowSectionID;
        int type = (int)NowDugeonType;
        switch (type)
        {
            case (int)QuestManager.WorldType.Main:
                {
                    
                    nowAreaInfo = NowSelectAreaInfo();
                    break;
                }

            case (int)QuestManager.WorldType.Event:
                {
                    section_id = nowEventSectionID;
                    nowAreaInfo = EventWorldDict[section_id].EventAreaDict[nowAreaID];
                    SetNowEventSectionID(section_id);
                    break;
                }
        }
    }

    /// <summary>
    /// 現在のステージの番号を取得
    /// </summary>
    public int NowStageID
    {
        get
        {
            return nowStageID;
        }
    }

    /// <summary>
    /// 現在のステージの番号をセット[0,1,2…]
    /// </summary>
    /// <param name="Num"></param>
    public void SetNowQuestID(int Num)
    {
        // Num is a position in the area's stage list, so 0 selects the first stage of the selected
        // area in the selected section or event.
        switch (NowDugeonType)
        {
            case WorldType.Main:
                {
                    nowStageID = AreaDict[nowAreaID].GetID(NowSectionID)[Num];
                    break;
                }

            case WorldType.Event:
                {
                    nowStageID = NowAreaInfo.GetID(GetNowEventSectionID)[Num];
                    break;
                }

        }
    }

    /// <summary>
    /// The event branch keys EventWorldDict by nowQuestType, which DungeonConnectCheck set to the
    /// event section ID.
    /// </summary>
    public int NowStageNumber()
    {
        switch (NowDugeonType)
        {
            case WorldType.Main:
                {
                    return StageDict[nowStageID].StageNumber;
                }
            case WorldType.Event:
                {
                    return EventWorldDict[(int)nowQuestType].EventStageDict[nowStageID].StageNumber;
                }
            default:
                {
                    return 0;
                }
        }
    }


    /// <summary>
    /// チャプターIDを選択
    /// </summary>
    /// <param name="chapterID"></param>
    public void SetChapterID(int chapterID)
    {
        nowChapterID = chapterID;
    }

    /// <summary>
    /// セクションIDを選択
    /// </summary>
    /// <param name="sectionID"></param>
    public void SetSectionID(int sectionID)
    {
        // Only 0 is acted on, resetting the section index to -1; any other value is ignored.
        if (sectionID == 0)
        {
            nowSectionNumber = -1;
        }
    }

    /// <summary>
    /// エリアIDを選択
    /// </summary>
    /// <param name="areaID"></param>
    public void SetAreaID(int areaID)
    {
        nowAreaID = areaID;
    }

    /// <summary>
    /// クエストIDを選択
    /// </summary>
    /// <param name="stageID"></param>
    public void SetStageID(int stageID)
    {
        nowStageID = stageID;
    }


    public WorldType GetNowDugeonType()
    {
        return NowDugeonType;
    }

    public void SetNowDugeonType(WorldType Type)
    {
        NowDugeonType = Type;
    }

    /// <summary>
    /// Returns -1 for Technical and for any unmatched type; a main selection with chapter -1
    /// returns 1.
    /// </summary>
    public int GetMasterID()
    {
        int ID = -1;
        if (NowDugeonType == WorldType.Main)
        {
            if (nowChapterID != -1)
            {
                ID = StageDict[nowStageID].StageMasterID;
            }
            else
            {//チュートリアルはマスターIDで1しか飛んではこない
                ID = 1;
            }
        }
        else if (NowDugeonType == WorldType.Event)
        {
            ID = EventWorldDict[nowEventSectionID].EventStageDict[nowStageID].StageMasterID;
        }
        else if (NowDugeonType == WorldType.Technical)
        {

        }

        return ID;
    }


    //Event用
    public EventWorldInfo GetEventWorldInfo(int event_type)
    {
        // Null for an event type that is not loaded; the two lookups below also return null when
        // the area or stage is missing.
        if (EventWorldDict.ContainsKey(event_type))
        {
            return EventWorldDict[event_type];
        }
        else
        {
            return null;
        }
    }
    public AreaInfo GetEventAreaInfo(int event_type, int areaId)
    {
        if (EventWorldDict.ContainsKey(event_type))
        {
            if (EventWorldDict[event_type].EventAreaDict.ContainsKey(areaId))
            {
                return EventWorldDict[event_type].EventAreaDict[areaId];
            }
        }
        return null;
    }

    public StageInfo GetEventStageInfo(int type, int StageId)
    {
        if (EventWorldDict.ContainsKey(type))
        {
            if (EventWorldDict[type].EventStageDict.ContainsKey(StageId))
            {
                return EventWorldDict[type].EventStageDict[StageId];
            }
        }

        return null;
    }

    public void EventQuestInfoUpdate(Handler Finish)
    {
        StartCoroutine(GetEventQuestList(Finish));
    }
    /// <summary>
    /// Throws when the event type is not in EventWorldDict; empty entries are passed through,
    /// unlike in SetOpenEventAreaInfos.
    /// </summary>
    public void SetEventStageInformationSsv(int QuestTypeMastersId, string StageInformationSsv)
    {

        var event_info = EventWorldDict[QuestTypeMastersId];
        var progress_list = StageInformationSsv.Split(';');
        for (int i = 0; i < progress_list.Length; i++)
        {
            event_info.SetClearProgress(progress_list[i]);
        }
    }
    /// <summary>
    /// Fetches the event list, then the event clear list, each with retry through the error dialog,
    /// and only then rebuilds EventWorldDict and applies progress before Finish.
    /// </summary>
    IEnumerator GetEventQuestList(Handler Finish)
    {
        bool loop1 = true;
        bool loop2 = true;

        QuestGetEventListReceived ev_list_rec = null;
        int error_code1 = 0;
        while (true)
        {
            ev_list_rec = null;
            AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            error_code1 = 0;
            loop1 = true;
            QuestGetEventListPost ev_list_post = new QuestGetEventListPost();
            AbstractManager<APIManager>.GetInstance().QuestGetEventList(
                (QuestGetEventListReceived receive) =>
                {
                    ev_list_rec = receive;
                    loop1 = false;
                },
                (int err) =>
                {
                    error_code1 = err;
                    loop1 = false;
                },
                ev_list_post);
            //ローディングが終わるまで待機
            while (loop1 == true) yield return 0;

            //ここで唯一のレシーブだから一つだけフラグ立ててチェック
            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            // A missing reply is handled like an error, so the dialog runs even when the error
            // code is 0.
            if (ev_list_rec == null || error_code1 != 0)
            {
                bool e_loop = true;
                ErrorExecute retry = ErrorExecute.None;
                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error_code1, (ErrorExecute x) =>
                {
                    retry = x;
                    e_loop = false;
                }
                );
                while (e_loop) { yield return 0; }
                if (retry == ErrorExecute.BackToTitle) { yield break; }
                else if (retry == ErrorExecute.None) { break; }
            }
            else
            {
                break;
            }
        }

        int error_code2;
        QuestGetEventClearListReceived ev_clear_rec = null;
        while (true)
        {
            AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            error_code2 = 0;
            QuestGetEventClearListPost ev_clear_post = new QuestGetEventClearListPost();
            ev_clear_rec = null;
            loop2 = true;
            AbstractManager<APIManager>.GetInstance().QuestGetEventClearList(
            (QuestGetEventClearListReceived receive) =>
            {
                ev_clear_rec = receive;
                loop2 = false;
            },
            (int er) =>
            {
                error_code2 = er;
                loop2 = false;
            },
            ev_clear_post);
            //ローディングが終わるまで待機
            while (loop2 == true) yield return 0;

            //ここで唯一のレシーブだから一つだけフラグ立ててチェック
            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            if (ev_clear_rec == null || error_code2 != 0)
            {
                bool e_loop = true;
                ErrorExecute retry = ErrorExecute.None;
                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error_code2, (ErrorExecute x) =>
                {
                    retry = x;
                    e_loop = false;
                });
                while (e_loop) { yield return 0; }
                if (retry == ErrorExecute.BackToTitle) { yield break; }
                else if (retry == ErrorExecute.None) { break; }

            }
            else
            {
                break;
            }
        }

        // The dictionary is cleared only after both requests are done, so a BackToTitle exit
        // leaves the old event data in place and Finish uncalled.
        EventWorldDict.Clear();
        if (ev_list_rec != null)
        {
            // Ranking events come first, then special events, then weekday areas; each adds to or
            // extends an EventWorldDict entry.
            for (int i = 0; i < ev_list_rec.MergeRankingQuestTermMaster.Length; i++)
            {
                SetRankingEvent(ev_list_rec.MergeRankingQuestTermMaster[i]);
            }
            for (int i = 0; i < ev_list_rec.SpecialEventQuestTermMaster.Length; i++)
            {
                SetSpecialEvent(ev_list_rec.SpecialEventQuestTermMaster[i]);
            }
            for (int i = 0; i < ev_list_rec.WeekdayQuestAreaMasters.Length; i++)
            {
                SetWeekDayEvent(ev_list_rec.WeekdayQuestAreaMasters[i]);
            }
        }
        List<QuestProgressClearList> EventClearList = new List<QuestProgressClearList>();
        if (ev_clear_rec != null)
        {
            for (int j = 0; j < ev_clear_rec.MergeUserEventQuestProgressClearList.Length; j++)
            {
                EventClearList.Add(new QuestProgressClearList(ev_clear_rec.MergeUserEventQuestProgressClearList[j]));
            }
            for(int j = 0; j < ev_clear_rec.UserWeekdayQuestProgressClearList.Length; j++)
            {
                EventClearList.Add(new QuestProgressClearList(ev_clear_rec.UserWeekdayQuestProgressClearList[j]));
            }
            for (int j = 0; j < ev_clear_rec.UserSpecialEventQuestProgressClearList.Length; j++)
            {
                EventClearList.Add(new QuestProgressClearList(ev_clear_rec.UserSpecialEventQuestProgressClearList[j]));
            }
            // Progress is applied only when the clear list arrived, after all three progress lists
            // are merged.
            SetOpenEventAreaInfos(EventClearList.ToArray());
        }
        Finish();
    }

    /// <summary>
    /// Splits progress by quest type: main-quest entries go to SetQuestClearProgressList and all
    /// others to the event handlers; an empty group is skipped.
    /// </summary>
    public void SetOpenQuestInfos(CUserXxxQuestProgresses[] ClearList)
    {
        List<QuestProgressClearList> Progresses = new List<QuestProgressClearList>();
        List<QuestProgressClearList> MainQuestProgresses = new List<QuestProgressClearList>();

        if (ClearList != null)
        {
            for (int i = 0; i < ClearList.Length; i++)
            {
                if (ClearList[i].QuestTypeMastersId != TYPE_EVENT_MAIN_QUEST)
                {
                    Progresses.Add(new QuestProgressClearList(ClearList[i]));
                }
                else
                {
                    MainQuestProgresses.Add(new QuestProgressClearList(ClearList[i]));
                }
            }
        }
        if (Progresses.Count > 0) { SetOpenEventAreaInfos(Progresses.ToArray()); }
        if(MainQuestProgresses.Count > 0) { SetQuestClearProgressList(MainQuestProgresses.ToArray()); }
    }

    /// <summary>
    /// Every event first resets its first-stage flags, then each known event applies its non-empty
    /// progress entries, and finally area clear flags are derived for all events.
    /// </summary>
    public void SetOpenEventAreaInfos(QuestProgressClearList[] ClearList)
    {
        var q_type_keys = EventWorldDict.Keys;
        foreach (var key in q_type_keys)
        {
            EventWorldInfo event_info = EventWorldDict[key];
            event_info.SetFirstStageFlag();
        }
        for (int i = 0; i < ClearList.Length; i++)
        {
            var progress = ClearList[i];
            if (EventWorldDict.ContainsKey(progress.EventQuestType))
            {
                EventWorldInfo event_info = EventWorldDict[progress.EventQuestType];
                //フラグが開放されているエリアをいれてあげる
                event_info.SetFirstStageFlag();
                //基フラグ内容
                string[] progress_list = progress.StageInformationSsv.Split(';');
                for (int j = 0; j < progress_list.Length; j++)
                {
                    if (progress_list[j].Length != 0)
                    {
                        event_info.SetClearProgress(progress_list[j]);
                    }
                }
            }

        }
        q_type_keys = EventWorldDict.Keys;
        foreach (var key in q_type_keys)
        {
            EventWorldInfo event_info = EventWorldDict[key];
            event_info.SetAreaClearFlag();
        }
    }

    public void SetRankingEvent(CMergeRankingQuestTermMaster master)
    {
        // Stored under its ranking type; a second event of the same type throws on Add.
        EventWorldInfo info = new EventWorldInfo(master.RankingType, master.XxxQuestAreaMaster.Id,master.RankingFlag,master.OpenDatetime, master.CloseDatetime,master);
        EventWorldDict.Add((int)info.Type, info);

        if (info.Type == QuestType.PeriodRanking)
        {
            // Only period rankings register accumulation-point rewards, in RankingManager slot 2.
            AbstractManager<RankingManager>.GetInstance().SetAccumulationPointRewardMasters(2, master.AccumulationPointRewardMasters);
        }
        AbstractManager<RankingManager>.GetInstance().SetQuestViewRankingPoint(master.RankingType,master.AcquirePoint);

        // The area master ID doubles as the section key for the event's area and stages.
        int section_mas_id = master.XxxQuestAreaMaster.Id;
        info.AddEventArea(section_mas_id, master.XxxQuestAreaMaster.AreaNumber, master.XxxQuestAreaMaster.Name, master.XxxQuestAreaMaster.FlavorText);
        if (info.EventAreaDict.ContainsKey(section_mas_id))
        {
            info.SetSectionMasterID(section_mas_id);
        }

        CXxxQuestStageMasters[] xxxquestmas = master.XxxQuestAreaMaster.XxxQuestStageMasters;
        for (int s = 0; s < xxxquestmas.Length; s++)
        {
            if (!info.EventStageDict.ContainsKey(xxxquestmas[s].Id))
            {
                var base_mas = new BaseStageMasters(section_mas_id, xxxquestmas[s]);
                info.EventStageDict.Add(xxxquestmas[s].Id, new StageInfo(xxxquestmas[s].Id, xxxquestmas[s].StageNumber, -1, xxxquestmas[s].Name, (int)info.Type, base_mas));
                if (info.EventAreaDict.ContainsKey(section_mas_id))
                {
                    info.AddStageID(section_mas_id, xxxquestmas[s].Id);
                }
            }

            CXxxQuestWaveMasters[] WaveMasters = xxxquestmas[s].XxxQuestWaveMasters;

            for (int l = 0; l < WaveMasters.Length; l++)
            {
                if (info.EventStageDict.ContainsKey(xxxquestmas[s].Id))
                {
                    // Event waves have no quest event master, so -1 is stored in its place.
                    info.EventStageDict[xxxquestmas[s].Id].AddWaveInfo(WaveMasters[l].ProgressNumber, WaveMasters[l].CommandType - 1, WaveMasters[l].WaveIndex - 1, -1, WaveMasters[l].WaveIndex);
                }
            }
        }
    }
    /// <summary>
    /// All special events share one SingleEvent entry: the first creates it with its close time,
    /// and later ones add their area and close time.
    /// </summary>
    void SetSpecialEvent(CSpecialEventQuestTermMasters master)
    {
        EventWorldInfo info = null;
        if (!EventWorldDict.ContainsKey((int)QuestType.SingleEvent))
        {
            info = new EventWorldInfo(QuestType.SingleEvent, master.SpecialEventQuestAreaMaster.Id, 0, master.CloseDatetime);
            EventWorldDict.Add((int)info.Type, info);
        }
        else
        {
            info = EventWorldDict[(int)QuestType.SingleEvent];
            info.AddOpenAreaMastersId(master.SpecialEventQuestAreaMaster.Id);
            // Throws if two special events use the same area master ID.
            info.CloseDateTimeDict.Add(master.SpecialEventQuestAreaMaster.Id, master.CloseDatetime);
        }
        int section_mas_id = master.SpecialEventQuestAreaMaster.Id;
        info.AddEventArea(section_mas_id,
            master.SpecialEventQuestAreaMaster.AreaNumber,
            master.SpecialEventQuestAreaMaster.Name,
            master.SpecialEventQuestAreaMaster.FlavorText);

        if (info.EventAreaDict.ContainsKey(section_mas_id))
        {
            info.SetSectionMasterID(section_mas_id);
        }

        CXxxQuestStageMasters[] xxxquestmas = master.SpecialEventQuestAreaMaster.XxxQuestStageMasters;
        for (int s = 0; s < xxxquestmas.Length; s++)
        {
            var stage_num = xxxquestmas[s].Id;
            if (!info.EventStageDict.ContainsKey(stage_num))
            {
                var base_mas = new BaseStageMasters(section_mas_id, xxxquestmas[s]);
                info.EventStageDict.Add(stage_num, new StageInfo(stage_num, xxxquestmas[s].StageNumber, -1, xxxquestmas[s].Name, (int)info.Type, base_mas));
                if (info.EventAreaDict.ContainsKey(section_mas_id))
                {
                    info.AddStageID(section_mas_id, stage_num);
                }
            }

            CXxxQuestWaveMasters[] WaveMasters = xxxquestmas[s].XxxQuestWaveMasters;

            for (int l = 0; l < WaveMasters.Length; l++)
            {
                if (info.EventStageDict.ContainsKey(stage_num))
                {
                    info.EventStageDict[stage_num].AddWaveInfo(WaveMasters[l].ProgressNumber, WaveMasters[l].CommandType - 1, WaveMasters[l].WaveIndex - 1, -1, WaveMasters[l].WaveIndex);
                }
            }
        }

    }
    void SetWeekDayEvent(CMergeWeekdayQuestAreaMasters master)
    {
        EventWorldInfo info = null;
        if (!EventWorldDict.ContainsKey((int)QuestType.WeekDay))
        {
            // Weekday entries start with no close time; areas gain one only when unlocked.
            info = new EventWorldInfo(QuestType.WeekDay, master.Id, 0, default(DateTime?));
            EventWorldDict.Add((int)info.Type, info);
        }
        else
        {
            info = EventWorldDict[(int)QuestType.WeekDay];
        }

        // Only unlocked areas are opened and given a close time, parsed with DateTime.Parse from
        // LimitDatetime.
        if (master.Unlock == 1)
        {
            info.AddOpenAreaMastersId(master.Id);
            info.CloseDateTimeDict.Add(master.Id,DateTime.Parse(master.LimitDatetime));
        }
        int section_mas_id = master.Id;
        info.AddEventArea(master.Id,master.AreaNumber, master.Name, master.FlavorText);

        if (info.EventAreaDict.ContainsKey(section_mas_id))
        {
            info.SetSectionMasterID(section_mas_id);
        }
        
        CXxxQuestStageMasters[] xxxquestmas = master.XxxQuestStageMasters;
        for (int s = 0; s < xxxquestmas.Length; s++)
        {
            if (!info.EventStageDict.ContainsKey(xxxquestmas[s].Id))
            {
                var base_mas = new BaseStageMasters(section_mas_id, xxxquestmas[s]);
                info.EventStageDict.Add(xxxquestmas[s].Id,new StageInfo(xxxquestmas[s].Id,xxxquestmas[s].StageNumber,-1,xxxquestmas[s].Name,(int)info.Type,base_mas));
                if (info.EventAreaDict.ContainsKey(section_mas_id))
                {
                    info.AddStageID(section_mas_id, xxxquestmas[s].Id);
                }
            }
            
            CXxxQuestWaveMasters[] WaveMasters = xxxquestmas[s].XxxQuestWaveMasters;

            for (int l = 0; l < WaveMasters.Length; l++)
            {
                if (info.EventStageDict.ContainsKey(xxxquestmas[s].Id))
                {
                    info.EventStageDict[xxxquestmas[s].Id].AddWaveInfo(WaveMasters[l].ProgressNumber, WaveMasters[l].CommandType - 1, WaveMasters[l].WaveIndex - 1, -1, WaveMasters[l].WaveIndex);
                }
            }
        }
    }

    /// <summary>
    /// 現在のエリアが開放されているかどうか
    /// （ステートが作られる前提）
    /// </summary>
    /// <returns></returns>
    public bool OpenNowEventAreaCheck()
    {
        // True only when the selected event area has a close time strictly later than the server
        // time.
        if (EventWorldDict.ContainsKey(nowEventSectionID))
        {
            EventWorldInfo info = EventWorldDict[nowEventSectionID];
            if (info.CloseDateTimeDict.ContainsKey(nowAreaID))
            {
                if (info.CloseDateTimeDict[nowAreaID] > AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The four output arrays are parallel, so position i in each describes the same area.
    /// </summary>
    public void GetNowOpenEventAreaInfos(out AreaInfo[] infos, out bool[] isRankings, out bool[] isOpens, out TimeSpan[] limDays)
    {
        List<AreaInfo> resultinfos = new List<AreaInfo>();
        List<bool> resultIsRankings = new List<bool>();
        List<TimeSpan> resultLimDays = new List<TimeSpan>();
        List<bool> resultIsOpens = new List<bool>();

        //ここで時間を比較してエリアを追加
        //現在日時の取得
        var type_keys = EventWorldDict.Keys;
        DateTime nowTime;
        DateTime limitTime;
        foreach (var key in type_keys)
        {
            switch (EventWorldDict[key].Type)
            {
                case QuestType.DailyRanking:
                    {
                        var areas = EventWorldDict[key].GetOpenAreaInfo();
                        foreach (var area in areas)
                        {
                            resultinfos.Add(area);
                            resultIsRankings.Add(EventWorldDict[key].RankingFlag);
                            resultIsOpens.Add(true);
                            nowTime = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
                            // Daily rankings close at the next midnight of the server date: a
                            // server time of 21:30 leaves 2 hours 30 minutes.
                            limitTime = new DateTime(nowTime.Year, nowTime.Month, nowTime.Day).AddDays(1);//次の日

                            TimeSpan timeDis = limitTime - nowTime;
                            if (timeDis < default(TimeSpan)) { timeDis = default(TimeSpan); }
                            resultLimDays.Add(timeDis);
                        }
                        break;
                    }
                case QuestType.PeriodRanking:
                    {
                        var areas = EventWorldDict[key].GetOpenAreaInfo();
                        foreach (var area in areas)
                        {
                            resultinfos.Add(area);
                            resultIsOpens.Add(true);
                            resultIsRankings.Add(EventWorldDict[key].RankingFlag);
                            // Period rankings count down to their own close time, clamped to zero
                            // once past.
                            TimeSpan wk = EventWorldDict[key].CloseDateTimeDict[area.AreaMasterID] - AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
                            if (wk < default(TimeSpan) ){ wk = default(TimeSpan); }
                            resultLimDays.Add(wk);
                        }
                        break;
                    }
                case QuestType.WeekDay:
                    {
                        // Weekday events list every area; unlocked ones count as open while time
                        // remains, and locked ones are listed closed with zero time.
                        var areas = EventWorldDict[key].GetAllAreaInfo();

                        //現在日時の取得
                        foreach (var area in areas)
                        {
                            resultinfos.Add(area);//一覧に格納はする
                            if (EventWorldDict[key].AreaMasterIDList.Contains(area.AreaMasterID))
                            {
                                TimeSpan wk = EventWorldDict[key].CloseDateTimeDict[area.AreaMasterID] - AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
                                if (wk < default(TimeSpan)) { wk = default(TimeSpan); }
                                resultIsOpens.Add(wk != default(TimeSpan));
                                resultIsRankings.Add(false);//曜日イベントはランキング形式ではない
                                resultLimDays.Add(wk);
                            }
                            else {
                                resultIsOpens.Add(false);//曜日イベントで開放されてないエリア
                                resultIsRankings.Add(false);//曜日イベントはランキング形式ではない
                                resultLimDays.Add(default(TimeSpan));//基本時間
                            }
                        }
                        break;
                    }
                case QuestType.SingleEvent:
                    {
                        var areas = EventWorldDict[key].GetOpenAreaInfo();
                        foreach (var area in areas)
                        {
                            resultinfos.Add(area);
                            resultIsOpens.Add(true);
                            resultIsRankings.Add(false);
                            // Special-event time is not clamped, so a past close time gives a
                            // negative span.
                            TimeSpan wk = EventWorldDict[key].CloseDateTimeDict[area.AreaMasterID] - AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
                            resultLimDays.Add(wk);
                        }
                        break;
                    }
            }
        }

        infos = resultinfos.ToArray();
        isRankings = resultIsRankings.ToArray();
        limDays = resultLimDays.ToArray();
        isOpens = resultIsOpens.ToArray();
    }

    //曜日イベント用
    public void ReleaseWeekdayArea(int weekday_area_id, DateTime closed)
    {
        // Needs an existing WeekDay entry; the indexer assignment replaces any earlier close time
        // for the area instead of throwing like Add.
        EventWorldInfo info = EventWorldDict[(int)QuestType.WeekDay];
        info.AddOpenAreaMastersId(weekday_area_id);
        info.Unlock = true;
        info.CloseDateTimeDict[weekday_area_id] = closed;
        info.SetFirstStageFlag();
        info.SetAreaClearFlag();
    }

}
