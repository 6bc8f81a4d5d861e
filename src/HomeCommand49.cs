/*
 * Expands the monster box by one step in exchange for stones. kind[0] picks the branch: 0 runs the
 * confirm-and-buy coroutine on the model, and any other value just closes the popup. The coroutine
 * compares the current box capacity with the master maximum and asks for confirmation. It then
 * checks the stone balance and calls the expand API in a retry loop. On success it stores the
 * returned user and stone data, refreshes the screen and reports the new capacity. Each step waits
 * on a callback flag that is polled once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeCommand49 : HomeCommandBase
{
	// ボックス拡張.
	private enum Answer
	{
		Yes = 0,
		No,
	}

	public HomeCommand49()
	{
	}

	public override int ID
	{
		get
		{
			return (48);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int sel = kind[0]; // : 処理Ｎｏ(int).( 0:YESNO, 1:キャンセル. )

		if (sel == 0)
		{ // YESNO
			model.StartCoroutine(ExecCoroutine(Finish));
		}
		else
		{ // キャンセル
			AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(Finish);
		}
	}

	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool wait = true;
		bool viewRefresh = false; // 表示更新.

		int now_box_count = AbstractManager<BoxManager>.GetInstance().BoxMaxMonsterCount;

		// 定数取得.
		ConstantMasters constMaster = AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters();

		// Equal values mean the box is already at the cap, so only the limit message is shown
		// before Finish.
		if (now_box_count != constMaster.UserCardMax)
		{
			int answer = (int)(Answer.Yes);

			// The trailing arguments fill the confirm text: stone cost, increment, current
			// capacity and capacity after expansion. For example, 100 slots with an increment of 5
			// shows 100 and 105.
			AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("box_expand_confirm", 0, x =>
			{
				answer = x;
				wait = false;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			},
				constMaster.SpendStoneInventoryExtension, constMaster.UserUnitIncremental, now_box_count, now_box_count + constMaster.UserUnitIncremental);
			while (wait) { yield return 0; }

			// ウィンドウ閉じる.
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

			// The purchase path runs only when the callback returned 1, the value of Answer.No;
			// any other answer ends the command through Finish below.
			if (answer == (int)(Answer.No))
			{
				bool excess = true;

				// 必要ストーン数取得.
				wait = true;
				// CanPaymentStone reports through b whether the cost can be paid, and it is also
				// handed Finish.
				AbstractManager<ConditionsManager>.GetInstance().CanPaymentStone(true, constMaster.SpendStoneInventoryExtension, b =>
				{
					excess = b;
					wait = false;
				}, Finish);
				while (wait) { yield return 0; }

				// 所持ストーンを超えていない.
				if( excess == true ) { 
					
					// 接続メッセージ.
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

					// 通信.
					UnitExpandBoxReceived received;

					while (true)
					{
						// received is reset on each pass so a response left from an earlier
						// attempt is never read as success.
						received = null;

						UnitExpandBoxPost post = new UnitExpandBoxPost();

						int error = 0;
						wait = true;
						AbstractManager<APIManager>.GetInstance().UnitExpandBox(r =>
						{
							received = r;
							wait = false;
						}, e =>
						{
							error = e;
							wait = false;
						}, post);
						while (wait) { yield return 0; }

						// Success needs both a zero error code and a response object.
						if (error == 0 && received != null)
						{
							// 取得したユーザーデータを格納、反映する.
							AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(received.UserStatus);
							// 取得したストーン情報を格納、反映する.
							AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone(received.UserStone);

							viewRefresh = true;
							break;
						}
						else
						{
							// 通信ウィンドウ閉じる.
							AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

							bool e_loop = true;

							ErrorExecute retry = ErrorExecute.None;

							// ErrorCheck decides the next step. BackToTitle leaves the coroutine
							// without calling Finish, None stops retrying with no refresh, and any
							// other result loops again after the connection message is shown
							// again.
							AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, x =>
							{
								retry = x;
								e_loop = false;
							});
							while (e_loop) { yield return 0; }

							// エラーによってタイトルに戻る受け取りの場合は処理しない.
							if (retry == ErrorExecute.BackToTitle)
							{
								yield break;
							}

							// リトライしない.
							if (retry == ErrorExecute.None)
							{
								viewRefresh = false;
								break;
							}
						}

						// 通信.
						AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
					}

					// ウィンドウ閉じる.
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

					if (viewRefresh)
					{
						// 表示更新.
						wait = true;
						AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, () =>
						{
							wait = false;
						}, true);
						while (wait) { yield return 0; }

						// 成功メッセージ.
						wait = true;
						// BoxMaxMonsterCount is read again here, after InitializeUserData has
						// stored the response and the view has been refreshed.
						AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("box_count", 0, x =>
						{
							wait = false;
							AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
						}, AbstractManager<BoxManager>.GetInstance().BoxMaxMonsterCount);
						while (wait) { yield return 0; }
					}

					// イベント終了.
					Finish();
				}
			}
			else
			{
				Finish();
			}
		}
		else
		{
			// 上限値に達している.

			// メッセージ表示.
			AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("box_limit",0, x =>
			{
				wait = false;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			});
			while (wait) { yield return 0; }
			
			// イベント終了.
			Finish();
		}
	}
}
