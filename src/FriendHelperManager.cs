/*
 * Keeps the client's friend and helper data and runs the server calls that change it, each as a
 * Unity coroutine started from this manager. Most coroutines work the same way: show a connection
 * message through DialogMessageManager, send one APIManager request, wait frame by frame for its
 * success or error callback, and pass any error code to DialogMessageManager.ErrorCheck, whose
 * result picks retry, stop, or return to title. The helper and friend list fetches fill the lists
 * held here, and later getters sort them with one shared comparer attribute and copy them out as
 * arrays. Selection and search fields are written by one call and read by later ones, so callers
 * must set before they read. FriendHelperStatusModel wraps a FriendHelperStatusInfo built from one
 * of several server record shapes and is read-only apart from its favorite flag.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//--------------------------------------------------
/// <summary>
/// FriendHelperManager
/// </summary>
//--------------------------------------------------
public class FriendHelperManager : AbstractManager<FriendHelperManager>
{
    /// <summary>
    /// フレンドIDを読み取った時受けれたフレンド申請IDを保存しておく変数
    /// </summary>
    public string FriendRequestIDForUnity;

    /// <summary>
    /// Filled only with records whose StatusType is FRIEND. SortStart reorders it in place, so
    /// positions are not stable between sorts.
    /// </summary>
    private List<FriendHelperStatusModel> FriendList;        //フレンド用リスト
    /// <summary>
    /// Holds the same model objects as FriendList, keyed by UserNumber, for direct lookup. It is
    /// created and cleared together with FriendList so the two stay in step; Dictionary.Add throws
    /// if two records share a UserNumber.
    /// </summary>
    private Dictionary<int, FriendHelperStatusModel> FriendDict;        //フレンド用リスト
    /// <summary>
    /// Records whose StatusType is OWN_FILED. FriendFiledCheck and
    /// GetFriendStatusForNumber_Application search it, so both need a completed friend list fetch
    /// first.
    /// </summary>
    private List<FriendHelperStatusModel> FriendFiledList;        //フレンド申請中用リスト
    /// <summary>
    /// Every fetched record whose StatusType is neither FRIEND nor OWN_FILED is put here.
    /// </summary>
    private List<FriendHelperStatusModel> FriendNowFiledList;        //現在フレンド申請受けているユーザー用リスト
    /// <summary>
    /// Entries come from the helper fetch; a single placeholder model is stored instead when the
    /// server sends no helpers or the tutorial phase is before Quest01.
    /// </summary>
    private List<FriendHelperStatusModel> HelperList;        //ヘルパー用リスト
    /// <summary>
    /// Handle of the running helper list fetch. While it is non-null a new fetch is refused; it is
    /// cleared just before Finish runs or by DestroyEvent.
    /// </summary>
    private Coroutine CoroutineData1 = null;
    /// <summary>
    /// Handle of the running friend list fetch, guarded and cleared the same way as CoroutineData1.
    /// </summary>
    private Coroutine CoroutineData2 = null;

    /// <summary>
    /// The attribute that the last SortStart actually applied to the lists.
    /// </summary>
    private FriendListComparer.FriendSortAttribute nowFriendSortAttribute = FriendListComparer.FriendSortAttribute.Attribute;
    /// <summary>
    /// Staged attribute written by SetSortAttribute. SortStart copies it into
    /// nowFriendSortAttribute and SortCancel copies the active value back over it.
    /// </summary>
    private FriendListComparer.FriendSortAttribute nowFriendSortAttribute_Dummy = FriendListComparer.FriendSortAttribute.Attribute;

    /// <summary>
    /// Index last passed to SetHelper(int); it is stored even when that index finds no helper.
    /// </summary>
    private int SelectHelperNum;
    private FriendHelperStatusModel SelectHelperModel;
    /// <summary>
    /// UserNumber key of the friend picked with SetSelectFriend, or -1 after
    /// SetSelectFriend_Application. FriendDeleteCoroutine sends this value.
    /// </summary>
    private int selectFriendNum;
    private FriendHelperStatusModel SelectViewFriendStatus;
    /// <summary>
    /// Open ID string to search for. SearchFriend compares it with the player's own open ID and
    /// SearchFriendCoroutine sends it to the server.
    /// </summary>
    private string SearchFriendID;
    /// <summary>
    /// Set true when a friend request or apply coroutine starts and false when a search coroutine
    /// starts, so it tells whether a request was sent since the last search.
    /// </summary>
    private bool FriendRequestFlg;
    /// <summary>
    /// True when the last found user's UserID already appears in FriendFiledList.
    /// </summary>
    private bool AlreadyFiledFlg;
    /// <summary>
    /// True when the last search was for the player's own open ID, in which case no server call was
    /// made.
    /// </summary>
    private bool ThisFriendIDFlg;
    /// <summary>
    /// UserNumber of the FriendFiledList entry matched by the last search, or -1 when there was no
    /// match.
    /// </summary>
    private int AlreadyFiledNum;
    /// <summary>
    /// Result of the last search; null from the start of a search until a response with user data
    /// arrives.
    /// </summary>
    private FriendHelperStatusModel FriendSearchValue;

    //--------------------------------------------------
    /// <summary>
    /// Selects the friend number.
    /// </summary>
    /// <value>The select friend number.</value>
    //--------------------------------------------------
    public int SelectFriendNum
    {
        // Returns -1 after SetSelectFriend_Application, so it only names a FriendDict key after
        // SetSelectFriend.
        get
        {
            return selectFriendNum;
        }
    }

    public string GetSearchFriendID()
    {
        return SearchFriendID;
    }

    /// <summary>
    /// Must be called before SearchFriend, which reads the stored ID rather than taking it as an
    /// argument.
    /// </summary>
    public void SetSearchFriendID( string ID )
    {
        SearchFriendID = ID;
    }

    public FriendListComparer.FriendSortAttribute NowFriendSortAttribute
    {
        get
        {
            return nowFriendSortAttribute;
        }
    }

    public FriendListComparer.FriendSortAttribute NowFriendSortAttribute_Dummy
    {
        get
        {
            return nowFriendSortAttribute_Dummy;
        }
	}

	//--------------------------------------------------
	/// <summary>
	/// Gets the helper list connect.
	/// </summary>
	/// <param name="Finish">Finish.</param>
	//--------------------------------------------------
	public void GetHelperListConnect( Handler Finish )
    {
        // A second call while a fetch is running returns at once, and that caller's Finish is
        // never invoked.
        if ( CoroutineData1 != null )
        {
            return;
        }

        // The wrapper clears the handle before calling Finish, so Finish itself may start a new
        // fetch without being refused.
        CoroutineData1 = this.StartCoroutine( GetHelperListConnectCoroutine( delegate ()
        {
            CoroutineData1 = null;

            Finish();
        } ) );
    }
    //--------------------------------------------------
    /// <summary>
    /// Gets the helper list connect coroutine.
    /// </summary>
    /// <returns>The helper list connect coroutine.</returns>
    //--------------------------------------------------
    IEnumerator GetHelperListConnectCoroutine( Handler Finish )
    {
        //初期化
        if ( HelperList != null )
        {
            // The list is emptied before the request, so anyone reading it during the wait sees an
            // empty list.
            HelperList.Clear();
        }
        else
        {
            HelperList = new List<FriendHelperStatusModel>();
        }

        // Stays null when the request fails; the success branch below needs both no error code and
        // a non-null Receive.
        QuestGetHelperListReceived Receive = null;
        QuestGetHelperListPost PostData = new QuestGetHelperListPost();
        bool Loop = true;
        int errornum = (int)ErrorCode.NONE;

        // Before tutorial phase Quest01 no request is sent and only the placeholder helper is
        // stored.
        if ( AbstractManager<PlayerInfoManager>.GetInstance().TutorialType >= (int)TutorialManager.TutorialPhase.Quest01 )
        {
            // Each pass sends one request; the loop ends on success, on a Suspend result, or by
            // ending the coroutine on BackToTitle.
            while ( true )
            {
                // Both flags are reset on each pass so a previous attempt's error or completion
                // does not carry over into the retry.
                errornum = (int)ErrorCode.NONE;
                Loop = true;
                //通信中にする
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                // The callbacks can run on a later frame, so completion is signalled only through
                // Loop, which the wait below polls.
                AbstractManager<APIManager>.GetInstance().QuestGetHelperList( ( QuestGetHelperListReceived receive ) =>
                {
                    Receive = receive;
                    Loop = false;
                },
                ( int errornumcode ) =>
                {
                    errornum = errornumcode;
                    Loop = false;
                },
                PostData );

                // Yields one frame at a time until either callback has set Loop to false.
                while ( Loop )
                {
                    yield return 0;
                }

                //通信中を消す
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                //エラーチェック
                if ( errornum == (int)ErrorCode.NONE && Receive != null )
                {
                    //ヘルパーが空の時はヘルパーなしフレンドを入れておく
                    if ( Receive.HelperList == null || Receive.HelperList.Length == 0 )
                    {
                        // An empty or missing server list still leaves one placeholder entry, so
                        // the list is not empty after a successful empty response.
                        HelperList.Add( new FriendHelperStatusModel( 0 ) );
                    }
                    else
                    {
                        //ヘルパーを追加
                        for ( int i = 0; i < Receive.HelperList.Length; i++ )
                        {
                            // Entries that are null or lack MainUserUnit are skipped because the
                            // helper constructor reads MainUserUnit. For example, three entries
                            // with one missing its main unit give two models; if every entry is
                            // skipped the list ends empty with no placeholder.
                            if ( Receive.HelperList[i] != null && Receive.HelperList[i].MainUserUnit != null )
                            {
                                HelperList.Add( new FriendHelperStatusModel( Receive.HelperList[i] ) );
                            }
                        }
                    }

                    break;
                }
                else
                {
                    // retry stays None unless ErrorCheck reports a choice through its callback.
                    ErrorExecute retry = ErrorExecute.None;
                    bool error_end_flg = true;

                    AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( errornum, ( ErrorExecute x ) =>
                    {
                        retry = x;
                        error_end_flg = false;
                    } );

                    // Waits frame by frame until the error dialog flow calls back.
                    while ( error_end_flg )
                    {
                        yield return 0;
                    }

                    // Ends the coroutine without calling Finish, so the wrapper never clears
                    // CoroutineData1 and later GetHelperListConnect calls are refused until
                    // DestroyEvent runs.
                    if ( retry == ErrorExecute.BackToTitle )
                    {
                        yield break;
                    }

                    // Suspend gives up on the request; Finish still runs, with HelperList left
                    // empty. Any other result repeats the request.
                    if ( retry == ErrorExecute.Suspend )
                    {
                        break;
                    }
                }

                // Waits one frame before the next attempt.
                yield return 0;
            }
        }
        else
        {
            //ヘルパーが空の時はヘルパーなしフレンドを入れておく
            HelperList.Add( new FriendHelperStatusModel( 0 ) );
        }
		
        Finish();
    }

	//--------------------------------------------------
	/// <summary>
	/// Gets the helper.
	/// </summary>
	/// <returns>The helper.</returns>
	/// <param name="num">Number.</param>
	//--------------------------------------------------
	public FriendHelperStatusModel GetHelper( int num )
    {
        // Negative or out-of-range indices return null. The index refers to the list as last
        // sorted, so it matches the array from GetHelperList only until the next SortStart.
        if ( HelperList != null && num >= 0 && HelperList.Count > num )
        {
            return HelperList[num];
        }
        return null;
    }

    //--------------------------------------------------
    /// <summary>
    /// 選択したフレンドの情報を取る
    /// </summary>
    //--------------------------------------------------
    public FriendHelperStatusModel GetSelectHelperInfo()
    {
        // Returns whatever SetHelper last stored, which is null if SetHelper(int) was given an
        // index with no helper.
        return SelectHelperModel;
    }

    //--------------------------------------------------
    /// <summary>
    /// Friends the request.
    /// </summary>
    /// <param name="ID">I.</param>
    /// <param name="Success">Success.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    public void FriendRequest( int ID, Handler Success, Handler Error ) 
    {
        // There is no running-coroutine guard here, so repeated calls send repeated requests.
        this.StartCoroutine( FriendRequestCoroutine( ID, Success, Error ) );
    }

    //--------------------------------------------------
    /// <summary>
    /// Friends the request coroutine.
    /// </summary>
    /// <returns>The request coroutine.</returns>
    /// <param name="ID">I.</param>
    /// <param name="Success">Success.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    IEnumerator FriendRequestCoroutine( int ID, Handler Success, Handler Error )
    {
        // Set before the result is known, so it stays true even if the request later fails.
        FriendRequestFlg = true;

        bool Loop = true;
        FriendRequestPost Post = new FriendRequestPost();
        // ID is sent as the target user's master ID.
        Post.SetTargetUserMastersId( ID );
        // Shown once before the loop; after an error it is closed for the dialog and shown again
        // at the end of the loop body before the retry.
        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

        // Stays true unless the error flow returns Suspend.
        bool Succece = true;
        int errornum;

        while ( true )
        {
            Loop = true;
            errornum = (int)ErrorCode.NONE;
            // The success callback ignores the received body; only the absence of an error code
            // counts.
            AbstractManager<APIManager>.GetInstance().FriendRequest(
                ( FriendRequestReceived receive ) =>
                {

                    Loop = false;
                },
                ( int e ) =>
                {
                    errornum = e;
                    Loop = false;
                },
                Post
            );

            while ( Loop )
            {
                yield return 0;
            }

            //エラーチェック
            if ( errornum != (int)ErrorCode.NONE )
            {
                //通信中を消す
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                bool error_end_flg = true;
                ErrorExecute retry = ErrorExecute.None;

                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( errornum, ( ErrorExecute x ) =>
                {
                    retry = x;
                    error_end_flg = false;
                } );

                while ( error_end_flg )
                {
                    yield return 0;
                }

                // Neither Success nor Error is called on this path.
                if ( retry == ErrorExecute.BackToTitle )
                {
                    yield break;
                }

                // Only Suspend leads to the Error callback.
                if ( retry == ErrorExecute.Suspend )
                {
                    Succece = false;
                    break;
                }

                //通信中にする
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            }
            else
            {
                break;
            }
        }

        //通信中を消す
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

        // Exactly one of Success or Error runs unless the coroutine ended on BackToTitle.
        if ( Succece )
        {
            Success();
        }
        else
        {
            Error();
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Friends the apply.
    /// </summary>
    /// <param name="Num">Number.</param>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    public void FriendApply( int Num, Handler Finish, Handler Error ) 
    {
        this.StartCoroutine( FriendApplyCoroutine( Num, Finish, Error ) );
    }

    //--------------------------------------------------
    /// <summary>
    /// Friends the apply coroutine.
    /// </summary>
    /// <returns>The apply coroutine.</returns>
    /// <param name="Num">Number.</param>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    IEnumerator FriendApplyCoroutine( int Num, Handler Finish, Handler Error )
    {
        // Shares the request flag with FriendRequest, so searches treat an apply the same as a
        // request.
        FriendRequestFlg = true;

        bool Loop = true;
        FriendPermitPost Post = new FriendPermitPost();
        // Num is sent as a UserFriendsNumber, the key carried by fetched friend records, not a
        // master ID.
        Post.SetUserFriendsNumber( Num );
        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
        int error;
        bool Succece = true;

        while ( true )
        {
            error = (int)ErrorCode.NONE;
            Loop = true;
            // Reset on each pass, although only the Suspend branch changes it.
            Succece = true;
            AbstractManager<APIManager>.GetInstance().FriendPermit(
                ( FriendPermitReceived receive ) =>
                {
                    Loop = false;
                },
                ( int e ) =>
                {
                    error = e;
                    Loop = false;
                },
                Post
            );

            while ( Loop )
            {
                yield return 0;
            }

            if ( error != (int)ErrorCode.NONE )
            {
                //通信中を消す
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                ErrorExecute retry = ErrorExecute.None;
                bool error_end_flg = true;

                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( error, ( ErrorExecute x ) =>
                {
                    retry = x;
                    error_end_flg = false;
                } );

                while ( error_end_flg )
                {
                    yield return 0;
                }

                if ( retry == ErrorExecute.BackToTitle )
                {
                    yield break;
                }

                if ( retry == ErrorExecute.Suspend )
                {
                    Succece = false;
                    break;
                }

                //通信中にする
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            }
            else
            {
                break;
            }
        }

        // Closes the connection message shown before the loop or after the last retry.
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

        if ( Succece )
        {
            //成功時
            Finish();
        }
        else
        {
            // Reached only when the error flow returned Suspend.
            Error();
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Friends the cancel.
    /// </summary>
    /// <param name="Num">Number.</param>
    /// <param name="Finish">Finish.</param>
    //--------------------------------------------------
    public void FriendCancel( int Num, Handler Finish )
    {
        // Unlike request and apply, this takes only a Finish callback, so callers cannot tell
        // failure from success.
        this.StartCoroutine( FriendCancelCoroutine( Num, Finish ) );
    }

    //--------------------------------------------------
    /// <summary>
    /// Friends the cancel coroutine.
    /// </summary>
    /// <returns>The cancel coroutine.</returns>
    /// <param name="Num">Number.</param>
    /// <param name="Finish">Finish.</param>
    //--------------------------------------------------
    IEnumerator FriendCancelCoroutine( int Num, Handler Finish )
    {
        bool Loop = true;
        FriendRejectRequestPost Post = new FriendRejectRequestPost();
        // Num is sent as a UserFriendsNumber in a reject request.
        Post.SetUserFriendsNumber( Num );
        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
        int error;
        while ( true )
        {
            Loop = true;
            error = (int)ErrorCode.NONE;
            AbstractManager<APIManager>.GetInstance().FriendRejectRequest(
                ( FriendRejectRequestReceived receive ) =>
                {
                    Loop = false;
                },
                ( int e ) =>
                {
                    error = e;
                    Loop = false;
                },
                Post
            );

            while ( Loop )
            {
                yield return 0;
            }

            //エラーチェック
            if ( error != (int)ErrorCode.NONE )
            {

                //通信中を消す
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                bool error_end_flg = true;
                ErrorExecute retry = ErrorExecute.None;

                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( error, ( ErrorExecute x ) =>
                {
                    retry = x;
                    error_end_flg = false;
                } );

                while ( error_end_flg )
                {
                    yield return 0;
                }

                if ( retry == ErrorExecute.BackToTitle )
                {
                    yield break;
                }

                if ( retry == ErrorExecute.Suspend )
                {
                    // Suspend leaves the loop and still reaches Finish below.
                    break;
                }

                //通信中にする
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            }
            else
            {
                break;
            }
        }
        //通信中を消す
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

        //コールバック
        Finish();
    }

    //--------------------------------------------------
    /// <summary>
    /// Searchs the friend.
    /// </summary>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    public void SearchFriend( Handler Finish, HandlerINT Error )
    {
        // Cleared first so a caller reading SearchFriendValue after either path never sees an
        // earlier search's result.
        FriendSearchValue = null;

        // Searching for the player's own open ID skips the server and calls Finish synchronously.
        // AlreadyFiledFlg and AlreadyFiledNum keep whatever the previous search set.
        if ( SearchFriendID == AbstractManager<PlayerInfoManager>.GetInstance().MyOpenUserID )
        {
            ThisFriendIDFlg = true;
            Finish();
        }
        else
        {
            // The flag is cleared before the coroutine starts, so it is already false while the
            // request is in flight.
            ThisFriendIDFlg = false;
            this.StartCoroutine( SearchFriendCoroutine( Finish, Error ) );
        }
        
    }

    //--------------------------------------------------
    /// <summary>
    /// Searchs the friend coroutine.
    /// </summary>
    /// <returns>The friend coroutine.</returns>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    IEnumerator SearchFriendCoroutine( Handler Finish, HandlerINT Error )
    {
        // Reset before the request so a failed or empty search reports no pending-request match.
        AlreadyFiledNum = -1;
        FriendRequestFlg = false;

        bool Loop = true;
        UserSearchPost Post = new UserSearchPost();
        Post.SetOpenUniqueId( SearchFriendID );
        UserSearchReceived Value = null;
        int errornum = (int)ErrorCode.NONE;

        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

        // Sent once with no retry loop; any error code goes straight to the Error callback.
        AbstractManager<APIManager>.GetInstance().UserSearch(
            ( UserSearchReceived recive ) =>
            {
                Value = recive;
                Loop = false;
            },
            ( int a ) =>
            {
                errornum = a;
                Loop = false;
            },
            Post
        );

        while ( Loop )
        {
            yield return 0;
        }

        //通信中を消す
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

        // The raw error code is handed to the caller instead of going through ErrorCheck.
        if ( errornum != (int)ErrorCode.NONE )
        {
            Error( errornum );
        }
        else
        {
            // A successful response without MergeUserStatus still calls Finish with
            // FriendSearchValue null, so callers must null-check SearchFriendValue.
            if ( Value != null && Value.MergeUserStatus != null )
            { 
                FriendSearchValue = new FriendHelperStatusModel( SearchFriendID, Value.MergeUserStatus );
                // Needs FriendFiledList, which exists only after a friend list fetch. For example,
                // if FriendFiledList holds an entry with UserID 500 and UserNumber 12, finding
                // user 500 sets the flag true and AlreadyFiledNum to 12.
                AlreadyFiledFlg = FriendFiledCheck( FriendSearchValue.UserID, out AlreadyFiledNum );
            }

            //コールバック
            Finish();
        }
    }

    public FriendHelperStatusModel SearchFriendValue()
    {
        return FriendSearchValue;
    }

    public bool GetFriendRequestFlg()
    {
        return FriendRequestFlg;
    }


    public bool GetFriendAlreadyFiledFlg()
    {
        return AlreadyFiledFlg;
    }

    public bool GetThisFriendIDFlg()
    {
        return ThisFriendIDFlg;
    }

    public int GetFriendAlreadyFiledNum()
    {
        return AlreadyFiledNum;
    }

    //--------------------------------------------------
    /// <summary>
    /// Sets the select friend.
    /// </summary>
    /// <param name="Num">Number.</param>
    //--------------------------------------------------
    public void SetSelectFriend( int Num )
    {
        // Num is a UserNumber. The lookup uses FriendDict and stores null when no friend has that
        // number.
        selectFriendNum = Num;
        SelectViewFriendStatus = GetFriendStatusForNumber( selectFriendNum );
    }

    public void SetSelectFriend_Application(int Num)
    {
        // Marks that the selection came from FriendFiledList rather than the friend dictionary, so
        // SelectFriendNum no longer names a friend.
        selectFriendNum = -1;
        SelectViewFriendStatus = GetFriendStatusForNumber_Application(Num);
    }

    public FriendHelperStatusModel GetSelectFriendStatus()
    {
        return SelectViewFriendStatus;
    }

	//--------------------------------------------------
	/// <summary>
	/// Gets the friend status for number.
	/// </summary>
	/// <returns>The friend status for number.</returns>
	/// <param name="Num">Number.</param>
	//--------------------------------------------------
	public FriendHelperStatusModel GetFriendStatusForNumber( int Num )
    {
        FriendHelperStatusModel Model = null;

        // Needs FriendDict, which exists only after a friend list fetch; a missing key gives null.
        if (FriendDict.ContainsKey(Num))
        {
            Model = FriendDict[Num];
        }

        return Model;
    }

    public FriendHelperStatusModel GetFriendStatusForNumber_Application(int Num)
    {
        FriendHelperStatusModel Model = null;

        // Linear search by UserNumber over the pending list, returning the first match or null.
        for (int i = 0; i < FriendFiledList.Count; i++)
        {
            if (FriendFiledList[i].UserNumber == Num)
            {
                Model = FriendFiledList[i];
                break;
            }
        }

        return Model;
    }

    //--------------------------------------------------
    /// <summary>
    /// Selects the friend favorite.
    /// </summary>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    public void SelectFriendFavorite( Handler Finish, HandlerINT Error )
    {
        // Needs a prior SetSelectFriend or SetSelectFriend_Application that found a model, because
        // Model is used without a null check. The change is made only in memory with no server
        // call, and Error is never invoked.
        FriendHelperStatusModel Model = GetSelectFriendStatus();
        Model.SetFavorite( true );
        //コールバック
        Finish();
    }

    //--------------------------------------------------
    /// <summary>
    /// Selects the friend favorite clear.
    /// </summary>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    public void SelectFriendFavoriteClear( Handler Finish, HandlerINT Error )
    {
        // Same preconditions as SelectFriendFavorite; the flag is cleared on the shared model, so
        // the arrays already handed out reflect it too.
        FriendHelperStatusModel Model = GetSelectFriendStatus();
        Model.SetFavorite( false );
        //コールバック
        Finish();
    }

    //--------------------------------------------------
    /// <summary>
    /// Selects the friend delete.
    /// </summary>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    public void SelectFriendDelete( Handler Finish, HandlerINT Error )
    {
        this.StartCoroutine( FriendDeleteCoroutine( Finish, Error ) );
    }

    //--------------------------------------------------
    /// <summary>
    /// Friends the delete coroutine.
    /// </summary>
    /// <returns>The delete coroutine.</returns>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    //--------------------------------------------------
    IEnumerator FriendDeleteCoroutine( Handler Finish, HandlerINT Error )
    {
        bool Loop = true;
        FriendRemovePost Post = new FriendRemovePost();
        // Sends the number stored by SetSelectFriend. There is no connection message or retry
        // loop, and the local lists are not changed here.
        Post.SetUserFriendsNumber( selectFriendNum );

        int errornum = (int)ErrorCode.NONE;

        AbstractManager<APIManager>.GetInstance().FriendRemove(
            ( FriendRemoveReceived receive ) =>
            {
                Loop = false;
            },
            ( int a ) =>
            {
                Loop = false;
                errornum = a;
            },
            Post
        );

        while ( Loop )
        {
            yield return 0;
        }

        if ( errornum != (int)ErrorCode.NONE )
        {
            // The raw error code is handed to the caller without going through ErrorCheck.
            Error( errornum );
        }
        else
        {
            //コールバック
            Finish();
        }
    }

	//--------------------------------------------------
	/// <summary>
	/// Sets the helper.
	/// </summary>
	/// <returns><c>true</c>, if helper was set, <c>false</c> otherwise.</returns>
	/// <param name="Num">Number.</param>
	//--------------------------------------------------
	public bool SetHelper( int Num )
    {
        // The index is stored before the lookup, so it keeps its value even when this returns
        // false.
        SelectHelperNum = Num;
        SelectHelperModel = GetHelper( Num );

        if (SelectHelperModel == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Stores the given model as is and leaves SelectHelperNum unchanged.
    /// </summary>
    public void SetHelper(FriendHelperStatusModel helper)
    {
        SelectHelperModel = helper;
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the friend list connect.
    /// </summary>
    //--------------------------------------------------
    public void GetFriendListConnect( Handler Finish )
    {
        // Same one-at-a-time guard as GetHelperListConnect, using CoroutineData2.
        if ( CoroutineData2 != null )
        {
            return;
        }

        CoroutineData2 = this.StartCoroutine( GetFriendListConnectCoroutine( delegate ()
        {
            CoroutineData2 = null;

            Finish();
        } ) );
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the friend list connect coroutine.
    /// </summary>
    /// <returns>The friend list connect coroutine.</returns>
    //--------------------------------------------------
    IEnumerator GetFriendListConnectCoroutine( Handler Finish )
    {
        //初期化
        if ( FriendList != null )
        {
            //ネットワーク上からフレンドリストが消えてる可能性があるため、Saveを通して初期化する
            AbstractManager<NewGameManager>.GetInstance().SavePlayerInfo();
            // The save runs before the lists are cleared.
            FriendList.Clear();
            FriendDict.Clear();
        }
        else
        {
            // The list and dictionary are created together, so code that finds FriendList non-null
            // can assume FriendDict exists.
            FriendList = new List<FriendHelperStatusModel>();
            FriendDict = new Dictionary<int, FriendHelperStatusModel>();
        }

        if ( FriendFiledList != null )
        {
            // All three lists are emptied before the request, so readers see empty lists until the
            // response is stored.
            FriendFiledList.Clear();
        }
        else
        {
            FriendFiledList = new List<FriendHelperStatusModel>();
        }

        if ( FriendNowFiledList != null )
        {
            FriendNowFiledList.Clear();
        }
        else
        {
            FriendNowFiledList = new List<FriendHelperStatusModel>();
        }

        //ローカルで管理するお気に入りのフレンドを取得しておく
        int[] FriendFavoIDs = AbstractManager<NewGameManager>.GetInstance().SaveFilePlayerInfo.FavoriteUserID;
        // The saved favorite IDs are copied into a list for Contains checks; they are matched
        // against UserID, not UserNumber.
        List<int> FavoIDList = new List<int>(FriendFavoIDs);

        //通信中にする
        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

        // Stays null if no attempt succeeded, and then the lists stay empty.
        FriendGetListReceived Data = null;
        FriendGetListPost Post = new FriendGetListPost();
        bool Loop;
        int error;

        // Retries until success or a Suspend result; BackToTitle ends the coroutine without
        // Finish, leaving CoroutineData2 set.
        while ( true )
        {
            Loop = true;
            error = (int)ErrorCode.NONE;
            AbstractManager<APIManager>.GetInstance().FriendGetList(
                ( FriendGetListReceived receive ) =>
                {
                    Data = receive;
                    Loop = false;
                },
                ( int a ) =>
                {
                    error = a;
                    Loop = false;
                },
                Post
            );

            while ( Loop )
            {
                yield return 0;
            }

            //エラーチェック
            if ( error != (int)ErrorCode.NONE )
            {
                //通信中を消す
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                ErrorExecute retry = ErrorExecute.None;
                bool endflg = true;

                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( error, ( ErrorExecute x ) =>
                {
                    retry = x;
                    endflg = false;
                } );

                while ( endflg )
                {
                    yield return 0;
                }

                if ( retry == ErrorExecute.BackToTitle )
                {
                    yield break;
                }

                if ( retry == ErrorExecute.Suspend )
                {
                    // Suspend falls through with Data null, so Finish runs with all three lists
                    // empty.
                    break;
                }

                //通信中にする
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            }
            else
            {
                break;
            }
        }

        //通信中を消す
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

        //データ格納
        if ( Data != null )
        {
            // Each record goes to exactly one list according to its StatusType.
            for ( int i = 0; i < Data.MergeUserFriends.Length; i++ )
            {
                // For example, a FRIEND record becomes a model with FriendFlg true in FriendList
                // and FriendDict, an OWN_FILED record goes to FriendFiledList, and any other
                // status goes to FriendNowFiledList, both of the latter with FriendFlg false.
                if( Data.MergeUserFriends[i].StatusType == (int)FRIEND_STATUS_TYPE.FRIEND )
                {
                    FriendHelperStatusModel AddModel = new FriendHelperStatusModel( Data.MergeUserFriends[i], true );
                    // Restores the locally saved favorite mark, since the server record carries
                    // none.
                    if ( FavoIDList.Contains( AddModel.UserID ) )
                    {
                        AddModel.SetFavorite( true );
                    }
                    FriendList.Add( AddModel );
                    // A repeated UserNumber makes Dictionary.Add throw, which ends the coroutine
                    // before Finish.
                    FriendDict.Add( AddModel.UserNumber, AddModel );
                }
                else if( Data.MergeUserFriends[i].StatusType == (int)FRIEND_STATUS_TYPE.OWN_FILED )
                {
                    FriendFiledList.Add( new FriendHelperStatusModel( Data.MergeUserFriends[i], false ) );
                }
                else
                {
                    FriendNowFiledList.Add( new FriendHelperStatusModel( Data.MergeUserFriends[i], false ) );
                }
            }
        }

        //コールバック
        Finish();
    }

	//--------------------------------------------------
	/// <summary>
	/// Gets the friend.
	/// </summary>
	/// <returns>The friend.</returns>
	/// <param name="num">Number.</param>
	//--------------------------------------------------
	public FriendHelperStatusModel GetFriend( int num )
    {
        // Linear search by UserNumber; it finds the same model that a FriendDict lookup would.
        if ( FriendList != null )
        {
            for ( int i = 0; i < FriendList.Count; i++ )
            {
                if ( FriendList[i].UserNumber == num )
                {
                    return FriendList[i];
                }
            }
        }

        return null;
    }

	//--------------------------------------------------
	/// <summary>
	/// Gets the friend list.
	/// </summary>
	/// <returns>The friend list.</returns>
	//--------------------------------------------------
	public FriendHelperStatusModel[] GetFriendList()
    {
        if ( FriendList != null )
        {
            // Sorting here also commits any staged sort attribute, so a SortCancel after this call
            // no longer restores the earlier order choice.
            SortStart();

            // The array is new but shares the model objects, so SetFavorite on an element changes
            // the stored friend.
            return FriendList.ToArray();
        }

        return null;
    }

    public FriendHelperStatusModel[] GetFriendFiledList()
    {
        if ( FriendFiledList != null )
        {
            SortStart();

            return FriendFiledList.ToArray();
        }

        return null;
    }

    public int FriendFiledCount()
    {
        // Needs a prior friend list fetch, since FriendFiledList is used without a null check.
        return FriendFiledList.Count;
    }

    /// <summary>
    /// Matches on UserID, the master ID, and reports the matching entry's UserNumber through Num; a
    /// miss returns false with Num at -1.
    /// </summary>
    private bool FriendFiledCheck( int ID, out int Num )
    {
        Num = -1;

        for ( int i = 0; i < FriendFiledList.Count; i++ )
        {
            if ( FriendFiledList[i].UserID == ID )
            {
                Num = FriendFiledList[i].UserNumber;
                return true;
            }
        }

        return false;
    }

	//--------------------------------------------------
	/// <summary>
	/// Gets the helper list.
	/// </summary>
	/// <returns>The helper list.</returns>
	//--------------------------------------------------
	public FriendHelperStatusModel[] GetHelperList()
    {
        if ( HelperList != null )
        {
            // SortStart sorts all three lists, not only the helper list returned here.
            SortStart();

            return HelperList.ToArray();
        }

        return null;
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the favorite friend list.
    /// </summary>
    /// <returns>The favorite friend list.</returns>
    //--------------------------------------------------
    public int[] GetFavoriteFriendList()
    {
        // Collects the UserIDs of favorite friends in current FriendList order, returning an empty
        // array rather than null when no list exists.
        List<int> view_User_list = new List<int>();

        if ( FriendList != null )
        {
            for ( int i = 0; i < FriendList.Count; i ++ )
            {
                if ( FriendList[i].Favorite )
                {
                    view_User_list.Add( FriendList[i].UserID );
                }
            }
        }

        return view_User_list.ToArray();
    }

    //--------------------------------------------------
    /// <summary>
    /// Sets the sort attribute.
    /// </summary>
    /// <param name="sortAttribute">Sort attribute.</param>
    //--------------------------------------------------
    public void SetSortAttribute( FriendListComparer.FriendSortAttribute sortAttribute )
    {
        // Only stages the choice; nothing is reordered until SortStart runs.
        nowFriendSortAttribute_Dummy = sortAttribute;
    }

    //--------------------------------------------------
    /// <summary>
    /// Sorts the start.
    /// </summary>
    //--------------------------------------------------
    public void SortStart()
    {
        // Commits the staged attribute first so all three lists below are sorted by the same rule.
        nowFriendSortAttribute = nowFriendSortAttribute_Dummy;

        if ( FriendList != null )
        {
            // Each list gets its own comparer instance built from the committed attribute.
            FriendList.Sort( new FriendListComparer( nowFriendSortAttribute ) );
        }

        if ( HelperList != null )
        {
            HelperList.Sort( new FriendListComparer( nowFriendSortAttribute ) );
        }

        if ( FriendFiledList != null )
        {
            FriendFiledList.Sort( new FriendListComparer( nowFriendSortAttribute ) );
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Sorts the cancel.
    /// </summary>
    //--------------------------------------------------
    public void SortCancel()
    {
        // Discards a staged choice by copying the active attribute back over it.
        nowFriendSortAttribute_Dummy = nowFriendSortAttribute;
    }

    //--------------------------------------------------
    /// <summary>
    /// Destroies the event.
    /// </summary>
    //--------------------------------------------------
    public void DestroyEvent()
    {
        // Only the two list fetches are stopped; request, apply, cancel, search and delete
        // coroutines are not tracked. A stopped fetch never calls its Finish.
        if ( CoroutineData1 != null )
        {
            this.StopCoroutine( CoroutineData1 );
            CoroutineData1 = null;
        }

        if ( CoroutineData2 != null )
        {
            this.StopCoroutine( CoroutineData2 );
            CoroutineData2 = null;
        }
    }
}

//--------------------------------------------------
/// <summary>
/// FriendHelperStatusModel
/// </summary>
//--------------------------------------------------
public class FriendHelperStatusModel
{
    /// <summary>
    /// Number of days at or above which LastLoginForNowTime stops giving an exact count.
    /// </summary>
    private const int A_WEEK_DAYS = 7;  //１週間の日数

    /// <summary>
    /// Every property reads through this object, and GetInfo returns it directly, so outside
    /// changes to it show in the model.
    /// </summary>
    private FriendHelperStatusInfo Info;

    /// <summary>
    /// Builds a model from a helper list entry. Callers must ensure MainUserUnit is non-null,
    /// because it is read without a check.
    /// </summary>
    public FriendHelperStatusModel( CHelperList HelperInfo )
    {
        Info = new FriendHelperStatusInfo();

        Info.UserNumber = HelperInfo.UserFriendNumber;
        Info.UserID = HelperInfo.UserMastersId;
        // Names are kept as the bytes from NameEncode and decoded on every read of Name.
        Info.Name = HeapEncryptionMasnager.NameEncode( HelperInfo.UserName );
        Info.UserRank = HelperInfo.Rank;
        // Only an IsFriend value of exactly 1 counts as a friend; any other value gives false.
        Info.FriendFlg = ( HelperInfo.IsFriend == 1 );
        Info.BondsPoint = HelperInfo.GetBondsPoint;

        //メインユニット
        Info.MainUnitMasterID = 2611;
        // These defaults stay in place when MonsterCheck rejects the helper's main unit ID.
        Info.MainUnitLevel = 30;
        Info.MainUnitHPPlus = 0;
        Info.MainUnitATKPlus = 0;
        Info.MainUnitRecoveryPlus = 0;
        Info.MainActiveSkillLv = 1;

        // When the check passes, all main unit fields are copied together, so defaults and server
        // values are never mixed.
        if (AbstractManager<MonsterDefineManager>.GetInstance().MonsterCheck(HelperInfo.MainUserUnit.UnitMastersID))
        {
            Info.MainUnitMasterID = HelperInfo.MainUserUnit.UnitMastersID;
            Info.MainUnitLevel = HelperInfo.MainUserUnit.Level;
            Info.MainUnitHPPlus = HelperInfo.MainUserUnit.PlusHP;
            Info.MainUnitATKPlus = HelperInfo.MainUserUnit.PlusATK;
            Info.MainUnitRecoveryPlus = HelperInfo.MainUserUnit.PlusRCV;
            Info.MainActiveSkillLv = HelperInfo.MainUserUnit.ActiveSkillLv;
        }

        //サブユニット
        Info.SubUnitMasterID = -1;
        // A sub unit master ID of -1 means no sub unit; it stays so when SubUserUnit is null or
        // its ID is 0.
        Info.SubUnitLevel = 0;
        Info.SubUnitHPPlus = 0;
        Info.SubUnitATKPlus = 0;
        Info.SubUnitRecoveryPlus = 0;

        if ( HelperInfo.SubUserUnit != null )
        {
            int ID = HelperInfo.SubUserUnit.UnitMastersID;

            // An ID of 0 is treated the same as a missing sub unit.
            if ( ID != 0 )
            {
                Info.SubUnitMasterID = ID;
                Info.SubUnitLevel = HelperInfo.SubUserUnit.Level;
                Info.SubUnitHPPlus = HelperInfo.SubUserUnit.PlusHP;
                Info.SubUnitATKPlus = HelperInfo.SubUserUnit.PlusATK;
                Info.SubUnitRecoveryPlus = HelperInfo.SubUserUnit.PlusRCV;
            }
        }

        // Helpers are given the NOT status whatever their IsFriend value says.
        Info.FriendState = (int)FRIEND_STATUS_TYPE.NOT;
        // Helper entries carry no open ID, so a fixed string is stored.
        Info.OpenUserID = "0";

        Info.LastLoginTime = HelperInfo.LastActionDatetime;
    }

    /// <summary>
    /// Builds a model from a friend list record. FriendFlg comes from the caller, which passes true
    /// only for FRIEND records; plus values are zero, skill level is 1, and there is no sub unit.
    /// </summary>
    public FriendHelperStatusModel( CMergeUserFriends FriendInfo, bool FriendFlg )
    {
        Info = new FriendHelperStatusInfo();

        Info.UserNumber = FriendInfo.UserFriendsNumber;
        Info.UserID = FriendInfo.FriendUserMastersId;
        Info.OpenUserID = FriendInfo.OpenUniqueId;
        Info.Name = HeapEncryptionMasnager.NameEncode( FriendInfo.Name );
        Info.UserRank = FriendInfo.Rank;
        Info.FriendFlg = FriendFlg;
        Info.BondsPoint = 0;

        //メインユニット
        Info.MainUnitMasterID = FriendInfo.UnitMastersId;
        Info.MainUnitLevel = FriendInfo.UserUnitsLevel;
        Info.MainUnitHPPlus = 0;
        Info.MainUnitATKPlus = 0;
        Info.MainUnitRecoveryPlus = 0;
        Info.MainActiveSkillLv = 1;

        //サブユニット
        Info.SubUnitMasterID = -1;
        Info.SubUnitLevel = 0;
        Info.SubUnitHPPlus = 0;
        Info.SubUnitATKPlus = 0;
        Info.SubUnitRecoveryPlus = 0;

        // Keeps the raw server StatusType, so FriendState can differ from FriendFlg.
        Info.FriendState = FriendInfo.StatusType;

        Info.LastLoginTime = FriendInfo.LastActionDatetime;
    }

    /// <summary>
    /// Builds a model from a search result. UserNumber is 0 because the record carries no friend
    /// number, and MainUserUnit is read without a null check.
    /// </summary>
    public FriendHelperStatusModel( string OpenID, CMergeUserStatus FriendInfo )
    {
        Info = new FriendHelperStatusInfo();

        Info.UserNumber = 0;
        Info.UserID = FriendInfo.UserMastersId;
        Info.OpenUserID = OpenID;
        Info.Name = HeapEncryptionMasnager.NameEncode( FriendInfo.UserName );
        Info.UserRank = FriendInfo.Rank;
        Info.FriendFlg = ( FriendInfo.IsFriend == 1 );
        Info.BondsPoint = 0;

        //メインユニット
        Info.MainUnitMasterID = FriendInfo.MainUserUnit.UnitMastersID;
        Info.MainUnitLevel = FriendInfo.MainUserUnit.Level;
        Info.MainUnitHPPlus = FriendInfo.MainUserUnit.PlusHP;
        Info.MainUnitATKPlus = FriendInfo.MainUserUnit.PlusATK;
        Info.MainUnitRecoveryPlus = FriendInfo.MainUserUnit.PlusRCV;
        Info.MainActiveSkillLv = FriendInfo.MainUserUnit.ActiveSkillLv;

        //サブユニット
        Info.SubUnitMasterID = -1;
        Info.SubUnitLevel = 0;
        Info.SubUnitHPPlus = 0;
        Info.SubUnitATKPlus = 0;
        Info.SubUnitRecoveryPlus = 0;

        Info.FriendState = 0;

        // Set to the current server time, so LastLoginForNowTime on a fresh search result gives
        // the seconds form.
        Info.LastLoginTime = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
    }

    //--------------------------------------------------
    /// <summary>
    /// Initializes a new instance of the <see cref="FriendHelperStatusModel"/> class.
    /// </summary>
    /// <param name="SetModel">Set model.</param>
    //--------------------------------------------------
    public FriendHelperStatusModel( FriendHelperStatusInfo SetModel )
    {
        // Shares the given info object; changes through either reference show in both.
        Info = SetModel;
    }

    //--------------------------------------------------
    /// <summary>
    /// Initializes a new instance of the <see cref="FriendHelperStatusModel"/> class that 何もフレンドが選択されていない時に、一つ目にだした百地先生
    /// </summary>
    //--------------------------------------------------
	public FriendHelperStatusModel( int num )
    {
        // Only 0 is handled. For any other value Info stays null and every property read fails.
        if ( num == 0 )
        {
            if ( Info == null )
            {
                Info = new FriendHelperStatusInfo();
            }

            Info.UserID = 0;
            // The literal is encoded the same way as server names so the Name property decodes it
            // like any other.
            Info.Name = HeapEncryptionMasnager.NameEncode( "百地先生" );
            Info.UserRank = 5;
            Info.FriendFlg = true;
            Info.BondsPoint = 0;

            //メインユニット
            Info.MainUnitMasterID = 8311;
            Info.MainUnitLevel = 50;
            Info.MainUnitHPPlus = 0;
            Info.MainUnitATKPlus = 0;
            Info.MainUnitRecoveryPlus = 0;
            Info.SubUnitMasterID = -1;
            Info.SubUnitLevel = 0;
            Info.SubUnitHPPlus = 0;
            Info.SubUnitATKPlus = 0;
            Info.SubUnitRecoveryPlus = 0;
            Info.MainActiveSkillLv = 1;
            Info.FriendState = (int)FRIEND_STATUS_TYPE.NOT;
            Info.UserNumber = 0;

            Info.LastLoginTime = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
            // Backdated one hour from server time; read right away, span.Days is 0 and span.Hours
            // is 1, so LastLoginForNowTime gives the hours form.
            Info.LastLoginTime = Info.LastLoginTime.AddHours(-1);
        }
	}

    //--------------------------------------------------
    /// <summary>
    /// Gets the user number.
    /// </summary>
    /// <value>The user number.</value>
    //--------------------------------------------------
    public int UserNumber
    {
        get
        {
            return Info.UserNumber;
        }
    }

	//--------------------------------------------------
	/// <summary>
	/// Gets the user I.
	/// </summary>
	/// <value>The user I.</value>
	//--------------------------------------------------
	public int UserID
    {
        get
        {
            return Info.UserID;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the identifier of the open user.
    /// </summary>
    /// <value>The open user I.</value>
    //--------------------------------------------------
    public string OpenUserID
    {
        get
        {
            return Info.OpenUserID;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <value>The name.</value>
    //--------------------------------------------------
    public string Name
    {
        get
        {
            // Decoded on every read; the stored bytes are never replaced with plain text.
            return HeapEncryptionMasnager.NameDecrypt( Info.Name );
        }
    }

	//--------------------------------------------------
	/// <summary>
	/// Gets the user rank.
	/// </summary>
	/// <value>The user rank.</value>
	//--------------------------------------------------
	public int UserRank
    {
        get
        {
            return Info.UserRank;
        }
    }
    
    //--------------------------------------------------
    /// <summary>
    /// Gets the friend flg.
    /// </summary>
    /// <value>The friend flg.</value>
    //--------------------------------------------------
    public bool FriendFlg
    {
        get
        {
            return Info.FriendFlg;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the bonds point.
    /// </summary>
    /// <value>The bonds point.</value>
    //--------------------------------------------------
    public int BondsPoint
    {
        get
        {
            return Info.BondsPoint;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the main unit master I.
    /// </summary>
    /// <value>The main unit master I.</value>
    //--------------------------------------------------
    public int MainUnitMasterID
    {
        get
        {
            return Info.MainUnitMasterID;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the main unit level.
    /// </summary>
    /// <value>The main unit level.</value>
    //--------------------------------------------------
    public int MainUnitLevel
    {
        get
        {
            return Info.MainUnitLevel;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the main unit H P plus.
    /// </summary>
    /// <value>The main unit H P plus.</value>
    //--------------------------------------------------
    public int MainUnitHPPlus
    {
        get
        {
            return Info.MainUnitHPPlus;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the main unit T K plus.
    /// </summary>
    /// <value>The main unit T K plus.</value>
    //--------------------------------------------------
    public int MainUnitATKPlus
    {
        get
        {
            return Info.MainUnitATKPlus;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the main unit recovery plus.
    /// </summary>
    /// <value>The main unit recovery plus.</value>
    //--------------------------------------------------
    public int MainUnitRecoveryPlus
    {
        get
        {
            return Info.MainUnitRecoveryPlus;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the main active skill lv.
    /// </summary>
    /// <value>The main active skill lv.</value>
    //--------------------------------------------------
    public int MainActiveSkillLv
    {
        get
        {
            return Info.MainActiveSkillLv;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the sub unit master I.
    /// </summary>
    /// <value>The sub unit master I.</value>
    //--------------------------------------------------
    public int SubUnitMasterID
    {
        get
        {
            return Info.SubUnitMasterID;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the sub unit level.
    /// </summary>
    /// <value>The sub unit level.</value>
    //--------------------------------------------------
    public int SubUnitLevel
    {
        get
        {
            return Info.SubUnitLevel;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the sub unit H P plus.
    /// </summary>
    /// <value>The sub unit H P plus.</value>
    //--------------------------------------------------
    public int SubUnitHPPlus
    {
        get
        {
            return Info.SubUnitHPPlus;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the sub unit T K plus.
    /// </summary>
    /// <value>The sub unit T K plus.</value>
    //--------------------------------------------------
    public int SubUnitATKPlus
    {
        get
        {
            return Info.SubUnitATKPlus;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the sub unit recovery plus.
    /// </summary>
    /// <value>The sub unit recovery plus.</value>
    //--------------------------------------------------
    public int SubUnitRecoveryPlus
    {
        get
        {
            return Info.SubUnitRecoveryPlus;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the state of the friend.
    /// </summary>
    /// <value>The state of the friend.</value>
    //--------------------------------------------------
    public int FriendState
    {
        get
        {
            return Info.FriendState;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the last login time.
    /// </summary>
    /// <value>The last login time.</value>
    //--------------------------------------------------
    public DateTime LastLoginTime
    {
        get
        {
            return Info.LastLoginTime;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets a value indicating whether this <see cref="FriendHelperStatusModel"/> is favorite.
    /// </summary>
    /// <value><c>true</c> if favorite; otherwise, <c>false</c>.</value>
    //--------------------------------------------------
    public bool Favorite
    {
        get
        {
            // False unless SetFavorite set it, since the info object starts with the bool default.
            return Info.Favorite;
        }
    }

    //--------------------------------------------------
    /// <summary>
    /// Sets the favorite.
    /// </summary>
    /// <param name="favo">If set to <c>true</c> favo.</param>
    //--------------------------------------------------
    public void SetFavorite( bool favo )
    {
        // Writes into the shared info object, so every holder of this model or its info sees the
        // change.
        Info.Favorite = favo;
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the info.
    /// </summary>
    /// <returns>The info.</returns>
    //--------------------------------------------------
    public FriendHelperStatusInfo GetInfo()
    {
        // Returns the live object, not a copy.
        return Info;
    }

    //--------------------------------------------------
    /// <summary>
    /// Lasts the login for now time.
    /// </summary>
    /// <returns>The login for now time.</returns>
    //--------------------------------------------------
    public string LastLoginForNowTime()
    {
        // Reports only the largest nonzero unit. For example, 2 days 5 hours gives the days form
        // with 2, 0 days 3 hours 10 minutes gives the hours form with 3, and 6 days 23 hours still
        // gives 6 days.
        string time_str = string.Empty;

        // Server time minus last login. If the login time is later than server time, the
        // components are zero or negative, so the seconds form is produced with that value.
        TimeSpan span = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime - LastLoginTime;

        // From 7 whole days upward a fixed week-or-more string is returned instead of a count.
        if ( span.Days < A_WEEK_DAYS )
        {
            if ( span.Days > 0 )
            {
                time_str = span.Days + "日前";
            }
            else if ( span.Hours > 0 )
            {
                time_str = span.Hours + "時間前";
            }
            else if ( span.Minutes > 0 )
            {
                time_str = span.Minutes + "分前";
            }
            else
            {
                time_str = span.Seconds + "秒前";
            }
        }
        else
        {
            time_str = "1週間以上前";
        }

        return time_str;
    }

    //--------------------------------------------------
    /// <summary>
    /// Gets the type of the friend.
    /// </summary>
    /// <returns>The friend type.</returns>
    //--------------------------------------------------
    public string GetFriendType()
    {
        // Uses the stored FriendFlg, so helpers marked by IsFriend == 1 and FRIEND records get the
        // friend label.
        return GetFriendTypeLocal( Info.FriendFlg );
    }

    /// <summary>
    /// Returns one of two fixed labels chosen only by the flag passed in, not by the model's own
    /// state.
    /// </summary>
    public string GetFriendTypeLocal(bool FriendFlg )
    {
        if ( FriendFlg )
        {
            return "フレンド";
        }
        else
        {
            return "旅人";
        }
    }
}

/// <summary>
/// Plain mutable record behind FriendHelperStatusModel. The model's constructors fill it, and its
/// getters and SetFavorite read and write these public fields.
/// </summary>
public class FriendHelperStatusInfo
{
    /// <summary>
    /// The friend-relation number used as the FriendDict key and sent in permit, reject and remove
    /// requests; 0 for search results and the placeholder.
    /// </summary>
    public int UserNumber;
    /// <summary>
    /// The user's master ID, matched against saved favorite IDs and by FriendFiledCheck.
    /// </summary>
    public int UserID;
    public string OpenUserID;
    /// <summary>
    /// Holds the NameEncode output, not readable text.
    /// </summary>
    public Byte[] Name;
    public int UserRank;
    public bool FriendFlg;
    public int BondsPoint;
    public int MainUnitMasterID;
    public int MainUnitLevel;
    public int MainUnitHPPlus;
    public int MainUnitATKPlus;
    public int MainUnitRecoveryPlus;
    public int MainActiveSkillLv;
    /// <summary>
    /// -1 when the user has no sub unit.
    /// </summary>
    public int SubUnitMasterID;
    public int SubUnitLevel;
    public int SubUnitHPPlus;
    public int SubUnitATKPlus;
    public int SubUnitRecoveryPlus;
    /// <summary>
    /// A FRIEND_STATUS_TYPE value stored as int; search results use 0.
    /// </summary>
    public int FriendState;
    public DateTime LastLoginTime;
    /// <summary>
    /// Not filled by any constructor; only SetFavorite changes it.
    /// </summary>
    public bool Favorite;
}
