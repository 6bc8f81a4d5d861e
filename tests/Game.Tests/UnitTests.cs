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
/// The unit box against the server stand-in, through the game's own managers: the list, its sort and
/// filter (BoxManager, UnitListComparer, kept in a1.dat), selling (SaleManager), levelling and
/// favourites sent on leaving the screen (PlayerInfoManager.ConnectEnhanceUpload), combining
/// (MonsterJoinManager) and the picture book (PictureBookManager, AppearanceManager).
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

	static string[] Names(BoxMonsterStatusInfo[] box) { return box.Select(b => b.MonsterStatus.baseStatus.MonsterName).ToArray(); }

	[Fact]
	public void BoxIsSortedFilteredAndTheSortIsKeptInA1()
	{
		Host host = SignIn();
		try
		{
			host.Server.Give(Me, (int)ItemDefineManager.ItemCategoryType.Unit, 2, 1);
			ServerUnit(host, 1)["level"] = 7;
			Relogin(host);
			Assert.Equal(new[] { "Fire Carp", "Water Carp", "Wind Carp", "Fire Great Carp" }, Names(Box.GetNowBoxInfo(BoxManager.SortCalledScreenType.UnitBox)));

			Box.SetNowSortAttribute(UnitListComparer.UnitListSortAttribute.Level);
			Box.SwitchNowFilterAttribute(BoxManager.BoxFilterAttribute.Fire);
			Box.SwitchNowFilterAttribute(BoxManager.BoxFilterAttribute.Water);
			Box.StartShowingScreenSort();
			Assert.Equal(new[] { "Water Carp", "Fire Carp", "Fire Great Carp" }, Names(Box.GetNowBoxInfo()));
			Assert.Equal(7, Box.GetNowBoxInfo()[0].MonsterStatus.Level);

			// The sort lives in a1.dat: forgotten in memory, it comes back from the file at the next login.
			Box.SetSaveInfo(new SortLocalSaveInfo[0]);
			Relogin(host);
			Assert.Equal(new[] { "Water Carp", "Fire Carp", "Fire Great Carp" }, Names(Box.GetNowBoxInfo(BoxManager.SortCalledScreenType.UnitBox)));
		}
		finally { host.Server.Stop(); }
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
			Assert.Contains("text Count: 4/50", box);
			string unit = Do(host, "tap New Game Object 1");
			Assert.Contains("text Name: Fire Carp", unit);
			Assert.Contains("text Level: 1/20", unit);
			Assert.Contains("text ActiveSkill: Strike", unit);
			Do(host, "tap Back", "tap SaleMode", "tap New Game Object 1");
			Assert.Contains("text Selected: 0/10", host.Show());
			Assert.Contains("text Coins: 50", Do(host, "tap New Game Object 4"));
			Assert.Contains("text Text: Sell for 50 coins and 10 bond points?", Do(host, "tap Sell"));
			string sold = Do(host, "tap Yes");
			Assert.Contains("text Text: Sold.", sold);
			Assert.Contains("text Money: 10050", sold);
			Assert.Contains("text Count: 3/50", sold);
			Assert.Equal(10050, host.Server.UserOf(Me).Coin);
			Assert.Equal(3, host.Server.UserOf(Me).Units.Count);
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
			Assert.Contains("text Count: 3/50", Do(host, "tap No"));
			Assert.Equal(50, me.MaxUnit);

			me.StoneFree = 50;
			ToHome(host);
			Do(host, "tap Team", "tap Units", "tap Expand");
			string expanded = Do(host, "tap Yes");
			Assert.Contains("text Text: The unit box now holds 55.", expanded);
			Assert.Contains("text Stone: 45", expanded);
			Assert.Contains("text Count: 3/55", Do(host, "tap OK"));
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
			Assert.Equal(3, Box.NowBoxMonsterCount);
			Assert.Null(Box.GetBoxInfoForID(3));
			Assert.Equal(3, host.Server.UserOf(Me).Units.Count);
		}
		finally { host.Server.Stop(); }
	}

	// Levels bought on the enhance screen are sent on leaving it; the server takes the coin of the
	// same cost table the screen charged.
	[Fact]
	public void EnhanceSendsTheLevelsBoughtAndTheServerChargesTheSame()
	{
		Host host = SignIn();
		try
		{
			MonsterStatusInfo carp = Box.GetBoxInfoForID(0).MonsterStatus;
			int charged = 0;
			for (int i = 0; i < 3; i++)
			{
				int atk, rec, hp, money;
				carp.LevelUP(out atk, out rec, out hp, out money);
				Player.UseMyMoney(money);
				charged += money;
			}
			Assert.Equal(200 + 300 + 400, charged);
			Run(h => Player.ConnectEnhanceUpload(h));
			Assert.Equal(4, GameServer.I(ServerUnit(host, 0), "level"));
			Assert.Equal(4, Box.GetBoxInfoForID(0).MonsterStatus.Level);
			Assert.Equal(10000 - charged, host.Server.UserOf(Me).Coin);
		}
		finally { host.Server.Stop(); }
	}

	// A combine takes its materials out of the box, adds their plus values and costs what the
	// combine screen showed.
	[Fact]
	public void CombineTakesTheMaterialsAndCostsWhatTheScreenShows()
	{
		Host host = SignIn();
		try
		{
			host.Server.Give(Me, (int)ItemDefineManager.ItemCategoryType.Unit, 1, 1);
			ServerUnit(host, 3)["plus_attack"] = 2;
			Relogin(host);
			MonsterJoinManager join = AbstractManager<MonsterJoinManager>.GetInstance();
			join.Initialize();
			join.SetJoinMonster(0);
			Assert.Equal(new[] { 3 }, join.CheckBoxInfoForJoinMaterial().Take(1).Select(b => b.BoxID).ToArray());
			Assert.False(join.CheckEnableJoinMonster(Box.GetBoxInfoForID(0), Box.GetBoxInfoForID(1)));
			join.SetAddJoinMaterialMonster(3);
			// As the combine screen's button (HomeCommand65) does: the material's skill would go to a free
			// slot, but slots open only at the top level.
			join.CheckPassiveSkillCount();
			join.SetAddPassiveSkillDirect(Box.GetBoxInfoForID(0).MonsterStatus.GetNowAddPossiblePassiveCount());
			int cost = join.GetUseMoney();
			Assert.Equal(100 + 2 * 1000, cost);
			int money = Player.MyMoney;
			bool done = false;
			join.JoinConnect(() => done = true, e => Assert.Fail("combine " + e));
			Assert.True(Engine.RunUntil(() => done, 3000), string.Join("\n", Engine.Errors));
			join.ResultReflection1();
			join.ResultReflection2();
			Assert.Equal(money - cost, Player.MyMoney);
			Assert.Equal(2, Box.GetBoxInfoForID(0).MonsterStatus.ATKPlus);
			Assert.DoesNotContain(Box.GetBoxInfoForID(0).MonsterStatus.AddPassiveSkillID, s => s > 0);
			Assert.Null(Box.GetBoxInfoForID(3));
			Assert.Equal(3, host.Server.UserOf(Me).Units.Count);
		}
		finally { host.Server.Stop(); }
	}

	// The picture book: units met are in the album list, the detail lists where a fish is found.
	[Fact]
	public void PictureBookListsTheUnitsMet()
	{
		Host host = SignIn();
		try
		{
			PictureBookManager book = AbstractManager<PictureBookManager>.GetInstance();
			bool done = false;
			book.PictureBookInfoLoadConnect(() => done = true, () => Assert.Fail("album list"));
			Assert.True(Engine.RunUntil(() => done, 3000));
			Assert.True(book.GetPictureBookMaxCount() >= 15);
			Assert.True(book.PictureBookOpenCheck(1));
			Assert.False(book.PictureBookOpenCheck(2));
			Assert.Equal("Wind Carp", book.GetAlbumInfo(7).MonsterDefine.Name);
			Assert.Equal("???", book.GetAlbumInfo(2).MonsterDefine.Name);

			// The detail of the Wind Carp: the stages whose fish drop it (Wind Minnows swim in stage 1).
			AbstractManager<UnitViewManager>.GetInstance().SetViewMonsterInfo(Box.GetBoxInfoForID(2).MonsterStatus);
			Run(h => AbstractManager<AppearanceManager>.GetInstance().InitializeConnect(h));
			Assert.Contains(1, AbstractManager<AppearanceManager>.GetInstance().GetAppearanceStageInfoList().Select(s => s.StageMasterID));
		}
		finally { host.Server.Stop(); }
	}
}
