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
/// billing stand-in, the balance by DepositGetChargeInfo) and the stone shop of a battle started from the
/// home (StageStoneShopController, from the game over's continue).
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

	// From the home as a user taps: the shop, the point exchange list (ShopGetExchangeList) of a user
	// with 6 points (the server's record); the exchange popup (HomePointTradeViewController) shows the
	// item, its price, the remaining count and the count picked (HomeCommand50: the maximum, a held
	// Minus down to one, Plus twice); the exchange of 3 with its confirmation takes the points and gives
	// the items (ShopExchangeItem: 銭, coins, in the header at once); a popup closed after No takes
	// nothing; one the points don't cover is shown filtered and its tap opens no exchange, nothing
	// taken; the same for the bond point shop; Back from each list, no errors.
	[Fact]
	public void PointExchangeAndOneRefused()
	{
		Host host = GachaTests.SignIn();
		try
		{
			PlayerInfoManager player = AbstractManager<PlayerInfoManager>.GetInstance();
			int stones = ServerStones();
			host.Server.UserOf(WWWPostBaseModel.GetUserId()).PriestessPoint = 6;
			Assert.Contains("button PointExchange", GachaTests.Do(host, "tap Shop"));
			string screen = GachaTests.Do(host, "tap PointExchange");
			Assert.Contains("text Goods: Fire Dragonfish\ntext Price: 30\ntext Text: 残り 1\ntext Text: Not enough points", screen);
			Assert.Contains("text Name: 銭\ntext Price: 1\ntext Remain: 5\ntext Count: 1\n", GachaTests.Do(host, "tap ShopPanel(Clone) 1"));
			Assert.Contains("text Count: 5\n", GachaTests.Do(host, "tap Max"));
			Assert.Contains("text Count: 1\n", GachaTests.Do(host, "hold Minus"));
			Assert.Contains("text Count: 3\ntext NeedLabel: 必要巫女ポイント\ntext Total: 3\n", GachaTests.Do(host, "tap Plus", "tap Plus"));
			Assert.Contains("text Text: Exchange for 3 points?", GachaTests.Do(host, "tap Exchange"));
			int coins = player.MyMoney;
			Assert.StartsWith("message: You got 銭 x3", GachaTests.Do(host, "tap Yes"));
			screen = GachaTests.Do(host, "tap OK");
			Assert.Contains("text Points: 3", screen);
			Assert.Contains("text Money: " + (coins + 3), screen);	// the header, from the reply's user_status
			Assert.Contains("text Text: 残り 2", screen);
			Assert.Equal(3, player.MyExtraPoint);
			Assert.Equal(3, host.Server.UserOf(WWWPostBaseModel.GetUserId()).PriestessPoint);
			Assert.Equal(coins + 3, host.Server.UserOf(WWWPostBaseModel.GetUserId()).Coin);
			Assert.Equal(stones, ServerStones());
			Assert.Contains("text Text: Exchange for 1 points?", GachaTests.Do(host, "tap ShopPanel(Clone) 1", "tap Exchange"));
			Assert.Contains("button Close", GachaTests.Do(host, "tap No"));
			screen = GachaTests.Do(host, "tap Close");
			Assert.DoesNotContain("button Exchange", screen);
			Assert.Contains("text Text: 残り 2", screen);
			Assert.Equal(3, host.Server.UserOf(WWWPostBaseModel.GetUserId()).PriestessPoint);

			Assert.DoesNotContain("button Exchange", GachaTests.Do(host, "tap ShopPanel(Clone) 2"));
			Assert.Contains("button BondExchange", GachaTests.Do(host, "tap Back"));
			Assert.DoesNotContain(Engine.Errors, e => (e.StackTrace ?? "").Contains("ShopManager"));
			Assert.Contains("text Text: Not enough points", GachaTests.Do(host, "tap BondExchange"));
			int bonds = player.MyFriendPoint;
			Assert.True(bonds < 100);
			Assert.DoesNotContain("button Exchange", GachaTests.Do(host, "tap ShopPanel(Clone)"));
			Assert.Equal(bonds, player.MyFriendPoint);
			Assert.Equal(3, player.MyExtraPoint);
			Assert.Contains("button BondExchange", GachaTests.Do(host, "tap Back"));
			Assert.DoesNotContain(Engine.Errors, e => (e.StackTrace ?? "").Contains("ShopManager"));
		}
		finally { host.Server.Stop(); }
	}

	// From the home as a user taps: the shop, buy stones; the first time the birth year and month
	// are asked (DepositGetProductList refuses, HomeCommand62 registers them), then the product list.
	// A product bought with nothing paid: the billing stand-in answers unpaid, the game cancels the begun
	// charge and shows its failure, and the balance (Other, Purchases: DepositGetChargeInfo) is unchanged. Then the test itself has the
	// store and the server take the payment, and the stones arrive.
	[Fact]
	public void BuyingStonesFromTheHome()
	{
		Host host = GachaTests.SignIn();
		try
		{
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
			// the balance as the game shows it (Other, Purchases: DepositGetChargeInfo)
			Assert.Contains("text Paid: 0\ntext Free: " + stones + "\ntext Total: " + stones, GachaTests.Do(host, "tap OK", "tap Other", "tap Purchases"));
			Assert.Empty(host.Server.UserOf(WWWPostBaseModel.GetUserId()).Charges);	// charge_cancel dropped the begun charge

			PurchaseManager.SetPaid("stone_010");
			host.Server.SetChargePaid(WWWPostBaseModel.GetUserId(), "stone_010");
			GachaTests.Do(host, "tap Shop", "tap BuyStones", "tap StonePlate(Clone)");
			Assert.Contains("text Text: Thank you. The stones were added.", GachaTests.Do(host, "tap Yes"));
			Assert.Contains("text Stone: " + (stones + 10), GachaTests.Do(host, "tap OK"));
			Assert.Contains("text Paid: 10\ntext Free: " + stones + "\ntext Total: " + (stones + 10), GachaTests.Do(host, "tap Other", "tap Purchases"));
			Assert.Equal(stones + 10, ServerStones());
		}
		finally { host.Server.Stop(); }
	}

	// The stone shop inside a battle started from the home: a user with 2 stones (the server's record, as
	// spending elsewhere would leave it) goes into stage 1-1; HP at zero when a turn ends (as the
	// enemies' hits would leave it) brings the game over's continue; too few stones for it: "Go to the
	// shop?", the stone shop (StageStoneShopController): the birth month asked the first time, the
	// products, a purchase refused unpaid with the balance unchanged, the shop closed, the continue asked again.
	[Fact]
	public void StoneShopInABattle()
	{
		Host host = GachaTests.SignIn();
		try
		{
			host.Server.UserOf(WWWPostBaseModel.GetUserId()).StoneFree = 2;
			GachaTests.Do(host, "restart", "tap Start", "tap Quest", "tap World1", "tap Area", "tap Difficulty", "tap Rank1", "tap Stage", "tap Helper", "tap Sortie");
			StagePlayerManager player = AbstractManager<StagePlayerManager>.GetInstance();
			StageDropManager board = AbstractManager<StageDropManager>.GetInstance();
			Assert.True(Engine.RunUntil(() => ((StageGameController)UnityEngine.Object.FindObjectOfType(typeof(StageGameController))).GamePhaseType == StageGameController.GamePhase.PlayerAttack, 3000));
			player.AddHP(-player.GetHP());
			string chain = null;
			for (int a = 0; a < 42 && chain == null; a++)
				for (int b = 0; b < 42 && chain == null; b++)
				{
					int sa = board.FindStone(a / 6, a % 6), sb = board.FindStone(b / 6, b % 6);
					if (sa >= 0 && sb >= 0 && sa != sb && board.GetDropStatus(sa).thisColor == board.GetDropStatus(sb).thisColor && board.NextDropCheck(a / 6, a % 6, b / 6, b % 6))
						chain = "drag Drop_" + (a % 6 + 1) + "-" + (7 - a / 6) + " Drop_" + (b % 6 + 1) + "-" + (7 - b / 6);
				}
			Assert.Contains("text Text: Continue for 5 stones? You have 2.", GachaTests.Do(host, chain, "wait 900"));
			Assert.Contains("text Text: Not enough stones. Go to the shop?", GachaTests.Do(host, "tap Yes"));
			Assert.Contains("button OK", GachaTests.Do(host, "tap Yes"));
			Assert.Contains("button AgeRegister", GachaTests.Do(host, "tap OK"));
			Assert.Contains("text Text: Your birth year and month were registered.", GachaTests.Do(host, "tap AgeYear", "type 1990", "tap AgeMonth", "type 5", "tap AgeRegister"));
			string screen = GachaTests.Do(host, "tap OK");
			Assert.Contains("text Name: 10 stones", screen);
			Assert.Contains("button Product2", screen);
			Assert.Contains("text Text: Buy 60 stones for 600 yen?", GachaTests.Do(host, "tap Product2"));
			Assert.Contains("text Text: The purchase failed. No stones were added.", GachaTests.Do(host, "tap Yes"));
			Assert.Contains("text Text: Continue for 5 stones? You have 2.", GachaTests.Do(host, "tap OK", "tap CloseButton"));
			Assert.Equal(2, ServerStones());
		}
		finally { host.Server.Stop(); }
	}
}
