using System;
using System.IO;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The start (stubs/Player) as a user drives it: a new user from the title through terms, name entry,
/// login and the first download; then, the tutorial marked done, the start run again: the same user from
/// the save files (and the server's players from its state file) straight to the login bonus and the home.
/// </summary>
public class StartTests
{
	// The server as the start runs it: its players kept in the data folder.
	static GameServerStandIn.GameServer Server(string dir)
	{
		GameServerStandIn.GameServer server = new GameServerStandIn.GameServer { StateFile = Path.Combine(dir, "server-state.json") };
		server.Start(0);
		return server;
	}

	static Host NewHost(StringWriter output)
	{
		// The game's save folder is fixed once per process (FileManager); a new user starts with none.
		string dir = Path.Combine(Path.GetTempPath(), "starttest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Host host = new Host(dir, 0, Server(dir)) { Out = output };
		foreach (string f in Directory.GetFiles(FileManager.GetSandboxRootPath())) File.Delete(f);
		return host;
	}

	static void Run(Host host, params string[] lines)
	{
		foreach (string line in lines) Assert.True(host.Do(line));
	}

	[Fact]
	public void TitleStartButtonRunsTheGamesHandler()
	{
		StringWriter output = new StringWriter();
		Host host = NewHost(output);
		try
		{
			host.Boot();
			Assert.Equal(ScreenManager.ScreenType.Title, AbstractManager<ScreenManager>.GetInstance().NowScreenType);
			Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(TermsOfServiceController)));
			TitleUIModel title = (TitleUIModel)UnityEngine.Object.FindObjectOfType(typeof(TitleUIModel));
			Assert.True(title.PushButton.Press());
			// StartButtonDown -> ScreenManager.TitleScreenLogin: with no save file the terms come first.
			Engine.RunFrames(5);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(TermsOfServiceController)));
		}
		finally { host.Server.Stop(); }
	}

	[Fact]
	public void NewUserThenSameUserStraightToHome()
	{
		StringWriter output = new StringWriter();
		Host host = NewHost(output);
		try
		{
			host.Boot();
			Run(host, "tap Start", "tap Agree", "tap NameField", "type ngword", "tap NameOK");
			Assert.Contains("That name cannot be used.", host.Show());
			Run(host, "tap OK", "tap NameField", "type Taro", "tap NameOK");
			// A new user's first screen is the tutorial battle (tutorial step 0).
			Assert.Contains("screen: TutorialDungeon", output.ToString());
			Assert.True(AbstractManager<PlayerInfoManager>.GetInstance().FirstDungeon);
			Assert.True(AbstractManager<SaveFileManager>.GetInstance().SaveFileExists());
			// The master data downloaded from the server stand-in is in the game's manager.
			Assert.Equal(1, AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters().OperationModeType);
			Assert.NotEmpty(AbstractManager<MasterDataManager>.GetInstance().GetUnitMasterData());
			// No error on the way (the title's sound banks are built-in resources).
			Assert.Empty(Engine.Errors);
			bool done = false;
			AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)TutorialManager.TutorialPhase.End, 0, r => done = true);
			Assert.True(Engine.RunUntil(() => done, 600));

			// The start run again: a new server from the players' state, the same data folder.
			host.Server.Stop();
			// An option file that cannot be read (left empty) gives the default options.
			File.WriteAllText(Path.Combine(FileManager.GetSandboxRootPath(), "c2.dat"), "");
			host = new Host(Engine.DataRoot, 0, Server(Engine.DataRoot)) { Out = output };
			host.Boot();
			Run(host, "tap Start");
			Assert.Equal(ScreenManager.ScreenType.LoginBonus, AbstractManager<ScreenManager>.GetInstance().NowScreenType);
			Run(host, "tap Fish2");
			string home = host.Show();
			Assert.Equal(ScreenManager.ScreenType.Home, AbstractManager<ScreenManager>.GetInstance().NowScreenType);
			Assert.Contains("text Name: Taro", home);
			Assert.Contains("text Stone: ", home);
			Assert.Contains("text Stamina: ", home);
			Assert.Contains("screen: Home", output.ToString());
			Assert.Empty(Engine.Errors);
		}
		finally { host.Server.Stop(); }
	}
}
