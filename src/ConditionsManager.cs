/*
 * Gathers checks on player state: unit box capacity, stone balance, money and quest stamina. Each
 * check comes as a static or plain query and, where a dialog may be needed, as a coroutine wrapper
 * started on this manager. The wrappers read current values from BoxManager, PlayerInfoManager and
 * QuestManager and show a message when the check fails. They then wait one frame at a time on a
 * local flag that the dialog's callback clears, and only after that report through the caller's
 * callbacks. Results may therefore arrive frames later, and some callbacks fire only on certain
 * branches.
 */
using UnityEngine;
using System.Collections;

public class ConditionsManager : AbstractManager<ConditionsManager>
{
    /// <summary>
    /// 持てる上限の確認をコールチン経由せず通常通りに使いたいならこのメンバを使う
    /// </summary>
    /// <returns>上限を超えていたらtrue</returns>
    public static bool IsLimitOverUnitBox()
    {
        // The comparison is strictly greater: with 100 held and a maximum of 100, the box is not
        // over.
        return AbstractManager<BoxManager>.GetInstance().NowBoxMonsterCount > AbstractManager<BoxManager>.GetInstance().BoxMaxMonsterCount;
    }

    /// <summary>
    /// 持てる上限の確認を行い,オーバーしていたらメッセージを表示してbool(true=オーバー中)を返してくれる
    /// </summary>
    public void IsLimitOverUnitBox(HandlerBoolean Finish)
    {
        StartCoroutine(IsLimitOverUnitBoxCoroutine(Finish));
    }
    IEnumerator IsLimitOverUnitBoxCoroutine(HandlerBoolean Finish)
    {
        // When not over, no yield happens, so Finish(false) runs at once inside the StartCoroutine
        // call made by the public method.
        bool isOver = IsLimitOverUnitBox();    //基本的には超えていたらtrue
        if (isOver)
        {
            //発生したらエラーメッセージを出力し、返却させる
            bool message_loop = true;
            AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("quest_unit_max", 0,
            (int answer) =>
            {
                message_loop = false;
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            });
            // Waits until the message callback clears the flag and closes the window, then reports
            // Finish(true).
            while (message_loop) { yield return 0; }
        }
        //コールバックを呼び出す
        Finish(isOver);
    }

    /// <summary>
    /// 確保倉庫にモンスターあふれ確認を行った後、特定の文言のエラーメッセージを表示させる。
    /// </summary>
    public void IsPermissionLimitOverUnitBox(string mes_group, int mes_id, int addValue, HandlerBoolean Finish)
    {
        StartCoroutine(IsPermissionLimitOverUnitBoxCoroutine(mes_group, mes_id, addValue, Finish));
    }
    /// <summary>
    /// Unlike the plain box check, the threshold here includes UserCardExceed. An over result shows
    /// the caller's message first, then opens the unit-max extra view and waits for its completion
    /// callback before Finish(true).
    /// </summary>
    IEnumerator IsPermissionLimitOverUnitBoxCoroutine(string mes_group, int mes_id, int addValue, HandlerBoolean Finish)
    {
        int overCount;
        bool isOver = IsPermissionLimitOverUnitBox(addValue, out overCount);    //基本的には超えていたらtrue
        if (isOver)
        {
            //発生したらエラーメッセージを出力し、返却させる
            bool message_loop = true;
            AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage(mes_group, mes_id, (int answer) =>
            {
                message_loop = false;
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            });
            while (message_loop) { yield return 0; }

            // The same flag is reused for the second wait and must be set back to true before the
            // screen transition starts.
            message_loop = true;
            //モンスター管理画面を出す
            //魔法陣を経由しないコンディションではモード毎に専用の管理画面を出力して返却させる
            AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransEvent(null,
                HomeFactory.HomeScreenType.ExtraView,
                (int)HomeFactory.ExtraView.UnitMax,
                -1,
                null,
                true,
                () =>
                {
                    message_loop = false;
                });
            while (message_loop) { yield return 0; }
        }
        //コールバックを呼び出す
        Finish(isOver);
    }

    /// <summary>
    /// 確保倉庫のオーバー加算を用いたunitMaxの確認を直接返して使いませんか？
    /// </summary>
    public static bool IsPermissionLimitOverUnitBox(int addValue)
    {
        int overCount;
        bool isOver = IsPermissionLimitOverUnitBox(addValue, out overCount);    //基本的には超えていたらtrue
        // Discards the over count and keeps only its sign.
        return isOver;
    }
    /// <summary>
    /// 確保倉庫のオーバー加算を用いたunitMaxの確認を直接返して使いませんか？おまけでオーバー数も返しますよ(通常の持てるモンスター数を超えていて、確保数を含めても溢れているとき正値が返る)
    /// </summary>
    public static bool IsPermissionLimitOverUnitBox(int addValue, out int overNum)
    {
        // Example: 95 held, addValue 10, BoxMaxMonsterCount 100 and UserCardExceed 5 give overNum
        // 0, which is not over. With addValue 11, overNum is 1 and the result is true. overNum is
        // negative when there is room left.
        int NowMax = AbstractManager<BoxManager>.GetInstance().NowBoxMonsterCount;
        int BoxMax = AbstractManager<BoxManager>.GetInstance().BoxMaxMonsterCount;
        BoxMax += AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters().UserCardExceed;
        overNum = ((NowMax + addValue) - BoxMax);
        return overNum > 0;
    }

    /// <summary>
    /// Result always receives whether the balance covers consume. Finish is called only when it
    /// does not: either directly after a declined dialog, or by the map move after an accepted one.
    /// When the balance is enough, this method never invokes Finish.
    /// </summary>
    public void CanPaymentStone(bool all, int consume, HandlerBoolean Result, Handler Finish)
    {
        bool res = false;
        if (all)
        {
            res = CanPaymentStone_All(consume);
        }
        else
        {
            res = CanPaymentStone_Toll(consume);
        }
        // 加盟石が足りない場合はエラーメッセージ「加盟石が足りません」を出力
        StartCoroutine(CanPaymentStoneCoroutine(res, consume, Result, Finish));
    }

    IEnumerator CanPaymentStoneCoroutine(bool can, int consume, HandlerBoolean Result, Handler Finish)
    {
        int answer = 0;
        bool callFinish = false;
        if (!can)
        {
            //message Check
            bool message_loop = true;
            // Answer 1 accepts the offer to go to the map; any other value is treated as
            // declining.
            AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("hiishi_missing_outgame", 0, (int x) =>
            {
                answer = x;
                message_loop = false;
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            });
            while (message_loop) { yield return 0; }
            //1==YES 0==NO
            if (answer == 1)
            {
                //マップに遷移して、Finishの呼び出しは遷移側に任せる
                callFinish = false;
                HomeInnerScreenManager manager = AbstractManager<HomeInnerScreenManager>.GetInstance();
                int baseTrans = 1;
                // After the fishing finish view the map move argument is 0; from every other
                // screen it is 1.
                if (manager.GetScreenType() == HomeFactory.HomeScreenType.ExtraView &&
                    manager.GetStateID() == (int)HomeFactory.ExtraView.FishingFinish)
                {
                    //釣り終了後であれば、釣り画面のあるマップに戻す
                    baseTrans = 0;
                }
                else
                {
                    //普通の画面ではクエスト画面に戻す
                    baseTrans = 1;
                }
                // Finish is handed to the map move as its completion callback, while Result(false)
                // below runs as soon as the move has been requested.
                manager.CommandExec(HomeFactory.HomeScreenType.none,
                 00,
                (int)HomeFactory.HomeScreenEvent.MapMove, new int[] { baseTrans }, null, Finish);
            }
            else
            {
                callFinish = true;
            }
        }
        // Result runs after any dialog has closed, and before Finish on the declined branch.
        Result(can);
        if (callFinish) { Finish(); }
    }

    /// <summary>
    /// 指定の課金＋無料霊晶が足りているかどうかを返してくれます
    /// </summary>
    public static bool CanPaymentStone_All(int consume)
    {
        // Compares against the combined balance MyStone_All; equality counts as enough.
        return AbstractManager<PlayerInfoManager>.GetInstance().MyStone_All >= consume;
    }

    /// <summary>
    /// 指定の課金霊晶が足りているかどうかを返してくれます
    /// </summary>
    public static bool CanPaymentStone_Toll(int consume)
    {
        // Compares only the MyStone_Toll balance, so free stones do not count here.
        return AbstractManager<PlayerInfoManager>.GetInstance().MyStone_Toll >= consume;
    }

    /// <summary>
    /// スタミナが足りていない場合、放置で使用可能なら実行するクエスト用の画面遷移を返します。
    /// スタミナが足りていて先行して進めるならそのままFinishがtrueで返してきます
    /// </summary>
    public void CheckDungeonStamina(HandlerBoolean Finish, Handler Transition)
    {
        StartCoroutine(CheckDungeonStaminaCoroutine(Finish, Transition));
    }
    IEnumerator CheckDungeonStaminaCoroutine(HandlerBoolean Finish, Handler Transition)
    {
        // Available stamina adds RecoverStamina to MyStamina. Example: 5 held plus 2 recoverable
        // against a cost of 10 is short, and with MaxStamina 50 the recovery offer is shown.
        int staminaStatus = AbstractManager<PlayerInfoManager>.GetInstance().MyStamina+AbstractManager<PlayerInfoManager>.GetInstance().RecoverStamina;
        int qID = AbstractManager<QuestManager>.GetInstance().GetMasterID();
        int pointerStamina = 0;
 
        // The cost comes from the main stage table for Main worlds. For any other world it comes
        // from the event stage table, looked up by the current event section.
        if (AbstractManager<QuestManager>.GetInstance().GetNowDugeonType() == QuestManager.WorldType.Main)
            pointerStamina = AbstractManager<QuestManager>.GetInstance().GetStageInfo(qID).UseStaminaCount;
        else{
            int type = AbstractManager<QuestManager>.GetInstance().GetNowEventSectionID;
            pointerStamina = AbstractManager<QuestManager>.GetInstance().GetEventStageInfo(type , qID).UseStaminaCount;
        }
        
        int UseStoneCount = AbstractManager<PlayerInfoManager>.GetInstance().StaminaRecoveryStone;
        // When stamina suffices, the method only calls Finish(true) and never Transition. Every
        // other outcome calls Finish(false), and Transition is called or passed on.
        int MaxStamina = AbstractManager<PlayerInfoManager>.GetInstance().MaxStamina;
        
		//クエストの利用スタミナと所持スタミナを比較
        if (staminaStatus < pointerStamina)
        {
            // A cost above MaxStamina cannot be met even by a full recovery, so only the shortage
            // message is shown.
            if (MaxStamina < pointerStamina)
            {
                //スタミナ全回復をしてもクエストに挑戦できない場合、スタミナ不足を告げて終了させる
                bool loop = true;
                AbstractManager<DialogMessageManager>.GetInstance().Message_StaminaOver(()=>{
                    loop = false;
                    return;
                });
                while (loop) yield return 0;
                Finish(false);
                Transition();
            }
            else
            {
                //放置部への遷移を進める

                //霊晶の消費を伝える
                int ans = 0;
                bool loop = true;
                // The first callback means accept (ans 1) and the second means decline (ans 0).
                AbstractManager<DialogMessageManager>.GetInstance().Message_StaminaChage(UseStoneCount, ()=>{ ans = 1; loop = false; return;} , ()=>{ ans = 0; loop = false; return;});
                while (loop) yield return 0;
                if (ans == 1)
                {
                    // All
                    int NowHaveStoneCount = AbstractManager<PlayerInfoManager>.GetInstance().MyStone_All;
                    // Affordability is checked against MyStone_All, the same combined balance that
                    // CanPaymentStone_All uses.
                    if (NowHaveStoneCount < UseStoneCount)
                    {
                        //RetryかHomeのダイアログを表示させる
                        ans = 0;
                        loop = true;
                        AbstractManager<DialogMessageManager>.GetInstance().Message_NotEnoughStone(() => {
                            ans = 1;
                            loop = false;
                            return;
                        }, () => {
                            ans = 0;
                            loop = false;
                            return;
                        });
                        while (loop) yield return 0;
                        if (ans == 1)
                        {
                            //リトライを選んだのでショップへ遷移させる
                            loop = true;
                            // Transition is passed as the completion callback of the move to map 1
                            // instead of being called here.
                            AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.none,
                                00,
                                (int)HomeFactory.HomeScreenEvent.MapMove, new int[] { 1 }, null, Transition);
                            Finish(false);
                        }
                        else
                        {
                            //ホームへ返却させる
                            Finish(false);
                            Transition();
                        }
                    }
                    else
                    {
                        //放置部での消費なので、コールしてここで待機させる
                        while (true)
                        {
                            // Sends the recovery request repeatedly until it succeeds or the error
                            // dialog returns BackToTitle or Cancel. Any other ErrorExecute value,
                            // including Retry, sends it again.
                            AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                            loop = true;
                            int error = 0;

                            QuestRecoveryStaminaPost post = new QuestRecoveryStaminaPost();
                            QuestRecoveryStaminaReceived Value = null;
                            AbstractManager<APIManager>.GetInstance().QuestRecoveryStamina((QuestRecoveryStaminaReceived receive) => {
                                Value = receive;
                                loop = false;
                            },
                            (int e) =>
                            {
                                error = e;
                                loop = false;
                            }, post);
                            while (loop) yield return 0;

                            // The connection window is closed before the outcome is inspected, on
                            // success and on failure alike.
                            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                            // A null response counts as a failure even when no error code was
                            // delivered.
                            if (error != 0 || Value == null)
                            {
                                ErrorExecute retry = ErrorExecute.None;
                                bool e_loop = true;
                                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error,
                                    (ErrorExecute x) => {
                                        retry = x;
                                        e_loop = false;
                                    });
                                while (e_loop) yield return 0;

                                if (retry == ErrorExecute.BackToTitle)
                                {
                                    Finish(false);
                                    Transition();
                                    yield break;
                                }
                                if (retry == ErrorExecute.Retry)
                                {
                                    continue;
                                }
                                if (retry == ErrorExecute.Cancel)
                                {
                                    // Cancel leaves the loop after reporting back like the other exits.
                                    Finish(false);
                                    Transition();
                                    break;
                                }
                            }
                            else
                            {
                                //通信結果受け取り用
                                AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(Value.UserStatus);
                                AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone(Value.UserStone);
                                //ステ更
                                loop = true;
                                // By now the local user status and stone values have been replaced
                                // from the response. The status view refresh is awaited before the
                                // recovery message is shown.
                                AbstractManager<HomeInnerScreenManager>.GetInstance().PlayerStatusViewUpdate(()=>{
                                    loop = false;
                                });
                                while (loop) yield return 0;

                                //回復完了を伝えてからトランジションを返す
                                loop = true;
                                AbstractManager<DialogMessageManager>.GetInstance().Message_StaminaRecover(()=>{

                                    loop = false;
                                });

                                while (loop) yield return 0;
                                // Finish reports false even after a successful recovery, and the
                                // caller continues through Transition.
                                Finish(false);
                                Transition();
                                break;
                            }
                        }
                    }
                }
                else
                {
                    //クエスト画面へ返却させる
                    Finish(false);
                    Transition();
                }
            }
        }
        else
        {
            //クエスト画面に遷移させる
            Finish(true);
        }
    }
    /// <summary>
    /// 指定の金額所持してるかを返してくれます
    /// </summary>
    public bool CanPaymentMoney(int consume)
    {
        // Returns true when MyMoney exactly equals consume, because the comparison is >=.
        return AbstractManager<PlayerInfoManager>.GetInstance().MyMoney >= consume;
    }

}
