using System;
using System.IO;
using System.Linq;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The quest select and the resume as a user drives them through the start (stubs/Player) against
/// the server stand-in: world, area, difficulty, stage, helper and start (QuestStart) up to the stage
/// screen; the next start offers the quest left mid-way; stamina refilled with stones when short; a
/// weekday area unlocked (QuestRelease); an event world's stage (QuestGetEventList).
/// </summary>
public class QuestTests
{
	static T Get<T>() where T : AbstractManager<T>
	{
		return AbstractManager<T>.GetInstance();
	}

	static void Run(Host host, params string[] lines)
	{
		foreach (string line in lines) Assert.True(host.Do(line));
	}

	/// <summary>A new user past the tutorial, started again: the home.</summary>
	static Host NewUserAtHome()
	{
		// The game's save folder is fixed once per process (FileManager); a new user starts with none.
		Host host = new Host(Path.Combine(Path.GetTempPath(), "questtest-" + Guid.NewGuid().ToString("N")), 0, null) { Out = new StringWriter() };
		if (Directory.Exists(FileManager.GetSandboxRootPath()))
			foreach (string f in Directory.GetFiles(FileManager.GetSandboxRootPath())) File.Delete(f);
		host.Boot();
		Run(host, "tap Start", "tap Agree", "tap NameField", "type Tester", "tap NameOK");
		// The tutorial's last step, as its end sends it (the tutorial battle itself is not played here).
		int error = -1;
		UserSetTutorialStepPost post = new UserSetTutorialStepPost();
		post.SetProgressNo((int)TutorialManager.TutorialPhase.End);
		Get<APIManager>().UserSetTutorialStep(r => error = 0, e => error = e, post);
		Assert.True(Engine.RunUntil(() => error != -1, 600));
		Assert.Equal(0, error);
		Run(host, "restart", "tap Start", "tap Fish2");
		Assert.Equal(ScreenManager.ScreenType.Home, Get<ScreenManager>().NowScreenType);
		return host;
	}

	/// <summary>Taps the area panel (of the world's or the event world's list) showing that name.</summary>
	static void TapArea(Host host, string name)
	{
		HomeWorldStagePanelInfoModel panel = UnityEngine.Object.FindObjectsOfType<HomeWorldStagePanelInfoModel>().First(p => p.PanelText[0].text == name);
		Assert.True(panel.PanelButton.Press());
		host.RunIdle();
	}

	/// <summary>Taps the button once it shows (the result screens show theirs after their effects).</summary>
	internal static void TapShown(Host host, string name)
	{
		Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectsOfType<tk2dButton>().Any(b => b.name == name && b.enabled), 3000), name);
		Run(host, "tap " + name);
	}

	static QuestInfo Quest { get { return Get<QuestManager>().GetQuestInfo(); } }

	[Fact]
	public void QuestSelectStartsTheStageWithStaminaTakenAndTheNextStartResumesIt()
	{
		Host host = NewUserAtHome();
		try
		{
			int stamina = Get<PlayerInfoManager>().MyStamina;
			Run(host, "tap Quest", "tap World1");
			Assert.Contains("text WorldName: Seaside", host.Show());
			Run(host, "tap Area", "tap Difficulty");
			Assert.Contains("button Home", host.Show());	// the difficulty popup keeps the bars of the screen under it
			Run(host, "tap Rank1");
			string stages = host.Show();
			Assert.Contains("text AreaName: Shallows", stages);
			Assert.Contains("text StageName: Stage 1-1", stages);
			Run(host, "tap Stage");
			Assert.Contains("text Name: Angler Bot", host.Show());	// a helper of the server's list
			Run(host, "tap Helper");
			Assert.Contains("button Sortie", host.Show());
			Run(host, "tap Sortie");

			// QuestStart took the stage's stamina and the stage screen starts with the quest it sent.
			Assert.Equal(ScreenManager.ScreenType.Stage, Get<ScreenManager>().NowScreenType);
			Assert.Equal(stamina - 5, Get<PlayerInfoManager>().MyStamina);
			Assert.Equal(1, Quest.Stage_Info.StageMasterID);
			Assert.Equal(3, Quest.AllWave);
			Assert.NotEqual(0, Get<FriendHelperManager>().GetSelectHelperInfo().UserID);

			// Played on to the second wave and closed there: the next start offers the quest again and
			// goes back into that wave, unpaid.
			StageGameController stage = (StageGameController)UnityEngine.Object.FindObjectOfType(typeof(StageGameController));
			Assert.True(host.Tap("Autoplay"));
			Assert.True(Engine.RunUntil(() => stage.NowWave == 1 && stage.GamePhaseType == StageGameController.GamePhase.PlayerAttack, 20000));
			Run(host, "restart", "tap Start");
			Assert.Contains("A quest was left mid-way", host.Show());
			Run(host, "tap Yes");
			Assert.Equal(ScreenManager.ScreenType.Stage, Get<ScreenManager>().NowScreenType);
			Assert.True(Get<QuestManager>().ReturnQuestFlg);
			stage = (StageGameController)UnityEngine.Object.FindObjectOfType(typeof(StageGameController));
			Assert.Equal(1, stage.NowWave);	// the second wave
			Assert.Equal(1, Quest.Stage_Info.StageMasterID);
			Assert.Equal(stamina - 5, Get<PlayerInfoManager>().MyStamina);

			// The resumed quest played to its end; the next quest starts anew, not resumed: its board
			// fills and waits for the player.
			Run(host, "tap Autoplay");
			Assert.True(Engine.RunUntil(() => stage.GamePhaseType == StageGameController.GamePhase.PhaseStageClear, 20000));
			Run(host, "wait 300", "tap Drop_1-1");
			TapShown(host, "OK");
			TapShown(host, "Next");
			TapShown(host, "OK");
			Run(host, "tap Stage", "tap Helper", "tap Sortie");
			Assert.False(Get<QuestManager>().ReturnQuestFlg);
			stage = (StageGameController)UnityEngine.Object.FindObjectOfType(typeof(StageGameController));
			Assert.True(Engine.RunUntil(() => stage.GamePhaseType == StageGameController.GamePhase.PlayerAttack, 3000));
			Assert.Equal(0, stage.NowWave);
			Assert.True(Get<StageDropManager>().FindStone(0, 0) >= 0);
		}
		finally { host.Server.Stop(); }
	}

	[Fact]
	public void ShortStaminaIsRefilledWithStonesBeforeTheStart()
	{
		Host host = NewUserAtHome();
		try
		{
			// Four starts left by declining the resume (the quest is retired) use 20 of 21 stamina.
			for (int i = 0; i < 4; i++)
			{
				Run(host, "tap Quest", "tap World1", "tap Area", "tap Stage", "tap Helper", "tap Sortie");
				Assert.Equal(ScreenManager.ScreenType.Stage, Get<ScreenManager>().NowScreenType);
				Run(host, "restart", "tap Start", "tap No", "tap Fish2");
				Assert.Equal(ScreenManager.ScreenType.Home, Get<ScreenManager>().NowScreenType);
			}
			Assert.Equal(1, Get<PlayerInfoManager>().MyStamina);
			int stones = Get<PlayerInfoManager>().MyStone_All;

			Run(host, "tap Quest", "tap World1", "tap Area", "tap Stage", "tap Helper", "tap Sortie");
			Assert.Contains("Not enough stamina. Refill it for 5 stones?", host.Show());
			Run(host, "tap Yes");
			// QuestRecoveryStamina: refilled for stones; the start is tapped again.
			Assert.Contains("Stamina refilled.", host.Show());
			Assert.Equal(stones - 5, Get<PlayerInfoManager>().MyStone_All);
			Assert.Equal(1 + 21, Get<PlayerInfoManager>().MyStamina);
			Run(host, "tap OK", "tap Sortie");
			Assert.Equal(ScreenManager.ScreenType.Stage, Get<ScreenManager>().NowScreenType);
			Assert.Equal(1 + 21 - 5, Get<PlayerInfoManager>().MyStamina);
		}
		finally { host.Server.Stop(); }
	}

	[Fact]
	public void WeekdayAreaIsUnlockedForStonesAndAnEventStageStarts()
	{
		Host host = NewUserAtHome();
		try
		{
			int stones = Get<PlayerInfoManager>().MyStone_All;
			Run(host, "tap Quest", "tap Events");
			string events = host.Show();
			Assert.Contains("text Name: Festival pond", events);
			Assert.Contains("text Name: Ranking waters", events);
			// The weekday area of tomorrow is closed today: tapping it asks to open it for stones.
			string closed = "Weekday " + (int)DateTime.Now.AddDays(1).DayOfWeek;
			TapArea(host, closed);
			Assert.Contains("Open " + closed + " for 1 hours for 5 stones?", host.Show());
			Run(host, "tap Yes");
			Assert.Equal(stones - 5, Get<PlayerInfoManager>().MyStone_All);
			HomeWorldStagePanelInfoModel opened = UnityEngine.Object.FindObjectsOfType<HomeWorldStagePanelInfoModel>().First(p => p.PanelText[0].text == closed);
			Assert.False(opened.ClosePanel.activeSelf);

			int stamina = Get<PlayerInfoManager>().MyStamina;
			TapArea(host, "Festival pond");
			Assert.Contains("text StageName: Festival stage", host.Show());
			Run(host, "tap Stage", "tap Helper", "tap Sortie");
			Assert.Equal(ScreenManager.ScreenType.Stage, Get<ScreenManager>().NowScreenType);
			Assert.Equal(QuestManager.QuestType.SingleEvent, Get<QuestManager>().NowQuestType);
			Assert.Equal(201, Quest.Stage_Info.StageMasterID);
			Assert.Equal(stamina - 8, Get<PlayerInfoManager>().MyStamina);

			// An event quest left mid-way: the event list is fetched again before going back into it.
			Run(host, "restart", "tap Start", "tap Yes");
			Assert.Equal(ScreenManager.ScreenType.Stage, Get<ScreenManager>().NowScreenType);
			Assert.Equal(QuestManager.WorldType.Event, Get<QuestManager>().GetNowDugeonType());
			Assert.Equal(201, Quest.Stage_Info.StageMasterID);
		}
		finally { host.Server.Stop(); }
	}

	[Fact]
	public void ARankingStageClearedShowsItsCatchAndRankThenTheEventArea()
	{
		Host host = NewUserAtHome();
		try
		{
			Run(host, "tap Quest", "tap Events");
			TapArea(host, "Ranking waters");
			Run(host, "tap Stage", "tap Helper", "tap Sortie", "tap Autoplay");
			StageGameController stage = (StageGameController)UnityEngine.Object.FindObjectOfType(typeof(StageGameController));
			Assert.True(Engine.RunUntil(() => stage.GamePhaseType == StageGameController.GamePhase.PhaseStageClear, 20000));
			// The result, the rank-up, the drops, then the ranking result: this run's catch (the
			// enemies' points the server summed), the best and the rank among the players.
			Run(host, "wait 300", "tap Drop_1-1");
			TapShown(host, "OK");
			TapShown(host, "Next");
			TapShown(host, "OK");
			string ranking = host.Show();
			Assert.Contains("text QuestName: Ranking waters / Ranking stage", ranking);
			int points = Get<QuestManager>().GetRankingPoint();
			Assert.True(points > 0);
			Assert.Contains("text Weight: " + points, ranking);
			Assert.Contains("text Ranking: " + Get<QuestManager>().GetRankingInfo().OrderNo, ranking);
			Run(host, "tap OK");
			Assert.Contains("text AreaName: Ranking waters", host.Show());
		}
		finally { host.Server.Stop(); }
	}
}
