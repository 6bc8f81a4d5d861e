/*
 * Checks the player's tutorial progress before entering the gacha base screen. Once TutorialType
 * has reached TT_SALE or later, it transitions to the gacha screen and calls Finish from the
 * transition callback. Otherwise it shows the element_close system message and waits until the
 * message callback clears the flag and closes the window. It then calls Finish. Exec only starts
 * the coroutine on the model.
 */
using UnityEngine;
using System.Collections;


//イベントガチャへの遷移ボタン
public class HomeCommand33 : HomeCommandBase
{
    public HomeCommand33()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.USER_TUTORIAL_CHECK);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        model.StartCoroutine(TransitionCheckCoroutine(Finish));
    }

    private IEnumerator TransitionCheckCoroutine(Handler Finish)
    {
        bool wait = false;

        // チュートリアル：投稿ガチャ,10条件,ガチャチュートリアル
        if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType >= (int)SceneManagerNotTutorialHome.SystemTutorialTypeNumber.TT_SALE)
        {//クリア済み
            // On this path Finish is not called by the coroutine itself; the transition callback
            // calls it.
            commandEvent.HomeInnerTransEvent(
                null,
                HomeFactory.HomeScreenType.Gatya,
                (int)HomeCommandFactory.HomeStateId.GATYA_BASE,
                -1,
                null,
                true,
                ()=>{
                    Finish();
                }
            );
        }
        else
        {
            wait = true;
            // The callback both clears the wait flag and closes the window, so the coroutine only
            // has to poll the flag before calling Finish.
            HandlerINT callbackFunc = (x) => {
                wait = false;
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            };
            AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("element_close",0,callbackFunc);

            while (wait) { yield return 0; }
            Finish();
        }
    }
}
