using System.Linq;
using GameServerStandIn;
using PlayerStandIn;
using Xunit;

/// <summary>
/// Rods and the team from the start, against the server stand-in: growing a rod (RodExtend from a
/// stage 0 rod, RodUpgrade after; HomeCommand60's effect), choosing the rod in use and editing the
/// team's units (TeamSetData, sent on leaving), and choosing the helper icon units (UserSetHelperIcon).
/// </summary>
public class RodTeamTests
{
	static int[] Rods(User me) { return me.Rods.Select(r => GameServer.I(r, "rod_masters_id")).ToArray(); }

	// The Team tab shows the team's rod and its skills; the grow screen does nothing while the
	// materials are short, else the server takes them and the grow effect plays until a touch.
	[Fact]
	public void RodGrowsFromTheStart()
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
			host.Server.Give(UnitTests.Me, (int)ItemDefineManager.ItemCategoryType.RodMaterial, 2, 2);
			UnitTests.ToHome(host);
			Assert.Contains("text Count: 2/2", UnitTests.Do(host, "tap Team", "tap Rod", "tap Grow"));
			string playing = UnitTests.Do(host, "tap Build");
			Assert.Contains("text Money: 9500", playing);
			Assert.DoesNotContain("button Grow", playing);
			Assert.Equal(new[] { 1, 2 }, Rods(me));
			Assert.Contains("text Name: Bamboo Rod+", UnitTests.Do(host, "tap GrowTouch"));

			// Past stage 0 the rod itself becomes the next one.
			UnitTests.Do(host, "tap Grow", "tap Build");
			Assert.Contains("text Name: Bamboo Rod++", UnitTests.Do(host, "tap GrowTouch"));
			Assert.Equal(new[] { 1, 3 }, Rods(me));
			Assert.Equal(0, me.Materials[1] + me.Materials[2]);
			Assert.Equal(10000 - 500 - 1000, me.Coin);
		}
		finally { host.Server.Stop(); }
	}

	// The rod chosen on the rod screen is the team's after Decide, sent when the Team tab is left.
	[Fact]
	public void RodInUseChosenFromTheStart()
	{
		Host host = UnitTests.SignIn();
		try
		{
			host.Server.Give(UnitTests.Me, (int)ItemDefineManager.ItemCategoryType.Rod, 2, 1);
			UnitTests.ToHome(host);
			Assert.Contains("text NowRod: Bamboo Rod", UnitTests.Do(host, "tap Team", "tap ChangeRod"));
			Assert.Contains("text SelectedRod: Bamboo Rod+", UnitTests.Do(host, "tap RodPanel 2"));
			Assert.Contains("text NowRod: Bamboo Rod+", UnitTests.Do(host, "tap Decide"));
			UnitTests.Do(host, "tap Home");
			Assert.Equal(2, host.Server.UserOf(UnitTests.Me).Teams[1].Rod);
			UnitTests.ToHome(host);
			Assert.Contains("text Name: Bamboo Rod+", UnitTests.Do(host, "tap Team", "tap Rod"));
		}
		finally { host.Server.Stop(); }
	}

	// A slot tapped, then a unit of the box, puts it in the team; Remove empties the slot. A team
	// with no unit cannot be closed (nothing is sent); else closing sends it and a new start shows it.
	[Fact]
	public void TeamEditedFromTheStart()
	{
		Host host = UnitTests.SignIn();
		try
		{
			host.Server.Give(UnitTests.Me, (int)ItemDefineManager.ItemCategoryType.Unit, 2, 1);
			UnitTests.ToHome(host);
			Assert.Contains("text HP: 300", UnitTests.Do(host, "tap Team", "tap Edit"));
			string edited = UnitTests.Do(host, "tap UnitMainAnchor2", "tap New Game Object 7");
			Assert.Contains("text HP: 500", edited);
			Assert.Contains("text ATK: 250", edited);
			Assert.Contains("text HP: 0", UnitTests.Do(host, "tap UnitMainAnchor1", "tap Remove", "tap UnitMainAnchor2", "tap Remove", "tap UnitMainAnchor3", "tap Remove"));
			Assert.Contains("text Text: Put a unit in the team's first slot.", UnitTests.Do(host, "tap Back"));
			Assert.Equal(new[] { 1, 2, 3 }, host.Server.UserOf(UnitTests.Me).Teams[1].Main.ToArray());
			UnitTests.Do(host, "tap OK", "tap UnitMainAnchor1", "tap New Game Object 1", "tap UnitMainAnchor2", "tap New Game Object 7", "tap Back");
			Assert.Equal(new[] { 1, 7, 0, 0, 0 }, host.Server.UserOf(UnitTests.Me).Teams[1].Main.ToArray());
			UnitTests.ToHome(host);
			string shown = UnitTests.Do(host, "tap Team", "tap Edit");
			Assert.Contains("text HP: 400", shown);
			Assert.Contains("text ATK: 200", shown);
		}
		finally { host.Server.Stop(); }
	}

	// The helper icons are picked from the friends screen and sent on Decide; a new start shows them.
	[Fact]
	public void HelperIconsChosenFromTheStart()
	{
		Host host = UnitTests.SignIn();
		try
		{
			User me = host.Server.UserOf(UnitTests.Me);
			host.Server.Give(UnitTests.Me, (int)ItemDefineManager.ItemCategoryType.Unit, 2, 1);
			UnitTests.ToHome(host);
			Assert.Contains("text MainLevel: 0/0", UnitTests.Do(host, "tap Other", "tap Friends", "tap Helpers"));
			Assert.Contains("text MainATK: 150", UnitTests.Do(host, "tap HelperMain", "tap New Game Object 7"));
			Assert.Contains("text SubATK: 25", UnitTests.Do(host, "tap HelperSub", "tap New Game Object 2"));
			UnitTests.Do(host, "tap Decide");
			Assert.Equal(7, me.HelperMain);
			Assert.Equal(2, me.HelperSub);
			UnitTests.ToHome(host);
			string shown = UnitTests.Do(host, "tap Other", "tap Friends", "tap Helpers");
			Assert.Contains("text MainLevel: 1/30", shown);
			Assert.Contains("text SubATK: 25", shown);
		}
		finally { host.Server.Stop(); }
	}
}
