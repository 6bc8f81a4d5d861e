using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameServerStandIn;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The unit box against the server stand-in, from the start as a user taps it: the list, its sort and
/// filter (kept in a1.dat), a unit's page, selling, expanding, favourites, enhancing, evolving,
/// combining and the picture book; and the sale rules through SaleManager.
/// </summary>
public class UnitTests
{
	internal static int Me { get { return AbstractManager<NewGameManager>.GetInstance().UserID; } }
	internal static PlayerInfoManager Player { get { return AbstractManager<PlayerInfoManager>.GetInstance(); } }
	internal static BoxManager Box { get { return AbstractManager<BoxManager>.GetInstance(); } }

	/// <summary>
	/// A new player signed in on a fresh game and server, with the master data and the player's data
	/// loaded. The statics a real start would have fresh (the save folder, the user id) are set anew.
	/// </summary>
	internal static Host SignIn()
	{
		Host host = new Host(Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N")), 0, null);
		host.Out = TextWriter.Null;
		// FileManager fixes its save folders once per process (WindowsEditor: <data>/Save/, Save/Cache/).
		foreach (string f in new[] { "sandBoxPath", "cachePath" })
			typeof(FileManager).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Directory.CreateDirectory(Path.Combine(Engine.DataRoot, f == "cachePath" ? "Save/Cache" : "Save")).FullName + "/");
		WWWPostBaseModel.Initialize(-1, string.Empty);
		Relogin(host);
		return host;
	}

	/// <summary>Runs a call that reports its end and waits for it.</summary>
	internal static void Run(Action<Handler> call)
	{
		bool done = false;
		call(() => done = true);
		Assert.True(Engine.RunUntil(() => done, 3000), "no end " + string.Join("\n", Engine.Errors));
	}

	/// <summary>
	/// Starts the game (again), logs in and loads the master data and the player's data as the title
	/// does, so the box, teams and rods are the server's record.
	/// </summary>
	internal static void Relogin(Host host)
	{
		host.Boot();
		NewGameManager game = AbstractManager<NewGameManager>.GetInstance();
		game.NameInputEvent = null;
		UserLoginReceived login = null;
		game.LoginCheck(r => login = r, () => { });
		Assert.True(Engine.RunUntil(() => login != null, 3000), "login");
		MasterDataManager master = AbstractManager<MasterDataManager>.GetInstance();
		Run(h => master.DataBaseLoadCheck(h));
		if (master.DataBaseUpdateLocal) Run(h => master.DataBaseNoUpdateLoad(h));
		if (master.DataBaseUpdateServer)
		{
			GameObject screen = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Screen/DownloadScreenModel", typeof(GameObject)));
			Run(h => master.StartDataBaseLoad(h, e => Assert.Fail("database " + e), screen.GetComponentInChildren<DLDialogController>()));
			UnityEngine.Object.Destroy(screen);
		}
		AbstractManager<MonsterDefineManager>.GetInstance().MonsterDataLoad(null);
		AbstractManager<SaveFileManager>.GetInstance().SaveFilePlayerInfoLoad();
		if (game.SaveFilePlayerInfo == null) AbstractManager<SaveFileManager>.GetInstance().SetPlayerInfo(new int[0]);
		Run(h => Player.Initialize(login, h));
	}

	/// <summary>Marks the tutorial done (as finishing it does), starts the game again and goes to the home as a user does.</summary>
	internal static void ToHome(Host host)
	{
		Run(h => AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)TutorialManager.TutorialPhase.End, 0, r => h()));
		host.Boot();
		Do(host, "tap Start");
		if (AbstractManager<ScreenManager>.GetInstance().NowScreenType == ScreenManager.ScreenType.LoginBonus) Do(host, "tap Fish2");
		Assert.Equal(ScreenManager.ScreenType.Home, AbstractManager<ScreenManager>.GetInstance().NowScreenType);
	}

	/// <summary>Input lines as a user types them at the start; returns what the screen shows after the last.</summary>
	internal static string Do(Host host, params string[] lines)
	{
		foreach (string line in lines) Assert.True(host.Do(line), line);
		return host.Show();
	}

	internal static Dictionary<string, object> ServerUnit(Host host, int boxId)
	{
		return host.Server.UserOf(Me).Units.First(u => GameServer.I(u, "number") == boxId + 1);
	}

	// From the start: the Team tab's unit box lists the units, a unit's page shows its details and
	// skills, and in sale mode a unit of the team is not taken while another is sold for the coins shown.
	[Fact]
	public void UnitBoxDetailsAndSaleFromTheStart()
	{
		Host host = SignIn();
		try
		{
			host.Server.Give(Me, (int)ItemDefineManager.ItemCategoryType.Unit, 10, 1);
			ToHome(host);
			string box = Do(host, "tap Team", "tap Units");
			Assert.Contains("text Count: 7/50", box);
			string unit = Do(host, "tap New Game Object 1");
			Assert.Contains("text Name: Fire Carp", unit);
			Assert.Contains("text Level: 1/20", unit);
			Assert.Contains("text ActiveSkill: Strike", unit);
			// Fire Minnow evolves into nothing: the page's off cover over Evolve takes the touch, no evolve screen opens.
			host.Out = new StringWriter();
			string minnow = Do(host, "tap Back", "tap New Game Object 6", "tap Evolve");
			Assert.Contains("text Name: Fire Minnow", minnow);
			Assert.DoesNotContain("button EvolveOK", minnow);
			Assert.Contains("EvolveOff is in front of Evolve and takes the touch", host.Out.ToString());
			Do(host, "tap Back", "tap SaleMode", "tap New Game Object 1");
			Assert.Contains("text Selected: 0/10", host.Show());
			Assert.Contains("text Coins: 50", Do(host, "tap New Game Object 4"));
			Assert.Contains("text Text: Sell for 50 coins and 10 bond points?", Do(host, "tap Sell"));
			string sold = Do(host, "tap Yes");
			Assert.Contains("text Text: Sold.", sold);
			Assert.Contains("text Money: 10050", sold);
			Assert.Contains("text Count: 6/50", sold);
			Assert.Equal(10050, host.Server.UserOf(Me).Coin);
			Assert.Equal(6, host.Server.UserOf(Me).Units.Count);
		}
		finally { host.Server.Stop(); }
	}

	// From the start: expanding the box is refused with the game's message while the stones are
	// short, and takes the stones otherwise; a favourite marked on a unit's page is sent on leaving.
	[Fact]
	public void ExpandBoxAndFavouriteFromTheStart()
	{
		Host host = SignIn();
		try
		{
			User me = host.Server.UserOf(Me);
			ToHome(host);
			me.StoneFree = 3;
			me.StonePaid = 0;
			ToHome(host);
			Do(host, "tap Team", "tap Units", "tap Expand");
			Assert.Contains("text Text: Not enough stones. Go to the shop?", Do(host, "tap Yes"));
			Assert.Contains("text Count: 6/50", Do(host, "tap No"));
			Assert.Equal(50, me.MaxUnit);

			me.StoneFree = 50;
			ToHome(host);
			Do(host, "tap Team", "tap Units", "tap Expand");
			string expanded = Do(host, "tap Yes");
			Assert.Contains("text Text: The unit box now holds 55.", expanded);
			Assert.Contains("text Stone: 45", expanded);
			Assert.Contains("text Count: 6/55", Do(host, "tap OK"));
			Assert.Equal(55, me.MaxUnit);

			Do(host, "tap New Game Object 1", "tap Favorite", "tap Back", "tap Back", "tap Home");
			Assert.Equal(1, GameServer.I(ServerUnit(host, 0), "is_set_favorite"));
		}
		finally { host.Server.Stop(); }
	}

	// The sale screen takes no unit of the team and no favourite; what it sells is gone from the
	// server's box and paid as the screen reckoned it (disposal value per level, bond points).
	[Fact]
	public void SellRefusesTeamAndFavouriteUnitsAndPaysWhatTheScreenShows()
	{
		Host host = SignIn();
		try
		{
			host.Server.Give(Me, (int)ItemDefineManager.ItemCategoryType.Unit, 10, 1);
			ServerUnit(host, 3)["level"] = 4;
			Relogin(host);
			SaleManager sale = AbstractManager<SaleManager>.GetInstance();
			sale.SaleInit(false);
			Assert.False(sale.AddSaleMonster(0));

			Box.GetBoxInfoForID(3).MonsterStatus.SetIsFavorite(true);
			Run(h => Player.ConnectEnhanceUpload(h));
			Assert.Equal(1, GameServer.I(ServerUnit(host, 3), "is_set_favorite"));
			Assert.True(Box.GetBoxInfoForID(3).MonsterStatus.IsFavorite);
			Assert.False(sale.AddSaleMonster(3));

			Box.GetBoxInfoForID(3).MonsterStatus.SetIsFavorite(false);
			Run(h => Player.ConnectEnhanceUpload(h));
			Assert.True(sale.AddSaleMonster(3));
			Assert.Equal(4 * 50, sale.TotalMoney);
			int money = Player.MyMoney, bonds = host.Server.UserOf(Me).BondsPoint;
			bool done = false;
			sale.SaleConnect(() => done = true, e => Assert.Fail("sell " + e));
			Assert.True(Engine.RunUntil(() => done, 3000));
			Assert.Equal(money + 200, Player.MyMoney);
			Assert.Equal(money + 200, host.Server.UserOf(Me).Coin);
			Assert.Equal(bonds + 10, host.Server.UserOf(Me).BondsPoint);
			Assert.Equal(6, Box.NowBoxMonsterCount);
			Assert.Null(Box.GetBoxInfoForID(3));
			Assert.Equal(6, host.Server.UserOf(Me).Units.Count);
		}
		finally { host.Server.Stop(); }
	}

	// From the start: the unit box's sort and filter (the Sort popup, BoxManager) order and thin out
	// the box, and the choice comes back from a1.dat at the next start.
	[Fact]
	public void SortAndFilterFromTheStartAreKeptInA1()
	{
		Host host = SignIn();
		try
		{
			host.Server.Give(Me, (int)ItemDefineManager.ItemCategoryType.Unit, 2, 1);
			ServerUnit(host, 1)["level"] = 7;
			ToHome(host);
			Assert.Contains("text Count: LV.1\ntext Count: LV.7", Do(host, "tap Team", "tap Units"));
			Assert.Contains("text On: ByGet on", Do(host, "tap Sort"));
			Assert.Contains("text On: Water on", Do(host, "tap ByLevel", "tap FilterTab", "tap Fire", "tap Water"));
			string sorted = Do(host, "tap OK");
			Assert.Contains("text Count: 7/50\ntext Count: LV.7\ntext Count: LV.1\ntext Count: LV.1\ntext Count: LV.1\nbutton", sorted);

			ToHome(host);
			Assert.Contains("text Count: 7/50\ntext Count: LV.7\ntext Count: LV.1\ntext Count: LV.1\ntext Count: LV.1\nbutton", Do(host, "tap Team", "tap Units"));
		}
		finally { host.Server.Stop(); }
	}

	// From the start: levels bought on a unit's page are charged at once and sent (UnitEnhance) on
	// leaving it; short of coins the level does not rise and the coins show as short.
	[Fact]
	public void EnhanceFromTheStart()
	{
		Host host = SignIn();
		try
		{
			ToHome(host);
			string chosen = Do(host, "tap Team", "tap Units", "tap New Game Object 1", "tap Plus1", "tap Plus1");
			Assert.Contains("text NextLevel: 3\ntext Cost: 500\ntext AddLevel: +2", chosen);
			string grown = Do(host, "tap GrowUp");
			Assert.Contains("text Level: 3/20", grown);
			Assert.Contains("text Money: 9500", grown);
			Do(host, "tap Back");
			Assert.Equal(3, GameServer.I(ServerUnit(host, 0), "level"));
			Assert.Equal(9500, host.Server.UserOf(Me).Coin);

			host.Server.UserOf(Me).Coin = 100;
			ToHome(host);
			string refused = Do(host, "tap Team", "tap Units", "tap New Game Object 1", "tap Plus1", "tap GrowUp");
			Assert.Contains("text Level: 3/20", refused);
			Assert.Contains("text Money: ^m02100", refused);
			Do(host, "tap Back");
			Assert.Equal(3, GameServer.I(ServerUnit(host, 0), "level"));
			Assert.Equal(100, host.Server.UserOf(Me).Coin);
		}
		finally { host.Server.Stop(); }
	}

	// From the start: a unit grown to its top level (GrowUp, its level-max effect) whose target fish
	// are defeated evolves (UnitEvolve) for the coins shown; short of coins nothing happens.
	[Fact]
	public void EvolveFromTheStart()
	{
		Host host = SignIn();
		try
		{
			Dictionary<string, object> carp = ServerUnit(host, 0);
			carp["level"] = 19;
			carp["target_01__subjugation_flag"] = 1;
			carp["target_02__subjugation_flag"] = 1;
			host.Server.UserOf(Me).Coin = 2500;
			ToHome(host);
			Assert.Contains("text Level: 20/20", Do(host, "tap Team", "tap Units", "tap New Game Object 1", "tap Plus1", "tap GrowUp"));
			string refused = Do(host, "tap Evolve", "tap EvolveOK");
			Assert.Contains("text UseMoney: 1000\ntext MyMoney: ^m02500", refused);
			Assert.Equal(20, GameServer.I(carp, "level"));
			Assert.Equal(1, GameServer.I(carp, "unit_masters_id"));

			host.Server.UserOf(Me).Coin = 10000;
			ToHome(host);
			Assert.Contains("text AfterLevel: 1", Do(host, "tap Team", "tap Units", "tap New Game Object 1", "tap Evolve"));
			Assert.Contains("text EvolvedName: Fire Great Carp", Do(host, "tap EvolveOK"));
			string evolved = Do(host, "tap EvolveTouch");
			Assert.Contains("text Name: Fire Great Carp", evolved);
			Assert.Contains("text Level: 1/30", evolved);
			Assert.Contains("text Money: 9000", evolved);
			Assert.Equal(2, GameServer.I(carp, "unit_masters_id"));
			Assert.Equal(9000, host.Server.UserOf(Me).Coin);
		}
		finally { host.Server.Stop(); }
	}

	// From the start: a combine (UnitCombine) takes the material chosen out of the box, adds its plus
	// values and costs what the combine screen showed (the materials' coin, 1000 per plus point).
	[Fact]
	public void CombineFromTheStart()
	{
		Host host = SignIn();
		try
		{
			host.Server.Give(Me, (int)ItemDefineManager.ItemCategoryType.Unit, 1, 1);
			ServerUnit(host, 3)["plus_attack"] = 2;
			ToHome(host);
			Assert.Contains("text Selected: 1/5", Do(host, "tap Team", "tap Units", "tap New Game Object 1", "tap Combine", "tap New Game Object 1"));
			string shown = Do(host, "tap Decide", "tap Next");
			Assert.Contains("text Cost: 2100\ntext MyMoney: 10000", shown);
			Assert.Contains("text ATKPlus: +2", shown);
			Do(host, "tap CombineOK");
			string combined = Do(host, "tap CombineTouch");
			Assert.Contains("text Name: Fire Carp", combined);
			Assert.Contains("text Money: 7900", combined);
			Assert.Equal(2, GameServer.I(ServerUnit(host, 0), "plus_attack"));
			Assert.Equal(6, host.Server.UserOf(Me).Units.Count);
			Assert.Equal(7900, host.Server.UserOf(Me).Coin);
		}
		finally { host.Server.Stop(); }
	}

	// From the start: the picture book (AlbumGetList) has a panel per album number; a fish met opens
	// its page and the stages it is found in (AlbumGetDetail), one not met opens nothing.
	[Fact]
	public void PictureBookFromTheStart()
	{
		Host host = SignIn();
		try
		{
			ToHome(host);
			string book = Do(host, "tap Other", "tap PictureBook");
			Assert.Contains("text Count: No.1\n", book);
			Assert.Contains("text Count: No.23\n", book);
			Assert.Contains("text Name: Wind Carp", Do(host, "tap New Game Object 7"));
			string found = Do(host, "tap Appearance");
			Assert.Contains("text FishName: Wind Carp", found);
			Assert.Contains("text StageName: Stage 1-1", found);
			Assert.Contains("text Count: No.2\n", Do(host, "tap Back", "tap Back", "tap New Game Object 2"));
		}
		finally { host.Server.Stop(); }
	}
}
