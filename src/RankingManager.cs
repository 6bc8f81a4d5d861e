/*
 * Keeps the client-side ranking state and fetches it from the server. The state covers the current
 * ranking type, display mode and term, the fetched ranking rows, the player's own order and
 * points, reward master tables keyed by ranking type, per-type detail info and a history table.
 * GetRankingList and GetRankingHistoryFromServer each start a coroutine. The coroutine sends a
 * request through APIManager, waits frame by frame for a callback, and on error runs the error
 * dialog, which may retry or abort. It then updates the cached state and calls Finish. Awake
 * creates only the two reward dictionaries, so Initialize must run before any detail-info or
 * history access.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class RankingManager : AbstractManager<RankingManager>
{
    /// <summary>
    /// Upper is 1 and Peripheral is 2. The value is stored as an int in mNowDispMode and sent as
    /// the display mode of the list request.
    /// </summary>
    public enum RankingDispMode
    {
        Upper = 1,
        Peripheral,
    }
    /// <summary>
    /// Daily is 1 and Event is 2. These ints are the keys of the reward and detail dictionaries and
    /// the tens digit of history keys.
    /// </summary>
    public enum RankingType
    {
        Daily = 1,//デイリー
        Event,//イベント
    }

    public enum ViewReward
    {
        None = 0,
        Ranking,
        Point,
    }

    /// <summary>
    /// Both reward tables are keyed by ranking type int. A stored value may be null when the last
    /// fetch returned no term master.
    /// </summary>
    private Dictionary<int, CRankingRewardMasters[]> mRankingRewardMasterDict = null;
    private Dictionary<int, CAccumulationPointRewardMasters[]> mAccumulationMasterDict = null;
    /// <summary>
    /// An order of 0 means the player has no rank, and GetRankAndPointText then leaves its outputs
    /// unchanged.
    /// </summary>
    private int myOrder = 0;
    /// <summary>
    /// Daily points arrive from the server in hundredths and are stored divided by 100, so 12345
    /// becomes 123.45.
    /// </summary>
    private float myDailyPoint = 0;
    private int myEventPoint = 0;
    private RankingList[] mRankingList = null;
    /// <summary>
    /// The current selection, which list requests fall back to when passed 0. mNoeSelectTerm starts
    /// at 0 and is changed only by GetRankingListCoroutine.
    /// </summary>
    private int mNowRankingType = 1;
    private int mNowDispMode = 1;
    private int mNoeSelectTerm = 0;
    private Dictionary<int, RankingDetailInfo> mRankingDetailInfoDict = null;
    private CMergeRankingQuestTermMaster mNowTermMaster = null;
    private Dictionary<int, RankingHistory> mRankingHistoryDict = null;

    /// <summary>
    /// Used with string.Format to turn the order number into the rank text.
    /// </summary>
    public string RankFormat
    {
        get
        {
            return "{0}";
        }
    }

    public string PointFormat
    {
        get
        {
            return "{0}";
        }
    }

    public int GetMyOrderNo
    {
        get { return myOrder; }
    }

    public int GetMyEventPoint()
    {
        return myEventPoint;
    }

    /// <summary>
    /// Set after a list fetch, with two decimals for daily rankings and as a whole number for event
    /// rankings.
    /// </summary>
    public string MyPointStr { get; private set; }

    public RankingList[] GetCRankingList
    {
        get { return mRankingList; }
    }

    public int GetNowRankingType
    {
        get { return mNowRankingType; }
    }

    public int GetNowDispMode
    {
        get { return mNowDispMode; }
    }

    public int GetNowSelectTerm
    {
        get { return mNoeSelectTerm; }
    }

    public CMergeRankingQuestTermMaster NowTermMaster
    {
        get { return mNowTermMaster; }
    }

    public bool VisibleBG { get; private set; }

    //履歴フォームに移行するか
    public bool IsHistory { get; set; }
    public ViewReward ViewableRewardType { get; private set; }// 報酬一覧のスクロールを継続させるために使用。

    public void SetViewableRewardRewardType(ViewReward type)
    {
        this.ViewableRewardType = type;
    }

    public bool InitScrollPostion { get; set; }
    /// <summary>
    /// These two strings are set only by SetQuestViewRankingPoint, and "-" stands for a point of 0.
    /// </summary>
    public string DailyRankingPointStr { get; private set; }
    public string PeriodRankingPointStr { get; private set; }

    /// <summary>
    /// Only the reward dictionaries are created here. The detail and history dictionaries stay null
    /// until Initialize runs.
    /// </summary>
    void Awake()
    {
        mRankingRewardMasterDict = new Dictionary<int, CRankingRewardMasters[]>();
        mAccumulationMasterDict = new Dictionary<int, CAccumulationPointRewardMasters[]>();
    }

    /// <summary>
    /// Resets cached results and returns to the daily type in upper mode. mNoeSelectTerm,
    /// mNowTermMaster, MyPointStr and VisibleBG keep their values.
    /// </summary>
    public void Initialize()
    {
        mRankingRewardMasterDict = new Dictionary<int, CRankingRewardMasters[]>();
        myOrder = 0;
        myDailyPoint = 0;
        myEventPoint = 0;
        mRankingList = null;
        mAccumulationMasterDict = new Dictionary<int, CAccumulationPointRewardMasters[]>();
        mNowDispMode = (int)RankingDispMode.Upper;
        mNowRankingType = (int)RankingType.Daily;
        mRankingDetailInfoDict = new Dictionary<int, RankingDetailInfo>();
        mRankingHistoryDict = new Dictionary<int, RankingHistory>();
        ViewableRewardType = ViewReward.None;// 報酬一覧のスクロールを継続させるために使用。
    }

    public void SetMergeRankingQuestTermMasters(CMergeRankingQuestTermMaster mas)
    {
        mNowTermMaster = mas;
    }

    /// <summary>
    /// Adds the entry or replaces an existing one. A null array is stored too, so a later lookup
    /// for that type returns null.
    /// </summary>
    public void SetRankingRewardMaster(int type, CRankingRewardMasters[] masters)
    {
        if (!mRankingRewardMasterDict.ContainsKey(type))
        {
            mRankingRewardMasterDict.Add(type, masters);
        }
        else
        {
            mRankingRewardMasterDict[type] = masters;
        }
    }

    /// <summary>
    /// A type of -1 means the current ranking type. For example, with the current type Daily,
    /// GetRankingRewardMasters() reads key 1. An unknown type returns null.
    /// </summary>
    public CRankingRewardMasters[] GetRankingRewardMasters(int type = -1)
    {
        int t = type == -1 ? mNowRankingType : type;
        if (mRankingRewardMasterDict.ContainsKey(t))
        {
            return mRankingRewardMasterDict[t];
        }

        return null;
    }

    public void SetAccumulationPointRewardMasters(int type, CAccumulationPointRewardMasters[] masters)
    {
        if (!mAccumulationMasterDict.ContainsKey(type))
        {
            mAccumulationMasterDict.Add(type, masters);
        }
        else
        {
            mAccumulationMasterDict[type] = masters;
        }
    }

    public CAccumulationPointRewardMasters[] GetAccumulationPointRewardMasters(int type = -1)
    {
        int t = type == -1 ? mNowRankingType : type;
        if (mAccumulationMasterDict.ContainsKey(t))
        {
            return mAccumulationMasterDict[t];
        }

        return null;
    }

    public void SetNowRankingType(RankingType type)
    {
        mNowRankingType = (int)type;
    }

    public void SetNowDisplayMode(int mode)
    {
        mNowDispMode = mode;
    }

    public void SetRankingInfo(int order, int point, CRankingList[] rank_list)
    {
    }

    /// <summary>
    /// Only the first detail info per type is kept. Later calls for the same type are ignored even
    /// if the term master differs.
    /// </summary>
    public void SetDetailInfo(int type, CMergeRankingQuestTermMaster termMaster)
    {
        if (!mRankingDetailInfoDict.ContainsKey(type))
        {
            mRankingDetailInfoDict.Add(type, new RankingDetailInfo(termMaster));
        }
    }

    /// <summary>個人戦ポイントのセットメソッド</summary>
    public void SetEventPoint(int point)
    {
        myEventPoint = point;
    }

    public RankingDetailInfo GetNowRankingDetailInfo()
    {
        if (mRankingDetailInfoDict.ContainsKey(mNowRankingType))
        {
            return mRankingDetailInfoDict[mNowRankingType];
        }

        return null;
    }
    /// <summary>自分の順位のリストのINDEXを返す、ただし見つからなかったら０が返る</summary>
    public int GetMyRankIndex()
    {
        // Returns the 1-based position of the first row whose order equals myOrder. For example, a
        // match at array index 2 returns 3. No match, or no list yet, returns 0.
        if (mRankingList != null)
        {
            for (int i = 0; i < mRankingList.Length; ++i)
            {
                if (mRankingList[i].OrderNo == myOrder)
                {
                    return i + 1;
                }
            }
        }

        return 0;
    }
    /// <summary>自分のアチーブメント評価にが何個目の報酬にあるか返す、ない場合は0</summary>
    public int GetAchievementPointIndex()
    {
        // Reads only the event table and returns the 1-based position of the first reward whose
        // NeedValue exceeds myEventPoint. For NeedValue 100, 300, 500 and 250 points, the scan
        // stops at index 1 and returns 2. It returns 0 when every reward is reached or the table
        // is missing.
        List<int> list = new List<int>();

        int type = (int)RankingType.Event;
        if (mAccumulationMasterDict.ContainsKey(type) && mAccumulationMasterDict[type] != null)
        {
            CAccumulationPointRewardMasters[] arrayMaster = mAccumulationMasterDict[type];
            for (int i = 0; i < arrayMaster.Length; ++i)
            {
                if (arrayMaster[i].NeedValue > myEventPoint)
                {
                    return i + 1;
                }
            }
        }

        return 0;
    }

    //ランキングリストの取得要求(0を入れると現在の設定を使う)
    public void GetRankingList(int type, int disp, int term, bool viewRefresh, Handler Finish)
    {
        // A 0 for type, display mode or term reuses the current setting. The result arrives
        // through Finish once the coroutine ends.
        StartCoroutine(GetRankingListCoroutine(type, disp, term, viewRefresh, Finish));
    }

    IEnumerator GetRankingListCoroutine(int type, int disp, int term, bool viewRefresh, Handler Finish)
    {
        bool loop = true;

        RankingGetListPost post = new RankingGetListPost();
        RankingGetListReceived received = null;
        int error = 0;
        // Each 0 argument is replaced by the stored setting, and the resolved values are then
        // stored. The next call that passes 0 therefore repeats this request.
        if (type == 0) type = mNowRankingType;
        if (disp == 0) disp = mNowDispMode;
        if (term == 0) term = mNoeSelectTerm;
        mNowDispMode = disp;
        mNowRankingType = type;
        mNoeSelectTerm = term;
        post.SetType(type);
        post.SetTerm(term);
        post.SetDispMode(disp);

        //通信開始
        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

        // One pass per request attempt, repeated only when the error dialog asks for a retry.
        while (true)
        {
            // The flags are cleared on every attempt so that a previous failure does not end the
            // wait at once.
            loop = true;
            error = 0;
            AbstractManager<APIManager>.GetInstance().RankingGetList(
                (RankingGetListReceived x) =>
                {
                    received = x;
                    loop = false;
                },
                (int e) =>
                {
                    error = e;
                    loop = false;
                },
            post);

            // Yields one frame at a time until either the success callback or the error callback
            // clears loop.
            while (loop) { yield return 0; }

            // On failure the connecting window closes and the error dialog is awaited. BackToTitle
            // ends the coroutine without calling Finish. None leaves the loop with received still
            // null, so state is not touched but Finish still runs. Any other result retries.
            if (error != 0)
            {
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                bool e_loop = true;
                ErrorExecute retry = ErrorExecute.None;
                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, (ErrorExecute x) => { retry = x; e_loop = false; });

                while (e_loop)
                {
                    yield return 0;
                }

                if (retry == ErrorExecute.BackToTitle)
                {
                    yield break;
                }
                else if (retry == ErrorExecute.None)
                {
                    break;
                }

                // The connecting message is shown again before the retry, because it was closed
                // above.
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            }
            else
            {
                break;
            }
        }

        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

        if (received != null)
        {
            myOrder = received.MyOrderNo;
            if (type == (int)RankingType.Daily)
            {
                // Daily points come in hundredths, so 12345 becomes 123.45 and is shown as
                // "123.45". Event points are used as they are.
                myDailyPoint = received.MyAcquirePoint / 100f;
                MyPointStr = myDailyPoint.ToString("F2");
            }
            else
            {
                myEventPoint = received.MyAcquirePoint;
                MyPointStr = myEventPoint.ToString();
            }

            // A missing list becomes an empty array, so readers can loop over mRankingList without
            // a null check after a successful fetch.
            if (received.RankingList != null)
            {
                mRankingList = new RankingList[received.RankingList.Length];
                for (int i = 0; i < mRankingList.Length; ++i)
                {
                    mRankingList[i] = new RankingList(type, received.RankingList[i]);
                }
            }
            else
            {
                mRankingList = new RankingList[0];
            }

            // Reward tables are stored only when present, which keeps earlier tables for this type
            // if one is absent. Detail info is added only once per type.
            if (received.MergeRankingQuestTermMaster != null)
            {
                if (received.MergeRankingQuestTermMaster.RankingRewardMasters != null)
                {
                    SetRankingRewardMaster(type, received.MergeRankingQuestTermMaster.RankingRewardMasters);
                }
                if (received.MergeRankingQuestTermMaster.AccumulationPointRewardMasters != null)
                {
                    SetAccumulationPointRewardMasters(type, received.MergeRankingQuestTermMaster.AccumulationPointRewardMasters);
                }
                this.mNowTermMaster = received.MergeRankingQuestTermMaster;
                SetDetailInfo(type, received.MergeRankingQuestTermMaster);
            }
            else
            {
                // Without a term master, both reward tables for this type are set to null. Any
                // detail info already stored for the type is kept.
                this.mNowTermMaster = null;
                SetRankingRewardMaster(type, null);
                SetAccumulationPointRewardMasters(type, null);
            }
        }

        //描画更新
        if (viewRefresh)
        {
            // Waits for the home screen refresh to report back before calling Finish.
            loop = true;
            AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, () => { loop = false; }, true);

            while (loop) { yield return 0; }
        }

        // Reached after success and after an error the dialog resolved as None, so callers must
        // allow the state to be unchanged.
        Finish();
    }

    //ランキング履歴情報の取得要求
    public void GetRankingHistoryFromServer(Handler Finish)
    {
        StartCoroutine(GetRankingHistoryFromServerCoroutine(Finish));
    }

    IEnumerator GetRankingHistoryFromServerCoroutine(Handler Finish)
    {
        // Same request, wait, error-dialog and retry flow as the list coroutine. The post carries
        // no parameters.
        bool loop = true;

        //リクエストデータ生成
        RankingGetHistoryPost post = new RankingGetHistoryPost();
        RankingGetHistoryReceived received = null;
        int error = 0;

        //通信開始
        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

        while (true)
        {
            loop = true;
            error = 0;
            AbstractManager<APIManager>.GetInstance().RankingGetHistory(
                (RankingGetHistoryReceived r) =>
                {
                    received = r;
                    loop = false;
                },
                (int x) =>
                {
                    error = x;
                    loop = false;
                },
            post);
            while (loop) { yield return 0; }

            if (error != 0)
            {
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                bool e_loop = true;
                ErrorExecute retry = ErrorExecute.None;
                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, (ErrorExecute x) => { retry = x; e_loop = false; });

                while (e_loop)
                {
                    yield return 0;
                }

                if (retry == ErrorExecute.BackToTitle)
                {
                    yield break;
                }
                else if (retry == ErrorExecute.None)
                {
                    break;
                }

                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            }
            else
            {
                break;
            }
        }

        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();


        if (received != null)
        {
            // Each banner becomes one history entry, stored under a key built from its type and
            // term.
            if (received.MergeRankingBannerInfo != null)
            {
                for (int i = 0; i < received.MergeRankingBannerInfo.Length; ++i)
                {
                    RankingHistory history = new RankingHistory();
                    history.OpenTime = received.MergeRankingBannerInfo[i].OpenDatetime;
                    history.CloseTime = received.MergeRankingBannerInfo[i].CloseDatetime;
                    history.Term = received.MergeRankingBannerInfo[i].Term;
                    history.Type = received.MergeRankingBannerInfo[i].Type;
                    history.BannerName = received.MergeRankingBannerInfo[i].BannerName;
                    history.MyOrder = received.MergeRankingBannerInfo[i].MyOrderNo;
                    history.MyPoint = received.MergeRankingBannerInfo[i].MyAquirePoint;

                    // The key is type*10+term, so daily term 2 becomes 12 and event term 3 becomes
                    // 23; a term of 10 or more would collide with another type. An entry already
                    // present is replaced, for example when history is fetched twice without
                    // Initialize.
                    int key = history.Type * 10 + history.Term;
                    mRankingHistoryDict[key] = history;
                }
            }
        }

        Finish();
    }

    //昨日のデイリーランキングが見れるか
    public bool ExistYesterdayRanking()
    {
        // Typeが1、Termが2のデータを使用。
        return mRankingHistoryDict.ContainsKey(12);
    }

    //現在開催中のイベントランキングか
    public bool OpenNowEventRanking()
    {
        // A term master whose ranking type is not 2 counts as open at all times. Type 2 is open
        // only from OpenDatetime up to, but not including, CloseDatetime in server time. With no
        // term master the result is false.
        if (mNowTermMaster != null)
        {
            if (mNowTermMaster.RankingType == 2)
            {
                DateTime now = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
                if (now >= mNowTermMaster.OpenDatetime && now < mNowTermMaster.CloseDatetime)
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    //今までのランキング報酬
    public RankingHistory[] GetPeriodRankingHistory()
    {
        var list = new List<RankingHistory>();

        const int startURNo = 1;
        const int endURNo   = 4;

        // Periodランキングの履歴を4つ取る。(BaseKeyが20 かつ 1～4のKey。)  ※ BaseKeyは上記の通り ２０が固定
        for (int i = 0; i < (endURNo - startURNo + 1); ++i)
        {
            // Keys 21 to 24 are the event type with terms 1 to 4. Missing keys are skipped, so the
            // array is in term order, may hold fewer than four entries and is empty if none exist.
            int key = 20 + (startURNo + i);
            if (mRankingHistoryDict.ContainsKey(key))
            {
                list.Add(mRankingHistoryDict[key]);
            }
        }

        return list.ToArray();
    }

    /// <summary>ランキングのトップビューなどからBGを見えるようにする</summary>
    public void SetVisibleBG(bool b)
    {
        VisibleBG = b;
    }

    /// <summary>自分の順位と自分のポイントを取得する</summary>
    public void GetRankAndPointText(ref string rank_text, ref string point_text)
    {
        // When the player has no rank, both refs keep the values the caller passed in.
        if (0 != myOrder)
        {
            rank_text = string.Format(RankFormat, this.GetMyOrderNo);
            point_text = MyPointStr;
        }
    }

    /// <summary>クエストから遷移して、ランキングのトップビューを描くためランキングポイントをセット</summary>
    public void SetQuestViewRankingPoint(int ranking_type, int point)
    {
        // The point is in hundredths, so 1234 shows as "12.34" and 0 shows as "-". Event points
        // are shown as whole numbers.
        if (ranking_type == (int)RankingType.Daily)
        {
            this.myDailyPoint = point;
            this.DailyRankingPointStr = 0 == point ? "-" : (point / 100.0f).ToString("F2");
        }
        else
        {
            this.myEventPoint = point;
            this.PeriodRankingPointStr = 0 == point ? "-" : point.ToString();
        }
    }
}

/// <summary>
/// Copies the display fields of a term master when it is created. The term master and its area
/// master must be non-null.
/// </summary>
public class RankingDetailInfo
{
    public int Type;
    public string AreaName;
    public string OutLine;
    public DateTime OpenDateTime;
    public DateTime CloseDateTime;

    //MergeRankingQuestTermMasterからもらっている物を確認して設定
    public RankingDetailInfo(CMergeRankingQuestTermMaster termMaster)
    {
        Type = termMaster.RankingType;
        AreaName = termMaster.XxxQuestAreaMaster.Name;
        OutLine = termMaster.DetailText;
        OpenDateTime = termMaster.OpenDatetime;
        CloseDateTime = termMaster.CloseDatetime;
    }
}

/// <summary>
/// One displayed ranking row. Daily points are converted from hundredths to two decimals, the same
/// rule as MyPointStr, so 5000 becomes "50.00".
/// </summary>
public class RankingList
{
    public int OrderNo;
    public string UserName;
    public string PointStr;
    public int UserRank;
    public int UnitMasterId;
    public int UnitLevel;
    public int UserId;// ランキングクエスト外でランキング情報を取得できるようにするため。

    public RankingList(int type, CRankingList info)
    {
        UserId = info.UserMastersId; // ランキングクエスト外でランキング情報を取得できるようにするため。
        OrderNo = info.OrderNo;
        UserName = info.UserName;
        UserRank = info.UserRank;
        UnitMasterId = info.UnitMastersId;
        UnitLevel = info.UnitLevel;

        if (type == (int)RankingManager.RankingType.Daily)
        {
            float f = info.AcquirePoint / 100f;
            PointStr = f.ToString("F2");
        }
        else
        {
            PointStr = info.AcquirePoint.ToString();
        }
    }
}
