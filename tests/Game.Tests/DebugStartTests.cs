using System;
using System.IO;
using System.Linq;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using Xunit.Abstractions;

/// <summary>
/// The debug start (`--startup DebugMenu`): the title's login, the debug menu, its Play into the test
/// stage (Resources/TestStage) with the test teams, and the battle played to its end.
/// </summary>
public class DebugStartTests
{
	readonly ITestOutputHelper log;

	public DebugStartTests(ITestOutputHelper log) { this.log = log; }

	[Fact]
	public void DebugMenuPlaysTheTestStageToItsEnd()
	{
		StringWriter output = new StringWriter();
		Host host = new Host(Path.Combine(Path.GetTempPath(), "debugtest-" + Guid.NewGuid().ToString("N")), 0, null) { Out = output, StartUp = "DebugMenu" };
		try
		{
			foreach (string f in Directory.GetFiles(FileManager.GetSandboxRootPath())) File.Delete(f);
			host.Boot();
			foreach (string line in new[] { "tap Start", "tap Agree", "tap NameField", "type Tester", "tap NameOK" }) Assert.True(host.Do(line));
			// A user past the tutorial dungeon, whose battles may autoplay.
			bool done = false;
			AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)TutorialManager.TutorialPhase.End, 0, r => done = true);
			Assert.True(Engine.RunUntil(() => done, 600));
			foreach (string line in new[] { "restart", "tap Start" }) Assert.True(host.Do(line));
			Assert.Equal(ScreenManager.ScreenType.DebugMenu, AbstractManager<ScreenManager>.GetInstance().NowScreenType);
			Assert.Contains("button Play", host.Show());
			Assert.True(host.Do("tap Play"));
			// The test stage's two waves (TestStage.csv) with the test teams.
			Assert.Contains("battle wave 1/2", host.Show());
			Assert.True(host.Do("tap Autoplay"));
			for (int i = 0; i < 40 && BattleJobTests.Phase() != StageGameController.GamePhase.PhaseStageClear && BattleJobTests.Phase() != StageGameController.GamePhase.PhaseGameOver; i++) host.Do("wait 300");
			string played = output.ToString();
			log.WriteLine(played);
			// Chains drawn by the autoplay bring the enemies of both waves down.
			Assert.Contains("chain Drop_", played);
			Assert.Contains(", down)", played);
			Assert.Contains("wave 2", played);
			Assert.Contains("stage cleared", played);
			Assert.Equal(StageGameController.GamePhase.PhaseStageClear, BattleJobTests.Phase());
		}
		finally { host.Server.Stop(); }
	}
}
