using System;
using System.Linq;
using System.Text.RegularExpressions;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Friends from the start (stubs/Player's input lines) against the server stand-in, each list shown checked against
/// what the server holds: the players there from the start (stubs/server/data/server.json npc_users) ask a new
/// player for friendship, "Angler Bot" (ID 100000001) does not and is searched for; a second user ("Bob", another
/// device) plays a quest with the first as helper.
/// </summary>
public class FriendTests
{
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
		PastTutorial(host, "Ann", closeNews);
		return host;
	}

	static void PastTutorial(Host host, string name, bool closeNews = true)
	{
		foreach (string line in new[] { "tap Start", "tap Agree", "tap NameField", "type " + name, "tap NameOK" }) host.Do(line);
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
	}

	// The game's save folder is fixed once per process (FileManager); a new user starts with none.
	static void Wipe()
	{
		string saves = FileManager.GetSandboxRootPath();
		if (System.IO.Directory.Exists(saves)) foreach (string f in System.IO.Directory.GetFiles(saves)) System.IO.File.Delete(f);
	}

	/// <summary>The errors the frames logged.</summary>
	internal static string Errors() { return string.Join("\n", Engine.Errors); }

	/// <summary>The names in a user's friendships as the server stand-in holds them, by status (1 sent, 2 received, 3 friend).</summary>
	static string[] Held(Host host, int status, int user = 0)
	{
		if (user == 0) user = AbstractManager<NewGameManager>.GetInstance().UserID;
		return host.Server.FriendsOf(user).Where(f => (int)f["status_type"] == status).Select(f => (string)f["name"]).OrderBy(n => n).ToArray();
	}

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
			Assert.Equal(Held(host, 2), Texts(requests, "Player").OrderBy(n => n).ToArray());
			Assert.Contains("button Permit", requests);
			Assert.Contains("You are friends now.", Do(host, "tap Permit"));
			Assert.Contains("No friend requests", Do(host, "tap OK", "tap Permit", "tap OK", "tap Permit", "tap OK"));

			string list = Do(host, "tap Close", "tap FriendList");
			Assert.Equal(new[] { "3/21" }, Texts(list, "Count"));
			Assert.Equal(3, Texts(list, "Seen").Length);
			Assert.Equal(Held(host, 3), Texts(list, "Player").OrderBy(n => n).ToArray());
			Assert.Empty(Held(host, 2));
			Assert.Equal(new[] { "River Friend", "Lake Stranger", "Sea Drifter" }, Texts(Do(host, "tap Sort", "tap ByAdded", "tap OK"), "Player"));
			Assert.Equal(new[] { "Sea Drifter", "River Friend", "Lake Stranger" }, Texts(Do(host, "tap Sort", "tap ByRank", "tap OK"), "Player"));
			Assert.Equal(new[] { "Sea Drifter", "River Friend", "Lake Stranger" }, Texts(Do(host, "tap Sort", "tap ByAdded", "tap Cancel"), "Player"));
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
			Assert.Equal(new[] { "Angler Bot" }, Held(host, 1));

			string requests = Do(host, "tap Close", "tap Close", "tap Requests", "tap Permit", "tap OK", "tap Reject");
			Assert.Equal(Held(host, 2), Texts(requests, "Player"));
			Assert.Single(Held(host, 2));
			string list = Do(host, "tap Close", "tap FriendList");
			string friend = Texts(list, "Player").Single();
			Assert.Equal(new[] { friend }, Held(host, 3));
			string detail = Do(host, "tap Plate");
			Assert.Equal(new[] { friend }, Texts(detail, "Player"));
			Assert.Equal(new[] { "Friend" }, Texts(detail, "IsFriend"));
			Assert.Contains("text Text: Remove this friend?", Do(host, "tap Remove"));
			Assert.Contains("text NoFriends: No friends yet", Do(host, "tap Yes"));
			Assert.Empty(Held(host, 3));
			Assert.Equal(new[] { "Angler Bot" }, Held(host, 1));
		}
		finally { host.Server.Stop(); }
	}

	/// <summary>From the home: stage 1-1 with the helper of that name (`tap Helper N`), played by the autoplay; the
	/// helper list shown, then the result screen shown.</summary>
	static string[] QuestWith(Host host, string helper)
	{
		string helpers = Do(host, "tap Quest", "tap World1", "tap Area", "tap Difficulty", "tap Rank1", "tap Stage");
		string[] names = Regex.Matches(helpers, @"text Name: (.*)\ntext Rank: ").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
		Do(host, "tap Helper " + (Array.IndexOf(names, helper) + 1), "tap Sortie", "tap Autoplay");
		for (int i = 0; i < 40 && !host.Show().Contains("phase PhaseStageClear"); i++) host.Do("wait 300");
		host.Do("wait 300");
		host.Do("tap Drop_1-1");
		// a first clear's rank-up waits for its OK
		if (host.Show().Contains("text RankNew: ")) host.Do("tap OK");
		return new[] { helpers, Do(host) };
	}

	// A helper who is not a friend (a second player on the server) is asked from the quest's result, and the
	// request is in that player's list; a friend among the helpers of a quest, and no request offered after it.
	[Fact]
	public void RequestAfterResultAndFriendAsHelperFromTheStart()
	{
		Host host = Home(System.IO.TextWriter.Null);
		string ann = Engine.DataRoot;
		int annId = AbstractManager<NewGameManager>.GetInstance().UserID;
		string state = host.Server.StateFile = System.IO.Path.Combine(ann, "server-state.json");
		try
		{
			host.Do("device " + ann + "-b");
			PastTutorial(host, "Bob");
			// The start run again: a new server from the players' state file, then Bob's request after Ann's kept ones.
			host.Server.Stop();
			host.Server = new GameServerStandIn.GameServer { StateFile = state };
			host.Server.Start(0);
			host.Do("restart");
			host.Do("tap Start");
			if (UnityEngine.Object.FindObjectOfType(typeof(HomeNewsViewModel)) != null) host.Do("tap Close");
			string[] shown = QuestWith(host, "Ann");
			// a helper panel: Name, Rank, Point (the bond points it gives), Friend or NotFriend
			Assert.Matches(@"text Name: Ann\ntext Rank: 1\ntext Point: 5\ntext NotFriend: Not a friend\n", shown[0]);
			Assert.Contains("text NonFriend: Not a friend\ntext Name: Ann\n", shown[1]);
			Assert.Contains("text Text: The friend request was sent.", Do(host, "tap Request"));
			Assert.DoesNotContain("button Request", Do(host, "tap OK"));
			Assert.Equal(new[] { "Ann" }, Held(host, 1));
			Assert.Contains("Bob", Held(host, 2, annId));

			host.Do("device " + ann);
			host.Do("tap Start");
			if (UnityEngine.Object.FindObjectOfType(typeof(HomeNewsViewModel)) != null) host.Do("tap Close");
			string[] asked = Texts(Do(host, "tap Other", "tap Friends", "tap Requests"), "Player");
			Assert.Equal(Held(host, 2), asked.OrderBy(n => n).ToArray());
			Assert.Contains("Bob", asked);
			Assert.Contains("You are friends now.", Do(host, "tap Permit " + (Array.IndexOf(asked, "Bob") + 1)));
			Assert.Equal(new[] { "Bob" }, Held(host, 3));
			Do(host, "tap OK", "tap Close", "tap Close");
			shown = QuestWith(host, "Bob");
			Assert.Matches(@"text Name: Bob\ntext Rank: \d+\ntext Point: 10\ntext Friend: Friend\n", shown[0]);
			Assert.Single(Texts(shown[0], "Friend"));
			Assert.Contains("text IsFriend: Friend\ntext Name: Bob\n", shown[1]);
			Assert.DoesNotContain("button Request", shown[1]);
		}
		finally { host.Server.Stop(); }
	}

	// A helper who has asked the player already: the server refuses the player's request from the result (one
	// friendship each pair); the game offers to try again, No goes back to the title, and the request stays theirs.
	[Fact]
	public void RequestAfterResultToAHelperWhoAskedIsRefused()
	{
		Host host = Home(System.IO.TextWriter.Null);
		try
		{
			string result = QuestWith(host, "Sea Drifter")[1];
			Assert.Contains("text NonFriend: Not a friend\ntext Name: Sea Drifter\n", result);
			Assert.Contains("text Text: The friend request failed. Try again?", Do(host, "tap Request"));
			Assert.Contains("text Text: The friend request failed. Try again?", Do(host, "tap Yes"));
			Assert.Contains("screen Title", Do(host, "tap No"));
			Assert.Contains("Sea Drifter", Held(host, 2));
			Assert.Empty(Held(host, 1));
		}
		finally { host.Server.Stop(); }
	}
}
