using System;
using System.IO;
using System.Linq;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// The battle as a user plays it through the start (stubs/Player) against the server stand-in: a
/// quest started from the home, chains drawn over the stones (press, drag, release) until every wave
/// is cleared, the result the server recorded, the home again with the new progress.
/// </summary>
public class BattleJobTests
{
	readonly ITestOutputHelper log;

	public BattleJobTests(ITestOutputHelper log) { this.log = log; }

	static T Get<T>() where T : AbstractManager<T>
	{
		return AbstractManager<T>.GetInstance();
	}

	static void Run(Host host, params string[] lines)
	{
		foreach (string line in lines) Assert.True(host.Do(line));
	}

	/// <summary>
	/// A new user past the tutorial, started again, sent from the home into stage 1-1, or, with the
	/// stages of world 1 before it recorded cleared (as play elsewhere leaves them), into that area's next stage.
	/// </summary>
	static Host NewUserInStage(StringWriter output, string area = "Area", params int[] cleared)
	{
		Host host = new Host(Path.Combine(Path.GetTempPath(), "battletest-" + Guid.NewGuid().ToString("N")), 0, null) { Out = output };
		foreach (string f in Directory.GetFiles(FileManager.GetSandboxRootPath())) File.Delete(f);
		host.Boot();
		Run(host, "tap Start", "tap Agree", "tap NameField", "type Tester", "tap NameOK");
		bool done = false;
		Get<TutorialManager>().SetTutorialStepForServer((int)TutorialManager.TutorialPhase.End, 0, r => done = true);
		Assert.True(Engine.RunUntil(() => done, 600));
		// Every enemy drops what it carries (the server's drop rate), so the result has drops to show.
		((System.Collections.Generic.Dictionary<string, object>)Data(host)["version"])["drop_rate_percent"] = 100;
		if (cleared.Length > 0) Me(host).Cleared["1:1"] = new System.Collections.Generic.SortedDictionary<int, int[]>(cleared.ToDictionary(s => s, s => new[] { 1, 0, 0, 0 }));
		Run(host, "restart", "tap Start", "tap Fish2", "tap Quest", "tap World1", "tap " + area, "tap Difficulty", "tap Rank1", "tap Stage", "tap Helper", "tap Sortie");
		Assert.Equal(ScreenManager.ScreenType.Stage, Get<ScreenManager>().NowScreenType);
		return host;
	}

	// The server stand-in's data tables.
	static System.Collections.Generic.Dictionary<string, object> Data(Host host)
	{
		return (System.Collections.Generic.Dictionary<string, object>)typeof(GameServerStandIn.GameServer)
			.GetField("Data", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(host.Server);
	}

	static string Cell(int li, int la) { return "Drop_" + (la + 1) + "-" + (7 - li); }

	/// <summary>
	/// What a player draws, read off the board: same-coloured stones next to each other ending next
	/// to a live enemy, then the enemy ("drag" over the cells' names); null when no stone touches one.
	/// </summary>
	static string ChainOnto(int enemyLi, int enemyLa)
	{
		StageDropManager board = Get<StageDropManager>();
		for (int li = 0; li < 7; li++)
			for (int la = 0; la < 6 - li % 2; la++)
			{
				int id = board.FindStone(li, la);
				if (id < 0 || !board.NextDropCheck(li, la, enemyLi, enemyLa)) continue;
				DropFactory.DropColor color = board.GetDropStatus(id).thisColor;
				string chain = Cell(li, la) + " " + Cell(enemyLi, enemyLa);
				int cli = li, cla = la, length = 1;
				System.Collections.Generic.HashSet<int> used = new System.Collections.Generic.HashSet<int> { id };
				for (bool grew = true; grew && length < 5; )
				{
					grew = false;
					for (int nli = 0; nli < 7 && !grew; nli++)
						for (int nla = 0; nla < 6 - nli % 2 && !grew; nla++)
						{
							int nid = board.FindStone(nli, nla);
							if (nid < 0 || used.Contains(nid) || board.GetDropStatus(nid).thisColor != color || !board.NextDropCheck(nli, nla, cli, cla)) continue;
							used.Add(nid);
							chain = Cell(nli, nla) + " " + chain;
							cli = nli; cla = nla; length++; grew = true;
						}
				}
				return chain;
			}
		return null;
	}

	/// <summary>Draws chains onto the enemies, turn after turn, while the battle waits for the player.</summary>
	static int PlayUntilOver(Host host, int turns)
	{
		int drawn = 0;
		for (int t = 0; t < turns && Get<ScreenManager>().NowScreenType == ScreenManager.ScreenType.Stage; t++)
		{
			StageGameController game = (StageGameController)UnityEngine.Object.FindObjectOfType(typeof(StageGameController));
			if (game == null || game.GamePhaseType != StageGameController.GamePhase.PlayerAttack) { host.Do("wait 60"); continue; }
			string chain = Enemies().Where(e => e.sStatus.NowHP > 0).Select(e => ChainOnto(e.Li, e.La)).FirstOrDefault(c => c != null);
			Assert.NotNull(chain);
			Run(host, "drag " + chain);
			drawn++;
		}
		return drawn;
	}

	static System.Collections.Generic.List<WavEnemyManager.EnemyStatus> Enemies()
	{
		return (System.Collections.Generic.List<WavEnemyManager.EnemyStatus>)typeof(WavEnemyManager)
			.GetProperty("Enemies", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Get<WavEnemyManager>());
	}

	[Fact]
	public void AutoplayButtonPlaysByItself()
	{
		StringWriter output = new StringWriter();
		Host host = NewUserInStage(output);
		try
		{
			Run(host, "tap Autoplay");
			for (int i = 0; i < 40 && Phase() != StageGameController.GamePhase.PhaseStageClear && Phase() != StageGameController.GamePhase.PhaseGameOver; i++) host.Do("wait 300");
			log.WriteLine(output.ToString());
			log.WriteLine(host.Show() + string.Join("\n", Engine.Errors.Select(e => e.ToString().Split('\n')[0] + e.StackTrace.Split('\n')[0]).Distinct()));
			Assert.Equal(StageGameController.GamePhase.PhaseStageClear, Phase());

			// The result, then the next stage: a drag draws a chain again after the autoplayed battle.
			Run(host, "wait 300", "tap Drop_1-1");
			QuestTests.TapShown(host, "OK");
			QuestTests.TapShown(host, "Next");
			QuestTests.TapShown(host, "OK");
			Run(host, "tap Stage 2", "tap Helper", "tap Sortie");
			output.GetStringBuilder().Clear();
			Assert.Equal(1, PlayUntilOver(host, 1));
			Assert.Contains("(enemy)", output.ToString());
		}
		finally { host.Server.Stop(); }
	}

	[Fact]
	public void RetireFromTheBattleMenuEndsTheQuest()
	{
		StringWriter output = new StringWriter();
		Host host = NewUserInStage(output);
		try
		{
			Run(host, "tap MenuButton");
			string menu = host.Show();
			log.WriteLine(menu + string.Join("\n", Engine.Errors.Select(e => e.ToString().Split('\n')[0] + e.StackTrace.Split('\n')[0]).Distinct()));
			Assert.Contains("button RetireButton", menu);
			Assert.Contains("text QuestNameText01: 1/3", menu);
			Run(host, "tap RetireButton");
			Assert.Contains("Give up this quest?", host.Show());
			Run(host, "tap Yes", "tap OK");
			// QuestRetire: the quest is over on the server and the player is home.
			Assert.Null(Me(host).Active);
			Assert.Equal(ScreenManager.ScreenType.Home, Get<ScreenManager>().NowScreenType);

			// Again, the enemies carrying items only: once one has dropped, the menu shows its item frame too.
			foreach (System.Collections.Generic.Dictionary<string, object> enemy in (System.Collections.Generic.List<object>)Data(host)["enemy_unit_masters"]) enemy["drop_slot01__unit_masters_id"] = 0;
			Run(host, "tap Quest", "tap World1", "tap Area", "tap Difficulty", "tap Rank1", "tap Stage", "tap Helper", "tap Sortie");
			for (int i = 0; i < 30 && Get<StagePlayerManager>().GetEnemyDropCount(StagePlayerManager.EEnemyDropKind.Item) == 0; i++) PlayUntilOver(host, 1);
			Assert.NotEqual(0, Get<StagePlayerManager>().GetEnemyDropCount(StagePlayerManager.EEnemyDropKind.Item));
			Engine.Errors.Clear();
			Run(host, "tap MenuButton");
			Assert.Contains("button RetireButton", host.Show());
			Assert.Empty(Engine.Errors);
		}
		finally { host.Server.Stop(); }
	}

	static GameServerStandIn.User Me(Host host) { return host.Server.UserOf(Get<NewGameManager>().UserID); }

	[Fact]
	public void ChainsDrawnOverTheStonesClearTheStageAndTheServerRecordsIt()
	{
		StringWriter output = new StringWriter();
		Host host = NewUserInStage(output);
		try
		{
			int exp = Me(host).Exp, coin = Me(host).Coin, unitCount = Me(host).Units.Count;
			Assert.NotNull(Me(host).Active);
			string board = host.Show();
			Assert.Contains("battle wave 1/3", board);
			Assert.Contains("Drop_1-1=", board);
			Assert.Contains("text point1: 0", board);	// the coin counter
			PlayUntilOver(host, 40);
			string played = output.ToString();
			log.WriteLine(played);
			// The turns as the start printed them: chains, damage, enemies down, the waves.
			Assert.Contains("chain Drop_", played);
			Assert.Contains("(enemy)", played);
			Assert.Contains(", down)", played);
			Assert.Contains("wave 3", played);
			Assert.Contains("stage cleared", played);
			Assert.Equal(StageGameController.GamePhase.PhaseStageClear, ((StageGameController)UnityEngine.Object.FindObjectOfType(typeof(StageGameController))).GamePhaseType);

			// The clear board waits for a touch; then QuestSetResult and QuestGetClearList, and the home.
			Run(host, "wait 300", "tap Drop_1-1");
			Assert.Equal(ScreenManager.ScreenType.Home, Get<ScreenManager>().NowScreenType);
			Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectsOfType<HomeQuestRankUpModel>().Length > 0, 3000));
			string result = host.Show();
			log.WriteLine(result + string.Join("\n", Engine.Errors.Select(e => e.ToString().Split('\n')[0] + e.StackTrace.Split('\n')[0]).Distinct()));
			// The result screen: the stage, the coins and the experience the server granted.
			Assert.Contains("text QuestName: Stage 1-1", result);
			Assert.Contains("text Money: " + Get<QuestManager>().GetResultMoney(), result);
			// The experience took the new user's rank up: the rank-up shows the old and the new rank.
			Assert.Contains("text RankOld: 1", result);
			Assert.Contains("text RankNew: 2", result);
			QuestTests.TapShown(host, "OK");
			QuestTests.TapShown(host, "Next");
			// The drops: a unit frame with its level per unit the server gave, then back to the area's stages.
			int units = Get<QuestManager>().GetResultGetMonsterData().Length;
			Assert.True(units > 0);
			Assert.True(Engine.RunUntil(() => host.Show().Contains("button OK"), 3000));
			string drops = host.Show();
			Assert.Equal(units, drops.Split('\n').Count(l => l == "text Count: Lv.1"));
			Assert.Equal(units, drops.Split('\n').Count(l => l.StartsWith("button PlayerUnitAttackFrame")));
			Assert.Equal(unitCount + units, Me(host).Units.Count);
			QuestTests.TapShown(host, "OK");
			Assert.Contains("text StageName: Stage 1-2", host.Show());
			Assert.Null(Me(host).Active);
			Assert.True(Me(host).Exp > exp);
			Assert.True(Me(host).Coin > coin);
			Assert.True(Me(host).Cleared["1:1"].ContainsKey(1));	// stage 1 of world 1 recorded cleared
			Assert.True(Get<QuestManager>().GetResultMoney() > 0);

			// Stage 1-2 with enemies that move every turn (AI: move; from the second action, change the
			// pattern), a two-step one (TLeftUp) turned after a step into a one-step one (Left): the turns go on.
			foreach (System.Collections.Generic.Dictionary<string, object> enemy in (System.Collections.Generic.List<object>)Data(host)["enemy_unit_masters"])
				foreach (string kv in new[] { "attack_turn_max=1", "move_pattern=7", "command_01=1", "rnd_01=100", "command_02=23", "ai_02=2", "rnd_02=4", "command_03=19", "command_04=4", "ai_04=1" })
					enemy[kv.Split('=')[0]] = int.Parse(kv.Split('=')[1]);
			Run(host, "tap Stage 2", "tap Helper", "tap Sortie");
			Engine.Errors.Clear();
			for (int t = 0; t < 3; t++)
			{
				Assert.True(Engine.RunUntil(() => Phase() == StageGameController.GamePhase.PlayerAttack, 3000), output.ToString());
				Run(host, "drag " + Pair());
			}
			Assert.Empty(Engine.Errors);
		}
		finally { host.Server.Stop(); }
	}

	internal static StageGameController.GamePhase Phase()
	{
		return ((StageGameController)UnityEngine.Object.FindObjectOfType(typeof(StageGameController))).GamePhaseType;
	}

	/// <summary>Two stones of one colour next to each other ("drag" over the cells' names), or null.</summary>
	static string Pair()
	{
		StageDropManager board = Get<StageDropManager>();
		for (int a = 0; a < 42; a++)
			for (int b = 0; b < 42; b++)
			{
				int sa = board.FindStone(a / 6, a % 6), sb = board.FindStone(b / 6, b % 6);
				if (sa >= 0 && sb >= 0 && sa != sb && board.GetDropStatus(sa).thisColor == board.GetDropStatus(sb).thisColor && board.NextDropCheck(a / 6, a % 6, b / 6, b % 6))
					return Cell(a / 6, a % 6) + " " + Cell(b / 6, b % 6);
			}
		return null;
	}

	/// <summary>
	/// The player brought down: chains that hit no enemy pass the turns until the enemies' hits end
	/// in the game over.
	/// </summary>
	static void LoseTheTurn(Host host)
	{
		for (int t = 0; t < 20 && Phase() != StageGameController.GamePhase.PhaseGameOver; t++)
		{
			if (Phase() != StageGameController.GamePhase.PlayerAttack) { host.Do("wait 30"); continue; }
			string chain = Pair();
			Assert.True(chain != null, host.Show());
			Run(host, "drag " + chain);
		}
		Assert.Equal(StageGameController.GamePhase.PhaseGameOver, Phase());
	}

	[Fact]
	public void AtZeroHpTheContinueRefillsItAndGivingUpRetires()
	{
		StringWriter output = new StringWriter();
		// The stages before it cleared: stage 6-1, the last of world 1, autoplayed to its end.
		Host host = NewUserInStage(output, "Area 6", 1, 2, 3, 16, 17, 18);
		try
		{
			Run(host, "tap Autoplay");
			Assert.True(Engine.RunUntil(() => Phase() == StageGameController.GamePhase.PhaseStageClear, 20000));
			Run(host, "wait 300", "tap Drop_1-1");
			Assert.Contains("text QuestName: Stage 6-1", host.Show());
			QuestTests.TapShown(host, "OK");
			QuestTests.TapShown(host, "Next");
			QuestTests.TapShown(host, "OK");
			// Stones for one continue and the birth month registered (as play elsewhere leaves them); a
			// later login, and world 1 cleared has opened the next difficulty's stage.
			Me(host).StoneFree = 5;
			Me(host).StonePaid = 0;
			Me(host).BirthYear = 1990;
			Me(host).BirthMonth = 5;
			Run(host, "restart", "tap Start");
			Assert.Equal(ScreenManager.ScreenType.Home, Get<ScreenManager>().NowScreenType);
			Run(host, "tap Quest", "tap World1", "tap Area", "tap Difficulty", "tap Rank2");
			Assert.Contains("text StageName: Hard 1-1", host.Show());
			Run(host, "tap Stage", "tap Helper", "tap Sortie");

			// Its enemies hit harder than the team's HP.
			LoseTheTurn(host);
			string ask = host.Show();
			log.WriteLine(output.ToString());
			log.WriteLine(ask);
			Assert.True(ask.Contains("Continue for 5 stones? You have 5."), ask + string.Join("\n", Engine.Errors.Select(e => e.ToString().Split('\n')[0] + e.StackTrace.Split('\n')[0]).Distinct()));
			Run(host, "tap Yes", "wait 200");
			// QuestContinue took the stones; HP and fever are full again and the player goes on.
			Assert.Equal(0, Me(host).StoneFree + Me(host).StonePaid);
			Assert.Equal(1, GameServerStandIn.GameServer.I(Me(host).Active, "continues"));
			Assert.Equal(Get<StagePlayerManager>().GetMaxHP(), Get<StagePlayerManager>().GetHP());

			// Down again with no stones: the battle's stone shop, closed, the continue asked again, given up.
			LoseTheTurn(host);
			Run(host, "tap Yes");
			Assert.Contains("Not enough stones. Go to the shop?", host.Show());
			Run(host, "tap Yes");
			Assert.Contains("text Name: 10 stones", host.Show());
			Run(host, "tap CloseButton");
			Assert.Contains("Continue for 5 stones? You have 0.", host.Show());
			Run(host, "tap No");
			Assert.Contains("Give up this quest?", host.Show());
			Run(host, "tap Yes", "tap OK");
			// QuestRetire: the quest is over on the server and the player is home.
			Assert.Null(Me(host).Active);
			Assert.Equal(ScreenManager.ScreenType.Home, Get<ScreenManager>().NowScreenType);
		}
		finally { host.Server.Stop(); }
	}

	[Fact]
	public void ABombAChargedSkillAndTheRodFeverHitTheEnemies()
	{
		StringWriter output = new StringWriter();
		Host host = NewUserInStage(output);
		try
		{
			// A bomb (the units' soul skill marks every second fire stone of a chain): two fire stones on
			// the enemies' line, no enemy touched; the bombs go off along the line.
			StageDropManager board = Get<StageDropManager>();
			board.DropChangeColor(board.FindStone(1, 4), DropFactory.DropColor.Fire, DropFactory.StoneType.Normal, 0);
			board.DropChangeColor(board.FindStone(1, 3), DropFactory.DropColor.Fire, DropFactory.StoneType.Normal, 0);
			Run(host, "drag Drop_5-6 Drop_4-6");
			log.WriteLine(output.ToString());
			Assert.Contains("enemy 0 HP 82 -> ", output.ToString());
			Assert.Contains("enemy 1 HP 82 -> ", output.ToString());

			// A unit's active skill: its gauge full (the game's debug charge), a tap on the unit.
			Assert.True(Engine.RunUntil(() => Phase() == StageGameController.GamePhase.PlayerAttack, 3000));
			Get<StagePlayerManager>().debug_skill_point_max();
			output.GetStringBuilder().Clear();
			Run(host, "tap PlayerUnitFrame(Clone)");
			log.WriteLine(output.ToString());
			Assert.Contains(", down)", output.ToString());
			Assert.False(Get<NewGameManager>().OnSkillUI);

			// The rod's fever: its gauge full, a swipe from the player down onto the board, then a chain
			// starts it; the turn passes with no enemy turn.
			Assert.True(Engine.RunUntil(() => Phase() == StageGameController.GamePhase.PlayerAttack, 3000));
			Get<StagePlayerManager>().debug_fever_point_max();
			Run(host, "drag Player Drop_3-4");
			Assert.True(Get<StagePlayerManager>().m_bFeverSecondPartWait);
			output.GetStringBuilder().Clear();
			Run(host, "drag " + Pair());
			log.WriteLine(output.ToString());
			Assert.Contains("phase NEXTPhase" + Environment.NewLine + "phase PlayerAttack", output.ToString());
			Assert.DoesNotContain("EnemyAttack", output.ToString());
			Assert.Contains("text FeverTime: Fever", host.Show());
			Assert.True(Get<NewGameManager>().Fever);

			// Played to its end: the result records the stage cleared, with no continue, and refuses
			// the mission of no active skill.
			Run(host, "tap Autoplay");
			Assert.True(Engine.RunUntil(() => Phase() == StageGameController.GamePhase.PhaseStageClear, 20000));
			Run(host, "wait 300", "tap Drop_1-1");
			Assert.Equal(new[] { 1, 1, 1, 0 }, Me(host).Cleared["1:1"][1]);
			// Played again with no skill: the next quest's counts start anew and the mission is paid.
			QuestTests.TapShown(host, "OK");
			QuestTests.TapShown(host, "Next");
			QuestTests.TapShown(host, "OK");
			Run(host, "tap Stage", "tap Helper", "tap Sortie", "tap Autoplay");
			Assert.True(Engine.RunUntil(() => Phase() == StageGameController.GamePhase.PhaseStageClear, 20000));
			Run(host, "wait 300", "tap Drop_1-1");
			Assert.Equal(new[] { 1, 1, 1, 1 }, Me(host).Cleared["1:1"][1]);
		}
		finally { host.Server.Stop(); }
	}
}
