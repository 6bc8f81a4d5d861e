using System;
using System.Linq;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The shop against the server stand-in, through the game's own classes: the point exchange
/// (ShopGetExchangeList/ShopExchangeItem from the shop's exchange screens), buying stones (HomeCommand90's product
/// list, HomeCommand62's age registration, HomeCommand103 and PurchaseConnectionManager with the
/// billing stand-in, the balance by DepositGetChargeInfo) and the stone shop of a battle
/// (StageStoneShopController).
/// </summary>
public class ShopTests
{
	static int ServerStones()
	{
		DepositGetChargeInfoReceived info = null;
		AbstractManager<APIManager>.GetInstance().DepositGetChargeInfo(r => info = r, e => Assert.Fail("charge info " + e), new DepositGetChargeInfoPost());
		Assert.True(Engine.RunUntil(() => info != null, 600));
		return info.HasPaidJewel + info.HasFreeJewel;
	}

	// From the home as a user taps: the shop, the point exchange list (ShopGetExchangeList), an
	// exchange with its confirmation that takes the points and gives the item (ShopExchangeItem);
	// one the points don't cover is shown filtered and its tap opens no exchange, nothing taken;
	// the same for the bond point shop.
	[Fact]
	public void PointExchangeAndOneRefused()
	{
		Host host = GachaTests.SignIn();
		try
		{
			PlayerInfoManager player = AbstractManager<PlayerInfoManager>.GetInstance();
			int stones = ServerStones();
			Assert.Contains("button PointExchange", GachaTests.Do(host, "tap Shop"));
			string screen = GachaTests.Do(host, "tap PointExchange");
			int points = player.MyExtraPoint;
			Assert.True(points >= 1 && points < 30);
			Assert.Contains("text Goods: Fire Dragonfish\ntext Price: 30\ntext Text: 残り 1\ntext Text: Not enough points", screen);
			Assert.Contains("button Exchange", GachaTests.Do(host, "tap ShopPanel(Clone) 1"));
			Assert.Contains("text Text: Exchange for 1 points?", GachaTests.Do(host, "tap Exchange"));
			Assert.StartsWith("message: You got ", GachaTests.Do(host, "tap Yes"));
			Assert.Contains("text Points: " + (points - 1), GachaTests.Do(host, "tap OK"));
			Assert.Equal(points - 1, player.MyExtraPoint);
			Assert.Equal(stones + 1, ServerStones());

			Assert.DoesNotContain("button Exchange", GachaTests.Do(host, "tap ShopPanel(Clone) 2"));
			GachaTests.Do(host, "tap Back");
			Assert.Contains("text Text: Not enough points", GachaTests.Do(host, "tap BondExchange"));
			int bonds = player.MyFriendPoint;
			Assert.True(bonds < 100);
			Assert.DoesNotContain("button Exchange", GachaTests.Do(host, "tap ShopPanel(Clone)"));
			Assert.Equal(bonds, player.MyFriendPoint);
			Assert.Equal(points - 1, player.MyExtraPoint);
			Assert.Equal(stones + 1, ServerStones());
		}
		finally { host.Server.Stop(); }
	}

	// From the home as a user taps: the shop, buy stones; the first time the birth year and month
	// are asked (DepositGetProductList refuses, HomeCommand62 registers them), then the product list.
	// A product bought with nothing paid: the billing and server stand-ins answer unpaid, the game shows
	// its failure and the balance (DepositGetChargeInfo) is unchanged. Then the test itself has the
	// store and the server take the payment, and the stones arrive.
	[Fact]
	public void BuyingStonesFromTheHome()
	{
		Host host = GachaTests.SignIn();
		try
		{
			PlayerInfoManager player = AbstractManager<PlayerInfoManager>.GetInstance();
			int stones = ServerStones();
			Assert.Contains("button BuyStones", GachaTests.Do(host, "tap Shop"));
			string screen = GachaTests.Do(host, "tap BuyStones");
			Assert.Contains("button BirthYear", screen);
			Assert.Contains("text Text: 1990", GachaTests.Do(host, "tap BirthYear", "type 1990", "tap BirthMonth", "type 5"));
			Assert.Contains("text Text: Your birth year and month were registered.", GachaTests.Do(host, "tap Register"));
			screen = GachaTests.Do(host, "tap OK");
			Assert.Contains("text Name: 10 stones", screen);
			Assert.Contains("text Price: ￥600", screen);
			Assert.Equal(new[] { "1990", "5" }, AbstractManager<PurchaseConnectionManager>.GetInstance().GetBirthYearMonth());

			Assert.Contains("text Text: Buy 10 stones for 120 yen?", GachaTests.Do(host, "tap StonePlate(Clone)"));
			Assert.Contains("text Text: The purchase failed. No stones were added.", GachaTests.Do(host, "tap Yes"));
			GachaTests.Do(host, "tap OK");
			Assert.Equal(stones, ServerStones());
			Assert.Equal(stones, player.MyStone_All);

			PurchaseManager.SetPaid("stone_010");
			host.Server.SetChargePaid(WWWPostBaseModel.GetUserId(), "stone_010");
			GachaTests.Do(host, "tap StonePlate(Clone)");
			screen = GachaTests.Do(host, "tap Yes");
			Assert.Equal(stones + 10, ServerStones());
			Assert.Contains("text Stone: " + (stones + 10), GachaTests.Do(host, "tap OK"));
		}
		finally { host.Server.Stop(); }
	}

	// The stone shop inside a battle, run as the battle runs it (StageGameController puts the shop and
	// the age registration beside the stage's left screen, StageGameOverController starts it): the
	// birth month asked the first time, the shop's products, a purchase refused unpaid with the
	// balance unchanged, and the shop closed.
	[Fact]
	public void StoneShopInABattle()
	{
		Host host = GachaTests.SignIn();
		try
		{
			int stones = ServerStones();
			GameObject stage = new GameObject("StageGame");
			StageStoneShopController shop = stage.AddComponent<StageStoneShopController>();
			stage.AddComponent<StageAgeRegistrationController>();
			GameObject left = new GameObject("StageUIScreenHexLeft(Clone)");
			left.transform.parent = stage.transform;
			new GameObject("ViewCamera3", typeof(Camera)).transform.parent = left.transform;
			bool closed = false;
			shop.StartPhase(r => closed = true);
			Assert.Contains("button OK", GachaTests.Do(host, "wait 300"));
			Assert.Contains("button AgeRegister", GachaTests.Do(host, "tap OK"));
			Assert.Contains("text Text: Your birth year and month were registered.", GachaTests.Do(host, "tap AgeYear", "type 1990", "tap AgeMonth", "type 5", "tap AgeRegister"));
			string screen = GachaTests.Do(host, "tap OK");
			Assert.Contains("text Name: 10 stones", screen);
			Assert.Contains("button Product2", screen);
			Assert.Contains("text Text: Buy 60 stones for 600 yen?", GachaTests.Do(host, "tap Product2"));
			Assert.Contains("text Text: The purchase failed. No stones were added.", GachaTests.Do(host, "tap Yes"));
			GachaTests.Do(host, "tap OK", "tap CloseButton");
			Assert.True(closed);
			Assert.Equal(stones, ServerStones());
		}
		finally { host.Server.Stop(); }
	}
}
