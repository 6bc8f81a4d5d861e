using System;
using System.IO;
using System.Linq;
using PlayerStandIn;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The gacha against the server stand-in, through the game's own managers: the list and detail
/// (GatyaManager over GachaGetList/GachaGetDetail), draws of each kind (GatyaStart), the stones the
/// server took, the units added to the box, and the refusals of HomeCommand34 (stones short, closed).
/// </summary>
public class GachaTests
{
	/// <summary>A new player from the start as a user signs up (README, Start), the tutorial marked done, started again to the home.</summary>
	internal static Host SignIn()
	{
		Host host = new Host(Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N")), 0, null);
		host.Out = TextWriter.Null;
		// The game's save folder is fixed once per process (FileManager); a new user starts with none.
		foreach (string f in Directory.GetFiles(FileManager.GetSandboxRootPath())) File.Delete(f);
		host.Boot();
		foreach (string line in new[] { "tap Start", "tap Agree", "tap NameField", "type Tester", "tap NameOK" }) host.Do(line);
		bool done = false;
		AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)TutorialManager.TutorialPhase.End, 0, r => done = true);
		Assert.True(Engine.RunUntil(() => done, 600));
		host.Boot();
		host.Do("tap Start");
		host.Do("tap Fish2");
		Assert.Equal(ScreenManager.ScreenType.Home, AbstractManager<ScreenManager>.GetInstance().NowScreenType);
		return host;
	}

	/// <summary>Runs frames until the condition holds.</summary>
	internal static void Until(Host host, Func<bool> done)
	{
		Assert.True(Engine.RunUntil(done, 6000), "timed out; errors: " + string.Join("\n", Engine.Errors));
	}

	/// <summary>
	/// Runs HomeCommand34 (the draw's confirmation and draw) as a gacha screen's draw button does
	/// (kind = {1, count, stone type}), answering the dialogs in turn; returns the screen it moved to
	/// and the dialogs' texts.
	/// </summary>
	static string Draw(Host host, int count, out string shown, params string[] answers)
	{
		HomeInnerModel model = new GameObject("GatyaScreen").AddComponent<HomeInnerModel>();
		HomeCommand34 command = new HomeCommand34();
		command.SetCoroutineObject(model);
		string moved = null;
		command.AddEvent(new HomeCommandEvent
		{
			HomeInnerTransEvent = (button, type, state, number, values, flag, finish) => { moved = type + " " + state; finish(); },
			HomeBaseTransEvent = (type, state, finish, flag) => { moved = type + " " + state; finish(); },
		});
		bool finished = false;
		shown = Dialogs(host, () => command.Exec(model, new[] { 1, count, 0 }, HomeFactory.HomeScreenType.Gatya, 2, null, () => finished = true), () => finished, answers);
		UnityEngine.Object.Destroy(model.gameObject);
		return moved;
	}

	/// <summary>Starts an action and runs frames until it is done, answering each dialog it shows with the next answer (then OK); returns the dialogs' texts.</summary>
	internal static string Dialogs(Host host, Action start, Func<bool> done, params string[] answers)
	{
		start();
		System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
		int next = 0;
		bool open = false;
		for (int i = 0; i < 6000 && !done(); i++)
		{
			Engine.Step();
			string[] buttons = UnityEngine.Object.FindObjectsOfType<tk2dButton>().Where(b => b.enabled && b.transform.parent != null && b.transform.parent.parent != null && b.transform.parent.parent.name == "Bottom").Select(b => b.name).ToArray();
			if (open || buttons.Length == 0) { open = buttons.Length > 0; continue; }
			open = true;
			texts.Add(string.Join(" / ", UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>().Where(t => t.name == "Text" && t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => t.text)));
			host.Tap(next < answers.Length && buttons.Contains(answers[next]) ? answers[next++] : buttons[0]);
		}
		Assert.True(done(), "timed out after " + string.Join(" | ", texts) + "; errors: " + string.Join("\n", Engine.Errors.Where(e => !(e.StackTrace ?? "").Contains("SoundFileFactory"))));
		return string.Join(" | ", texts);
	}

	/// <summary>Runs the input lines and returns what they printed and the screen after them.</summary>
	internal static string Do(Host host, params string[] lines)
	{
		StringWriter w = new StringWriter();
		host.Out = w;
		foreach (string line in lines) host.Do(line);
		w.Write(host.Show());
		host.Out = TextWriter.Null;
		return w.ToString();
	}

	// From the home as a user taps: the gacha screen's three gachas, a draw from each (normal once,
	// special once with the water element chosen, step-up once and a set) with its confirmation, the result
	// screen with the units drawn and the stones left as the server counted them; then a set the
	// stones don't cover, refused.
	[Fact]
	public void DrawsFromTheHomeAsAUserTaps()
	{
		Host host = SignIn();
		try
		{
			PlayerInfoManager player = AbstractManager<PlayerInfoManager>.GetInstance();
			GatyaManager gatya = AbstractManager<GatyaManager>.GetInstance();
			string screen = Do(host, "tap Gatya");
			Assert.Contains("button SpecialGacha", screen);
			Assert.Contains("button NormalGacha", screen);
			Assert.Contains("button StepUpGacha", screen);
			int stones = player.MyStone_All;
			foreach (string[] kind in new[] { new[] { "NormalGacha", "DrawOnce", "3", "1", "Normal gacha" }, new[] { "SpecialGacha", "DrawOnce", "5", "1", "Rare gacha" }, new[] { "StepUpGacha", "DrawOnce", "3", "1", "Step-up gacha" }, new[] { "StepUpGacha", "DrawSet", "10", "10", "Step-up gacha" } })
			{
				Assert.Contains("text Title: " + kind[4], Do(host, "tap " + kind[0]));
				if (kind[0] == "SpecialGacha") Assert.Contains("text Selected: Water", Do(host, "tap Element", "tap Water"));
				if (kind[0] == "SpecialGacha") Assert.Contains("text Title: Rare gacha", Do(host, "tap ElementOK"));
				Assert.Contains("for " + kind[2] + " stones?", Do(host, "tap " + kind[1]));
				// The draw's effect (HomeCommand05) waits for the three touch points, in turn.
				screen = Do(host, "tap Yes", "drag Touch1 Touch2 Touch3");
				// Each new unit opens with its effect (HomeCommand39), named, until the screen is tapped.
				string named = screen;
				for (int t = 0; t < 10 && screen.Contains("text UnitName: "); t++) named += screen = Do(host, "tap UnitOpen");
				Assert.DoesNotContain("text UnitName: ", screen);
				Assert.All(gatya.GetRarityMosters().Where(p => p.isNew), p => Assert.Contains("text UnitName: " + p.Defines.MonsterName, named));
				if (kind[3] == "1") Assert.Contains("text UnitName: " + gatya.GetRarityMosters()[0].Defines.MonsterName, named);	// a single draw always opens its unit
				stones -= int.Parse(kind[2]);
				Assert.Contains("text Stone: " + stones, screen);
				Assert.Equal(int.Parse(kind[3]), screen.Split('\n').Count(l => l.StartsWith("button PlayerUnitAttackFrame")));
				Assert.Equal(int.Parse(kind[3]), gatya.GetRarityMosters().Count);
				if (kind[0] == "SpecialGacha") Assert.Equal(1, gatya.GetRarityMosters()[0].Defines.Attribute);	// water, as chosen
				Do(host, "tap Back");
			}
			DepositGetChargeInfoReceived info = null;
			AbstractManager<APIManager>.GetInstance().DepositGetChargeInfo(r => info = r, e => { }, new DepositGetChargeInfoPost());
			Until(host, () => info != null);
			Assert.Equal(stones, info.HasFreeJewel + info.HasPaidJewel);

			Do(host, "tap SpecialGacha", "tap DrawSet");
			Assert.Contains("text Text: Not enough stones. Go to the shop?", Do(host, "tap Yes"));
			screen = Do(host, "tap No");
			Assert.Contains("text Title: Rare gacha", screen);
			Assert.Contains("text Stone: " + stones, screen);
		}
		finally { host.Server.Stop(); }
	}

	// The gacha screen's data: the list (GachaGetList) and, per kind, the detail (GachaGetDetail) with
	// the units it gives, their names and rates, its pickup unit and the price
	// of a draw (a step-up set at its first step's price).
	[Fact]
	public void ListAndDetailOfEachKind()
	{
		Host host = SignIn();
		try
		{
			GatyaManager gatya = AbstractManager<GatyaManager>.GetInstance();
			bool done = false;
			gatya.InitializeConnect(() => done = true);
			Until(host, () => done);
			Assert.Equal("Rare gacha", gatya.GetSpecialGachaMaster().Title);
			foreach (int[] kind in new[] { new[] { 1, 3, 30, 4 }, new[] { 3, 5, 50, 3 }, new[] { 4, 3, 10, 6 } })
			{
				bool ok = false;
				done = false;
				gatya.InitializeGatyaInformation(kind[0], b => { ok = b; done = true; });
				Until(host, () => done);
				Assert.True(ok);
				GachaDetailInfo[] details = gatya.GetGachaDetailInformations();
				Assert.NotEmpty(details);
				Assert.All(details, d => Assert.False(string.IsNullOrEmpty(d.UnitName)));
				Assert.InRange(details.Sum(d => d.Probabillity), 0.999f, 1.001f);
				Assert.Equal(kind[0] == 4, gatya.IsStepupGacha);
				Assert.Equal(kind[1], gatya.GetDrawSpendValue(false));
				Assert.Equal(kind[2], gatya.GetDrawSpendValue(true));
				Assert.Equal(kind[3], gatya.GetNowRecommendUnitData().AlbumID);
			}
		}
		finally { host.Server.Stop(); }
	}

	// From the home as a user taps: the special gacha's draw screen with its pickup unit (the
	// recommended unit of GachaGetDetail), the unit's page (HomeCommand101) and back, its detail list
	// (state 8: a panel per unit the gacha gives, with its name and rate as a percentage), a panel held
	// to its unit's page and back, and back.
	[Fact]
	public void DetailListAndPickupUnitFromTheHome()
	{
		Host host = SignIn();
		try
		{
			GatyaManager gatya = AbstractManager<GatyaManager>.GetInstance();
			string screen = Do(host, "tap Gatya", "tap SpecialGacha");
			Assert.Contains("text PickupNo: No.003", screen);
			Assert.Contains("text PickupName: Fire Dragonfish", screen);
			Assert.Contains("text PickupIntro: A strong fire fish", screen);
			screen = Do(host, "tap PickupUnit");
			Assert.Contains("text Name: Fire Dragonfish", screen);
			Assert.Contains("text Number: No.0003", screen);
			Assert.DoesNotContain("button DrawOnce", screen);
			Assert.Contains("button DrawOnce", Do(host, "tap Back"));
			screen = Do(host, "tap Detail");
			GachaDetailInfo[] details = gatya.GetGachaDetailInformations();
			Assert.Equal(details.Length, screen.Split('\n').Count(l => l.StartsWith("button GatyaDetailPanel")));
			Assert.Contains("text DetailText: " + gatya.GetDrawGachaMaster().DetailText, screen);
			Assert.All(details, d => Assert.Contains("text UnitName: " + d.UnitName + "\ntext Rate: " + d.Probabillity.ToString("0.000%"), screen));
			Assert.Contains("text Rate: 15.385%", screen);	// weight 10 of 65
			Assert.DoesNotContain("button DrawOnce", screen);
			// a row tapped opens nothing; held (HomeInnerTransitionController's hold time), its unit's page
			Assert.DoesNotContain("button Back", Do(host, "tap GatyaDetailPanel(Clone) 2"));
			screen = Do(host, "hold GatyaDetailPanel(Clone) 2");
			Assert.Contains("text Name: " + details[1].UnitName, screen);
			Assert.DoesNotContain("button Close", screen);
			screen = Do(host, "tap Back");
			Assert.DoesNotContain("text Name: " + details[1].UnitName, screen);
			Assert.Contains("text DetailText: ", screen);
			// its 10 rows (the count of the list's pooled anchors) come back, and hold again
			Assert.Equal(10, screen.Split('\n').Count(l => l.StartsWith("button GatyaDetailPanel")));
			Assert.Contains("text Name: " + details[9].UnitName, Do(host, "hold GatyaDetailPanel(Clone) 10"));
			Do(host, "tap Back");
			Assert.Contains("button DrawOnce", Do(host, "tap Close"));
		}
		finally { host.Server.Stop(); }
	}

	// One draw from each kind through HomeCommand34 and GatyaManager.GatyaStart (normal once, special
	// once, step-up a set at its step's price): the stones the server took, the units drawn, added to
	// the box, the step-up on its next step. Then the refusals, with no draw: a set the stones don't
	// cover, and a gacha past its closing time by the server's clock.
	[Fact]
	public void ADrawOfEachKindAndTheRefusals()
	{
		Host host = SignIn();
		try
		{
			GatyaManager gatya = AbstractManager<GatyaManager>.GetInstance();
			PlayerInfoManager player = AbstractManager<PlayerInfoManager>.GetInstance();
			BoxManager box = AbstractManager<BoxManager>.GetInstance();
			bool done = false;
			gatya.InitializeConnect(() => done = true);
			Until(host, () => done);

			int stones = player.MyStone_All, units = box.NowBoxMonsterCount;
			string shown;
			foreach (int[] kind in new[] { new[] { 1, 1, 3 }, new[] { 3, 1, 5 }, new[] { 4, 10, 10 } })
			{
				done = false;
				gatya.InitializeGatyaInformation(kind[0], b => done = true);
				Until(host, () => done);
				Assert.Equal("Gatya 3", Draw(host, kind[1], out shown, "Yes"));
				Assert.Contains(kind[2] + " stones", shown);
				Assert.False(gatya.GachaError);
				Assert.Equal(kind[1], gatya.GetRarityMosters().Count);
				Assert.All(gatya.GetRarityMosters(), p => Assert.Equal(p.MonsterID, box.GetBoxInfoForID(p.BoxId).MonsterStatus.MonsterID));
				stones -= kind[2];
				units += kind[1];
				Assert.Equal(stones, player.MyStone_All);
				Assert.Equal(units, box.NowBoxMonsterCount);
			}
			Assert.Equal(2, gatya.NowGachaStep);
			Assert.Equal(20, gatya.GetDrawSpendValue(true));

			done = false;
			gatya.InitializeGatyaInformation(3, b => done = true);
			Until(host, () => done);
			Assert.True(stones < 50);
			Assert.Null(Draw(host, 10, out shown, "Yes", "No"));
			Assert.EndsWith("| Not enough stones. Go to the shop?", shown);
			Assert.Equal(stones, player.MyStone_All);
			Assert.Equal(units, box.NowBoxMonsterCount);

			typeof(GachaMasters).GetField("m_close_datetime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.SetValue(gatya.GetDrawGachaMaster(), AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime.AddSeconds(-1));
			Assert.Null(Draw(host, 1, out shown, "Yes"));
			Assert.Equal("This gacha has closed.", shown);
			Assert.Equal(stones, player.MyStone_All);
			Assert.Equal(units, box.NowBoxMonsterCount);
		}
		finally { host.Server.Stop(); }
	}
}
