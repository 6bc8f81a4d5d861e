// The account's jobs from the start, as a user runs them (the Player's host fed input lines) against the
// server stand-in: options, name change, login bonus, back to the title, the error dialogs, moving the
// account to another device, the title's repair button and the save slots switched at re-keying.
using System;
using System.IO;
using GameServerStandIn;
using PlayerStandIn;
using UnityEngine.StandIn;
using Xunit;

public class AccountTests : IDisposable
{
	readonly GameServer server = new GameServer();
	readonly string root = Path.Combine(Path.GetTempPath(), "account-tests-" + Guid.NewGuid().ToString("N"));
	readonly Host host;

	public AccountTests()
	{
		server.Start(0);
		host = new Host(Device("a"), 0, server) { Out = TextWriter.Null };
	}

	// The folders stay: FileManager keeps pointing at the last one until the next boot.
	public void Dispose() { server.Stop(); }

	string Device(string name) { return Path.Combine(root, name); }

	string Save(string file) { return Path.Combine(Engine.DataRoot, "Save", file); }

	/// <summary>Runs the input lines and returns what they printed and the screen after them.</summary>
	string Do(params string[] lines) { return GachaTests.Do(host, lines); }

	/// <summary>A new player: terms and name on the title, then the tutorial marked done at the server (as its end does).</summary>
	void SignUp(string name)
	{
		Do("tap Start", "tap Agree", "tap NameField", "type " + name, "tap NameOK");
		bool done = false;
		AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)TutorialManager.TutorialPhase.End, 0, r => done = true);
		Assert.True(Engine.RunUntil(() => done, 600));
	}

	/// <summary>From the title's Start to the home, through the login bonus when it shows; the screens passed are in the output.</summary>
	string StartToHome()
	{
		string s = Do("tap Start");
		if (s.Contains("screen: LoginBonus")) s += Do("tap Fish2");
		Assert.Contains("screen Home", s);
		return s;
	}

	// Options (HomeCommand91) are saved to c2.dat as the options popup closes and read back at the next start.
	[Fact]
	public void OptionsAreSavedAndReadBackAtTheNextStart()
	{
		Do("device " + Device("a"));
		SignUp("Alice");
		Do("restart");
		StartToHome();
		string s = Do("tap Other", "tap Options");
		Assert.Contains("Sound: on", s);
		Assert.Contains("Frame rate: full", s);
		Assert.Contains("Effects: on", s);
		s = Do("tap SoundOff", "tap PushOff", "tap FpsOff", "tap EffectOff");
		Assert.Contains("Sound: off", s);
		Assert.Contains("Frame rate: reduced", s);
		Assert.Contains("Effects: off", s);
		Do("tap Close");
		string saved = File.ReadAllText(Save("c2.dat"));
		foreach (string v in new[] { "<SoundEnabled>0<", "<PushNotice>0<", "<FPS>1<", "<EffectEnabled>0<" }) Assert.Contains(v, saved);

		Do("restart");
		Assert.False(AbstractManager<PlayerInfoManager>.GetInstance().OnPushNotice);
		Assert.False(AbstractManager<SoundManager>.GetInstance().SoundEnabled);
		StartToHome();
		s = Do("tap Other", "tap Options");
		Assert.Contains("Sound: off", s);
		Assert.Contains("Frame rate: reduced", s);
		Assert.Contains("Effects: off", s);
	}

	// The name change (HomeCommand86) refuses an NG word on the device and reopens the keyboard; an
	// accepted name goes to the server (UserSetUserProfile) and shows in the status bar.
	[Fact]
	public void NameChangeRefusesAnNgWord()
	{
		Do("device " + Device("a"));
		SignUp("Alice");
		Do("restart");
		StartToHome();
		Assert.Contains("Enter a new name", Do("tap Other", "tap NameChange"));
		Assert.Contains("keyboard Alice", Do("tap OK"));
		Assert.Contains("That name cannot be used.", Do("type myngword"));
		Assert.Contains("keyboard myngword", Do("tap OK"));
		Assert.Contains("Change the name to Bob?", Do("type Bob"));
		Assert.Contains("text Name: Bob", Do("tap Yes"));
		Do("tap BackToTitle", "tap Yes");
		Assert.Contains("text Name: Bob", StartToHome());
	}

	// The bonus of the day's first login shows on the login bonus screen; back to the title from the
	// home (HomeCommand97) and in again the same day goes straight to the home.
	[Fact]
	public void LoginBonusOnlyAtTheDaysFirstLogin()
	{
		Do("device " + Device("a"));
		SignUp("Alice");
		Do("restart");
		string s = StartToHome();
		Assert.Contains("screen: LoginBonus", s);
		Assert.Contains("message: Login bonus: ", s);
		Assert.Contains("Go back to the title?", Do("tap Other", "tap BackToTitle"));
		Assert.Contains("screen Home", Do("tap No"));
		Assert.Contains("screen: Title", Do("tap BackToTitle", "tap Yes"));
		s = StartToHome();
		Assert.DoesNotContain("LoginBonus", s);
		Assert.DoesNotContain("Login bonus", s);
	}

	// In the home, maintenance answers the next call; its message shows and the game goes back to the title.
	[Fact]
	public void MaintenanceInTheHomeGoesBackToTheTitle()
	{
		Do("device " + Device("a"));
		SignUp("Alice");
		Do("restart");
		StartToHome();
		server.FailRes = ResCodeDefine.MAINTENANCE_EMERGENCY;
		server.FailMsg = "Emergency maintenance";
		Assert.Contains("Emergency maintenance", Do("tap Other"));
		Assert.Contains("screen: Title", Do("tap OK"));

		// The next start meets maintenance at its asset check: the OK goes on with the bundles at hand.
		server.FailRes = 0;
		Assert.True(host.Tap("Start"));
		Assert.True(Engine.RunUntil(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<SimpleWindowController>(), w => w.MidleText.gameObject.activeInHierarchy && w.MidleText.text == "データ確認"), 3000));
		server.FailRes = ResCodeDefine.MAINTENANCE;
		server.FailCount = 1;
		host.RunIdle();
		Assert.Contains("Emergency maintenance", Do());
		Assert.Contains("screen Home", Do("tap OK"));
		Assert.Empty(Engine.Errors);
	}

	// The old device's transfer code (HomeCommand112's page) entered on the new device's transfer page
	// (the title's inheriting button, UserGetBridgeUrl, d3.dat) moves the account; the old device's
	// next login is refused as moved (76), which wipes its save and signs up anew.
	[Fact]
	public void AccountMovesToAnotherDevice()
	{
		Do("device " + Device("old"));
		SignUp("Alice");
		Do("restart");
		StartToHome();
		Do("tap Other", "tap TransferCode");
		string page = Do("web");
		string code = page.Substring(page.IndexOf("Transfer code: ") + 15).Split('\n')[0].Trim();
		Do("tap Close");

		Do("device " + Device("new"));
		Assert.Contains("button Inheriting", Do());
		Do("tap Inheriting");
		Assert.True(File.Exists(Save("d3.dat")));
		Assert.Contains("web: Account Alice moved to this device.", Do("web code=" + code));
		string s = Do("tap Close", "tap Start", "tap Agree");
		if (s.Contains("screen: LoginBonus")) s = Do("tap Fish2");
		Assert.Contains("text Name: Alice", s);
		Assert.False(File.Exists(Save("d3.dat")));

		Do("device " + Device("old"));
		Assert.Contains("button NameOK", Do("tap Start", "tap Agree"));
		Assert.False(File.Exists(Save("a0_C.dat")));
	}

	[Fact]
	public void TitleShowsMaintenanceForcedUpdateAndRetry()
	{
		Do("device " + Device("a"));
		server.FailRes = ResCodeDefine.MAINTENANCE;
		server.FailMsg = "Maintenance until 15:00";
		Assert.Contains("Maintenance until 15:00", Do("tap Start", "tap Agree"));
		string s = Do("tap OK");
		Assert.DoesNotContain("Maintenance", s);
		Assert.Contains("screen Title", s);

		server.FailRes = 0;
		server.AppVersion = "9.9.9";
		Assert.Contains("A new version is out. Please update.", Do("tap Start", "tap Agree"));
		Assert.Contains("browser market://details?id=fishing.game", Do("tap OK"));
		Assert.Single(Engine.OpenedUrls);

		server.AppVersion = null;
		server.FailRes = ResCodeDefine.ERR_DB_LOAD;
		server.FailCount = 1;
		Assert.Contains("Could not read the data. Try again?", Do("tap Start", "tap Agree"));
		Assert.Contains("button NameOK", Do("tap Yes"));
	}

	// The title hides its cache and save tools (a debug build shows them); shown, they clear the bundle
	// cache, then the save, after which Start signs up anew.
	[Fact]
	public void TitleToolsClearTheCacheAndTheSave()
	{
		Do("device " + Device("a"));
		SignUp("Alice");
		Do("restart");
		TitleUIModel title = (TitleUIModel)UnityEngine.Object.FindObjectOfType(typeof(TitleUIModel));
		title.CacheClearButton.gameObject.SetActive(true);
		title.SaveBreakButton.gameObject.SetActive(true);
		string bundles = Path.Combine(Engine.DataRoot, "cache", "bundles");
		Directory.CreateDirectory(bundles);

		Assert.Contains("キャッシュを削除しますか？", Do("tap CacheClear"));
		Assert.Contains("キャッシュを削除しました", Do("tap Yes"));
		Assert.False(Directory.Exists(bundles));
		Do("tap OK");

		Assert.Contains("セーブファイルを削除しますか？", Do("tap SaveBreak"));
		Assert.Contains("セーブファイルを削除しました", Do("tap Yes"));
		Assert.False(File.Exists(Save("a0_C.dat")));
		Assert.Contains("button NameOK", Do("tap OK", "tap Start", "tap Agree"));
	}

	// The repair drops the local master data; the next login downloads it again and so re-keys the
	// save: the slot files are written to the other slot under the new key and the old slot's go.
	[Fact]
	public void RepairThenLoginSwitchesTheSaveSlot()
	{
		Do("device " + Device("a"));
		SignUp("Alice");
		Assert.True(File.Exists(Save("a1_C.dat")));
		Assert.False(File.Exists(Save("d2.dat")));

		for (int slot = 2; slot >= 1; slot--)
		{
			Do("restart");
			Assert.Contains("Repair the downloaded data?", Do("tap Repair"));
			Assert.Contains("The data was repaired.", Do("tap Yes"));
			Do("tap OK", "tap Start");
			Assert.Contains("<SaveFileType>" + slot + "</SaveFileType>", File.ReadAllText(Save("d2.dat")));
			Assert.Equal(slot == 2, File.Exists(Save("Two_a1_C.dat")));
			Assert.Equal(slot == 1, File.Exists(Save("a1_C.dat")));
		}
	}
}
