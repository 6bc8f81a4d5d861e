/*
 * Moves to the running event quest behind a black screen. It fades out, switches the base screen
 * to Quest, issues the event-quest force-jump as an inner transition, fades back in, then calls
 * Finish. Each step waits in the coroutine for its callback, so steps never overlap and the jump
 * happens while the screen is black.
 */
using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// イベント開催中遷移処理
/// </summary>
public class HomeCommand123 : HomeCommandBase
{

	/// <summary>
	/// コマンド種類ID
	/// </summary>
	/// <value>The I.</value>
	public override int ID { get { return 122; } }

	/// <summary>
	/// 実行
	/// </summary>
	/// <param name="model">Model.</param>
	/// <param name="kind">Kind.</param>
	/// <param name="type">Type.</param>
	/// <param name="StateID">State I.</param>
	/// <param name="CallButton">Call button.</param>
	/// <param name="Finish">Finish.</param>
	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine (TransEventAreaCoroutine (Finish));
	}
		

	/// <summary>
	/// イベント開催中に遷移する
	/// </summary>
	/// <returns>The event area coroutine.</returns>
	/// <param name="Finish">Finish.</param>
	private IEnumerator TransEventAreaCoroutine(Handler Finish){
        
		Boolean loop = true;
        
		AbstractManager<FadeManager>.GetInstance().StartFadeOut (Color.black, FadeManager.FadeSpeed.Fast, new Handler (() => {
			loop = false;
		}));
        
		while (loop) {
			yield return 0;
		}
        
		// The shared loop flag is reset before every step; left false, the next wait loop would
		// exit at once.
		loop = true;
        
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeBaseTransEvent (HomeFactory.HomeScreenType.Quest, 0, new Handler (() => {
			loop = false;
		}), true);

		while (loop) {
			yield return 0;
		}
        
		loop = true;
        
		// Unlike the other transitions in these commands, the state slot is -1 and the command
		// type goes in the fourth argument, with an empty kind array.
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransEvent (null, HomeFactory.HomeScreenType.none, -1, (int)HomeFactory.HomeCommandType.CommandHomeMenu_EventQuestForceJump, new int[]{ }, true, new Handler (() => {
			loop = false;
		}));
        
		while (loop) {
			yield return 0;
		}
        
		loop = true;
        
		AbstractManager<FadeManager>.GetInstance().StartFadeIn (Color.black, FadeManager.FadeSpeed.Fast, new Handler (() => {
			loop = false;
		}));
        
		while (loop) {
			yield return 0;
		}

		Finish.Invoke ();
	}

}
