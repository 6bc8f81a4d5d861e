/*
 * Runs the server calls that must finish before or after a home screen transition, choosing them
 * from the current and next screen type and state number. Each public method only starts a
 * coroutine. The coroutine sets a loop flag, starts a request whose callback clears it, polls once
 * per frame, and then calls Finish or Error. HomeConnectCheck handles ordinary moves, the
 * _SpecialEnd and _CloseWindow variants handle other exit points, and the quest methods refresh
 * quest data. The private Etc methods fetch user data with an error-dialog retry loop and hand the
 * results to PlayerInfoManager and ItemPossessionManager.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class HomeConnectManager : AbstractManager<HomeConnectManager>
{
	public void HomeConnectCheck(bool BaseTrans, HomeFactory.HomeScreenType NowType, int NowStateID, HomeFactory.HomeScreenType NextType, int NextStateID, int[] kind, Handler Finish)
	{
		StartCoroutine(this.HomeConnectCheckCoroutine(BaseTrans, NowType, NowStateID, NextType, NextStateID, kind, () =>
		{
			Finish();
		}));
	}

	public void HomeConnectCheck_SpecialEnd(bool BaseTrans, HomeFactory.HomeScreenType NowType, int NowStateID, HomeFactory.HomeScreenType NextType, int NextStateID, int[] kind, Handler Finish, HandlerINT Error)
	{
		StartCoroutine(this.HomeConnectCheck_SpecialEndCoroutine(BaseTrans, NowType, NowStateID, NextType, NextStateID, kind, () =>
		{
			Finish();
		}, (e) =>
		{
			Error(e);
		}));
	}

	public void HomeConnectCheck_CloseWindow(bool BaseTrans, HomeFactory.HomeScreenType NowType, int NowStateID, Handler Finish, HandlerINT Error)
	{
		StartCoroutine(this.HomeConnectCheck_CloseWindowCoroutine(BaseTrans, NowType, NowStateID, () =>
		{
			Finish();
		}, (e) =>
		{
			Error(e);
		}));
	}

	/// <summary>
	/// Runs in two stages, each fully awaited before the next begins. The first covers uploads tied
	/// to the screen being left plus the banner fetch; the second covers the request the target
	/// screen needs. Both stages reuse the same loop flag.
	/// </summary>
	private IEnumerator HomeConnectCheckCoroutine(bool BaseTrans, HomeFactory.HomeScreenType NowType, int NowStateID, HomeFactory.HomeScreenType NextType, int NextStateID, int[] kind, Handler Finish)
	{
		var SimpleText = true;
		var loop = false;

		#region PreCheck

		if (BaseTrans == true)
		{
			// Leaving any Team state on a base move saves player info and then waits for the info
			// upload.
			if (
				(NowType == HomeFactory.HomeScreenType.Team) ||
				(NowType == HomeFactory.HomeScreenType.Team && NowStateID == 4) ||
				(NowType == HomeFactory.HomeScreenType.Team && NowStateID == 5)
				)
			{
				AbstractManager<NewGameManager>.GetInstance().SavePlayerInfo();

				loop = true;
				SimpleText = false;

				AbstractManager<PlayerInfoManager>.GetInstance().ConnectInfoUpload(() =>
				{
					loop = false;
				});
			}
		}

		// Leaving Home only saves player info; nothing is awaited for it.
		if (BaseTrans == true && NowType == HomeFactory.HomeScreenType.Home)
		{
			AbstractManager<NewGameManager>.GetInstance().SavePlayerInfo();
		}

		// Returning to Home state 0 refetches banners. Success and error both clear loop, so a
		// failed fetch does not block the move.
		if (BaseTrans == true && NextType == HomeFactory.HomeScreenType.Home && NextStateID == 0)
		{
			loop = true;

			AbstractManager<HomeBannerManager>.GetInstance().GetHomeBanner(new Handler(() => { loop = false; }), new HandlerINT((x) => { loop = false; }));
		}

		// Pre-check work shows the connection message whatever SimpleText holds.
		if (loop == true)
		{
			AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			SimpleText = false;

			while (loop) { yield return 0; }

			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}

		#endregion

		#region CheckNextScreen

		// Where a branch below sets SimpleText false, no connection message is opened here; the
		// Etc methods used in such branches open their own.
		SimpleText = true;

		switch (NextType)
		{
			case HomeFactory.HomeScreenType.Home:
				// Trials are refreshed only on arrival at Home state 0 from a different screen
				// type.
				if (NextStateID == 0 && NowType != HomeFactory.HomeScreenType.Home)
				{
					SimpleText = false;
					loop = true;

					AbstractManager<TrialManager>.GetInstance().TrialUpdate(() =>
					{
						loop = false;
					});
				}
				break;

			case HomeFactory.HomeScreenType.Team:
				if (NextStateID == 6 || NextStateID == 15)
				{
					SimpleText = false;
					loop = true;

					// Target Team states 6 and 15 wait for the enhance upload without a connection
					// message from this method.
					AbstractManager<PlayerInfoManager>.GetInstance().ConnectEnhanceUpload(() =>
					{
						loop = false;
					});
				}
				break;

			case HomeFactory.HomeScreenType.Gatya:
				if (NextStateID == 0)
				{
					loop = true;

					AbstractManager<GatyaManager>.GetInstance().InitializeConnect(() =>
					{
						loop = false;
					});
				}
				break;

			case HomeFactory.HomeScreenType.ExtraScreen:
				break;

			case HomeFactory.HomeScreenType.ExtraView:
				// Only the first matching branch runs, so a move from state 0 to 48 never reaches
				// the later ExtraView checks.
				if (NowStateID == 0 && NextStateID == 48)
				{
					SimpleText = false;
					loop = true;

					AbstractManager<AppearanceManager>.GetInstance().InitializeConnect(() =>
					{
						loop = false;
					});
				}
				else if (NextStateID == 31)
				{
					loop = true;

					// Ranking data is reset before its history is requested.
					AbstractManager<RankingManager>.GetInstance().Initialize();
					AbstractManager<RankingManager>.GetInstance().GetRankingHistoryFromServer(() =>
					{
						loop = false;
					});
				}
				else if (NowType == HomeFactory.HomeScreenType.Other && NowStateID == 0 && NextStateID == 19)
				{
					loop = true;
					SimpleText = false;

					EtcGetUserStone(() =>
					{
						loop = false;
					});

				}
				else if (NowStateID == 0 && NextStateID == 2)
				{
					loop = true;

					AbstractManager<InformationManager>.GetInstance().GetInformationFromServer(() =>
					{
						loop = false;
					});
				}
				break;

			case HomeFactory.HomeScreenType.Quest:

				// When QuestUpdateCheck reports true or the target is state 0, cached quest info
				// is only cleared and nothing is awaited. Otherwise a move to state 5 waits for
				// the event quest refresh.
				if (AbstractManager<QuestManager>.GetInstance().QuestUpdateCheck() || NextStateID == 0)
				{
					AbstractManager<QuestManager>.GetInstance().QuestInfoClear();
				}
				else if (AbstractManager<QuestManager>.GetInstance().QuestUpdateCheck() || NextStateID == 5)
				{
					SimpleText = false;
					loop = true;

					AbstractManager<QuestManager>.GetInstance().EventQuestInfoUpdate(() =>
					 {
						 loop = false;
					 });
				}

				break;

			case HomeFactory.HomeScreenType.Shop:
				// State 0 resets the shop before requesting the exchange list.
				if (NextStateID == 0)
				{
					loop = true;

					AbstractManager<ShopManager>.GetInstance().InitializeShop();

					AbstractManager<ShopManager>.GetInstance().GetExchangeItemList(() =>
					{
						loop = false;
					});
				}
				else if (NowStateID == 3 && NowType == HomeFactory.HomeScreenType.ExtraView && NextStateID == 3)
				{
					//特に何もしない
				}
				else if (NowStateID == 0)
				{
					if (NextStateID == 2 || NextStateID == 5)
					{
						loop = true;

						// From state 0, target 2 loads Bonds thumbnails and target 5 loads
						// Priestess ones. For example, NowStateID 0 with NextStateID 5 picks
						// Priestess.
						ShopManager.ShopType trans_type = (NextStateID == 2) ?
									ShopManager.ShopType.Bonds : ShopManager.ShopType.Priestess;

						AbstractManager<ShopManager>.GetInstance().LoadThumbnail(trans_type, () =>
						{
							loop = false;
						});
					}
				}
				break;

			case HomeFactory.HomeScreenType.Other:
				if (NextStateID == 3 && NowStateID == 0)
				{
					loop = true;

					// The success and failure callbacks both clear loop, so the move continues
					// either way.
					AbstractManager<PictureBookManager>.GetInstance().PictureBookInfoLoadConnect(() =>
					{
						loop = false;
					}, () =>
					{
						loop = false;
					});
				}
				else if (NextStateID == 4 && NowStateID == 0)
				{
					SimpleText = false;
					loop = true;

					EtcGetHaveList(() =>
					{
						loop = false;
					});
				}
				else if (NextStateID == 7 && NowStateID == 0)
				{
					SimpleText = false;
					loop = true;

					EtcGetUserInfo(() =>
					{
						loop = false;
					});
				}
				else if (BaseTrans == true && NextStateID == 0)
				{
					// Reached only when no earlier Other branch matched. Base moves into state 0
					// fetch which webview functions are enabled.
					loop = true;

					AbstractManager<WebviewManager>.GetInstance().GetEnableFunction(() =>
					{
						loop = false;
					});
				}
				break;
		}

		// The window is closed after the wait even when this method did not open a message.
		if (loop == true)
		{
			if (SimpleText == true)
			{
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}

			while (loop) { yield return 0; }

			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}

		#endregion

		Finish();
	}

	/// <summary>
	/// Finish runs when er stays 0. Only the helper monster request can set a code, so the other
	/// requests end in Finish.
	/// </summary>
	private IEnumerator HomeConnectCheck_SpecialEndCoroutine(bool BaseTrans, HomeFactory.HomeScreenType NowType, int NowStateID, HomeFactory.HomeScreenType NextType, int NextStateID, int[] kind, Handler Finish, HandlerINT Error)
	{
		var SimpleText = true;
		int er = 0;
		var loop = false;

		#region Check

		switch (NextType)
		{
			case HomeFactory.HomeScreenType.Quest:
				// Helper lists are fetched only when moving from quest state 2 or 6 to state 3 or
				// 7.
				if (NextStateID == 3 || NextStateID == 7)
				{
					if (NowType == HomeFactory.HomeScreenType.Quest)
					{
						if (NowStateID == 2 || NowStateID == 6)
						{
							loop = true;
							SimpleText = false;

							AbstractManager<FriendHelperManager>.GetInstance().GetHelperListConnect(() =>
							{
								loop = false;
							});
						}
					}
				}

				break;

			case HomeFactory.HomeScreenType.Other:
				if (NextStateID == 2)
				{
					loop = true;
					SimpleText = false;

					AbstractManager<FriendHelperManager>.GetInstance().GetFriendListConnect(() =>
					{
						loop = false;
					});
				}
				break;

			case HomeFactory.HomeScreenType.ExtraView:
				if (NextStateID == 22)
				{
					loop = true;
					SimpleText = false;

					AbstractManager<PlayerInfoManager>.GetInstance().SetMyHelperMonsterConnect(() =>
					{
						loop = false;
					}, (e) =>
					{
						// A failure still ends the wait; its code is passed to Error afterwards.
						loop = false;
						er = e;
					});
				}
				break;
		}

		if (loop == true)
		{
			if (SimpleText == true)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);
			}

			while (loop) { yield return 0; }

			if (SimpleText == true)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}
		}

		#endregion

		if (er == 0)
		{
			Finish();
		}
		else
		{
			Error(er);
		}
	}

	/// <summary>
	/// Uploads pending changes when a window closes, choosing the upload by the screen being
	/// closed. Unlike HomeConnectCheck, this path opens no connection message. States with no
	/// matching branch call Finish without waiting.
	/// </summary>
	private IEnumerator HomeConnectCheck_CloseWindowCoroutine(bool BaseTrans, HomeFactory.HomeScreenType NowType, int NowStateID, Handler Finish, HandlerINT Error)
	{
		int er = -1;
		var loop = false;

		#region Check

		// Team state 5 uploads enhance data, while states 4 and 10 upload player info.
		if (NowType == HomeFactory.HomeScreenType.Team && NowStateID == 5)
		{
			loop = true;

			AbstractManager<PlayerInfoManager>.GetInstance().ConnectEnhanceUpload(() =>
			{
				loop = false;
			});
		}
		else if ((NowType == HomeFactory.HomeScreenType.Team && NowStateID == 4) ||
				 (NowType == HomeFactory.HomeScreenType.Team && NowStateID == 10))
		{
			loop = true;

			AbstractManager<PlayerInfoManager>.GetInstance().ConnectInfoUpload(() =>
			{
				loop = false;
			});
		}
		else if (NowType == HomeFactory.HomeScreenType.ExtraView && (NowStateID == 13 || NowStateID == 34 || NowStateID == 35))
		{
			// Closing these views contacts the server only when a trial or present reward flag is
			// set.
			if (AbstractManager<TrialManager>.GetInstance().TrialGetRewardFlg == true || AbstractManager<MailManager>.GetInstance().PresentGetRewardFlg == true)
			{
				loop = true;

				AbstractManager<TrialManager>.GetInstance().TrialCloseConnect(() =>
				{
					loop = false;
				});
			}
		}
		else if (NowType == HomeFactory.HomeScreenType.ExtraView && (NowStateID == 1 || NowStateID == 43))
		{
			if (AbstractManager<UnitViewManager>.GetInstance().ShowFavoriteIcon == true)
			{
				loop = true;

				AbstractManager<PlayerInfoManager>.GetInstance().ConnectEnhanceUpload(() =>
				{
					loop = false;
				});
			}
		}

		#endregion

		// Waits silently, since no connection window is opened on this path.
		if (loop == true)
		{
			while (loop) { yield return 0; }
		}

		if (er == -1)
		{
			Finish();
		}
		else
		{
			Error(er);
		}
	}

	public void QuestEndTransCheck(Handler Finish)
	{

		StartCoroutine(this.QuestEndTransCheckCoroutine(() =>
		{
			Finish();
		}));
	}

	/// <summary>
	/// Clears cached quest info before requesting clear info, and calls SetNowAreaInfoOrID only
	/// after that request completes.
	/// </summary>
	private IEnumerator QuestEndTransCheckCoroutine(Handler Finish)
	{
		var loop = true;
		var er = -1;

		loop = true;
		AbstractManager<QuestManager>.GetInstance().QuestInfoClear();
		AbstractManager<QuestManager>.GetInstance().QuestClearInfoUpdate(() =>
		{
			loop = false;
		});

		while (loop) { yield return 0; }

		AbstractManager<QuestManager>.GetInstance().SetNowAreaInfoOrID();

		Finish();
	}

	public void EventQuestEndTransCheck(Handler Finish)
	{

		StartCoroutine(this.EventQuestEndTransCheckCoroutine(() =>
		{
			Finish();
		}));
	}

	private IEnumerator EventQuestEndTransCheckCoroutine(Handler Finish)
	{
		var loop = true;

		// The event section ID is read before QuestInfoClear and written back after it, so the
		// refresh that follows targets the section that was current before the clear.
		var NowEventID = AbstractManager<QuestManager>.GetInstance().GetNowEventSectionID;

		AbstractManager<QuestManager>.GetInstance().QuestInfoClear();
		AbstractManager<QuestManager>.GetInstance().SetNowEventSectionID(NowEventID);

		loop = true;
		AbstractManager<QuestManager>.GetInstance().EventQuestInfoUpdate(() =>
		 {
			 loop = false;
		 });


		while (loop) { yield return 0; }

		AbstractManager<QuestManager>.GetInstance().SetNowAreaInfoOrID();

		Finish();
	}

	public void QuestTransCheck(QuestManager.WorldType type, Handler Finish)
	{
		StartCoroutine(this.QuestTransCheckCoroutine(type, () =>
		{
			Finish();
		}));
	}

	private IEnumerator QuestTransCheckCoroutine(QuestManager.WorldType type, Handler Finish)
	{
		var loop = true;

		AbstractManager<QuestManager>.GetInstance().QuestInfoClear();
		
		// The Main world refreshes clear info; every other world type refreshes event quest info.
		if (type == QuestManager.WorldType.Main)
		{
			loop = true;
			AbstractManager<QuestManager>.GetInstance().QuestClearInfoUpdate(() =>
			{
				loop = false;
			});

			while (loop) { yield return 0; }
		}
		else
		{
			loop = true;
			AbstractManager<QuestManager>.GetInstance().EventQuestInfoUpdate(() =>
			{
				loop = false;
			});

			while (loop) { yield return 0; }
		}

		Finish();
	}

	private void EtcGetUserInfo(Handler Finish)
	{
		StartCoroutine(this.EtcGetUserInfoCoroutine(() =>
		{
			Finish();
		}));
	}

	/// <summary>
	/// Retry pattern shared by the Etc coroutines. The connection message opens first, and each
	/// attempt resets error and wait. On error the window is closed before the error dialog runs.
	/// Back to title ends the coroutine without Finish. Giving up breaks out with received null, so
	/// nothing is applied but Finish still runs. Any other choice reopens the message and retries.
	/// </summary>
	private IEnumerator EtcGetUserInfoCoroutine(Handler Finish)
	{
		EtcGetUserInfoReceived received = null;
		var post = new EtcGetUserInfoPost();

		var error = 0;
		var wait = true;

		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

		while (true)
		{
			error = 0;
			wait = true;

			AbstractManager<APIManager>.GetInstance().EtcGetUserInfo(
				new HandlerEtcGetUserInfoReceive((r) =>
				{
					received = r;
					wait = false;
				}),
				new HandlerINT((x) =>
				{
					error = x;
					wait = false;
				}),
				post
			);

			while (wait) { yield return 0; }

			if (error != 0)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				var e_loop = true;
				var e_retry = ErrorExecute.None;

				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, new HandlerError((ErrorExecute x) =>
				{
					e_retry = x;
					e_loop = false;
				}));

				while (e_loop) { yield return 0; }

				if (e_retry == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if (e_retry == ErrorExecute.None)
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

		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		// Status, total login count and name are applied together, and only from a successful
		// response.
		if (received != null)
		{
			AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(received.UserStatus);
			AbstractManager<PlayerInfoManager>.GetInstance().MyTotalLoginDays = received.UserLoginManager.TotalLoginCount;
			AbstractManager<PlayerInfoManager>.GetInstance().SetMyUserName(received.Name);
		}

		Finish();
	}

	private void EtcGetUserStone(Handler Finish)
	{
		this.StartCoroutine(this.EtcGetUserStoneCoroutine(Finish));
	}

	private IEnumerator EtcGetUserStoneCoroutine(Handler Finish)
	{
		int error = 0;
		bool wait = true;

		DepositGetChargeInfoReceived received = null;

		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

		while (true)
		{
			wait = true;
			error = 0;

			AbstractManager<APIManager>.GetInstance().DepositGetChargeInfo(
				new HandlerDepositGetChargeInfoReceive((r) =>
				{
					received = r;
					wait = false;
				}),
				new HandlerINT((x) =>
				{
					error = x;
					wait = false;
				}),
				new DepositGetChargeInfoPost()
			);

			// Yielding null here and 0 elsewhere both wait one frame.
			while (wait)
			{
				yield return null;
			}

			if (error != 0)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				var e_loop = true;
				var e_retry = ErrorExecute.None;

				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, new HandlerError((ErrorExecute x) =>
				{
					e_retry = x;
					e_loop = false;
				}));

				while (e_loop) { yield return 0; }

				if (e_retry == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if (e_retry == ErrorExecute.None)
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

		// The window closes here after success or after giving up; after an error it was already
		// closed before the dialog.
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		if (received != null)
		{
			// The paid and free jewel counts are passed in that order.
			var user_stone = new CUserStone(received.HasPaidJewel, received.HasFreeJewel);

			AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone(user_stone);
		}

		Finish();
	}

	/// <summary>
	/// 素材の情報の取得
	/// </summary>
	private void EtcGetHaveList(Handler Finish)
	{
		StartCoroutine(this.EtcGetHaveListCoroutine(() =>
		{
			Finish();
		}));
	}

	/// <summary>
	/// Same retry pattern as EtcGetUserInfoCoroutine. A response passes its merged rod material
	/// list to ItemPossessionManager.Initialize.
	/// </summary>
	private IEnumerator EtcGetHaveListCoroutine(Handler Finish)
	{
		var error = 0;
		var wait = true;

		EtcGetHaveListReceived received = null;

		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();


		while (true)
		{
			error = 0;
			wait = true;

			AbstractManager<APIManager>.GetInstance().EtcGetHaveList(new HandlerEtcGetHaveListReceive((r) =>
				{
					received = r;
					wait = false;
				}),
				new HandlerINT((x) =>
				{
					error = x;
					wait = false;
				}),
				new EtcGetHaveListPost()
			);

			while (wait) { yield return 0; }

			if (error != 0)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				var e_loop = true;
				var e_retry = ErrorExecute.None;

				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, new HandlerError((ErrorExecute x) =>
				{
					e_retry = x;
					e_loop = false;
				}));

				while (e_loop) { yield return 0; }

				if (e_retry == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if (e_retry == ErrorExecute.None)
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

		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		if (received != null)
		{
			AbstractManager<ItemPossessionManager>.GetInstance().Initialize(received.MergeUserRodMaterials);
		}

		Finish();
	}
}
