using System;
using System.Linq;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Friends against the server stand-in, through FriendHelperManager as the home commands call it: the
/// players there from the start (stubs/server/data/server.json npc_users) ask a new player for friendship,
/// "Angler Bot" (ID 100000001) does not and is searched for.
/// </summary>
public class FriendTests
{
	static void Run(Action<Handler> call)
	{
		bool done = false;
		call(() => done = true);
		Assert.True(Engine.RunUntil(() => done, 3000), FriendTests.Errors());
	}

	/// <summary>
	/// A new player past the tutorial at the home, as the start (stubs/Player) takes a user there: title,
	/// terms, name, the tutorial marked done (a test's shortcut for the tutorial battle), a second start from the
	/// save files, the login bonus.
	/// </summary>
	internal static Host Home(System.IO.TextWriter output, bool closeNews = true)
	{
		Host host = new Host(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "socialtest-" + Guid.NewGuid().ToString("N")), 0, null) { Out = output };
		Wipe();
		host.Boot();
		foreach (string line in new[] { "tap Start", "tap Agree", "tap NameField", "type Ann", "tap NameOK" }) host.Do(line);
		bool done = false;
		AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)TutorialManager.TutorialPhase.End, 0, r => done = true);
		Assert.True(Engine.RunUntil(() => done, 600));
		host.Boot();
		foreach (string line in new[] { "tap Start", "tap Fish2" }) host.Do(line);
		Assert.Equal(ScreenManager.ScreenType.Home, AbstractManager<ScreenManager>.GetInstance().NowScreenType);
		host.RunIdle();
		Engine.Errors.Clear();
		// The game opens the news at the first home after a login.
		if (closeNews && UnityEngine.Object.FindObjectOfType(typeof(HomeNewsViewModel)) != null) host.Do("tap Close");
		return host;
	}

	// The game's save folder is fixed once per process (FileManager); a new user starts with none.
	static void Wipe()
	{
		string saves = FileManager.GetSandboxRootPath();
		if (System.IO.Directory.Exists(saves)) foreach (string f in System.IO.Directory.GetFiles(saves)) System.IO.File.Delete(f);
	}

	/// <summary>The errors the frames logged (but the sound stand-in's, which has no bundles to load).</summary>
	internal static string Errors() { return string.Join("\n", Engine.Errors.Where(e => !e.ToString().Contains("SoundFileFactory"))); }

	static string[] Names(FriendHelperStatusModel[] list) { return list.Select(f => f.Name).ToArray(); }

	static int Number(FriendHelperStatusModel[] list, string name) { return list.First(f => f.Name == name).UserNumber; }

	/// <summary>Runs the input lines as the start reads them from standard input; gives what `show` prints then.</summary>
	internal static string Do(Host host, params string[] lines)
	{
		foreach (string line in lines) Assert.True(host.Do(line), line);
		Assert.True(Errors().Length == 0, Errors());
		return host.Show();
	}

	/// <summary>The values of the shown texts of that name, top to bottom.</summary>
	internal static string[] Texts(string show, string name)
	{
		return show.Split('\n').Where(l => l.StartsWith("text " + name + ": ")).Select(l => l.Substring(("text " + name + ": ").Length).Trim()).ToArray();
	}

	// Other > Friends: the requests the players from the start sent are permitted, the list then sorted.
	[Fact]
	public void ListAndSortFromTheStart()
	{
		Host host = Home(System.IO.TextWriter.Null);
		try
		{
			Assert.Equal(new[] { "+3" }, Texts(Do(host, "tap Other", "tap Friends"), "Count"));
			string requests = Do(host, "tap Requests");
			Assert.Equal(new[] { "Lake Stranger", "River Friend", "Sea Drifter" }, Texts(requests, "Player").OrderBy(n => n).ToArray());
			Assert.Contains("button Permit", requests);
			Assert.Contains("You are friends now.", Do(host, "tap Permit"));
			Assert.Contains("No friend requests", Do(host, "tap OK", "tap Permit", "tap OK", "tap Permit", "tap OK"));

			string list = Do(host, "tap Close", "tap FriendList");
			Assert.Equal(new[] { "3/21" }, Texts(list, "Count"));
			Assert.Equal(3, Texts(list, "Seen").Length);
			Assert.Equal(new[] { "River Friend", "Lake Stranger", "Sea Drifter" }, Texts(Do(host, "tap Sort", "tap ByAdded", "tap OK"), "Player"));
			Assert.Equal(new[] { "Sea Drifter", "River Friend", "Lake Stranger" }, Texts(Do(host, "tap Sort", "tap ByRank", "tap OK"), "Player"));
			Assert.Equal(new[] { "Sea Drifter", "River Friend", "Lake Stranger" }, Texts(Do(host, "tap Sort", "tap ByAdded", "tap Cancel"), "Player"));
			Assert.All(AbstractManager<FriendHelperManager>.GetInstance().GetFriendList(), f => Assert.Equal((int)FRIEND_STATUS_TYPE.FRIEND, f.FriendState));
		}
		finally { host.Server.Stop(); }
	}

	// Other > Friends > Search: an unknown ID finds nobody, a request to "Angler Bot"; a permit, a reject, a remove.
	[Fact]
	public void SearchRequestPermitRejectRemoveFromTheStart()
	{
		Host host = Home(System.IO.TextWriter.Null);
		try
		{
			string search = Do(host, "tap Other", "tap Friends", "tap Search");
			Assert.Equal(new[] { AbstractManager<PlayerInfoManager>.GetInstance().MyOpenUserID }, Texts(search, "MyID"));
			Assert.Contains("text Text: No player has this ID.", Do(host, "tap IDField", "type 999999999", "tap Find"));
			string found = Do(host, "tap OK", "tap IDField", "type 100000001", "tap Find");
			Assert.Equal(new[] { "Angler Bot" }, Texts(found, "Player"));
			Assert.Equal(new[] { "Not asked yet" }, Texts(found, "NotFriend"));
			string sent = Do(host, "tap Request");
			Assert.Equal(new[] { "Request sent" }, Texts(sent, "Sent"));
			Assert.DoesNotContain("button Request", sent);

			string requests = Do(host, "tap Close", "tap Close", "tap Requests", "tap Permit", "tap OK", "tap Reject");
			Assert.Single(Texts(requests, "Player"));
			string list = Do(host, "tap Close", "tap FriendList");
			string friend = Texts(list, "Player").Single();
			string detail = Do(host, "tap Plate");
			Assert.Equal(new[] { friend }, Texts(detail, "Player"));
			Assert.Equal(new[] { "Friend" }, Texts(detail, "IsFriend"));
			Assert.Contains("text Text: Remove this friend?", Do(host, "tap Remove"));
			Assert.Contains("text NoFriends: No friends yet", Do(host, "tap Yes"));
			Assert.Empty(AbstractManager<FriendHelperManager>.GetInstance().GetFriendList());
			Assert.Single(AbstractManager<FriendHelperManager>.GetInstance().GetFriendFiledList());
		}
		finally { host.Server.Stop(); }
	}

	// A friend comes first among the helpers of a quest; a helper who is not a friend can be asked after the result.
	[Fact]
	public void FriendAsHelperAndRequestAfterResult()
	{
		Host host = Home(System.IO.TextWriter.Null);
		try
		{
			FriendHelperManager friends = AbstractManager<FriendHelperManager>.GetInstance();
			Run(h => friends.FriendApply(Number(friends.GetFriendFiledList(), "Sea Drifter"), h, () => Assert.Fail("permit")));
			friends.SetSortAttribute(FriendListComparer.FriendSortAttribute.Friend);
			Run(h => friends.GetHelperListConnect(h));
			FriendHelperStatusModel[] helpers = friends.GetHelperList();
			Assert.Equal("Sea Drifter", helpers[0].Name);
			Assert.True(helpers[0].FriendFlg);
			Assert.All(helpers.Skip(1), f => Assert.False(f.FriendFlg));

			int stranger = Array.FindIndex(helpers, f => f.Name == "Angler Bot");
			Assert.True(friends.SetHelper(stranger));
			// The result screen's friend request button runs HomeCommand09 (ID 8) for the helper of the quest.
			bool done = false;
			AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.Home, 0, 8, null, null, () => done = true);
			Assert.True(Engine.RunUntil(() => done || host.Show().Contains("button OK"), 3000), Errors());
			Assert.Contains("text Text: The friend request was sent.", Do(host));
			Do(host, "tap OK");
			Assert.True(done);
			Run(h => friends.GetHelperListConnect(h));
			Assert.False(friends.GetHelperList().First(f => f.Name == "Angler Bot").FriendFlg);
		}
		finally { host.Server.Stop(); }
	}
}
