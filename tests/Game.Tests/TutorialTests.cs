using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using PlayerStandIn;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// A new user's tutorial from the start: the server's tutorial step 0 sends the first login into the
/// tutorial dungeon (story scenes from the tutorial bundle between battle waves); the step the game
/// reports (UserSetTutorialStep) brings the next start to the home, where HomeCommand1001 starts the
/// tutorial's home steps: the tutorial gacha, the team, the tutorial quest, the power-up, the evolution,
/// quest 1-2, the combine, the free quests up to stage 6-1, the rod and the element gacha's message (999).
/// </summary>
public class TutorialTests
{
	static void Run(Host host, params string[] lines)
	{
		foreach (string line in lines) Assert.True(host.Do(line));
	}

	// Hex neighbours on the board: odd columns hold six stones, even ones five set half a stone lower.
	static bool Near(string a, string b)
	{
		int r = a[0] - '0', c = a[1] - '0', r2 = b[0] - '0', c2 = b[1] - '0';
		if (c == c2) return Math.Abs(r - r2) == 1;
		return Math.Abs(c - c2) == 1 && (r2 == r || r2 == (c % 2 == 1 ? r - 1 : r + 1));
	}

	// Two or three touching stones of one colour, the last beside an enemy, as "drag ... ENEMY".
	static string Chain(string screen)
	{
		Dictionary<string, string> stones = new Dictionary<string, string>();
		foreach (Match m in Regex.Matches(screen, @"Drop_(\d)-(\d)=(\w+)")) if (m.Groups[3].Value != "-") stones[m.Groups[1].Value + m.Groups[2].Value] = m.Groups[3].Value;
		foreach (Match m in Regex.Matches(screen, @"enemy \d+ at Drop_(\d)-(\d) HP [1-9]"))
		{
			string e = m.Groups[1].Value + m.Groups[2].Value;
			foreach (string b in stones.Keys)
				foreach (string a in stones.Keys)
					foreach (string x in stones.Keys)
						if (Near(b, e) && a != b && stones[a] == stones[b] && (Near(a, b) || x != a && x != b && stones[x] == stones[b] && Near(a, x) && Near(x, b)))
							return "drag Drop_" + a[0] + "-" + a[1] + (Near(a, b) ? "" : " Drop_" + x[0] + "-" + x[1]) + " Drop_" + b[0] + "-" + b[1] + " Drop_" + e[0] + "-" + e[1];
		}
		// No such chain: two touching stones of one colour anywhere.
		foreach (string a in stones.Keys)
			foreach (string b in stones.Keys)
				if (a != b && stones[a] == stones[b] && Near(a, b)) return "drag Drop_" + a[0] + "-" + a[1] + " Drop_" + b[0] + "-" + b[1];
		return null;
	}

	/// <summary>Taps through each story line and drags a chain onto an enemy at each turn, until the stage is cleared; the story lines seen.</summary>
	internal static List<string> PlayDungeon(Host host)
	{
		List<string> lines = new List<string>();
		for (int i = 0; i < 100; i++)
		{
			string s = host.Show();
			if (!s.StartsWith("screen Stage") || s.Contains("phase PhaseStageClear")) break;
			foreach (Match m in Regex.Matches(s, @"text Adventure(?:Screen)?Text: (.*)")) if (!lines.Contains(m.Groups[1].Value)) lines.Add(m.Groups[1].Value);
			string chain = s.Contains("phase PlayerAttack") ? Chain(s) : null;
			Run(host, s.Contains("phase Adventure") ? "tap AdventureTouch" : chain ?? "wait 60");
		}
		return lines;
	}

	// A quest's clear board, then its result: a rank-up's OK when there is one, the drops, back.
	static void Clear(Host host, string quest)
	{
		PlayDungeon(host);
		Run(host, "wait 300", "tap Drop_1-1");
		Assert.Contains("text QuestName: " + quest, host.Show());
		Run(host, "tap OK", "tap Next", "tap OK");
	}

	[Fact]
	public void NewUserPlaysTheWholeTutorialByTapsToTheNormalHome()
	{
		StringWriter output = new StringWriter();
		Host host = new Host(Path.Combine(Path.GetTempPath(), "tutorialtest-" + Guid.NewGuid().ToString("N")), 0, null) { Out = output };
		foreach (string f in Directory.GetFiles(FileManager.GetSandboxRootPath())) File.Delete(f);
		try
		{
			host.Boot();
			Run(host, "tap Start", "tap Agree", "tap NameField", "type Hana", "tap NameOK");
			Assert.True(AbstractManager<PlayerInfoManager>.GetInstance().FirstDungeon);
			Assert.Contains("screen: TutorialDungeon", output.ToString());

			// Seven waves: a story, a battle with a story, and so on, to the last story.
			List<string> story = PlayDungeon(host);
			Assert.Equal("ようこそ、新しい釣り人さん。", story[0]);
			Assert.Contains("同じ色の石を / 指でなぞってつなげよう。", story);
			Assert.Contains("やったね！ / 港に戻ろう。", story);
			Assert.Contains("phase PhaseStageClear", host.Show());

			// The clear board waits for a touch; the dungeon's end reports phase Gatya (1) to the server.
			Run(host, "wait 300", "tap Drop_1-1");
			Assert.False(AbstractManager<PlayerInfoManager>.GetInstance().FirstDungeon);
			Assert.Equal(1, host.Server.UserOf(AbstractManager<NewGameManager>.GetInstance().UserID).TutorialStep);
			Assert.Equal(ScreenManager.ScreenType.LoginBonus, AbstractManager<ScreenManager>.GetInstance().NowScreenType);
			Run(host, "tap Fish2");
			Assert.Equal(ScreenManager.ScreenType.Home, AbstractManager<ScreenManager>.GetInstance().NowScreenType);

			// HomeCommand1001 on the home: the gacha step.
			Assert.Contains("Welcome to the harbour! First meet a new partner: tap Gacha.", host.Show());
			int units = AbstractManager<BoxManager>.GetInstance().NowBoxMonsterCount;
			Run(host, "tap OK", "tap TutorialButton", "tap TutorialButton");
			Assert.Contains("text Title: Tutorial gacha", host.Show());
			Run(host, "tap TutorialButton", "tap TutorialButton");
			Assert.Equal(units + 1, AbstractManager<BoxManager>.GetInstance().NowBoxMonsterCount);

			// Back from the result reports step Team (2) with the gacha confirmed; the team step follows.
			// The draw's effect waits for the three touch points, then the unit opens, named, until tapped.
			Run(host, "drag Touch1 Touch2 Touch3");
			Assert.Contains("text UnitName: ", host.Show());
			Run(host, "tap UnitOpen");
			Run(host, "tap Back");
			Assert.Equal((int)TutorialManager.TutorialPhase.Team, AbstractManager<PlayerInfoManager>.GetInstance().TutorialType);
			// The confirm draws nothing more: the box holds the one unit drawn.
			Assert.Equal(units + 1, AbstractManager<BoxManager>.GetInstance().NowBoxMonsterCount);
			Assert.Equal(units + 1, host.Server.UserOf(AbstractManager<NewGameManager>.GetInstance().UserID).Units.Count);
			Assert.Contains("Tap Team to set up your team.", host.Show());
			Run(host, "tap OK", "tap TutorialButton");
			Assert.Contains("Tap a slot to choose who goes fishing.", host.Show());

			// The team edit (Team 4) opens as a popup in a window, its slots and the box's units listed.
			Engine.Errors.Clear();
			Run(host, "tap OK", "tap TutorialButton");
			string edit = host.Show();
			Assert.Contains("text Text: Pick the new partner.", edit);
			Assert.Contains("button UnitMainAnchor1", edit);
			Assert.Contains("button New Game Object", edit);
			Assert.Empty(Engine.Errors);
			Assert.Equal((int)TutorialManager.TutorialPhase.Team, host.Server.UserOf(AbstractManager<NewGameManager>.GetInstance().UserID).TutorialStep);

			// Five slots, each a tap on the slot (the first is already chosen) and one on a unit, fill the
			// team with box units 6, 1, 2, 3, 4; it is sent and step Quest01 (3) reported.
			Run(host, "tap OK");
			for (int i = 0; i < 10; i++) Run(host, "tap TutorialButton");
			GameServerStandIn.User me = host.Server.UserOf(AbstractManager<NewGameManager>.GetInstance().UserID);
			Assert.Equal(new[] { 7, 2, 3, 4, 5 }, me.Teams[1].Main);
			Assert.Equal((int)TutorialManager.TutorialPhase.Quest01, me.TutorialStep);
			Assert.Contains("text Cost: 25/26", host.Show());

			// Two hints and the step's reward (tutorial_step_rewards: 5 stones), then Quest, the world, the
			// area, the stage, a helper and Sortie start the tutorial quest with the five units and the helper;
			// its clear reports step Kyoka (4).
			Run(host, "tap OK", "tap OK");
			Assert.Contains("Team tutorial cleared! Reward: 緋石 x5", host.Show());
			Run(host, "tap OK", "tap OK");
			for (int i = 0; i < 6; i++) Run(host, "tap TutorialButton");
			Assert.Equal(6, Regex.Matches(host.Show(), @"button PlayerUnit(Attack)?Frame\(Clone\)").Count);
			Clear(host, "Stage 1-1");
			Assert.Equal((int)TutorialManager.TutorialPhase.Kyoka, me.TutorialStep);

			// The power-up: Team, a hold on the fifth partner (box 4, Dark Carp) opens its page, a hold on
			// the highlighted power-up raises it to its top level; step Evolution (6) and its reward.
			Assert.Contains("Tap Team to power up a partner.", host.Show());
			Run(host, "tap OK", "tap TutorialButton", "tap OK", "hold TutorialButton", "tap OK", "tap OK", "hold TutorialButton");
			Assert.Contains("text Level: 10/10", host.Show());
			Run(host, "tap OK");
			Assert.Contains("Power-up tutorial cleared! Reward: 緋石 x5", host.Show());
			Assert.Equal((int)TutorialManager.TutorialPhase.Evolution, me.TutorialStep);

			// The evolution: Evolve, its confirm and the effect's touch; step Quest02 (7) and its reward.
			Run(host, "tap OK", "tap OK", "tap TutorialButton", "tap OK", "tap TutorialButton", "tap EvolveTouch");
			Assert.Contains("text Name: Dark Great Carp", host.Show());
			Run(host, "tap OK");
			Assert.Contains("Evolution tutorial cleared! Reward: 緋石 x5", host.Show());
			Assert.Equal((int)TutorialManager.TutorialPhase.Quest02, me.TutorialStep);

			// Quest 1-2 by the same six targets; its clear sends the combine step (Tamamusubi, 8).
			Run(host, "tap OK", "tap OK");
			for (int i = 0; i < 6; i++) Run(host, "tap TutorialButton");
			Clear(host, "Stage 1-2");
			Assert.Equal((int)TutorialManager.TutorialPhase.Tamamusubi, me.TutorialStep);

			// The combine: Team, a hold on the second partner (box 1), Combine, three hints, the material
			// (box 5), the confirm, the combine and its effect's touch; step Brank (9) and its reward.
			Assert.Contains("Tap Team to bind skills.", host.Show());
			Run(host, "tap OK", "tap TutorialButton", "tap OK", "hold TutorialButton", "tap TutorialButton", "tap OK", "tap OK", "tap OK");
			Run(host, "tap TutorialButton", "tap TutorialButton", "tap TutorialButton", "tap CombineTouch", "tap OK", "tap OK");
			Assert.Contains("Binding tutorial cleared! Reward: 緋石 x5", host.Show());
			Assert.Null(AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(5));
			Run(host, "tap OK", "tap OK");
			Assert.Equal((int)TutorialManager.TutorialPhase.Brank, me.TutorialStep);

			// Then the quests are free: world 1's stages up to 6-1 (stage 19, area 6), whose first clear
			// gives the Reed Rod (100), send the rod step (10).
			Run(host, "tap Quest", "tap World1");
			for (int area = 2; area <= 6; area++)
			{
				Run(host, "tap Area " + area, "tap Stage", "tap Helper", "tap Sortie");
				Clear(host, area == 2 ? "Stage 1-3" : "Stage " + area + "-1");
			}
			Assert.Equal((int)TutorialManager.TutorialPhase.Rod, me.TutorialStep);

			// The rod: Team, the rod list (Team 2), the Reed Rod's page (Team 9), its branches (Team 13),
			// the Gale branch (121) to build (Team 11), its effect's touch; step RodFinish (12) and its reward,
			// then the element gacha's message and step End (999).
			Assert.Contains("Tap Team to look after your rods.", host.Show());
			Run(host, "tap OK", "tap TutorialButton", "tap OK", "tap TutorialButton", "tap TutorialButton", "tap OK", "tap TutorialButton", "tap TutorialButton");
			Assert.Contains("text Name: Reed Rod: Gale", host.Show());
			Run(host, "tap OK", "tap TutorialButton", "tap GrowTouch", "tap OK");
			Assert.Contains("Rod tutorial cleared! Reward: 緋石 x5", host.Show());
			Assert.Equal((int)TutorialManager.TutorialPhase.RodFinish, me.TutorialStep);
			Assert.Contains(me.Rods, r => GameServerStandIn.GameServer.I(r, "rod_masters_id") == 121);
			Run(host, "tap OK");
			Assert.Contains("The element gacha is open now. The tutorial is over!", host.Show());
			Run(host, "tap OK");
			Assert.Equal((int)TutorialManager.TutorialPhase.End, me.TutorialStep);
			Assert.Empty(Engine.Errors);

			// The next day's start: the login bonus, then the normal home, its bar free (the gacha opens).
			me.LastLogin = me.LastLogin.AddDays(-1);
			Run(host, "restart", "tap Start");
			Assert.Equal(ScreenManager.ScreenType.LoginBonus, AbstractManager<ScreenManager>.GetInstance().NowScreenType);
			Run(host, "tap Fish2", "tap Close", "tap Gatya");
			Assert.Contains("button NormalGacha", host.Show());
			Assert.Equal((int)TutorialManager.TutorialPhase.End, AbstractManager<PlayerInfoManager>.GetInstance().TutorialType);
		}
		finally { host.Server.Stop(); }
	}

	// A cleared quest moves the tutorial on (and home) only when it is the phase's own quest.
	[Fact]
	public void QuestClearAdvancesOnlyItsOwnTutorialPhase()
	{
		Engine.Reset();
		PlayerInfoManager player = new UnityEngine.GameObject("PlayerInfoManager").AddComponent<PlayerInfoManager>();
		TutorialManager tutorial = new UnityEngine.GameObject("TutorialManager").AddComponent<TutorialManager>();

		player.SetTutorialType((int)TutorialManager.TutorialPhase.Quest01);
		tutorial.TutorialProgressUpdate(1, 1, 1, 2);
		Assert.False(tutorial.GoToHome());
		Assert.Equal((int)TutorialManager.TutorialPhase.Quest01, player.TutorialType);
		tutorial.TutorialProgressUpdate(1, 1, 1, 1);
		Assert.True(tutorial.GoToHome());
		Assert.Equal((int)TutorialManager.TutorialPhase.Kyoka, player.TutorialType);

		player.SetTutorialType((int)TutorialManager.TutorialPhase.Quest02);
		tutorial.TutorialProgressUpdate(1, 1, 1, 2);
		Assert.Equal((int)TutorialManager.TutorialPhase.Tamamusubi, player.TutorialType);

		player.SetTutorialType((int)TutorialManager.TutorialPhase.Brank);
		tutorial.TutorialProgressUpdate(1, 1, 6, 19);
		Assert.Equal((int)TutorialManager.TutorialPhase.Rod, player.TutorialType);
		// Once the tutorial is over no quest sends the player home for it.
		player.SetTutorialType((int)TutorialManager.TutorialPhase.End);
		Assert.False(tutorial.GoToHome());
	}
}
