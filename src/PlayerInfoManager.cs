/*
 * Holds the signed-in player's state in a singleton manager: profile values, currencies, stamina,
 * the selected team, the team roster and the two helper slots that point into the monster box.
 * Login data enters through Initialize, whose coroutine builds the EXP tables, copies the user
 * status, then sets up the dependent managers one after another, waiting on each callback before
 * going on. Server results are staged with ResultUserDataSet and ResultBoxMonsterSet and applied
 * later by the matching Reflection calls. Local edits to helpers, teams, favorites and levels are
 * sent only when they differ from what was last confirmed, through one retry-or-abort loop driven
 * by DialogMessageManager.ErrorCheck.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerInfoManager : AbstractManager<PlayerInfoManager>
{
    /// <summary>
    /// Entries take implicit integer values in declaration order, starting at zero, so a
    /// default-initialized variable of this type holds Quest1, not none.
    /// </summary>
    public enum UIStatusParameter {
        Quest1,
        Quest2,
        Quest3,
        Quest4,
        Quest4_Move,
        QuestWorld,
        Team1,
        Team1_Move,
        Team2,
        Unit1,
        UnitBox,
        Grow1,
        Difficulty,
        RodList1,
        Gatya01,
        GatyaDetail,
        GatyaElementButtons,
        GatyaEntrance,
        GatyaNormal,
        GatyaNormalMove,
        GatyaPickup,
        GatyaPickup2,
        GatyaPickup3,
        GatyaPickup_Move,
        GatyaPickupUnitBox,
        GatyaRare,
        GatyaRare_Move,
        GatyaResult,
        GatyaSpecial,
        GatyaSpecial_Move,
        Gatya01_Move,
        none,
        SortUnit1,
        QuestClear01,
        QuestClear02,
        QuestClear03,
        Evolution01,
        FriendList,
        FriendApplication,
        FriendRoot,
        FriendSearch,
        HelperSel,
        Unit2,
        Unit3,
        FriendData,
        FriendData2,
        News,
        NewsContents,
        Shop01,
        Shop01_Move,
        Shop02,
        Shop04,
        Shop05,
        UnitBoxExtension,
        Items,
        PointTrade,
        Rod01,
        RodList2,
        RodGrow,
        RodList3,
        AgeRegister,
        Join01,
        QuestEvent01,
        QuestEvent02,
        QuestEvent03,
        QuestEvent04,
        QuestEvent04_Move,
        QuestTechnical1,
        QuestTechnical2,
        QuestTechnical3,
        QuestTechnical4,
        QuestTechnical4_Move,
        PassiveBox,
        Ranking01,
        RankingDetail,
        MailList,
        Mail,
        Join02,
        PurchaseInfo,
        SortFriend1,
        PassiveList,
        UserData,
        Setting,
        Trial,
        RankingSelect,
        PictureBook01,
        Subjugation,
        QuestAppearance,
        HomeUI,
        Optionn01,
        BoxLimit,
        QuestClear04,
        QuestClear05,
        HomeBanner_Move,
    };

    /// <summary>
    /// Number of teams; MyTeam is sized from it in InitStatus, and the selected team index is
    /// clamped or wrapped into 0..MaxUnitCount-1. As a public field Unity serializes it, so a scene
    /// value can replace the 4 set here.
    /// </summary>
    public int MaxUnitCount = 4;
    /// <summary>
    /// Slots per team. A flat slot index below this value addresses a main slot, and the next
    /// MaxUnitMenberCount indexes address the sub slots of the same positions.
    /// </summary>
    public int MaxUnitMenberCount = 4;

    /// <summary>
    /// Monster and player EXP tables; both are built in InitPlayerInfo, which must run before any
    /// EXP, rank or MyMaxCost lookup.
    /// </summary>
    MonsterEXPTable m_EXPTable;
    PlayerEXPTable p_EXPTable;

    [HideInInspector]
    UnitInfo[] MyTeam;

    /// <summary>
    /// The borrowed helper unit; GetNowSelectUnitPlusHelper appends it after the team's own slots.
    /// </summary>
    UnitMonsterStatusInfo Helper;

    //--------------------------------

    public string EditorUserName;

    /// <summary>
    /// Only SetMyUserName and InitPlayerInfo write this, so every stored name has passed through
    /// KeyboardManager.ReplaceLineFeed or is empty.
    /// </summary>
    string myUserName;
    // [オープニングムービーを見てないことを判別するためのフラグ]
    bool firstDungeon; 

    /// <summary>
    /// Copied from the login's TutorialStep; firstDungeon is derived from it when teams are set up.
    /// </summary>
    int tutorialType;
    /// <summary>
    /// Paid and free stone counts kept apart; MyStone_All reports their sum.
    /// </summary>
    int myStone_Toll;
    int myStone_Free;

    int myFriendPoint;
    int myExtraPoint;

    int myFriendLimit;

    int myMoney;

    int myExp;

    string myOpenUserID;


    /// <summary>
    /// Stone cost of one stamina recovery, read from the constant masters each time
    /// InitializeUserData runs.
    /// </summary>
    int staminaRecoveryStone;

    /// <summary>
    /// Staged user status waiting for ResultUserDataReflection; null means nothing pending.
    /// </summary>
    CUserStatus ResultUserData;

    /// <summary>
    /// Staged unit list waiting for ResultBoxMonsterReflection; null means nothing pending.
    /// </summary>
    CUserUnits[] EvolutionUnitData;


    int myRank;

    /// <summary>
    /// Seconds needed to regain one stamina point; StaminaTimeUpdate divides by it.
    /// </summary>
    int myStaminaRecoverSecondTime;

    /// <summary>
    /// Components of the last server recovery time; CheckTimeLagSecond rebuilds a DateTime from
    /// these six fields.
    /// </summary>
    int myStaminaRecoverLastTime_Year;

    int myStaminaRecoverLastTime_Month;

    int myStaminaRecoverLastTime_Day;

    int myStaminaRecoverLastTime_Time;

    int myStaminaRecoverLastTime_Min;

    int myStaminaRecoverLastTime_Second;

    /// <summary>
    /// Each _Fixed field is a snapshot of the helper box ID last confirmed with the server; the
    /// plain field is the current local choice. A difference between a pair is what makes
    /// FixedCheck_MyHelperMonsterBoxID report a pending change. -1 means no helper.
    /// </summary>
    int myHelperMonsterBoxID_Main_Fixed;

    int myHelperMonsterBoxID_Main;

    int myHelperMonsterBoxID_Sub_Fixed;

    int myHelperMonsterBoxID_Sub;



    // ログインボーナスクラス
    LoginBonusStatusModel mLoginBonus = null;
    // 累計ログイン日数（表示はこちらを参照する）
    int myTotalLoginDays = 0;


    /// <summary>
    /// Countdown to the next stamina point, refreshed by StaminaTimeUpdate; both are zero when
    /// stamina is full.
    /// </summary>
    int nowTimeLeft_Min;
    int nowTimeLeft_Second;

    /// <summary>
    /// Stamina regained since the last server recovery time and not yet part of myStamina; kept
    /// between 0 and maxStamina - myStamina.
    /// </summary>
    int recoverStamina;

    int myStamina;

    int maxStamina;

//-------------------------------------

    int NowSelectTeamNumber;

    // お知らせを開いてるか判定するためのフラグ
    bool openNews = false;

    // 所持ロットID
    int SelectRodID;


    /// <summary>
    /// Every name set here, including the login name, is passed through
    /// KeyboardManager.ReplaceLineFeed before it is stored.
    /// </summary>
    public void SetMyUserName(string name)
    {
        name = KeyboardManager.ReplaceLineFeed(name);

        myUserName = name;
    }

    public string MyUserName
    {
        get
        {
            return myUserName;
        }
    }

    public bool FirstDungeon
    {
        get
        {
            return firstDungeon;
        }
    }

    /// <summary>
    /// Clears the flag set when teams were built with tutorial step 0; nothing in this class sets
    /// it back to true.
    /// </summary>
    public void SetFirstOff()
    {
        firstDungeon = false;
    }

    public int TutorialType
    {
        get
        {
            return tutorialType;
        }
    }

    public void SetTutorialType(int type)
    {
        tutorialType = type;
    }

    public int MyStone_Toll
    {
        get
        {
            return myStone_Toll;
        }
    }



    public int MyStone_Free
    {
        get
        {
            return myStone_Free;
        }
    }

    /// <summary>
    /// Total stones the player can spend, paid plus free; e.g. 5 paid and 12 free give 17.
    /// </summary>
    public int MyStone_All
    {
        get
        {
            return myStone_Toll + myStone_Free;
        }
    }

    public int MyFriendPoint
    {
        get
        {
            return myFriendPoint;
        }
    }

    public int MyExtraPoint
    {
        get
        {
            return myExtraPoint;
        }
    }

    public int MyFriendLimit
    {
        get
        {
            return myFriendLimit;
        }
    }

    public int MyMoney
    {
        get
        {
            return myMoney;
        }
        set
        {
            myMoney = value;
        }
    }

    public int MyExp
    {
        get
        {
            return myExp;
        }
    }

    public string MyOpenUserID
    {
        get
        {
            return myOpenUserID;
        }
    }

    public int StaminaRecoveryStone
    {
        get
        {
            return staminaRecoveryStone;
        }
    }


    public int MyRank
    {
        get
        {
            return myRank;
        }
    }

    /// <summary>
    /// Cost ceiling for the team at the current rank, looked up in the player EXP table;
    /// CheckTeamClose compares the team's total cost against it.
    /// </summary>
    public int MyMaxCost
    {
        get
        {
            return p_EXPTable.GetNowMaxCost(myRank);
        }
    }


    public int MyStaminaRecoverSecondTime
    {
        get
        {
            return myStaminaRecoverSecondTime;
        }
    }

    public int MyHelperMonsterBoxID_Main
    {
        get
        {
            return myHelperMonsterBoxID_Main;
        }
    }
	
    /// <summary>
    /// Records the current main helper as server-confirmed; call after a successful upload or after
    /// loading helpers from server data.
    /// </summary>
    public void Fixed_MyHelperMonsterBoxID_Main()
    {
        myHelperMonsterBoxID_Main_Fixed = myHelperMonsterBoxID_Main;
    }

    /// <summary>
    /// True when either helper differs from its confirmed snapshot; SetMyHelperMonsterConnect uses
    /// this to skip the request when nothing changed.
    /// </summary>
    public bool FixedCheck_MyHelperMonsterBoxID()
    {
        if (myHelperMonsterBoxID_Main_Fixed != myHelperMonsterBoxID_Main)
        {
            return true;
        }

        if (myHelperMonsterBoxID_Sub_Fixed != myHelperMonsterBoxID_Sub)
        {
            return true;
        }

        return false;
    }

    public int MyHelperMonsterBoxID_Sub
    {
        get
        {
            return myHelperMonsterBoxID_Sub;
        }
    }

    public void Fixed_MyHelperMonsterBoxID_Sub()
    {
        myHelperMonsterBoxID_Sub_Fixed = myHelperMonsterBoxID_Sub;
    }


    /// <summary>
    /// Stores the last recovery time in six separate fields. A null value means the server sent
    /// none, so the current server time is used and the elapsed time starts at zero.
    /// </summary>
    void SetStaminaRecoverLastTime(string DataTime)
    {
        if (DataTime == null)
        {
            DateTime now = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;

            myStaminaRecoverLastTime_Year = now.Year;

            myStaminaRecoverLastTime_Month = now.Month;

            myStaminaRecoverLastTime_Day = now.Day;

            myStaminaRecoverLastTime_Time = now.Hour;

            myStaminaRecoverLastTime_Min = now.Minute;

            myStaminaRecoverLastTime_Second = now.Second;
        }
        else
        {
            // Splitting on '-', ' ' and ':' turns a "year-month-day hour:minute:second" text into
            // six numeric parts in that order; int.Parse throws if a part is not a number or if
            // fewer than six parts come out.
            string[] DataTimeSplit = DataTime.Split('-', ' ', ':');

            myStaminaRecoverLastTime_Year = int.Parse(DataTimeSplit[0]);

            myStaminaRecoverLastTime_Month = int.Parse(DataTimeSplit[1]);

            myStaminaRecoverLastTime_Day = int.Parse(DataTimeSplit[2]);

            myStaminaRecoverLastTime_Time = int.Parse(DataTimeSplit[3]);

            myStaminaRecoverLastTime_Min = int.Parse(DataTimeSplit[4]);

            myStaminaRecoverLastTime_Second = int.Parse(DataTimeSplit[5]);
        }
    }

    // ログインボーナスセットフラグ取得
    public LoginBonusStatusModel LoginBonus
    {
        get
        {
            return this.mLoginBonus;
        }
    }
    // 累計ログイン日数取得/設定
    public int MyTotalLoginDays
    {
        get
        {
            return this.myTotalLoginDays;
        }
        set
        {
            this.myTotalLoginDays = value;
        }
    }
    //通知
    public bool OnPushNotice { get; set; }

    /// <summary>
    /// Unity calls this at the fixed timestep, so the stamina countdown is recomputed from the
    /// server clock each step rather than accumulated frame by frame.
    /// </summary>
    void FixedUpdate()
    {
        StaminaTimeUpdate();
    }

    /// <summary>
    /// Derives recoverStamina and the time left to the next point from seconds elapsed since the
    /// last recovery time. Before any user data is loaded all three stamina values are zero, so the
    /// first branch runs and no division takes place.
    /// </summary>
    public void StaminaTimeUpdate()
    {
        // Stamina is already full counting what has been regained, so no countdown is shown and
        // the regained amount is capped to exactly fill the bar.
        if (myStamina + recoverStamina >= maxStamina)
        {
            nowTimeLeft_Min = 0;
            nowTimeLeft_Second = 0;
            recoverStamina = maxStamina - myStamina;
        }
        else
        {
            // Example with a 300 second interval and 700 seconds elapsed: 700 / 300 gives 2 points
            // regained, 700 % 300 leaves 100 seconds into the current point, and 300 - 100 gives
            // 200 seconds left, shown as 3 minutes 20 seconds.
            int CheckTimeLag = CheckTimeLagSecond();

            int recoverStaminaCheck = CheckTimeLag / myStaminaRecoverSecondTime;

            recoverStamina = recoverStaminaCheck;

            CheckTimeLag = CheckTimeLag % myStaminaRecoverSecondTime;

            CheckTimeLag = myStaminaRecoverSecondTime - CheckTimeLag;

            nowTimeLeft_Min = CheckTimeLag / 60;

            nowTimeLeft_Second = CheckTimeLag % 60;

            // The elapsed time may cover more points than the bar can hold, so the regained amount
            // is capped at the missing stamina.
            if (myStamina + recoverStamina >= maxStamina)
            {
                recoverStamina = maxStamina - myStamina;
            }
        }

        // A server time earlier than the stored recovery time gives a negative lag and a negative
        // point count, which is clamped to zero here.
        if (recoverStamina < 0)
        {
            recoverStamina = 0;
        }
    }

    /// <summary>
    /// Whole seconds from the stored recovery time to the current server time; the fraction is
    /// dropped by the int cast.
    /// </summary>
    int CheckTimeLagSecond()
    {
        DateTime DataTime = new DateTime(myStaminaRecoverLastTime_Year, myStaminaRecoverLastTime_Month, myStaminaRecoverLastTime_Day, myStaminaRecoverLastTime_Time, myStaminaRecoverLastTime_Min, myStaminaRecoverLastTime_Second);

        TimeSpan span = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime - DataTime;

        return (int)span.TotalSeconds;
    }

    public int NowTimeLeft_Min { get { return nowTimeLeft_Min; } }

    public int NowTimeLeft_Second { get { return nowTimeLeft_Second; } }

    public int RecoverStamina { get { return recoverStamina; } }

    public int MyStamina { get { return myStamina; } }

    public int MaxStamina { get { return maxStamina; } }


    /// <summary>
    /// Deducts without checking the balance, so callers must check MyMoney first if the amount must
    /// not go below zero.
    /// </summary>
    public void UseMyMoney(int UseMoney)
    {
        myMoney -= UseMoney;
    }


    public int GetNowSelectTeamNumber { get { return NowSelectTeamNumber; } }

    public bool GetOpenNewsFlag { get {return openNews; } }

    public void SetOpenNewsFlag(bool flg)
    {
        openNews = flg;
    }

    /// <summary>
    /// Sets the main helper to a box ID and keeps the box entries' helper marks in step. -1 clears
    /// the slot. Choosing the current sub helper swaps the two slots. Any other ID is taken only if
    /// the box holds it.
    /// </summary>
    public void SetMyHelperMonster_Main(int BoxID)
    {
        //ボックスが空を代入してきた場合、とりあえずそのボックスの状態を解除する。
        //代入された先がヘルパーでなければそのまま代入。ヘルパーならば、もう一つのヘルパーと入れ替え
        if (BoxID == -1)
        {
            // The old main is unmarked only when it still exists in the box; a stale ID is just
            // overwritten.
            if (myHelperMonsterBoxID_Main != -1 && AbstractManager<BoxManager>.GetInstance().SearchBoxMonster(myHelperMonsterBoxID_Main))
            {
                AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(myHelperMonsterBoxID_Main).RemoveHelperOut();
            }

            myHelperMonsterBoxID_Main = BoxID;
            return;
        }

        //ボックスがsupと同じならば、このままだとsubの位置が空くため、
        //main,sub入れ替え後、mainにBoxIDを代入。
        if (BoxID != myHelperMonsterBoxID_Sub)
        {
            //プラス判定は、この文よりsubとの所で、BoxID == -1だった場合、ボックス外のモンスターと取り扱われる。
            if (AbstractManager<BoxManager>.GetInstance().SearchBoxMonster(BoxID))
            {
                // Unmark the outgoing main helper before marking the new one, so a box entry never
                // keeps a mark for a slot it left.
                if (myHelperMonsterBoxID_Main != -1 && AbstractManager<BoxManager>.GetInstance().SearchBoxMonster(myHelperMonsterBoxID_Main))
                {
                    AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(myHelperMonsterBoxID_Main).RemoveHelperOut();
                }

                if (BoxID != -1)
                {
                    AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxID).AddHelperIn();
                }

                myHelperMonsterBoxID_Main = BoxID;
            }
        }
        else
        {
            // Swap case: with main 3 and sub 7, passing 7 leaves main 7 and sub 3. Both entries
            // stay helpers, so no mark changes. If main was -1, the sub slot ends up empty.
            myHelperMonsterBoxID_Sub = myHelperMonsterBoxID_Main;
            myHelperMonsterBoxID_Main = BoxID;
        }
    }

    /// <summary>
    /// Mirror of SetMyHelperMonster_Main for the sub slot. Choosing the current main swaps only
    /// when a sub helper exists; with an empty sub slot the call changes nothing.
    /// </summary>
    public void SetMyHelperMonster_Sub(int BoxID)
    {
        if (BoxID == -1)
        {
            if (myHelperMonsterBoxID_Sub != -1 && AbstractManager<BoxManager>.GetInstance().SearchBoxMonster(myHelperMonsterBoxID_Sub))
            {
                AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(myHelperMonsterBoxID_Sub).RemoveHelperOut();
            }

            myHelperMonsterBoxID_Sub = BoxID;

            return;
        }

        if (BoxID != myHelperMonsterBoxID_Main)
        {
            // The old sub is unmarked and the new ID marked before the box lookup, but the slot
            // itself changes only if the box holds the new ID.
            if (myHelperMonsterBoxID_Sub != -1 && AbstractManager<BoxManager>.GetInstance().SearchBoxMonster(myHelperMonsterBoxID_Sub))
            {
                AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(myHelperMonsterBoxID_Sub).RemoveHelperOut();
            }

            if (BoxID != -1)
            {
                AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxID).AddHelperIn();
            }

            if (AbstractManager<BoxManager>.GetInstance().SearchBoxMonster(BoxID))
            {
                myHelperMonsterBoxID_Sub = BoxID;
            }
        }
        else
        {
            if (myHelperMonsterBoxID_Sub != -1)
            {
                myHelperMonsterBoxID_Main = myHelperMonsterBoxID_Sub;
                myHelperMonsterBoxID_Sub = BoxID;
            }
        }
    }

    /// <summary>
    /// Sends the helper pair only when it differs from the confirmed snapshot; otherwise Finish
    /// runs at once, without a request.
    /// </summary>
    public void SetMyHelperMonsterConnect(Handler Finish, HandlerINT Error)
    {
        if (FixedCheck_MyHelperMonsterBoxID())
        {
            StartCoroutine(SetMyHelperMonsterConnectCoroutine(Finish, Error));
        }
        else
        {
            Finish();
        }
    }

    /// <summary>
    /// Uploads both helper IDs, retrying as the error dialog decides. On success it stores the new
    /// snapshot, updates trial progress and calls Finish. A None choice calls Error, and
    /// BackToTitle ends the coroutine without calling either handler.
    /// </summary>
    IEnumerator SetMyHelperMonsterConnectCoroutine(Handler Finish, HandlerINT Error)
    {
        bool loop = true;
        UserSetHelperIconPost post = new UserSetHelperIconPost();
        // Box IDs are zero-based while the server numbers units from one, so one is added; an
        // empty slot (-1) is sent as 0.
        post.SetMainUserUnitsNumber(myHelperMonsterBoxID_Main + 1);
        post.SetSubUserUnitsNumber(myHelperMonsterBoxID_Sub + 1);

        int error = 0;

        while (true)
        {
            error = 0;

            loop = true;
            // The callbacks only flip flags; the coroutine polls them once per frame, which turns
            // the callback API into a sequential wait.
            AbstractManager<APIManager>.GetInstance().UserSetHelperIcon((UserSetHelperIconReceived received) => { loop = false; }, (int a) => { error = a; loop = false; }, post);
            while (loop)
            {
                yield return 0;
            }

            if (error != 0)
            {
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                bool e_loop = true;
                ErrorExecute retry = ErrorExecute.None;
                // ErrorCheck reports the user's choice: BackToTitle aborts, None gives up and
                // reports the error, and any other value shows the connecting message and sends
                // the same request again.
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
                else
                {
                    AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                }
            }
            else
            {
                break;
            }
        }

        if (error != 0)
        {
            Error(error);
        }
        else
        {
            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            // Snapshots are taken only after the server accepted the change, so a failed upload is
            // still detected as pending next time.
            Fixed_MyHelperMonsterBoxID_Main();
            Fixed_MyHelperMonsterBoxID_Sub();

            // トライアルを更新する
            loop = true;
            // Finish waits for this trial update to complete, so callers see trial progress
            // already recorded.
            AbstractManager<TrialManager>.GetInstance().SetTrialLocalData(
                TrialManager.LocalTrialType.Revue,
                3,
                () => { loop = false; }
            );
            while (loop) { yield return 0; }
            Finish();
        }
    }

    /// <summary>
    /// True when the box entry is marked as in a team and one of its team numbers is the currently
    /// selected team; a missing entry gives false.
    /// </summary>
    public bool GetNowTeamIntoforBoxID(int BoxID)
    {
        BoxMonsterStatusInfo MonsterBox = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxID);

        if (MonsterBox != null && MonsterBox.TeamIn)
        {
            int[] MonsterBoxTeamNubers = MonsterBox.TeamNubers;

            for (int i = 0; i < MonsterBoxTeamNubers.Length; ++i)
            {
                if (MonsterBoxTeamNubers[i] == NowSelectTeamNumber)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Clamps into 0..MaxUnitCount-1; with 4 teams, -2 becomes 0 and 7 becomes 3.
    /// </summary>
    public void SetNowSelectUnitNumber(int number)
    {
        if (number < 0)
        {
            number = 0;
        }

        if (number > MaxUnitCount - 1)
        {
            number = MaxUnitCount - 1;
        }

        NowSelectTeamNumber = number;
    }

    /// <summary>
    /// Steps the selection and wraps around both ends. With 4 teams, 0 + (-1) gives -1, -1 % 4 is
    /// -1 in C#, and adding 4 gives 3. Going forward, 3 + 1 gives 4, and 4 % 4 gives 0.
    /// </summary>
    public void AddNowSelectUnitNumber(int addNum)
    {
        int setNumber = NowSelectTeamNumber;

        setNumber += addNum;

        if (setNumber < 0)
        {
            setNumber %= MaxUnitCount;

            setNumber += MaxUnitCount;
        }

        if (setNumber >= MaxUnitCount)
        {
            setNumber %= MaxUnitCount;
        }

        SetNowSelectUnitNumber(setNumber);
    }

    /// <summary>
    /// Starts the login setup coroutine; Finish is called only after every dependent manager has
    /// reported back.
    /// </summary>
    public void Initialize(UserLoginReceived Receive, Handler Finish)
    {
        StartCoroutine(InitializeCoroutine(Receive, Finish));
    }

    /// <summary>
    /// Copies server user status into the fields. A null status leaves the player fields unchanged,
    /// but the stamina recovery cost is still read from the constant masters.
    /// </summary>
    public void InitializeUserData(CUserStatus status)
    {
        if (status != null)
        {

            myOpenUserID = status.OpenUniqueId;

            myRank = status.Rank;


            myExp = status.Exp;

            myMoney = status.Coin;

            myFriendPoint = status.BondsPoint;

            myExtraPoint = status.PriestessPoint;

            myFriendLimit = status.FriendLimitNumber;


            // The box capacity lives in BoxManager, not in this class.
            AbstractManager<BoxManager>.GetInstance().SetBoxMaxCount(status.UnitLimitNumber);

            myStaminaRecoverSecondTime = status.RecoverySeconds;

            SetStaminaRecoverLastTime(status.PreviousRecoveryDatetime);

            myStamina = status.NowStamina;

            maxStamina = status.MaxStamina;

            // Stamina and the recovery time were just replaced, so any regained amount counted
            // against the old values is reset until the next StaminaTimeUpdate.
            recoverStamina = 0;
        }

        ConstantMasters ConstMasters = AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters();

        staminaRecoveryStone = ConstMasters.SpendStoneStaminaRecovery;
    }

    /// <summary>
    /// Stages status from a result screen; ResultUserDataReflection applies it later. Calling this
    /// again before then replaces the staged value.
    /// </summary>
    public void ResultUserDataSet(CUserStatus status)
    {
        ResultUserData = status;
    }

    /// <summary>
    /// Applies staged status once and clears it, so a second call with nothing staged changes
    /// nothing.
    /// </summary>
    public void ResultUserDataReflection()
    {
        if (ResultUserData != null)
        {
            InitializeUserData(ResultUserData);
        }

        ResultUserData = null;
    }

    /// <summary>
    /// Clears every team flag in the box, then lets each existing team refresh its units; null team
    /// slots are skipped.
    /// </summary>
    public void InitializeUnitMonster()
    {
        AbstractManager<BoxManager>.GetInstance().ClearTeamFlg();

        for (int i = 0; i < MaxUnitCount; ++i)
        {
            if (MyTeam[i] != null)
            {
                MyTeam[i].UnitRefresh();
            }
        }
    }

    /// <summary>
    /// Rebuilds all teams from a server team list. Server team numbers are one-based, so team N
    /// goes to index N-1. Dictionary.Add throws if two entries share a team number.
    /// </summary>
    public void InitializeUnitMonster(CMergeUserTeam[] team)
    {
        Dictionary<int, CMergeUserTeam> TeamDictionary = new Dictionary<int, CMergeUserTeam>();

        for (int i = 0; i < team.Length; ++i)
        {
            TeamDictionary.Add(team[i].UserTeamsNumber - 1, team[i]);
        }

        for (int i = 0; i < MaxUnitCount; ++i)
        {
            // Every team is reset first, so a team missing from the list ends up empty rather than
            // keeping its old units. Each MyTeam slot must already exist.
            MyTeam[i].SetInitUnit();
        }

        for (int i = 0; i < MaxUnitCount; ++i)
        {
            if (TeamDictionary.ContainsKey(i))
            {
                MyTeam[i].SetUnit(TeamDictionary[i].UserTeamUnits);

                int RodId = TeamDictionary[i].RodsMastersId;

                MyTeam[i].SetRod(RodId);
            }
        }

        TeamDictionary.Clear();

        TeamDictionary = null;
    }

    /// <summary>
    /// Stages a unit list for ResultBoxMonsterReflection; a later call replaces it.
    /// </summary>
    public void ResultBoxMonsterSet(CUserUnits[] units)
    {
        EvolutionUnitData = units;
    }

    public void ResultBoxMonsterReflection()
    {
        if (EvolutionUnitData != null)
        {
            InitializeBoxMonster(EvolutionUnitData);
        }

        EvolutionUnitData = null;
    }

    /// <summary>
    /// Replaces the whole box with a server unit list. A null list leaves the box and helpers
    /// untouched.
    /// </summary>
    public void InitializeBoxMonster(CUserUnits[] units)
    {
        if (units == null)
        {
            return;
        }

        AbstractManager<BoxManager>.GetInstance().BoxClear();


        // Both helpers are cleared and snapshotted before the box is refilled, so the reload
        // itself never counts as a pending helper change.
        SetMyHelperMonster_Main(-1);

        Fixed_MyHelperMonsterBoxID_Main();



        SetMyHelperMonster_Sub(-1);

        Fixed_MyHelperMonsterBoxID_Sub();



        for (int i = 0; i < units.Length; ++i)
        {
            CUserUnits status = units[i];

            // Unit numbers are one-based on the server and become zero-based box IDs here.
            AbstractManager<BoxManager>.GetInstance().AddMyBox(
                status.Number - 1,
                new MonsterStatusInfo(status.Level, status.PlusHP, status.PlusATK, status.PlusRCV,
                    status.ActiveSkillLv, status.UnitMastersID, status));

            // IsSetHelper 1 marks the main helper and 2 the sub helper; the choice is snapshotted
            // at once because it came from the server.
            if (status.IsSetHelper == 1)
            {
                SetMyHelperMonster_Main(status.Number - 1);

                Fixed_MyHelperMonsterBoxID_Main();
            }
            else if (status.IsSetHelper == 2)
            {
                SetMyHelperMonster_Sub(status.Number - 1);

                Fixed_MyHelperMonsterBoxID_Sub();
            }
        }

        // Team flags are rebuilt after the box is full, since teams refer to box IDs.
        AbstractManager<PlayerInfoManager>.GetInstance().InitializeUnitMonster();
    }

    /// <summary>
    /// A null stone record leaves both stone counts unchanged.
    /// </summary>
    public void InitializeStone(CUserStone stone)
    {
        if (stone != null)
        {
            myStone_Toll = stone.PossessionNumber;

            myStone_Free = stone.PossessionNumberFree;
        }
    }

    /// <summary>
    /// Builds the monster and player EXP tables from master data, or from InitTestTable's own
    /// values when the master is missing, and resets rank, money, experience and name.
    /// </summary>
    public void InitPlayerInfo()
    {
        m_EXPTable = new MonsterEXPTable();

        UnitEnhanceCostMasters[] EXPMaster = AbstractManager<MasterDataManager>.GetInstance().GetMonsterEXPTable();

        if (EXPMaster != null)
        {
            m_EXPTable.InitTestTable(EXPMaster);
        }
        else
        {
            m_EXPTable.InitTestTable();
        }


        myRank = 0;

        myMoney = 0;
        myExp = 0;

        myUserName = string.Empty;

        p_EXPTable = new PlayerEXPTable();

        RankCalculateMasters[] RankCalculateMaster = AbstractManager<MasterDataManager>.GetInstance().GetRankCalculateMaster();

        if (RankCalculateMaster != null)
        {
            p_EXPTable.InitTestTable(RankCalculateMaster);
        }
        else
        {
            p_EXPTable.InitTestTable();
        }
    }

    /**
     * ログインボーナスセットフラグ設定
     * @param   ProphecyResultType  宝箱の種類
     * @param   GrantPoint          付与女神ポイント数
     * @param   GrantStone          取得個数
     * @param   total   累計ログインボーナスで取得したボーナス数
     * @param   totalFlag   0:累計ログインボーナスでプレゼントは得ていない、1：累計ログインボーナスでプレゼントを得ている
     */
    public void SetLoginBonus(int ProphecyResultType, int GrantPoint, int GrantStone, int total, int totalFlag)
    {
        if(this.mLoginBonus == null)
        {
            this.mLoginBonus = new LoginBonusStatusModel();
        }
        this.mLoginBonus.LoginBonusFlg = true;
        this.mLoginBonus.ProphecyResultType = ProphecyResultType;
        this.mLoginBonus.GrantPoint = GrantPoint;
        this.mLoginBonus.GrantStone = GrantStone;
        this.mLoginBonus.TotalLoginCount = total;
        this.mLoginBonus.TotalLoginFlag = (totalFlag == 1) ? true : false;
    }

    /// <summary>
    /// Login setup in a fixed order. Player data comes first, then trial, mail and friend data,
    /// each awaited through its callback, then rods, news, login bonus, items, teams, missions and
    /// quests. Finish runs last.
    /// </summary>
    IEnumerator InitializeCoroutine(UserLoginReceived Receive, Handler Finish)
    {
        // Runs first because later steps look up rank data in the player EXP table.
        InitPlayerInfo();

        SetMyUserName(Receive.Name);

        InitializeUserData(Receive.UserStatus);

        InitializeStone(Receive.UserStone);

        //トライアル定義読み込み
        AbstractManager<TrialDefineManager>.GetInstance().Initialize(AbstractManager<MasterDataManager>.GetInstance().GetTrialMasters());
        // トライアル初期化
        bool loop = true;
        AbstractManager<TrialManager>.GetInstance().TrialInitialize(() => { loop = false; });
        while (loop)
        {
            yield return 0;
        }
        //-------------------------------------------
        //友情ポイントプレゼント統合
        loop = true;
        AbstractManager<MailManager>.GetInstance().GetMailsFromServer(false, () => { loop = false; });
        while (loop)
        {
            yield return 0;
        }
        //-------------------------------------------
        //フレンドスタートアップ
        loop = true;
        AbstractManager<FriendHelperManager>.GetInstance().GetFriendListConnect(() => { loop = false; });
        while (loop)
        {
            yield return 0;
        }
        //-------------------------------------------
        //ロット定義
        AbstractManager<RodDefineManager>.GetInstance().Initiallize(AbstractManager<MasterDataManager>.GetInstance().GetRodMasters(), AbstractManager<MasterDataManager>.GetInstance().GetRodSeriesMaster());
        // The rod master arrays are released once RodDefineManager has read them, and a collection
        // is forced to reclaim that memory.
        AbstractManager<MasterDataManager>.GetInstance().RodMastersRelease();
        AbstractManager<MasterDataManager>.GetInstance().RodSeriesMasterRelease();
        System.GC.Collect();
        //所持ロット
        AbstractManager<RodBoxManager>.GetInstance().Initialize();
        AbstractManager<RodBoxManager>.GetInstance().InitInfo(Receive.MergeUserRods);

        //-------------------------------------------
        //お知らせここから
        AbstractManager<InformationManager>.GetInstance().Initialize(Receive.InformationMaster);
        //ログインボーナスで使う。ここで初期化をする。
        mLoginBonus = new LoginBonusStatusModel();
        // A reward from the server replaces the model built just above and is saved for continue.
        // Without one, the flag follows whether a saved login bonus file exists, and that saved
        // data is loaded.
        if (Receive.LoginBonusRewardPriorityMaster != null)
        {
            SetLoginBonus(Receive.LoginBonusRewardPriorityMaster.ProphecyResultType, Receive.LoginBonusRewardPriorityMaster.GrantPriestessPoint, Receive.LoginBonusRewardPriorityMaster.GrantStone, 
                Receive.UserLoginManager.TotalLoginCount,Receive.TotalLoginRewardFlag);
            // コンティニュー用に保存しておく
            AbstractManager<GameReturnSaveManager>.GetInstance().SaveLoginBonusData(
                mLoginBonus.ProphecyResultType,
                mLoginBonus.GrantPoint,
                mLoginBonus.GrantStone
            );
        }
        else
        {
            bool loginBonusFlg = AbstractManager<SaveFileManager>.GetInstance().ExistLoginBonusSaveFile();
            mLoginBonus.LoginBonusFlg = loginBonusFlg;
            if (loginBonusFlg)
            {
                AbstractManager<GameReturnSaveManager>.GetInstance().LoadLoginBonusSaveData();
            }
        }

        myTotalLoginDays = Receive.UserLoginManager.TotalLoginCount;

        // OPを開くとき、お知らせ画面も開く。
        SetOpenNewsFlag(true);
        //お知らせここまで
        //-------------------------------------------
        // アイテム定義
        loop = true;
        AbstractManager<ItemDefineManager>.GetInstance().ItemDataLoad(() => { loop = false; });
        while (loop)
        {
            yield return 0;
        }
        //-------------------------------------------
        //所持アイテム
        AbstractManager<ItemPossessionManager>.GetInstance().Initialize(Receive.ItemList);
        // Items and rod materials go to the same manager through two Initialize calls, in this
        // order.
        AbstractManager<ItemPossessionManager>.GetInstance().Initialize(Receive.UserRodMaterials);
        // ステータス転送
        InitStatus(Receive);

        if (Receive == null)
        {
            loop = true;

            SetMyMonsterInfo(() => { loop = false; }, () => { loop = false; });

            while (loop)
            {
                yield return 0;
            }
        }

        // ミッション
        AbstractManager<MissionManager>.GetInstance().Initialize(AbstractManager<MasterDataManager>.GetInstance().GetDirectiveMasters());
        AbstractManager<MasterDataManager>.GetInstance().DirectiveMastersRelease();
        // クエストから情報抜粋。
        AbstractManager<QuestManager>.GetInstance().QuestInfoUpdate();
        // クエスト進度状況セット
        AbstractManager<QuestManager>.GetInstance().SetQuestProgresses(Receive.MergeUserQuestProgresses);
        // クエストクリア状況読み込み
        loop = true;
        AbstractManager<QuestManager>.GetInstance().QuestClearInfoUpdate(() => { loop = false; });
        while (loop)
        {
            yield return 0;
        }

        Finish();
    }

    /// <summary>
    /// Thin pass-throughs to the EXP tables built in InitPlayerInfo; they fail if that has not run
    /// yet.
    /// </summary>
    public int GetNextMonsterEXP(int TableID, int Level)
    {
        return m_EXPTable.GetNextEXP(TableID, Level);
    }

    public int GetAllMonsterEXP(int TableID, int Level)
    {
        return m_EXPTable.GetAllEXP(TableID, Level);
    }

    public int GetNextPlayerEXP(int Rank)
    {
        return p_EXPTable.GetNextEXP(Rank);
    }

    public int GetAllPlayerEXP(int Rank)
    {
        return p_EXPTable.GetAllEXP(Rank);
    }

    public int GetMaxPlayerRank()
    {
        return p_EXPTable.GetMaxRank();
    }

    /// <summary>
    /// Num is a flat slot index: below MaxUnitMenberCount it is a main slot, otherwise a sub slot.
    /// With 4 slots, Num 5 sets sub slot 1 of the selected team.
    /// </summary>
    public void ChengeNowUnitInfo(int Num, int BoxID)
    {
        if (Num < MaxUnitMenberCount)
        {
            MyTeam[NowSelectTeamNumber].SetMainUnit(Num, BoxID);
        }
        else
        {
            MyTeam[NowSelectTeamNumber].SetSubUnit(Num - MaxUnitMenberCount, BoxID);
        }
    }

    /// <summary>
    /// Resets sales, the box, the team array and the helper, then fills teams either with built-in
    /// test units or from login data.
    /// </summary>
    public void InitStatus(UserLoginReceived Receive)
    {
        AbstractManager<SaleManager>.GetInstance().SaleInit(true);
        // Sales are capped at 10 entries through SaleManager.
        AbstractManager<SaleManager>.GetInstance().SetMaxSaleCount(10);

        AbstractManager<BoxManager>.GetInstance().BoxInitialize();
        MyTeam = new UnitInfo[MaxUnitCount];

        // The helper starts as a fixed placeholder main unit and an empty sub unit; SetHellper
        // replaces both statuses later.
        Helper = new UnitMonsterStatusInfo(
            new BoxMonsterStatusInfo(-1, new MonsterStatusInfo(30, 0, 0, 0, 1, 2611, null)),
            new BoxMonsterStatusInfo(-1, null));

        if(Receive == null)
        {
            for(int i = 0; i < MaxUnitCount; ++i)
            {
                MyTeam[i] = new UnitInfo(MaxUnitMenberCount - 1, i, 1);
            }

            MyTeam[0].SetTestUnit();
            MyTeam[1].SetTestUnit2();
            MyTeam[2].SetTestUnit3();
            MyTeam[3].SetTestUnit();
            MyTeam[4].SetTestUnit2();
            MyTeam[5].SetTestUnit3();

            NowSelectTeamNumber = 0;
        }
        else
        {
            CUserUnits[] UserUnitArray = Receive.UserUnitArray;

            // The box must be filled before teams are built, because teams refer to box IDs.
            InitializeBoxMonster(UserUnitArray);

            // teams
            CMergeUserTeam[] UserTeamList = Receive.UserTeamList;
            // The array was just created, so every slot is null here. Each slot takes the rod from
            // the team list at the same position, or rod 100 when the list is shorter.
            for (int i = 0; i < MaxUnitCount; ++i)
            {
                if (MyTeam[i] == null)
                {
                    int rodId = 100;

                    if (UserTeamList.Length > i)
                    {
                        rodId = UserTeamList[i].RodsMastersId;
                    }

                    MyTeam[i] = new UnitInfo(MaxUnitMenberCount - 1, i, rodId);
                }
            }

            InitializeUnitMonster(UserTeamList);

            // ロットが押してあった場所を記憶し、直してやる関数は、位置を初期化したあとに呼び出してください。
            NowSelectTeamNumber = AbstractManager<SaveFileManager>.GetInstance().GetSaveNowSelectTeamNumber();

            int tutorialType = Receive.TutorialStep;

            //チュートリアルに移行しているかの変数。
            this.tutorialType = tutorialType;

            //チュートリアル中はダンジョンを最初無効表示の為のフラグ設定
            firstDungeon = (this.tutorialType == 0);
        }
    }

    /// <summary>
    /// Updates the helper's existing entries in place instead of replacing them.
    /// </summary>
    public void SetHellper(MonsterStatusInfo Main, MonsterStatusInfo Sub)
    {
        Helper.Main.ChengeStatus(Main);

        Helper.Sub.ChengeStatus(Sub);
    }

	/// <summary>
	/// Maps a flat selection index to a box entry. 0..3 are the selected team's main slots, 4..7
	/// its sub slots, and 8 and up walk the box by position; with 4 slots, 10 reads box position 2.
	/// </summary>
	public BoxMonsterStatusInfo GetUnitInfoForSelectNum(int SelectNum)
	{
		int MyBoxID = -1;

		if(SelectNum < MaxUnitMenberCount)
		{
			MyBoxID = MyTeam[NowSelectTeamNumber].MyBoxInfo[SelectNum].MainMyBoxID;
		}
		else if (SelectNum < MaxUnitMenberCount * 2)
		{
			MyBoxID = MyTeam[NowSelectTeamNumber].MyBoxInfo[SelectNum - MaxUnitMenberCount].SubMyBoxID;
		}
		else
		{
			MyBoxID = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForBoxNum(SelectNum - MaxUnitMenberCount * 2).BoxID;
		}

		return AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(MyBoxID);
	}

    public UnitInfo GetUnitInfo(int SelectNumber)
    {
        return MyTeam[SelectNumber];
    }

    public UnitInfo GetNowSelectUnitInfo()
    {
        return MyTeam[NowSelectTeamNumber];
    }

    /// <summary>
    /// The selected team's slots followed by the helper as the last element; with 4 slots the
    /// result has 5 entries.
    /// </summary>
    public UnitMonsterStatusInfo[] GetNowSelectUnitPlusHelper()
    {
        return GetNowSelectUnitPlusHelper(NowSelectTeamNumber);
    }

    public UnitMonsterStatusInfo[] GetNowSelectUnitPlusHelper(int UnitNum)
    {
        UnitMonsterStatusInfo[] NowMonster = GetNowSelectUnit(UnitNum);

        List<UnitMonsterStatusInfo> UnitInfo = new List<UnitMonsterStatusInfo>();

        for (int i = 0; i < NowMonster.Length; ++i)
        {
            UnitInfo.Add(NowMonster[i]);
        }

        UnitInfo.Add(Helper);

        return UnitInfo.ToArray();
    }

    public UnitMonsterStatusInfo GetHelperStatus()
    {
        return Helper;
    }

    public UnitMonsterStatusInfo[] GetNowSelectUnit()
    {
        return GetNowSelectUnit(NowSelectTeamNumber);
    }

    /// <summary>
    /// Builds a main and sub pair for each slot of a team. An empty slot (-1) gets a fresh
    /// placeholder entry with box ID -1, so callers can test BoxID without a null check. A team
    /// with no slots returns null.
    /// </summary>
    public UnitMonsterStatusInfo[] GetNowSelectUnit(int UnitNum)
    {
        List<UnitMonsterStatusInfo> UnitInfo = new List<UnitMonsterStatusInfo>();

        for (int i = 0; i < MyTeam[UnitNum].MyBoxInfo.Length; ++i)
        {
            BoxMonsterStatusInfo MainUnit, SubUnit;
            MainUnit = SubUnit = null;

            if (MyTeam[UnitNum].MyBoxInfo[i].MainMyBoxID != -1)
            {
                MainUnit = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(MyTeam[UnitNum].MyBoxInfo[i].MainMyBoxID);
            }
            else
            {
                MainUnit = new BoxMonsterStatusInfo(-1, null);
            }

            if (MyTeam[UnitNum].MyBoxInfo[i].SubMyBoxID != -1)
            {
                SubUnit = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(MyTeam[UnitNum].MyBoxInfo[i].SubMyBoxID);
            }
            else
            {
                SubUnit = new BoxMonsterStatusInfo(-1, null);
            }

            UnitInfo.Add(new UnitMonsterStatusInfo(MainUnit, SubUnit));
        }

        if (UnitInfo.Count == 0)
        {
            return null;
        }

        return UnitInfo.ToArray();
    }

    /// <summary>
    /// Fills the box with built-in units; only Finish is ever called, so the Error handler never
    /// runs.
    /// </summary>
    public void SetMyMonsterInfo(Handler Finish, Handler Error)
    {
        StartCoroutine(MyMonsterInfoDownLoad(Finish, Error));
    }

    IEnumerator MyMonsterInfoDownLoad(Handler Finish, Handler Error)
    {
        yield return 0;

        AbstractManager<BoxManager>.GetInstance().AddMyBox(0, new MonsterStatusInfo(1, 1, 1, 2, 1, 990111, null));
        AbstractManager<BoxManager>.GetInstance().AddMyBox(1, new MonsterStatusInfo(1, 0, 5, 0, 1, 990211, null));
        AbstractManager<BoxManager>.GetInstance().AddMyBox(2, new MonsterStatusInfo(1, 1, 1, 2, 1, 990311, null));
        AbstractManager<BoxManager>.GetInstance().AddMyBox(3, new MonsterStatusInfo(1, 1, 1, 2, 1, 990411, null));
        AbstractManager<BoxManager>.GetInstance().AddMyBox(4, new MonsterStatusInfo(1, 1, 1, 2, 1, 990511, null));
        AbstractManager<BoxManager>.GetInstance().AddMyBox(5, new MonsterStatusInfo(1, 1, 1, 2, 1, 990311, null));

        int[] kari = new int[] { 990111, 990211, 990311, 990411, 990511 };

        // Box IDs 6..43 get a level from 1 to 98 (Random.Range excludes its int maximum) and one
        // of the first four entries of kari.
        for (int i = 6; i < 44; ++i)
        {
            int lv = UnityEngine.Random.Range(1, 99);
            int r = UnityEngine.Random.Range(0, 4);

            AbstractManager<BoxManager>.GetInstance().AddMyBox(i, new MonsterStatusInfo(lv, 1, 1, 2, 1, kari[r], null));
        }

        Finish();
    }

    /// <summary>
    /// Uploads pending favorite and level changes, then each changed team, and calls Finish when
    /// done.
    /// </summary>
    public void ConnectInfoUpload(Handler Finish)
    {
        StartCoroutine(ConnectInfoUploadCoroutine(Finish));
    }

    public void ConnectEnhanceUpload(Handler Finish)
    {
        StartCoroutine(ConnectEnhanceUploadCoroutine(Finish));
    }

    /// <summary>
    /// The favorite and enhance upload runs first and is awaited. Teams are then uploaded from the
    /// last index down, each only when a slot or its rod changed. Finish is not called if the user
    /// goes back to title.
    /// </summary>
    IEnumerator ConnectInfoUploadCoroutine(Handler Finish)
    {
        bool erflg = false;

        //お気に入り処理
	    {
	        bool loop = true;
	        ConnectEnhanceUpload(() =>
	            {
	                loop = false;
	            });
	        while (loop)
	        {
	            yield return 0;
	        }
	    }

        if (!erflg)
        {
            TeamSetDataReceived Receive = null;

            AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            // Receive keeps only the latest successful response, which the descending loop makes
            // the lowest-numbered team that was sent.
            for (int i = MyTeam.Length - 1; i >= 0; --i)
            {
                UnitMonsterInfo[] units = MyTeam[i].MyBoxInfo;

                bool failed = false;

                while (true)
                {
                    TeamSetDataPost post = new TeamSetDataPost();

                    bool loop = true;

                    int error = 0;

                    post.SetUserTeamsNumber(i + 1);

                    // The server addresses the team by one-based number and the rod by its
                    // possession number, not by rod ID.
                    post.SetUserRodsNumber(AbstractManager<RodBoxManager>.GetInstance().GetPossessionRodStatus(MyTeam[i].RodID).Number);

                    bool Update = false;

                    for (int j = 0; j < units.Length; ++j)
                    {
                        if (units[j].ChangeUnit())
                        {
                            Update = true;

                            break;
                        }
                    }

                    if (Update || MyTeam[i].CheckRodChange())
                    {
                        string main = string.Empty;
                        string sub = string.Empty;

                        for (int j = 0; j < units.Length; ++j)
                        {
                            // Slots are joined as one-based box numbers; main IDs 0, -1, 2, -1
                            // become "1,0,3,0", with 0 standing for an empty slot.
                            main += (units[j].MainMyBoxID + 1).ToString();
                            sub += (units[j].SubMyBoxID + 1).ToString();

                            if (j < units.Length - 1)
                            {
                                main += ",";
                                sub += ",";
                            }
                        }

                        post.SetMainUserUnitsNumber(main);
                        post.SetSubUserUnitsNumber(sub);

                        AbstractManager<APIManager>.GetInstance().TeamSetData((TeamSetDataReceived receive) => { Receive = receive; loop = false; },
                            (int e) => { error = e; loop = false; }, post);

                        while (loop)
                        {
                            yield return 0;
                        }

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

                            // BackToTitle abandons the whole upload, None gives up on this team,
                            // and any other choice resends the same team.
                            if (retry == ErrorExecute.BackToTitle)
                            {
                                yield break;
                            }
                            else if (retry == ErrorExecute.None)
                            {
                                failed = true;
                                break;
                            }
                            else
                            {
                                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Nothing changed in this team, so no request is sent.
                        break;
                    }
                }

                // Marking units as fixed is skipped when the error dialog returned None, so a
                // failed upload is sent again by a later call.
                for (int j = 0; j < units.Length; ++j)
                {
                    if (!failed && units[j].ChangeUnit())
                    {
                        units[j].Fixed();
                    }
                }

                if (!failed)
                {
                    MyTeam[i].RodFixed();
                }
            }

            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            // The response's status and team list replace the local copies; any team changes made
            // after that team was sent are overwritten by the server's version.
            if (Receive != null)
            {
                InitializeUserData(Receive.UserStatus);

                InitializeUnitMonster(Receive.UserTeamList);
            }

            Finish();
        }
    }

    /// <summary>
    /// Sends every changed favorite flag, then every level-up, one request per box entry. On error,
    /// None skips that entry and any retry choice repeats it by stepping i back.
    /// </summary>
    IEnumerator ConnectEnhanceUploadCoroutine(Handler Finish)
    {
        BoxMonsterStatusInfo[] boxInfo = AbstractManager<BoxManager>.GetInstance().GetNowBoxInfo();

        List<BoxMonsterStatusInfo> Fav = new List<BoxMonsterStatusInfo>();

        List<BoxMonsterStatusInfo> Lv = new List<BoxMonsterStatusInfo>();

        for (int i = 0; i < boxInfo.Length; ++i)
        {
            // A positive AddLevel means the unit gained levels locally that the server has not yet
            // recorded.
            if (boxInfo[i].MonsterStatus.AddLevel > 0)
            {
                Lv.Add(boxInfo[i]);
            }

            if (boxInfo[i].MonsterStatus.ChengeIsFavorite())
            {
                Fav.Add(boxInfo[i]);
            }
        }

        UnitSetFavoriteReceived fReceive = null;

        bool loop = false;

        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
        for (int i = 0; i < Fav.Count; ++i)
        {
            int e = 0;
            loop = true;

            UnitSetFavoritePost post = new UnitSetFavoritePost();
            int flg = 0;
            // The server takes 1 for favorite and 0 for not favorite.
            if (Fav[i].MonsterStatus.IsFavorite)
            {
                flg = 1;
            }

            post.SetFavoriteFlag(flg);
            post.SetUserUnitsNumber(Fav[i].BoxID + 1);
            AbstractManager<APIManager>.GetInstance().UnitSetFavorite((UnitSetFavoriteReceived receive) =>
            {
                fReceive = receive;
                loop = false;
            }, (int er) =>
            {
                e = er;
                loop = false;
            }, post);

            while (loop)
            {
                yield return 0;
            }

            if (e != 0)
            {
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                loop = true;
                ErrorExecute retry = ErrorExecute.None;
                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(e, (ErrorExecute x) => { retry = x; loop = false; });
                while (loop)
                {
                    yield return 0;
                }

                if (retry == ErrorExecute.BackToTitle)
                {
                    yield break;
                }
                else if (retry == ErrorExecute.None)
                {

                }
                else
                {
                    AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                    // Decrementing i cancels the loop's increment, so the same entry is sent
                    // again.
                    i--;
                }
            }
        }

        UnitEnhanceReceived lReceive = null;

        for (int i = 0; i < Lv.Count; ++i)
        {
            int e = 0;
            loop = true;

            UnitEnhancePost post = new UnitEnhancePost();

            post.SetUserUnitsNumber(Lv[i].BoxID + 1);

            // The full current level is sent, not the increase.
            post.SetEnhancedLevel(Lv[i].MonsterStatus.Level);

            AbstractManager<APIManager>.GetInstance().UnitEnhance((UnitEnhanceReceived receive) =>
            {
                lReceive = receive;
                loop = false;
            }, (int er) =>
            {
                e = er;
                loop = false;
            }, post);

            while (loop)
            {
                yield return 0;
            }

            if (e != 0)
            {
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                loop = true;
                ErrorExecute retry = ErrorExecute.None;
                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(e, (ErrorExecute x) => { retry = x; loop = false; });
                while (loop)
                {
                    yield return 0;
                }

                if (retry == ErrorExecute.BackToTitle)
                {
                    yield break;
                }
                else if (retry == ErrorExecute.None)
                {

                }
                else
                {
                    AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                    i--;
                }
            }
        }
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
        // The enhance response is later than any favorite response, so it takes precedence. Either
        // one reloads the whole box, which also resets the helpers from the server's data.
        if (lReceive != null)
        {
            InitializeBoxMonster(lReceive.UserUnits);
        }
        else if (fReceive != null)
        {
            InitializeBoxMonster(fReceive.UserUnits);
        }

        Finish();
    }

    public int GetNowSelectRodID()
    {
        return SelectRodID;
    }

    public void SetSelectRodID(int ID)
    {
        SelectRodID = ID;
    }

    /// <summary>
    /// Applies the chosen rod to the selected team only when one is chosen and RodBoxManager
    /// accepts it, then clears the choice so a second call does nothing.
    /// </summary>
    public void SelectRodIDPut()
    {
        if (SelectRodID != -1 && AbstractManager<RodBoxManager>.GetInstance().CheckTakeRod(SelectRodID))
        {
            MyTeam[NowSelectTeamNumber].SetRod(SelectRodID);
            SelectRodID = -1;
        }
    }

    /// <summary>
    /// Returns -1 when the selected team may be used, or an error code. Cost is checked first, so
    /// an overweight team reports 3 even when its slots are also invalid. Code 1 stops the scan at
    /// the first slot with a sub unit but no main. Code 2 applies only to team 0 with no main unit
    /// at all.
    /// </summary>
    public int CheckTeamClose()
    {
        int ErrorID = -1;

        int incap = 0;

        UnitMonsterStatusInfo[] members = GetNowSelectUnit();

        int team = GetNowSelectUnitInfo().GetAllCost();

        int max = MyMaxCost;

        if (team > max)
        {
            ErrorID = 3; // コスト過重
        }
        else
        {
            for (int i = 0; i < members.Length; ++i)
            {
                if (members[i].Main.BoxID == -1)
                {
                    if (members[i].Sub.BoxID != -1)
                    {
                        ErrorID = 1; // サブ選択状態でメイン空
                        break;
                    }
                }
                else
                {
                    // Counts filled main slots; the count is complete only when the scan did not
                    // stop early with code 1.
                    incap++;
                }
            }

            if (ErrorID == -1)
            {
                if (GetNowSelectTeamNumber == 0 && incap == 0)
                {
                    ErrorID = 2; // マスターが力不足
                }
            }
        }

        return ErrorID;
    }

    /// <summary>
    /// Empty Unity callbacks; the per-step work runs in FixedUpdate.
    /// </summary>
    void Start ()
    {
	}

	void Update ()
    {
	}
}
