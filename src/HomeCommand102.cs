/*
 * Takes the player from the home screen to a listed stage once they confirm a prompt. The
 * coroutine asks with the "index_suppression" system message and, only on answer 1, looks up the
 * stage at kind[0]. It then fades to black, switches the base screen to Quest, runs the quest
 * transfer check, writes chapter, section, area and stage into QuestManager, and opens the quest
 * inner screens before fading back in. Stage type 1 takes the main-world path and any other type
 * takes the event path. Each asynchronous step is awaited by polling the shared loop flag once per
 * frame, and finish runs last.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand102 : HomeCommandBase
{
	public HomeCommand102()
	{
	}
	
	public override int ID
	{
		get
		{
			return 101;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(this.ExecCroutine(kind, type, StateID, Finish));
	}
	
	/// <summary>
	/// kind[0] indexes the appearance stage list. isWait tracks the final inner transition, which
	/// is not polled at once, so the fade-in can run while that transition completes.
	/// </summary>
	private IEnumerator ExecCroutine(int[] kind, HomeFactory.HomeScreenType type, int StateID, Handler finish)
	{
		bool loop = true;
		int index = kind[0];
		int answer = 0;
		bool isWait = false;
		// If no message is found, answer stays 0 and the coroutine goes straight to finish without
		// moving.
		SystemMessage message = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("index_suppression", 0);
		if (message != null)
		{
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(message.WindowSize, message.Text, (SimpleWindowManager.ButtonType)message.ButtonType, delegate(int x)
			{
				answer = x;
				loop = false;
				return;
			});
			AbstractManager<QuestManager>.GetInstance().SetRankLevel(1, 1);
			while (loop)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		// Only answer 1 moves on; any other window result ends the command.
		if (answer == 1)
		{
			StageInfo info = AbstractManager<AppearanceManager>.GetInstance().GetAppearanceStageInfoList()[index];
			int ST = info.StageTypeID;
			int chapter = 1;
			int sectionNumber = 1;
			// For main stages the target section ID is split into chapter and section number;
			// otherwise the stage type ID itself is kept and later stored as the event section ID.
			if (ST == 1)
			{
				chapter = AbstractManager<QuestManager>.GetInstance().GetChapterIDForSectionID(info.TarghtSectionNumber);
				sectionNumber = AbstractManager<QuestManager>.GetInstance().GetSectionNumberForSectionID(info.TarghtSectionNumber);
			}
			else
			{
				sectionNumber = info.StageTypeID;
			}
			int questAreaMasters = info.Master.QuestAreaMastersId;
			int stageID = info.StageMasterID;
			loop = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, new Handler(() =>
			{
				loop = false;
				return;
			}));
			while (loop)
			{
				yield return 0;
			}
			loop = true;
			this.commandEvent.HomeBaseTransEvent(HomeFactory.HomeScreenType.Quest, 0, new Handler(() =>
			{
				loop = false;
				return;
			}), true);
			while (loop)
			{
				yield return 0;
			}
			loop = true;
			QuestManager.WorldType world = QuestManager.WorldType.Main;
			if (ST != 1)
			{
				world = QuestManager.WorldType.Event;
			}
			AbstractManager<HomeConnectManager>.GetInstance().QuestTransCheck(world, new Handler(() =>
			{
				loop = false;
				return;
			}));
			while (loop)
			{
				yield return 0;
			}
			if (ST == 1)
			{
				AbstractManager<QuestManager>.GetInstance().SetChapterID(chapter);
				// SetNowSectionNumber receives the section number minus one, e.g. section number 3
				// is stored as 2.
				AbstractManager<QuestManager>.GetInstance().SetNowSectionNumber(sectionNumber - 1);
			}
			else
			{
				AbstractManager<QuestManager>.GetInstance().SetChapterID(1);
				AbstractManager<QuestManager>.GetInstance().SetNowSectionNumber(1);
				AbstractManager<QuestManager>.GetInstance().SetNowEventSectionID(sectionNumber);
			}
			AbstractManager<QuestManager>.GetInstance().SetAreaID(questAreaMasters);
			AbstractManager<QuestManager>.GetInstance().SetStageID(stageID);
			AbstractManager<QuestManager>.GetInstance().SetRankLevel(1, 1);
			if (ST == 1)
			{
				AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Main);
				// The area serial number is shifted down by one in the same way before it is
				// passed to SetNowAreaID.
				int nowAreaID = AbstractManager<QuestManager>.GetInstance().GetAreaSerialNumber(info.Master.MainQuestWorldMastersId, questAreaMasters) - 1;
				AbstractManager<QuestManager>.GetInstance().SetNowAreaID(nowAreaID, (int)world, info.TarghtSectionNumber);
			}
			else
			{
				AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Event);
			}
			AbstractManager<QuestManager>.GetInstance().SetNowAreaInfo();
			AbstractManager<QuestManager>.GetInstance().SetStageID(info.StageMasterID);
			if (ST == 1)
			{
				loop = true;
				this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, 1, -1, null, false, new Handler(() =>
				{
					loop = false;
					return;
				}));
				while (loop)
				{
					yield return 0;
				}
				loop = true;
				this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, 2, -1, null, false, new Handler(() =>
				{
					loop = false;
					return;
				}));
				while (loop)
				{
					yield return 0;
				}
				// The third transition is not awaited here; isWait is polled only after the
				// fade-in, so the screen change and the fade overlap.
				isWait = true;
				this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, 3, -1, null, true, new Handler(() => 
				{
					isWait = false;
					return;
				}));
			}
			else
			{
				loop = true;
				this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, (int)HomeFactory.HomeDispID.Quest0105, -1, null, false, new Handler(() =>
				{
					loop = false;
					return;
				}));
				while (loop)
				{
					yield return 0;
				}
				loop = true;
				this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, (int)HomeFactory.HomeDispID.Quest0106, -1, null, false, new Handler(() =>
				{
					loop = false;
					return;
				}));
				while (loop)
				{
					yield return 0;
				}
				isWait = true;
				this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, 7, -1, null, true, new Handler(() =>
				{
					isWait = false;
					return;
				}));
			}
			loop = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, new Handler(() =>
			{
				loop = false;
				return;
			}));
			while (loop)
			{
				yield return 0;
			}
		}
		// Reached on every path, including a declined prompt, where isWait is still false.
		while (isWait)
		{
			yield return 0;
		}
		finish();
		yield break;
	}
}
