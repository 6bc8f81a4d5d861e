/*
 * Sells the monsters currently selected for sale, then moves the player to a screen chosen from
 * the current quest. Exec only starts HomeCommand10Coroutine on the base class's coroutine object.
 * The coroutine runs a chain of dialogs, a sale request and screen transitions, and waits on each
 * one by polling a flag that its callback clears. The locals loop, OK and SellOn are shared by
 * every callback closure, so each wait sets loop to true before making its call. Finish runs at
 * the end unless the error dialog sends the player back to title or the tutorial branch clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeCommand10 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 9;
		}
	}

	public HomeCommand10()
	{
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		base.CoroutineObject.StartCoroutine(this.HomeCommand10Coroutine(Finish));
	}

	private IEnumerator HomeCommand10Coroutine(Handler Finish)
	{
		// loop is the wait flag for every asynchronous step, and OK carries the latest yes/no
		// answer; the lambdas below capture both.
		bool loop;
		bool OK;
		int[] BoxIDes = AbstractManager<SaleManager>.GetInstance().GetNowSelectBoxIDArray();
		// SellOn decides whether the navigation after the sale happens. It starts true, so an
		// empty selection skips every dialog and still navigates.
		bool SellOn = true;
		if (BoxIDes.Length > 0)
		{
			OK = true;
			// loop is set before the dialog call, so a callback that fires during the call still
			// leaves it false and the wait below ends at once.
			loop = true;
			// The first confirmation shows the sale totals held by SaleManager. Yes sets OK true,
			// no sets it false, and either one clears loop.
			AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSell(AbstractManager<SaleManager>.GetInstance().TotalMoney, AbstractManager<SaleManager>.GetInstance().TotalTradePoint, delegate
			{
				OK = true;
				loop = false;
			}, delegate
			{
				OK = false;
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			if (OK)
			{
				List<BoxMonsterStatusInfo> list = new List<BoxMonsterStatusInfo>();
				for (int j = 0; j < BoxIDes.Length; j++)
				{
					list.Add(AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxIDes[j]));
				}
				bool plus = false;
				bool rare = false;
				for (int k = 0; k < list.Count; k++)
				{
					MonsterStatusInfo monsterStatus = list[k].MonsterStatus;
					// plus becomes true if any selected monster has a positive HP, ATK or REC
					// bonus, and rare becomes true for any monster whose base rarity is 3 or more.
					// For example, one monster with ATKPlus 2 and Rare 1 sets only plus.
					if (!plus && (monsterStatus.HPPlus > 0 || monsterStatus.ATKPlus > 0 || monsterStatus.RECPlus > 0))
					{
						plus = true;
					}
					if (monsterStatus.baseStatus.Rare >= 3)
					{
						rare = true;
					}
				}
				if (plus || rare)
				{
					// The rare warning comes first. Declining it leaves OK false, so the plus
					// warning is skipped and the sale is cancelled.
					if (rare)
					{
						loop = true;
						AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSellCheckRare(delegate
						{
							OK = true;
							loop = false;
						}, delegate
						{
							OK = false;
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
					}
					if (OK && plus)
					{
						loop = true;
						AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSellCheckPlus(delegate
						{
							OK = true;
							loop = false;
						}, delegate
						{
							OK = false;
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
					}
				}
				if (OK)
				{
					// Message_Connection opens a window while the request runs. SimpleWindowClose
					// dismisses it before an error dialog and after the loop, and the window is
					// reopened for each retry.
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
					int error;
					// Each pass resets error and loop and sends SaleConnect again. The error
					// callback also sets SellOn false, so even a retry that later succeeds skips
					// the navigation below.
					while (true)
					{
						error = 0;
						loop = true;
						AbstractManager<SaleManager>.GetInstance().SaleConnect(() => loop = false, delegate(int err)
						{
							error = err;
							SellOn = false;
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
						if (error != 0)
						{
							AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
							ErrorExecute execute = ErrorExecute.None;
							bool e_loop = true;
							AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, delegate(ErrorExecute x)
							{
								execute = x;
								e_loop = false;
							});
							while (e_loop)
							{
								yield return 0;
							}
							// BackToTitle ends the coroutine at once, so neither the finish dialog
							// nor Finish runs. Abort leaves the retry loop, and any other result
							// retries.
							if (execute == ErrorExecute.BackToTitle)
							{
								yield break;
							}
							if (execute == ErrorExecute.Abort)
							{
								break;
							}
							AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
						}
						else
						{
							break;
						}
					}
					// This point is reached after success or after Abort, and the finish dialog is
					// shown in both cases.
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
					loop = true;
					AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSellFinish(() => loop = false);
					while (loop)
					{
						yield return 0;
					}
				}
				else
				{
					SellOn = false;
				}
			}
			else
			{
				SellOn = false;
			}
		}
		// Navigation depends on the quest the player came from. Event ranking quests go to an
		// ExtraScreen state, other non-main quests go back into the event quest screens, a
		// tutorial that returns home goes to the home screen, and everything else returns to the
		// quest area.
		if (SellOn)
		{
			QuestInfo quest = AbstractManager<QuestManager>.GetInstance().GetQuestInfo();
			AbstractManager<SaleManager>.GetInstance().SaleClear();
			// For event ranking quests, the ExtraScreen state is 3 for daily ranking, 4 for period
			// ranking whose event world info has RankingFlag set, and 5 otherwise. Each transition
			// is skipped if HomeInnerTransEvent is null.
			if (quest.WorldType == QuestManager.WorldType.Event && (quest.QuestType == QuestManager.QuestType.DailyRanking || quest.QuestType == QuestManager.QuestType.PeriodRanking))
			{
				if (quest.QuestType == QuestManager.QuestType.DailyRanking)
				{
					if (this.commandEvent.HomeInnerTransEvent != null)
					{
						loop = true;
						this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraScreen, 3, -1, null, true, delegate
						{
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
					}
				}
				else if (AbstractManager<QuestManager>.GetInstance().GetEventWorldInfo((int)quest.QuestType).RankingFlag)
				{
					if (this.commandEvent.HomeInnerTransEvent != null)
					{
						loop = true;
						this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraScreen, 4, -1, null, true, delegate
						{
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
					}
				}
				else if (this.commandEvent.HomeInnerTransEvent != null)
				{
					loop = true;
					this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraScreen, 5, -1, null, true, delegate
					{
						loop = false;
					});
					while (loop)
					{
						yield return 0;
					}
				}
			}
			else if (quest.QuestType != QuestManager.QuestType.Main && quest.QuestType != QuestManager.QuestType.None)
			{
				// When ReturnQuestFlg and the login bonus flag are both set, the login bonus
				// screen is shown instead of the quest screens.
				if (AbstractManager<QuestManager>.GetInstance().ReturnQuestFlg && AbstractManager<PlayerInfoManager>.GetInstance().LoginBonus.LoginBonusFlg)
				{
					this.commandEvent.TransitionLoginBonusScreen();
				}
				else if (this.commandEvent.HomeBaseTransEvent != null)
				{
					loop = true;
					// The screen fades out fast, the base screen switches to Quest, the event
					// quest end check runs and the dungeon type is set to Event. Quest0105 then
					// opens, followed by Quest0106 if OpenNowEventAreaCheck passes, before the
					// fade in. Each step waits for the previous one.
					AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, () => loop = false);
					while (loop)
					{
						yield return 0;
					}
					loop = true;
					this.commandEvent.HomeBaseTransEvent(HomeFactory.HomeScreenType.Quest, 0, () => loop = false, false);
					while (loop)
					{
						yield return 0;
					}
					loop = true;
					AbstractManager<HomeConnectManager>.GetInstance().EventQuestEndTransCheck(() => loop = false);
					while (loop)
					{
						yield return 0;
					}
					AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Event);
					loop = true;
					this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, (int)HomeFactory.HomeDispID.Quest0105, -1, null, true, delegate
					{
						loop = false;
					});
					while (loop)
					{
						yield return 0;
					}
					if (AbstractManager<QuestManager>.GetInstance().OpenNowEventAreaCheck())
					{
						loop = true;
						this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, (int)HomeFactory.HomeDispID.Quest0106, -1, null, false, delegate
						{
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
					}
					loop = true;
					AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, () => loop = false);
					while (loop)
					{
						yield return 0;
					}
				}
			}
			else if (AbstractManager<TutorialManager>.GetInstance().GoToHome())
			{
				if (this.commandEvent.HomeBaseTransEvent != null)
				{
					if (AbstractManager<TutorialManager>.GetInstance().GoToHome())
					{
						// Clearing Finish here makes the check at the end of the coroutine skip it
						// on the tutorial return to home.
						Finish = null;
					}
					loop = true;
					AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, () => loop = false);
					while (loop)
					{
						yield return 0;
					}
					loop = true;
					bool loop2 = true;
					// The base screen change and the fade in start together with separate flags,
					// and the wait continues until both have reported.
					this.commandEvent.HomeBaseTransEvent(HomeFactory.HomeScreenType.Home, 0, () => loop2 = false, true);
					AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, () => loop = false);
					while (loop || loop2)
					{
						yield return 0;
					}
				}
			}
			else
			{
				loop = true;
				AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, () => loop = false);
				while (loop)
				{
					yield return 0;
				}
				if (AbstractManager<QuestManager>.GetInstance().ReturnQuestFlg && AbstractManager<PlayerInfoManager>.GetInstance().LoginBonus.LoginBonusFlg)
				{
					this.commandEvent.TransitionLoginBonusScreen();
				}
				else if (this.commandEvent.HomeBaseTransEvent != null)
				{
					// The chapter, section, stage and area IDs are read before the transition and
					// QuestEndTransCheck and written back afterwards, so the screen opened next
					// uses the values held before those calls.
					int worldno = AbstractManager<QuestManager>.GetInstance().NowChapterID;
					int sectionno = AbstractManager<QuestManager>.GetInstance().NowSectionID;
					int stageno = AbstractManager<QuestManager>.GetInstance().NowStageID;
					int areano = AbstractManager<QuestManager>.GetInstance().NowAreaID;
					loop = true;
					this.commandEvent.HomeBaseTransEvent(HomeFactory.HomeScreenType.Quest, 0, () => loop = false, false);
					while (loop)
					{
						yield return 0;
					}
					loop = true;
					AbstractManager<HomeConnectManager>.GetInstance().QuestEndTransCheck(() => loop = false);
					while (loop)
					{
						yield return 0;
					}
					AbstractManager<QuestManager>.GetInstance().SetChapterID(worldno);
					AbstractManager<QuestManager>.GetInstance().SetStageID(stageno);
					AbstractManager<QuestManager>.GetInstance().SetAreaID(areano);
					AbstractManager<QuestManager>.GetInstance().SetSectionID(sectionno);
					loop = true;
					this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, 1, -1, null, false, delegate
					{
						loop = false;
					});
					while (loop)
					{
						yield return 0;
					}
					bool QuestFirstClear = AbstractManager<QuestManager>.GetInstance().BeforeQuestFirstClear;
					AreaInfo area = AbstractManager<QuestManager>.GetInstance().NowAreaInfo;
					// areaclear is true when the section's clear type is neither New nor None.
					// State 2 is opened unless the quest had already been cleared before and the
					// section counts as cleared.
					bool areaclear = area.GetClearType(sectionno) != QuestManager.WorldClearType.New && area.GetClearType(sectionno) != QuestManager.WorldClearType.None;
					if (!QuestFirstClear || !areaclear)
					{
						loop = true;
						this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, 2, -1, null, false, delegate
						{
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
					}
					loop = true;
					AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, () => loop = false);
					while (loop)
					{
						yield return 0;
					}
				}
			}
		}
		// Finish is null here after the tutorial branch above, so nothing is called in that case.
		if (Finish != null)
		{
			Finish();
		}
		yield break;
	}
}
