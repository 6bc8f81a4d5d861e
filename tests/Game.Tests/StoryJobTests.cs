using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PlayerStandIn;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The story scene of quest 1-2 (its second wave, master command type 3: battle with a story in the
/// middle): its bundle adventure_assets_p1 comes from the server stand-in, AdventureFactory takes the
/// TextAsset "Scenario" from it, and AdventureController runs the scene a tap at a time in the Player's
/// host, as the stage screen does for a quest with a story wave.
/// </summary>
public class StoryJobTests
{
	static void Wait(Host host, Action<Handler> start)
	{
		bool done = false;
		start(() => done = true);
		Assert.True(Engine.RunUntil(() => done, 3000), string.Join("\n", Engine.Errors));
	}

	/// <summary>From the start: a user past the tutorial clears quest 1-1, then plays 1-2, whose second wave stops for the scene.</summary>
	[Fact]
	public void QuestTwoStopsForItsStoryThenTheBattleGoesOn()
	{
		StringWriter output = new StringWriter();
		Host host = new Host(Path.Combine(Path.GetTempPath(), "storyjob-" + Guid.NewGuid().ToString("N")), 0, null) { Out = output };
		foreach (string f in Directory.GetFiles(FileManager.GetSandboxRootPath())) File.Delete(f);
		try
		{
			host.Boot();
			foreach (string l in new[] { "tap Start", "tap Agree", "tap NameField", "type Mio", "tap NameOK" }) Assert.True(host.Do(l));
			bool done = false;
			AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)TutorialManager.TutorialPhase.End, 0, r => done = true);
			Assert.True(Engine.RunUntil(() => done, 600));
			foreach (string l in new[] { "restart", "tap Start", "tap Fish2", "tap Quest", "tap World1", "tap Area", "tap Difficulty", "tap Rank1", "tap Stage", "tap Helper", "tap Sortie" }) host.Do(l);
			Assert.Empty(TutorialTests.PlayDungeon(host));	// 1-1 has no story
			foreach (string l in new[] { "wait 300", "tap Drop_1-1", "restart", "tap Start", "tap Quest", "tap World1", "tap Area", "tap Difficulty", "tap Rank1" }) host.Do(l);

			// The second stage's panel, then its helper and sortie.
			foreach (tk2dButton b in UnityEngine.Object.FindObjectsOfType<tk2dButton>())
				if (b.name == "Stage" && Array.Exists(b.transform.parent.GetComponentsInChildren<tk2dTextMesh>(), t => t.text == "Stage 1-2")) b.Press();
			host.RunIdle();
			foreach (string l in new[] { "tap Helper", "tap Sortie" }) host.Do(l);
			Assert.Equal(2, AbstractManager<QuestManager>.GetInstance().GetQuestInfo().Stage_Info.StageMasterID);

			List<string> story = TutorialTests.PlayDungeon(host);
			Assert.Equal(new[] { "潮目が変わった。 / 大物が来るぞ。", "入り江 / 夕暮れ", "竿を立てろ！ / まだ逃がさない！", "水面に大きな影が揺れた。" }, story.ToArray());
			string played = output.ToString();
			// Wave 2's board and enemies came first, the battle went on after the scene, to the clear.
			Assert.True(played.IndexOf("chain Drop_", played.IndexOf("wave 2")) > 0);
			Assert.Contains("wave 3", played);
			Assert.Contains("phase PhaseStageClear", host.Show());
		}
		finally { host.Server.Stop(); }
	}

	[Fact]
	public void QuestStorySceneRunsFromItsBundleOneTapALine()
	{
		string dir = Path.Combine(Path.GetTempPath(), "story-" + Guid.NewGuid().ToString("N"));
		Host host = new Host(dir, 0, null) { Out = TextWriter.Null };
		try
		{
			host.Boot();
			// The asset list, then the quest's bundles as the download after login fetches them.
			Wait(host, f => AbstractManager<CacheLoadManager>.GetInstance().InitAssetVersionLoad(new SaveFileGraphicVersionStatusModel(), f));
			Wait(host, f => AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoad(new[] { 10, 8 },
				new[] { "Adventure/Scenario/adventure_assets_p1.unity3d", "EffectGraphic/Generalpurpose/generalpurposeadventureeffectprefab.unity3d" }, f));
			Engine.Errors.Clear();

			// As ScreenManager's stage start (main quest, cp 1, area 1, stage 2) and the wave's Adventure phase.
			QuestInfo quest = new QuestInfo();
			quest.SetWaveInfo(1, 2, 1, 1);
			Assert.True(quest.ExistAdventure);
			AdvScriptManager adv = AbstractManager<AdvScriptManager>.GetInstance();
			adv.CreateController();
			Wait(host, f => adv.LoadAsset((int)QuestManager.QuestType.Main, 1, 1, 2, f));
			Assert.Equal(0, adv.Error);
			bool over = false;
			adv.StartAdventure(quest.GetAdventureID(1), -1, () => over = true);
			host.RunIdle();

			string screen = host.Show();
			Assert.Contains("AdventureText: 潮目が変わった。 / 大物が来るぞ。", screen);
			Assert.Contains("AdventureText: 入り江 / 夕暮れ", screen);
			Assert.DoesNotContain("まだ逃がさない", screen);

			// A tap ends the line; the emotional icon, sound and shake run, then the next line waits.
			Assert.True(host.Do("tap AdventureTouch"));
			Assert.Contains("AdventureText: 竿を立てろ！ / まだ逃がさない！", host.Show());
			Assert.False(over);

			// Flash, animation, filter, then the full-screen line.
			host.Do("tap AdventureTouch");
			Assert.Contains("AdventureScreenText: 水面に大きな影が揺れた。", host.Show());
			Assert.False(over);

			// The last tap lets the rest (hide text, stop sound, bust-up out, CG off, fades) run to the end.
			host.Do("tap AdventureTouch");
			Assert.True(over);
			Assert.DoesNotContain("AdventureText", host.Show());

			// A line whose 9-character '^' tag ends it is revealed to its end and finishes.
			AdventureController ctrl = (AdventureController)UnityEngine.Object.FindObjectOfType(typeof(AdventureController));
			bool lineDone = false;
			adv.StartAdventureCoroutine((System.Collections.IEnumerator)typeof(AdventureController)
				.GetMethod("ShowNormalTextCoroutine", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(ctrl, new object[] { "大物だ^cffcc00f", 0, false, (Handler)(() => lineDone = true) }));
			host.RunIdle();
			Assert.True(lineDone, string.Join("\n", Engine.Errors));
			Assert.Empty(Engine.Errors);
		}
		finally
		{
			host.Server.Stop();
		}
	}
}
