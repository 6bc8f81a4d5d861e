/*
 * Closes the current home window as a coroutine sequence. It runs the screen's close action first.
 * Unless that action declines to close, it then runs popup closing and the after-close step in
 * parallel, followed by a connection check. Finish runs at the end either way.
 */
using System.Collections;
using System.Collections.Generic;

public class HomeCommand03 : HomeCommandBase
{
    public override int ID {
        get {
            return (int)Command_ID.WINDOW_CLOSE;
        }
    }//ID

    /// <summary>
    /// コマンドカテゴリ3の処理を行う予約
    /// </summary>
    /// <param name="model"></param>
    /// <param name="kind"></param>
    /// <param name="Finish"></param>
    public override void Exec(
        HomeInnerModel model,
        int[] kind,
        HomeFactory.HomeScreenType type,
        int StateID,
        tk2dButton CallButton,
        Handler Finish)
    {
        // Exec returns at once; the close work runs on CoroutineObject.
        CoroutineObject.StartCoroutine(CloseCoroutine(type, StateID, Finish));
    }

    private IEnumerator CloseCoroutine(
        HomeFactory.HomeScreenType type,
        int StateID,
        Handler Finish
    )
    {
        bool CloseLoop = true;
        bool NoClose = false;
        //まずは今のウィンドウを閉じる処理を行う
        AbstractManager<HomeInnerScreenManager>.GetInstance().NowScreenCloseAction(
            delegate {CloseLoop = false;},//終わったらループ停止
            delegate {
                //画面閉じない時
                CloseLoop = false;NoClose = true;
            }
        );
        // Either callback ends the wait; the second also marks that the screen stays open.
        while (CloseLoop) { yield return 0; }
        if (!NoClose)
        {
            //次の画面の前処理
            bool loop =  true;
            AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(
                delegate{loop = false;}
            );

            bool loop2 = true;
            AbstractManager<HomeInnerScreenManager>.GetInstance().NowScreenCloseAfterAction(
                type,
                StateID,
                delegate{loop2 = false;}
            );
            // Both steps are started before waiting, so they can run at the same time.
            while(loop || loop2){yield return 0;}
            loop = true;
            // The loop flag is reused here; both the success and the error callback release it,
            // and the result code is ignored.
            AbstractManager<HomeConnectManager>.GetInstance().HomeConnectCheck_CloseWindow(
                false, type, StateID,
                delegate
                {
                    loop = false;
                },
                delegate(int result)
                {
                    loop = false;
                });
            while (loop) { yield return 0; }
        }
        Finish();
    }

}//HomeCommand03
