/*
 * Shows player-facing dialogs and reports the player's choice back through handlers. Public
 * methods fetch text by group type or key from SystemMessageManager and pass it to private
 * starters, each of which launches a coroutine. The coroutine opens a SimpleWindowManager window
 * and yields frame by frame until the button callback clears a local flag; it then usually closes
 * the window and runs the caller's handler. ErrorCheck routes an error code to one of four error
 * coroutines, and each stores its decision in Execution before passing it to the caller's
 * HandlerError. The maintenance path shows the text stored by SetResErrorMessage, so that call has
 * to come first.
 */
using UnityEngine;
using System.Collections;

public class DialogMessageManager : AbstractManager<DialogMessageManager>
{
    public DialogMessageManager()
    {

    }
    /// <summary>
    /// Outcome of the latest error dialog. ErrorCheck resets it to None at once, and the chosen
    /// coroutine sets it only after the player dismisses the window, so reading it before the
    /// HandlerError callback fires gives None rather than the final decision.
    /// </summary>
    public ErrorExecute Execution { get; private set; }
    /// <summary>
    /// Server-supplied text shown as-is by the maintenance dialog; it keeps its previous value
    /// until SetResErrorMessage is called again.
    /// </summary>
    private string resErrorMessage;

#region システムメッセージ

    //通信開始
    public void Message_Connection()
    {
        // Group ConnectMessage, index 0, with no handlers, so nothing runs when the window is
        // dismissed.
        SystemMessage(SystemMessageManager.GroupType.ConnectMessage, 0);
    }
    //データダウンロード
    public void Message_Download()
    {
        // Opens the window directly instead of through a coroutine: a bare true is passed where
        // other calls give a button type and callback, so nothing in this method waits on or
        // closes this window.
        SystemMessage mes = GetInstance<SystemMessageManager>().GetSystemMessage("data_downloading");
        GetInstance<SimpleWindowManager>().SimpleWindowOpen(
            mes.WindowSize,mes.Text,true);
    }
    //ストレージ容量不足
    public void Message_DownloadStorageOver(Handler Finish)
    {
        SystemMessage(SystemMessageManager.GroupType.storage_Over, 0, Finish);
    }

    //サーバーからのエラーメッセージを保持する
    public void SetResErrorMessage(string msg)
    {
        // Three newlines are appended, e.g. an input of "abc" is stored as "abc\n\n\n"; an empty
        // input stores only the three newlines.
        resErrorMessage = msg + "\n\n\n";
    }

    //エラーチェック
    public void ErrorCheck(int ErrorCode, HandlerError Exec)
    {
        // Reset before dispatch so a value from an earlier error does not linger; the branch below
        // finishes asynchronously and sets the real value later.
        Execution = ErrorExecute.None;
        // Branch order decides the outcome: download errors as classified by ClientCodeDefine are
        // tested first and always end in Retry, the two maintenance codes show the stored server
        // text, an old app version always returns to the title, and every other code takes the
        // generic error flow.
        if (ClientCodeDefine.IsDownloadError(ErrorCode))
        {
            ErrorMessageForceRetry(ErrorCode, Exec);
        }
        else if (ErrorCode == ResCodeDefine.MAINTENANCE || 
                 ErrorCode == ResCodeDefine.MAINTENANCE_EMERGENCY)
        {
            MaintenanceMessage(ErrorCode, Exec);
        }
        else if (ErrorCode == ResCodeDefine.APPLI_OLD_VERSION)
        {
            ApplicationUpdateMessage(ErrorCode, Exec);
        }
        else
        {
            ErrorMessage(ErrorCode, Exec);
        }
    }

    //データダウンロードエラー
    public void Message_DownloadError(Handler Finish)
    {
        SystemMessage(SystemMessageManager.GroupType.download_Faild, 0, Finish);
    }

    //データ通信中
    public void Message_Loading()
    {
        SystemMessage(SystemMessageManager.GroupType.data_Loading, 0);
    }
	
    //リターンの時データをロードするか
    public void Message_ReturnDataLoad(Handler Yes, Handler No)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("restart_continue");
        // DirectMessage_SystemMessage follows the message's own button type: for a yes/no layout
        // result 1 runs Yes and result 0 runs No; if the lookup returned null, Yes runs without
        // any window.
        DirectMessage_SystemMessage(mes, Yes, No);
    }

    //リターンの時中断データが失われた
    public void Message_ReturnSaveBreak(Handler Finish)
    {
        SystemMessage(SystemMessageManager.GroupType.savedata_Loss,0,Finish);
    }

    //リターンの時中断データロードエラーの内容通知
    public void ErrorCheck_ReturnDataLoad(int ErrorCode, Handler End)
    {
        // Only -1 and -2 have their own message; any other code, including 0 or positive values,
        // shows the loss message followed by a second fixed window.
        if (ErrorCode == -1)
        {
            SystemMessage(SystemMessageManager.GroupType.savedata_Loss, 0, End);
        }
        else if (ErrorCode == -2)
        {
            //受注期間中のエラー
            SystemMessage(SystemMessageManager.GroupType.Quest_Period_Over, 0, End);
        }
        else
        {
            // The second window opens only after the first is dismissed, and End runs once, after
            // the second.
            SystemMessage(SystemMessageManager.GroupType.savedata_Loss, 0,
                () => DirectMessage_OkOnly("中断データが破損しています。", 0, End));
        }
    }

    //きえせき精錬
    public void Message_JoinRare3Check(Handler Yes, Handler No)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("synthesis_rere");
        DirectMessage_SystemMessage(mes, Yes, No);
    }

    //モンスター売却
    public void Message_MonsterSell(int money, int point, Handler Yes, Handler No)
    {
        string text = string.Empty;
        SystemMessage msg = GetInstance<SystemMessageManager>()
            .GetSystemMessage("sale_unit_confirmation");
        // The template's {0} receives money and {1} receives point, e.g. a template "Sell for {0}
        // gold and {1} points?" with 300 and 5 reads "Sell for 300 gold and 5 points?".
        text = string.Format(msg.Text, money, point);
        // Only the two yes/no layouts are handled; if the stored button type is anything else, no
        // window opens and neither Yes nor No is called.
        if (msg.ButtonType == ((int)SimpleWindowManager.ButtonType.No_Yes))
        {
            DirectMessage_NoYes(text, msg.WindowSize, Yes, No);
        }
        else if (msg.ButtonType == ((int)SimpleWindowManager.ButtonType.Yes_No))
        {
            DirectMessage_YesNo(text, msg.WindowSize, Yes, No);
        }
    }
    //モンスター売却のレアチェック
    public void Message_MonsterSellCheckRare(Handler han1,Handler han2)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("sale_unit_rare");
        DirectMessage_SystemMessage(mes, han1, han2);
    }
    //進化したモンスターを売却させない。
    public void Message_MonsterSellCheckPlus(Handler han1, Handler han2)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("sale_unit_plus");
        DirectMessage_SystemMessage(mes, han1, han2);
    }

    //モンスター売却終了
    public void Message_MonsterSellFinish(Handler OK)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>()
            .GetSystemMessage("sale_unit_result");
        DirectMessage_SystemMessage(mes, OK);
    }

    //謎の祠クリア報酬表示
    public void Message_TrialClear(string itemName, int num,Handler OK)
    {
        SystemMessage msg = GetInstance<SystemMessageManager>().
            GetSystemMessage("trial_reward");
        // {0} receives the item name and {1} the count.
        string s = string.Format(msg.Text, itemName, num);
        DirectMessage_OkOnly(s, msg.WindowSize, OK);
    }

    //チームが更新されコストオーバー
    public void Message_CostOver(Handler Finish)
    {
        SystemMessage msg = GetInstance<SystemMessageManager>()
            .GetSystemMessage("evolution_team_cost_over");
        DirectMessage_SystemMessage(msg, Finish);
    }

    //モンスター選択エラー
    public void Message_MonsterSetError(int kind, Handler Finish)
    {
        // Only kinds 1 to 3 map to a message; any other value opens nothing and Finish never runs.
        if (kind == 1)
            SystemMessage(SystemMessageManager.GroupType.set_SubOnly, 0, Finish);
        else if (kind == 2)
            SystemMessage(SystemMessageManager.GroupType.set_NullMonster, 0, Finish);
        else if (kind == 3)
            SystemMessage(SystemMessageManager.GroupType.set_CostOver, 0, Finish);
    }

    //編成の中にいません。
    public void Message_NoTeamIn(Handler Finish)
    {
        SystemMessage(SystemMessageManager.GroupType.evolution_NoTeam, 0, Finish);
    }

    //スタミナオーバー
    public void Message_StaminaOver(Handler Yes)
    {
        SystemMessage(SystemMessageManager.GroupType.stamina_OverStage, 0, Yes);
    }

    public void Message_StaminaChage(int kind, Handler Yes, Handler No)
    {
        SystemMessage msg = GetInstance<SystemMessageManager>().
            GetSystemMessage("stamina_lack");
        // kind fills the template's {0} slot, and the window always uses the No/Yes layout,
        // whatever button type the message stores.
        string s = string.Format(msg.Text, kind);
        DirectMessage_NoYes(s, msg.WindowSize, Yes, No);
    }

    public void Message_StaminaRecover(Handler han)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("stamina_recovery");
        DirectMessage_SystemMessage(mes, han);
    }

    //とびきり火石足りない
    public void Message_NotEnoughStone(Handler Yes,Handler No)
    {
        SystemMessage(SystemMessageManager.GroupType.hiishi_Missing, 0, Yes, No);
    }

    /// <summary>
    /// 名前変更確認メッセージ
    /// </summary>
    /// <param name="name"></param>
    /// <param name="Yes"></param>
    /// <param name="No"></param>
    public void Message_UserNameChange(string name, Handler Yes, Handler No)
    {
        SystemMessage msg = GetInstance<SystemMessageManager>()
                        .GetSystemMessage("name_confirmation");
        // Only {0} is filled, with the proposed name; as with the stamina prompt the layout is
        // fixed to No/Yes.
        string txt = string.Format(msg.Text, name);
        DirectMessage_NoYes(txt, msg.WindowSize, Yes, No);
    }

    //アプリケーションを終了しますか
    public void Message_ApplicationQuit(Handler Yes,Handler No)
    {
        SystemMessage(SystemMessageManager.GroupType.application_Exit, 0, Yes, No);
    }

    /// <summary>
    /// データダウンロード確認メッセージ
    /// </summary>
    /// <param name="Yes"></param>
    /// <param name="No"></param>
    public void Message_TitleDataDownloadConfirm(Handler Yes, Handler No)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("data_download_confirmation");
        DirectMessage_SystemMessage(mes, Yes, No);
    }

    /// <summary>
    /// ユーザーが見つからなかった場合のメッセージ
    /// 
    /// </summary>
    /// <param name="kind"></param>
    /// <param name="handle"></param>
    public void Message_FriendNoUsers(int kind, Handler handle)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("friend_no_users", kind);
        DirectMessage_SystemMessage(mes, handle);
    }

    /// <summary>
    /// 既にフレンドである場合のメッセージ
    /// </summary>
    /// <param name="handle"></param>
    public void Message_FriendAlready(Handler handle)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("friend_already");
        DirectMessage_SystemMessage(mes, handle);
    }
    /// <summary>
    /// 承認した場合のメッセージ。
    /// </summary>
    /// <param name="handle"></param>
    public void Message_FriendApply(Handler handle)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("friend_approcal");
        DirectMessage_SystemMessage(mes, handle);
    }

    /// <summary>
    /// リクエストを送信した場合のメッセージ
    /// </summary>
    /// <param name="handle"></param>
    public void Message_FriendRequest(Handler handle)
    {
        SystemMessage mes = GetInstance<SystemMessageManager>().
            GetSystemMessage("friend_request");
        DirectMessage_SystemMessage(mes, handle);
    }
   
#endregion

    //OKのみのメッセージの表示
    private void DirectMessage_OkOnly(string text,int size, Handler Finish)
    {
        // Returns immediately and Finish runs only after the player presses OK, so callers must
        // continue their flow inside Finish; Finish is invoked without a null check.
        StartCoroutine(DirectMessage_OkOnlyCoroutine(text,size, Finish));
    }
    private IEnumerator DirectMessage_OkOnlyCoroutine(string text, int size, Handler Finish)
    {
        // The button callback captures this flag; the loop below yields one frame per pass until
        // the callback clears it.
        bool loop = true;
        GetInstance<SimpleWindowManager>().SimpleWindowOpen(
            size,text,
            SimpleWindowManager.ButtonType.OK_Only,
            no => { loop = false; });
        while (loop)
        {
            yield return 0;
        }
        // The window is closed before Finish runs, so a Finish that opens another dialog starts
        // with no window open.
        GetInstance<SimpleWindowManager>().SimpleWindowClose();
        Finish();
    }

    /// <summary>
    /// はい　いいえのメッセージ表示
    /// </summary>
    /// <param name="text"></param>
    /// <param name="Yes"></param>
    /// <param name="No"></param>
    private void DirectMessage_YesNo(string text,int size, Handler Yes, Handler No)
    {
        StartCoroutine(DirectMessage_YesNoCoroutine(text, size, Yes, No));
    }
    private IEnumerator DirectMessage_YesNoCoroutine(string text,int size, 
        Handler Yes, Handler No)
    {
        bool loop = true;
        int ans = 0;
        GetInstance<SimpleWindowManager>().SimpleWindowOpen(
            size,text,
            SimpleWindowManager.ButtonType.Yes_No,
            no =>
            {
                ans = no;
                loop = false;
            });
        while (loop)
        {
            yield return 0;
        }
        GetInstance<SimpleWindowManager>().SimpleWindowClose();
        // ans is the button index reported by the window: 1 calls Yes, and any other value,
        // including the initial 0, calls No.
        if (ans == 1)
            Yes();
        else
            No();
    }

    /// <summary>
    /// いいえ はいのメッセージ表示
    /// </summary>
    /// <param name="text"></param>
    /// <param name="Yes"></param>
    /// <param name="No"></param>
    private void DirectMessage_NoYes(string text,int size, Handler Yes, Handler No)
    {
        StartCoroutine(DirectMessage_NoYesCoroutine(text, size, Yes, No));
    }
    private IEnumerator DirectMessage_NoYesCoroutine(string text,int size, 
        Handler Yes, Handler No)
    {
        bool loop = true;
        int ans = 0;
        GetInstance<SimpleWindowManager>().SimpleWindowOpen(
            size,text,
            SimpleWindowManager.ButtonType.No_Yes,
            no =>
            {
                ans = no;
                loop = false;
            });
        while (loop)
        {
            yield return 0;
        }
        GetInstance<SimpleWindowManager>().SimpleWindowClose();
        // The mapping is the same as in the Yes/No variant even though the buttons are laid out No
        // first; only the button type passed to SimpleWindowManager differs.
        if (ans == 1)
            Yes();
        else
            No();
    }

    //エラーメッセージ
    private void ErrorMessage(int errorCode,HandlerError Retry)
    {
        // The coroutine shows the ConnectErrorMessage entry whose index is the error code itself.
        StartCoroutine(EroorMessageCoroutine(errorCode,Retry));
    }
    private IEnumerator EroorMessageCoroutine(int errorCode,HandlerError Retry)
    {
        bool loop = true;
        int ans = 0;
        SystemMessageManager.GroupType type = SystemMessageManager.GroupType.ConnectErrorMessage;
        GetInstance<SystemMessageManager>().ShowSystemMessage(type, errorCode,
            no => { ans = no;loop=false; });

        while (loop)
        {
            yield return 0;
        }

        // Codes -2 and ClientCodeDefine.TIME_OLD become Retry at once, skipping the result-type
        // lookup and the window-close calls below.
        if (errorCode == -2 ||
            errorCode == ClientCodeDefine.TIME_OLD)
        {
            Execution = ErrorExecute.Retry;
        }
        else
        {
            SystemMessageManager.MessageResultType t = GetInstance<SystemMessageManager>()
                .GetMessageResultType(type, errorCode);
            // For a two-button message, answer 0 closes the window, switches to the retry title
            // screen and reports BackToTitle; any other answer reports Retry without a close call
            // in this method.
            if (t == SystemMessageManager.MessageResultType.Double)
            {
                if (ans == 0)
                {
                    GetInstance<SimpleWindowManager>().SimpleWindowClose();
                    GetInstance<ScreenManager>().BackToRetryTitleScreen();
                    Execution = ErrorExecute.BackToTitle;
                }
                else
                    Execution = ErrorExecute.Retry;
            }
            else
            {
                GetInstance<SimpleWindowManager>().SimpleWindowClose();
                // For a one-button message the code range decides: -999 through 10000 gives None
                // (e.g. 404 → None), while codes below -999 or from 10001 up give Retry (e.g.
                // 10001 → Retry).
                if (-999 <= errorCode &&
                    errorCode < 10001)
                {
                    Execution = ErrorExecute.None;
                }
                else
                {
                    Execution = ErrorExecute.Retry;
                }
            }
        }
        // Retry receives the value just stored in Execution and is called without a null check.
        Retry(Execution);
    }

    /// <summary>
    /// メンテナンス関連のメッセージの表示。
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="Retry"></param>
    private void MaintenanceMessage(int errorCode, HandlerError Retry)
    {
        StartCoroutine(MaintenanceMessageCoroutine(errorCode, Retry));
    }

    private IEnumerator MaintenanceMessageCoroutine(int errorCode, HandlerError Retry)
    {
        // This path skips SystemMessageManager and opens an OK-only window of size 1 filled with
        // resErrorMessage, so the text depends on an earlier SetResErrorMessage call.
        bool wait = true;
        //メンテナンス情報は直にメッセージ表示。
        GetInstance<SimpleWindowManager>().SimpleWindowOpen(
            1,
            resErrorMessage, SimpleWindowManager.ButtonType.OK_Only, x => { wait = false; });

        while (wait) { yield return 0; }

        GetInstance<SimpleWindowManager>().SimpleWindowClose();

        // On the title screen nothing more happens and None is reported; on any other screen the
        // game first goes back to the retry title screen and reports BackToTitle.
        if (GetInstance<ScreenManager>().NowScreenType == ScreenManager.ScreenType.Title)
        {
            Execution = ErrorExecute.None;
        }
        else
        {
            //メンテナンス情報はタイトルへ戻る。
            GetInstance<ScreenManager>().BackToRetryTitleScreen();
            Execution = ErrorExecute.BackToTitle;
        }

        Retry(Execution);
    }

    /// <summary>
    /// アプリケーションのアップデートを促すメッセージを表示
    /// </summary>
    /// <param name="errorCode"></param>
    /// <param name="Retry"></param>
    private void ApplicationUpdateMessage(int errorCode, HandlerError Retry)
    {
        StartCoroutine(ApplicationUpdateMessageCoroutine(errorCode, Retry));
    }
    private IEnumerator ApplicationUpdateMessageCoroutine(int errorCode, HandlerError Retry)
    {
        bool loop = true;
        int ans = 0;
        SystemMessageManager.GroupType type = SystemMessageManager.GroupType.ConnectErrorMessage;
        GetInstance<SystemMessageManager>().ShowSystemMessage(type, errorCode, 
            no => { ans = no; loop = false; });

        while (loop)
        {
            yield return 0;
        }

        // ans is recorded but never read: every button leads to the same close, return to title
        // and BackToTitle result.
        GetInstance<SimpleWindowManager>().SimpleWindowClose();

        //リトライしたいけど、アプリケーションを終了するくらいしか対処がないので、タイトルにもどす。
        GetInstance<ScreenManager>().BackToRetryTitleScreen();
        Execution = ErrorExecute.BackToTitle;

        Retry(Execution);
    }

    /// <summary>
    /// オフライン
    /// </summary>
    private void ErrorMessageForceRetry(int errorCode, HandlerError Retry)
    {
        StartCoroutine(EroorMessageForceRetryCoroutine(errorCode, Retry));
    }
    private IEnumerator EroorMessageForceRetryCoroutine(int errorCode, HandlerError Retry)
    {
        bool loop = true;
        int ans = 0;

        //メッセージの表示
        SystemMessageManager.GroupType type = SystemMessageManager.GroupType.ConnectErrorMessage;
        GetInstance<SystemMessageManager>().ShowSystemMessage(type, errorCode, 
            no => { ans = no; loop = false; });

        while (loop)
        {
            yield return 0;
        }

        //無条件にリトライ。
        GetInstance<SimpleWindowManager>().SimpleWindowClose();
        Execution = ErrorExecute.Retry;

        Retry(Execution);
    }

    /// <summary>
    /// システムメッセージに表示するメッセージの内容
    /// はい、いいえ、OKのメッセージの表示用
    /// </summary>
    /// <param name="type"></param>
    /// <param name="First">1のときに入る</param>
    /// <param name="Second">0のときに入る</param>
    private void SystemMessage(SystemMessageManager.GroupType type, int num, 
        Handler First = null, Handler Second = null)
    {
        // First and Second default to null and each is null-checked before use, so one-button
        // callers may pass only First.
        StartCoroutine(SystemMessageCoroutine(type, num, First,Second));
    }
    private IEnumerator SystemMessageCoroutine(SystemMessageManager.GroupType type, int num,
        Handler First, Handler Second)
    {
        bool loop = true;
        int ans = 0;

        GetInstance<SystemMessageManager>().ShowSystemMessage(type, num, 
            no => { ans = no; loop = false; });

        while (loop)
        {
            yield return 0;
        }

        // The result type is looked up after dismissal: Double closes the window and dispatches on
        // the answer (1 → First, anything else → Second), Single closes and runs First, and any
        // other type runs First without closing the window here.
        SystemMessageManager.MessageResultType t =
            GetInstance<SystemMessageManager>().GetMessageResultType(type, num);
        if (t == SystemMessageManager.MessageResultType.Double)
        {
            GetInstance<SimpleWindowManager>().SimpleWindowClose();
            if (ans == 1)
            {
                if (First != null)
                    First();
            }
            else
            {
                if (Second != null)
                    Second();
            }
        }
        else if (t == SystemMessageManager.MessageResultType.Single)
        {
            GetInstance<SimpleWindowManager>().SimpleWindowClose();
            if (First != null)
                First();
        }
        else
        {
            if (First != null)
                First();
        }
    }

    private void DirectMessage_SystemMessage(SystemMessage msg,
        Handler handler1, Handler handler2 = null)
    {
        // Uses the button type stored in the message rather than a fixed layout, so the same call
        // yields an OK-only or a yes/no window depending on the message data.
        StartCoroutine(DirectMessage_SystemMessageCoroutine(msg, handler1, handler2));
    }
    private IEnumerator DirectMessage_SystemMessageCoroutine(SystemMessage msg,
        Handler handler1, Handler handler2 = null)
    {
    	//msg が NULL の場合がある
    	if(msg != null) {
	        bool loop = true;
	        int result = 0;
	        SimpleWindowManager.ButtonType btype =
	            (SimpleWindowManager.ButtonType)msg.ButtonType;
	        GetInstance<SimpleWindowManager>().SimpleWindowOpen(msg.WindowSize,
	            msg.Text, btype, no => { result = no; loop = false; });
	
	        while (loop)
	        {
	            yield return 0;
	        }
	        GetInstance<SimpleWindowManager>().SimpleWindowClose();
	
	        // OK_Only runs handler1; for either yes/no layout result 0 runs handler2 and any other
	        // result runs handler1; any other button type closes the window and runs neither
	        // handler.
	        if (btype == SimpleWindowManager.ButtonType.OK_Only)
	        {
	            if (handler1 != null)
	                handler1();
	        }
	        else if (btype == SimpleWindowManager.ButtonType.Yes_No
	            || btype == SimpleWindowManager.ButtonType.No_Yes)
	        {
	            if (result == 0)
	            {
	                if (handler2 != null)
	                    handler2();
	            }
	            else
	            {
	                if (handler1 != null)
	                    handler1();
	            }
	        }
    	} else {
    		// A missing message still lets the flow continue: handler1 runs on the coroutine's
    		// first step with no window shown.
    		if (handler1 != null) {
    			handler1();
    		}
    	}
    }
}
