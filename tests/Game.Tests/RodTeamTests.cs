using System.Linq;
using GameServerStandIn;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Rods and the team against the server stand-in, through the game's own managers: growing a rod
/// (RodBoxManager.RodEvolutionConnect: RodExtend from a stage 0 rod, RodUpgrade after), the rod and
/// units of a team sent on leaving the team screen (PlayerInfoManager.ConnectInfoUpload: TeamSetData)
/// and the helper icon units (SetMyHelperMonsterConnect: UserSetHelperIcon).
/// </summary>
public class RodTeamTests
{
	static RodBoxManager Rods { get { return AbstractManager<RodBoxManager>.GetInstance(); } }

	static int[] Owned() { return Rods.GetPossessionRodList().Select(r => r.BaseStatus.RodMasterID).ToArray(); }

	[Fact]
	public void RodGrowsWithItsMaterialsTakenAndIsRefusedWithout()
	{
		Host host = UnitTests.SignIn();
		try
		{
			User me = host.Server.UserOf(UnitTests.Me);
			Assert.Equal(new[] { 1 }, Owned());
			RodBoxInfo bamboo = Rods.GetBoxInfo(1);
			Assert.Equal(new[] { 2 }, bamboo.SeriesAfterRodID);
			Assert.Equal(new[] { 1, 2, 3 }, Rods.GetAllRodList().Select(r => r.BaseStatus.RodMasterID).ToArray());

			// Without the materials the grow screen refuses (HomeCommand59 checks them); sent anyway,
			// the server refuses too and the game shows its message.
			Assert.False(Rods.GetAfterMaterialCheck(2));
			bool failed = false;
			GachaTests.Dialogs(host, () => Rods.RodEvolutionConnect(1, 2, () => Assert.Fail("grown without materials"), () => failed = true), () => failed, "OK");
			Assert.Equal(new[] { 1 }, me.Rods.Select(r => GameServer.I(r, "rod_masters_id")).ToArray());

			// The stage 0 rod is extended (RodExtend): a new rod of the series joins the box.
			host.Server.Give(UnitTests.Me, (int)ItemDefineManager.ItemCategoryType.RodMaterial, 1, 3);
			UnitTests.Relogin(host);
			Assert.True(Rods.GetAfterMaterialCheck(2));
			UnitTests.Run(h => Rods.RodEvolutionConnect(1, 2, h, () => Assert.Fail("extend")));
			Assert.Equal(new[] { 1, 2 }, Owned());
			Assert.Equal(1, AbstractManager<ItemPossessionManager>.GetInstance().GetMaterialCount(1));
			Assert.Equal(1, me.Materials[1]);
			Assert.Equal(10000 - 500, UnitTests.Player.MyMoney);

			// A later stage is upgraded (RodUpgrade): the rod itself becomes the next one.
			host.Server.Give(UnitTests.Me, (int)ItemDefineManager.ItemCategoryType.RodMaterial, 2, 2);
			UnitTests.Relogin(host);
			UnitTests.Run(h => Rods.RodEvolutionConnect(2, 3, h, () => Assert.Fail("upgrade")));
			Assert.Equal(new[] { 1, 3 }, Owned());
			Assert.Equal(0, me.Materials[2]);
			Assert.Equal(10000 - 500 - 1000, me.Coin);
		}
		finally { host.Server.Stop(); }
	}

	// From the start: the Team tab shows the team's rod with its skills; its grow screen lists the
	// materials and coins the next rod takes, does nothing while they are short, and builds it when
	// they are there (the server takes them).
	[Fact]
	public void RodDetailsAndGrowthFromTheStart()
	{
		Host host = UnitTests.SignIn();
		try
		{
			User me = host.Server.UserOf(UnitTests.Me);
			UnitTests.ToHome(host);
			string rod = UnitTests.Do(host, "tap Team", "tap Rod");
			Assert.Contains("text Name: Bamboo Rod", rod);
			Assert.Contains("text Skill: Leader", rod);
			Assert.Contains("text Fever: Fever", rod);
			string grow = UnitTests.Do(host, "tap Grow");
			Assert.Contains("text Name: Bamboo Rod+", grow);
			Assert.Contains("text Count: 0/2", grow);
			Assert.Contains("text Coins: 500", grow);
			Assert.Contains("text Count: 0/2", UnitTests.Do(host, "tap Build"));
			Assert.Single(me.Rods);

			host.Server.Give(UnitTests.Me, (int)ItemDefineManager.ItemCategoryType.RodMaterial, 1, 2);
			UnitTests.ToHome(host);
			Assert.Contains("text Count: 2/2", UnitTests.Do(host, "tap Team", "tap Rod", "tap Grow"));
			string grown = UnitTests.Do(host, "tap Build");
			Assert.Contains("text Money: 9500", grown);
			Assert.Contains("text Count: 0/2", grown);
			Assert.Equal(new[] { 1, 2 }, me.Rods.Select(r => GameServer.I(r, "rod_masters_id")).ToArray());
			Assert.Equal(0, me.Materials[1]);
		}
		finally { host.Server.Stop(); }
	}

	// The team screen keeps its changes and sends them when it is left: the units of each slot and the
	// rod in use; a team with a sub but no main in a slot cannot be closed.
	[Fact]
	public void TeamUnitsAndRodAreSentOnLeavingAndTheHelperIconsSet()
	{
		Host host = UnitTests.SignIn();
		try
		{
			User me = host.Server.UserOf(UnitTests.Me);
			host.Server.Give(UnitTests.Me, (int)ItemDefineManager.ItemCategoryType.Unit, 10, 3);
			host.Server.Give(UnitTests.Me, (int)ItemDefineManager.ItemCategoryType.RodMaterial, 1, 2);
			UnitTests.Relogin(host);
			UnitTests.Run(h => Rods.RodEvolutionConnect(1, 2, h, () => Assert.Fail("extend")));
			Assert.Equal(new[] { 0, 1, 2 }, UnitTests.Player.GetUnitInfo(0).MyBoxInfo.Select(u => u.MainMyBoxID).ToArray());

			// Slots 0-3 are the main units, 4 on the subs. A sub without its main: the screen will not close.
			UnitTests.Player.ChengeNowUnitInfo(4, 3);
			UnitTests.Player.ChengeNowUnitInfo(0, -1);
			Assert.Equal(1, UnitTests.Player.CheckTeamClose());
			UnitTests.Player.ChengeNowUnitInfo(0, 0);
			Assert.Equal(-1, UnitTests.Player.CheckTeamClose());

			UnitTests.Player.SetSelectRodID(2);
			UnitTests.Player.SelectRodIDPut();
			UnitTests.Run(h => UnitTests.Player.ConnectInfoUpload(h));
			Assert.Equal(new[] { 1, 2, 3 }, me.Teams[1].Main.ToArray());
			Assert.Equal(new[] { 4, 0, 0 }, me.Teams[1].Sub.ToArray());
			Assert.Equal(2, me.Teams[1].Rod);

			// A unit of the team cannot be sold; the one taken out can.
			UnitTests.Player.ChengeNowUnitInfo(2, -1);
			UnitTests.Run(h => UnitTests.Player.ConnectInfoUpload(h));
			Assert.Equal(new[] { 1, 2, 0 }, me.Teams[1].Main.ToArray());
			UnitTests.Relogin(host);
			Assert.Equal(2, UnitTests.Player.GetUnitInfo(0).RodID);
			Assert.Equal(3, UnitTests.Player.GetUnitInfo(0).MyBoxInfo[0].SubMyBoxID);
			AbstractManager<SaleManager>.GetInstance().SaleInit(false);
			Assert.False(AbstractManager<SaleManager>.GetInstance().AddSaleMonster(3));
			Assert.True(AbstractManager<SaleManager>.GetInstance().AddSaleMonster(2));

			UnitTests.Player.SetMyHelperMonster_Main(4);
			UnitTests.Player.SetMyHelperMonster_Sub(5);
			UnitTests.Run(h => UnitTests.Player.SetMyHelperMonsterConnect(h, e => Assert.Fail("helper " + e)));
			Assert.Equal(5, me.HelperMain);
			Assert.Equal(6, me.HelperSub);
		}
		finally { host.Server.Stop(); }
	}
}
