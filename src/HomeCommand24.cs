/*
 * Sells the monsters selected in the sale manager after a chain of confirmation dialogs. Exec
 * starts the coroutine only when at least one monster is selected. The coroutine asks for a
 * general confirmation first. It adds extra ones when any selected monster has rarity 3 or more,
 * or a positive HP, ATK or REC plus value. Any refusal skips the sale and goes straight to Finish.
 * Otherwise it repeats the sale request as the error dialog directs, then resets the sale state,
 * refreshes the view and shows a completion dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeCommand24 : HomeCommandBase
{
    private enum TextType
    {
        RareText,
    }

    public HomeCommand24()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.BUTTON_MONSTER_SALE);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        if (AbstractManager<SaleManager>.GetInstance().SelectCount > 0)
        {
            model.StartCoroutine(SaleConnectCoroutine(Finish));
        }
        else
        {
            Finish();
        }
    }

    private IEnumerator SaleConnectCoroutine(Handler Finish)
    {
        bool loop = true;
        // Question holds each dialog's answer. The first callback of each dialog means yes and the
        // second means no.
        bool Question = true;

        // 売却確認
        AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSell(AbstractManager<SaleManager>.GetInstance().TotalMoney, AbstractManager<SaleManager>.GetInstance().TotalTradePoint, () =>
        {
            Question = true;
            loop = false;
        }, () =>
        {
            Question = false;
            loop = false;
        });

        while (loop) { yield return 0; }

        if (Question)
        {
            int error = 0;

            // IDs of the selected boxes. Each is resolved through BoxManager to read its plus
            // values and rarity.
            int[] ID = AbstractManager<SaleManager>.GetInstance().GetNowSelectBoxIDArray();

            bool Plus = false;
            bool Rare3 = false;
            for (int i = 0; i < ID.Length; i++)
            {   // プラスがあるかチェック
                MonsterStatusInfo Info = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(ID[i]).MonsterStatus;
                // Once a plus value is found, this check is skipped for the remaining monsters,
                // while the rarity check still runs for every one.
                if (Plus == false)
                {
                    if (Info.HPPlus > 0 || Info.ATKPlus > 0 || Info.RECPlus > 0)
                    {
                        Plus = true;
                    }
                }
                if (Info.baseStatus.Rare >= 3) { Rare3 = true; }
            }

            // Reset to yes so that the sale goes ahead when neither extra check applies.
            Question = true;
            if (Plus || Rare3)
            {
                // The rarity warning comes first. The plus warning is shown only if that warning
                // was accepted or never needed.
                if (Rare3)
                {
                    loop = true;
                    AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSellCheckRare(() =>
                    {
                        Question = true;
                        loop = false;
                    }, () =>
                    {
                        Question = false;
                        loop = false;
                    });

                    while (loop) { yield return 0; }
                }

                if (Question && Plus)
                {
                    loop = true;
                    AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSellCheckPlus(() =>
                    {
                        Question = true;
                        loop = false;
                    }, () =>
                    {
                        Question = false;
                        loop = false;
                    });

                    while (loop) { yield return 0; }
                }
            }

            if (Question)
            {
                // The connecting window opens once here and again before each retry. It is closed
                // on an error and after the loop.
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

                while (true)
                {
                    // error is reset on each attempt so that a success after a failed try ends the
                    // loop.
                    error = 0;
                    loop = true;

                    // 売却処理
                    AbstractManager<SaleManager>.GetInstance().SaleConnect(
                        () =>
                    {
                        loop = false;
                    },
                        (err) =>
                    {
                        loop = false;
                        error = err;
                    });

                    while (loop) { yield return 0; }

                    if (error != 0)
                    {   // エラー

                        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                        ErrorExecute retry = ErrorExecute.None;
                        bool e_loop = true;

                        AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, (x) =>
                        {
                            retry = x;
                            e_loop = false;
                        });

                        while (e_loop) { yield return 0; }

                        // BackToTitle ends the coroutine without calling Finish.
                        if (retry == ErrorExecute.BackToTitle)
                        {   // タイトルへ
                            yield break;
                        }
                        else if (retry == ErrorExecute.None)
                        {   // はじめから
                            // An ErrorExecute.None result leaves the retry loop. It goes on to the
                            // same reset, refresh and completion dialog that follow a success.
                            break;
                        }
                        else
                        {   // リトライ
                            // Any other result reopens the connecting window and sends the request
                            // again.
                            AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                // The selection is reinitialised before the refresh, so the view rebuilds without
                // the sold monsters selected.
                AbstractManager<SaleManager>.GetInstance().SaleInit(false);
                AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true);

                loop = true;
                AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSellFinish(() =>
                {
                    loop = false;
                });

                while (loop) { yield return 0; }
            }
        }
        Finish();
    }
}
