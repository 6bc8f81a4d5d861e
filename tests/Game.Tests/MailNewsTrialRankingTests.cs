using System;
using System.Linq;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Mail and presents, news and web pages, missions (trials) and ranking against the server stand-in,
/// through the managers the home commands call.
/// </summary>
public class MailNewsTrialRankingTests
{
	static void Run(Action<Handler> call)
	{
		bool done = false;
		call(() => done = true);
		Assert.True(Engine.RunUntil(() => done, 3000), FriendTests.Errors());
	}

	static int Stones(string show) { return int.Parse(FriendTests.Texts(show, "Stone").Single()); }

	// Home > Mail: open a mail, receive its present, receive the rest at once, delete the received ones.
	[Fact]
	public void MailAndPresentsFromTheStart()
	{
		Host host = FriendTests.Home(System.IO.TextWriter.Null);
		try
		{
			int stones = Stones(host.Show());
			string list = FriendTests.Do(host, "tap Mail");
			Assert.Equal(new[] { "2/100" }, FriendTests.Texts(list, "Count"));
			Assert.Equal(new[] { "Welcome", "A companion" }, FriendTests.Texts(list, "Title"));
			Assert.Equal(2, FriendTests.Texts(list, "Unread").Length);
			string mail = FriendTests.Do(host, "tap Letter");
			Assert.Equal(new[] { "A gift to start with." }, FriendTests.Texts(mail, "Text"));
			Assert.Equal(new[] { "10" }, FriendTests.Texts(mail, "Value"));
			Assert.Contains("The present was received.", FriendTests.Do(host, "tap Receive"));
			string received = FriendTests.Do(host, "tap OK");
			Assert.Equal(new[] { "Received" }, FriendTests.Texts(received, "Off"));
			Assert.Equal(stones + 10, Stones(received));

			list = FriendTests.Do(host, "tap Close");
			Assert.Single(FriendTests.Texts(list, "Received"));
			Assert.Contains("All presents were received.", FriendTests.Do(host, "tap ReceiveAll"));
			Assert.Equal(2, FriendTests.Texts(FriendTests.Do(host, "tap OK"), "Received").Length);
			Assert.Contains("text None: No presents", FriendTests.Do(host, "tap DeleteAll"));
			Run(h => AbstractManager<MailManager>.GetInstance().GetMailsFromServer(false, h));
			Assert.Empty(AbstractManager<MailManager>.GetInstance().GetMailList());
		}
		finally { host.Server.Stop(); }
	}

	// The news the game opens at the home, its content and tabs, the home banner; the features enabled and the web pages of Other.
	[Fact]
	public void NewsAndWebPagesFromTheStart()
	{
		Host host = FriendTests.Home(System.IO.TextWriter.Null, false);
		try
		{
			string news = host.Show();
			Assert.Equal(new[] { "Welcome" }, FriendTests.Texts(news, "Headline"));
			Assert.Equal(new[] { "[Notices]" }, FriendTests.Texts(news, "NoticeOn"));
			Assert.Equal(new[] { "Welcome to the waters." }, FriendTests.Texts(FriendTests.Do(host, "tap Open"), "Body"));
			Assert.Empty(FriendTests.Texts(FriendTests.Do(host, "tap Close", "tap MaintenanceTab"), "Headline"));
			Assert.Equal(new[] { "Welcome" }, FriendTests.Texts(FriendTests.Do(host, "tap NoticeTab"), "Headline"));
			// The home banner (InfoGetHomeBannerList) leads to the news it names.
			Assert.Equal(1, AbstractManager<HomeBannerManager>.GetInstance().HomeBannerListCount);
			Assert.Equal(new[] { "Welcome to the waters." }, FriendTests.Texts(FriendTests.Do(host, "tap Close", "tap Banner"), "Body"));

			FriendTests.Do(host, "tap Close", "tap Other");
			Assert.True(AbstractManager<WebviewManager>.GetInstance().GetEnabled(WebviewManager.Functions.Review));
			Assert.False(AbstractManager<WebviewManager>.GetInstance().GetEnabled(WebviewManager.Functions.MangaOne));
			// The game's pages at port 8881 of its API host, served by the server stand-in; another host's page does not load.
			Assert.Matches("web view http://127.0.0.1:\\d+/.*:8881/help.html", FriendTests.Do(host, "tap Help"));
			Assert.Contains("<title>Help</title>", GachaTests.Do(host, "web"));
			Assert.Matches("web view http://.*:8881/rights.html", FriendTests.Do(host, "tap Close", "tap Rights"));
			Assert.Contains("<title>Rights</title>", GachaTests.Do(host, "web"));
			Assert.Contains("&tagname=user", FriendTests.Do(host, "tap Close", "tap Inquiry"));
			Assert.Contains("web: cannot load http://support.example/", GachaTests.Do(host, "web"));
			string review = FriendTests.Do(host, "tap Close", "tap Review");
			Assert.DoesNotContain("web view", review);
			Assert.Contains("browser market://details?id=fishing.game", review);
			Assert.Matches("web view http://.*/bridge/web\\?type=1&", FriendTests.Do(host, "tap TransferCode"));
		}
		finally { host.Server.Stop(); }
	}

	// Home > Missions: the review mission progresses when the review page is opened (TrialSetClientData), its reward.
	[Fact]
	public void MissionsFromTheStart()
	{
		Host host = FriendTests.Home(System.IO.TextWriter.Null);
		try
		{
			string missions = FriendTests.Do(host, "tap Missions");
			Assert.Equal(new[] { "Open the review page once" }, FriendTests.Texts(missions, "Mission"));
			Assert.Equal(new[] { "0/1" }, FriendTests.Texts(missions, "Progress"));
			Assert.DoesNotContain("button Receive", missions);
			Assert.Equal(new[] { "Clear any stage once" }, FriendTests.Texts(FriendTests.Do(host, "tap OngoingTab"), "Mission"));

			string done = FriendTests.Do(host, "tap Close", "tap Other", "tap Review", "tap Home", "tap Missions", "tap DailyTab");
			Assert.Equal(new[] { "1/1" }, FriendTests.Texts(done, "Progress"));
			Assert.Equal(new[] { "Daily reward ready" }, FriendTests.Texts(done, "DailyDone"));
			int stones = Stones(done);
			Assert.Contains("Mission reward:", FriendTests.Do(host, "tap Receive"));
			string after = FriendTests.Do(host, "tap OK");
			Assert.Equal(new[] { "No missions" }, FriendTests.Texts(after, "NoMissions"));
			Assert.Equal(stones + 5, Stones(after));
			Assert.Equal(1, AbstractManager<TrialManager>.GetInstance().GetTrialList().Single(t => t.TrialMastersId == 3).ReceiptFlag);
		}
		finally { host.Server.Stop(); }
	}

	// Home > Ranking: the period rankings (history), one's list, its information and reward panels, the daily tab's rows and detail.
	[Fact]
	public void RankingFromTheStart()
	{
		Host host = FriendTests.Home(System.IO.TextWriter.Null);
		try
		{
			string select = FriendTests.Do(host, "tap Ranking");
			Assert.Equal(new[] { "Open now" }, FriendTests.Texts(select, "Open"));
			Assert.Equal(new[] { "-" }, FriendTests.Texts(select, "MyOrder"));
			string list = FriendTests.Do(host, "tap Term");
			Assert.Equal(new[] { "Angler Bot", "River Friend" }, FriendTests.Texts(list, "Player"));
			Assert.Equal(new[] { "1500", "900" }, FriendTests.Texts(list, "Points"));
			Assert.Equal(new[] { "1", "2" }, FriendTests.Texts(list, "Order"));
			string detail = FriendTests.Do(host, "tap Detail");
			Assert.Equal(new[] { "Ranking waters" }, FriendTests.Texts(detail, "Area"));
			Assert.Equal(new[] { "Catch as much as you can" }, FriendTests.Texts(detail, "Outline"));
			// the detail opens on the rank rewards' rows
			Assert.Equal(new[] { "1位の報酬", "2位～10位の報酬" }, FriendTests.Texts(detail, "Range"));
			Assert.Equal(new[] { "1000pt 達成報酬" }, FriendTests.Texts(FriendTests.Do(host, "tap PointRewards"), "Need"));
			Assert.Equal(new[] { "1位の報酬", "2位～10位の報酬" }, FriendTests.Texts(FriendTests.Do(host, "tap RankRewards"), "Range"));
			string daily = FriendTests.Do(host, "tap Close", "tap Close", "tap Daily");
			Assert.Equal(new[] { "[Daily]" }, FriendTests.Texts(daily, "DailyOn"));
			// the daily term's own rows, its points in hundredths
			Assert.Equal(new[] { "River Friend", "Angler Bot" }, FriendTests.Texts(daily, "Player"));
			Assert.Equal(new[] { "72.50", "40.00" }, FriendTests.Texts(daily, "Points"));
			// its detail has no reward tabs, only the rank rewards' rows
			string dailyDetail = FriendTests.Do(host, "tap Detail");
			Assert.Equal(new[] { "Daily waters" }, FriendTests.Texts(dailyDetail, "Area"));
			Assert.Empty(FriendTests.Texts(dailyDetail, "On"));
			Assert.Equal(new[] { "1位の報酬", "2位～10位の報酬" }, FriendTests.Texts(dailyDetail, "Range"));
			Assert.Equal(new[] { "30", "10" }, FriendTests.Texts(dailyDetail, "Value"));
			Assert.Equal(new[] { "Angler Bot", "River Friend" }, FriendTests.Texts(FriendTests.Do(host, "tap Close", "tap EventTab"), "Player"));
		}
		finally { host.Server.Stop(); }
	}

	// The list by type, the history, the detail (information) and reward rows of the term.
	[Fact]
	public void RankingListHistoryAndPanels()
	{
		Host host = FriendTests.Home(System.IO.TextWriter.Null);
		try
		{
			RankingManager ranking = AbstractManager<RankingManager>.GetInstance();
			ranking.Initialize();
			Run(h => ranking.GetRankingHistoryFromServer(h));
			RankingHistory period = ranking.GetPeriodRankingHistory().Single();
			Assert.Equal(1, period.Term);
			Assert.Equal(0, period.MyOrder);
			Assert.False(ranking.ExistYesterdayRanking());

			Run(h => ranking.GetRankingList((int)RankingManager.RankingType.Event, (int)RankingManager.RankingDispMode.Upper, 1, false, h));
			Assert.Equal(new[] { "Angler Bot", "River Friend" }, ranking.GetCRankingList.Select(r => r.UserName).ToArray());
			Assert.Equal(new[] { 1, 2 }, ranking.GetCRankingList.Select(r => r.OrderNo).ToArray());
			Assert.Equal("1500", ranking.GetCRankingList[0].PointStr);
			Assert.Equal(0, ranking.GetMyOrderNo);
			Assert.Equal("Ranking waters", ranking.GetNowRankingDetailInfo().AreaName);
			Assert.Equal(2, ranking.GetRankingRewardMasters().Length);
			Assert.True(ranking.OpenNowEventRanking());
		}
		finally { host.Server.Stop(); }
	}
}
