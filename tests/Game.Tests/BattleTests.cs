/*
 * Builds a small battle on a freshly reset engine and checks one chain of fire stones against the
 * enemy's HP. The test creates the needed managers as components on new GameObjects and reads some
 * of them back through AbstractManager.GetInstance. Private fields and methods are reached by
 * reflection to empty the active skill masters, install a needle model, register the enemy, and
 * drive StageAttackController.CheckTouch and its TouchList. Setup must come first, because the
 * damage pass, fall and refill read the board, the enemy list and the party set up before them.
 * The last part removes the chain's stones, runs frames until the board has refilled, and then
 * breaks a stone while it is still sliding.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// One chain of same-coloured stones on StageDropManager's board, accepted touch by touch by
/// StageAttackController.CheckTouch and resolved by StagePlayerManager's damage pass (the one
/// StageAttackController's attack runs), lowers the HP of a WavEnemyManager enemy by the damage
/// the rules give; then the board lets its stones fall and refills.
/// </summary>
public class BattleTests
{
	/// <summary>
	/// Names the GameObject after the component type; the StagePlayerManager made this way is later
	/// read back through AbstractManager.GetInstance rather than kept from this call.
	/// </summary>
	static T Manager<T>() where T : MonoBehaviour
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	/// <summary>
	/// Parents the new object so the board factory can find the drop anchors by name under each
	/// lane object.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Only the cell, colour and active flag vary; every stone is a Normal stone.
	/// </summary>
	static ExportDropMapFutureModel Stone(int line, int lane, DropFactory.DropColor color)
	{
		return new ExportDropMapFutureModel { Line = line, Lane = lane, Active = true, Color = color, StoneType = DropFactory.StoneType.Normal };
	}

	[Fact]
	public void ChainOfFireStonesDamagesTheEnemyByTheRules()
	{
		// The managers below all attach to this reset engine, so nothing from an earlier test is
		// reused.
		Engine.Reset();
		Manager<NewGameManager>();
		Manager<GameDefineManager>();
		Manager<DepthManager>();
		Manager<StageEffectFactory>();
		Manager<ButtonManager>();
		Manager<PlayerInfoManager>();
		Manager<PlayerPassiveSkillManager>();
		Manager<PlayerActiveSkillManager>();
		Manager<PlayerBombSkillManager>();
		Manager<PlayerBonusSkillManager>();
		Manager<EnemyActiveSkillManager>();
		Manager<StagePlayerManager>();
		MasterDataManager master = Manager<MasterDataManager>();
		MonsterDefineManager defines = Manager<MonsterDefineManager>();
		WavEnemyManager enemies = Manager<WavEnemyManager>();
		StagePlayerMonsterManager party = Manager<StagePlayerMonsterManager>();
		StageDropManager board = Manager<StageDropManager>();
		StagePlayerManager player = AbstractManager<StagePlayerManager>.GetInstance();

		// No active skill master rows: every unit gets the placeholder skill.
		var masterData = (DownloadGetDataBaseReceived.MasterClass)typeof(MasterDataManager)
			.GetField("MasterData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(master);
		masterData.GetMasterModelDaily().active_skill_master = new ActiveSkillMasters[0];

		// The board: 7 lines of 6 lanes, one unit apart.
		DropFactory factory = Manager<DropFactory>();
		GameObject[] lanes = new GameObject[6];
		for (int la = 0; la < lanes.Length; la++)
		{
			lanes[la] = new GameObject("Lane" + la);
			for (int li = 0; li < 7; li++)
			{
				Child(lanes[la], "Drop_" + (la + 1) + "-" + (li + 1)).transform.position = new Vector3(la, li, 0);
			}
		}
		factory.SetLineGameObject(new GameObject("DropAnchor"), lanes, 7);
		// Each stone is cloned from this prefab, which carries the graphics, effect trigger and
		// button a drop needs.
		GameObject drop = new GameObject("Drop");
		StageDropModel model = drop.AddComponent<StageDropModel>();
		model.DropGraphic = Child(drop, "DropGraphic").AddComponent<tk2dSprite>();
		model.PanelGraphic = Child(drop, "PanelGraphic").AddComponent<tk2dSprite>();
		drop.AddComponent<EffectTrigger>();
		drop.AddComponent<tk2dDropButton>();
		factory.DropPrefab = drop;

		// Needle 0 of the rod.
		RodFactory rods = Manager<RodFactory>();
		rods.NeedleDummyObjectName = "NeedleDummy";
		NeedlePatternModel needles = new GameObject("Needles").AddComponent<NeedlePatternModel>();
		needles.Collection = needles.gameObject.AddComponent<tk2dSpriteCollectionData>();
		needles.NeedleGraphicName = new[] { new NeedlePatternModel.NeedlePatternAttribute { NeedleID = 0, GraphicName = "needle" } };
		((NeedlePatternModel[])typeof(RodFactory).GetField("NeedleObjects", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rods))[0] = needles;
		// Any other path yields null, so only the needle dummy under the rod's needle path is ever
		// loaded.
		Engine.PrefabLoader = path =>
		{
			if (path != rods.NeedlePath + rods.NeedleDummyObjectName) return null;
			GameObject n = new GameObject("NeedleDummy");
			n.AddComponent<NeedleModel>().NeedleSprite = n.AddComponent<tk2dSprite>();
			return n;
		};

		// Three fire stones in line 0 and the enemy next to them at lane 3.
		board.InitController(6, 7, null, 0);
		board.DropMapFutureImport(new ExportDropMapFutureInfo
		{
			Drops = new[]
			{
				Stone(0, 0, DropFactory.DropColor.Fire), Stone(0, 1, DropFactory.DropColor.Fire), Stone(0, 2, DropFactory.DropColor.Fire),
				Stone(1, 0, DropFactory.DropColor.Water), Stone(1, 1, DropFactory.DropColor.Water),
			},
		});
		board.SetEnemyMap(0, 3, MonsterSizeDefine.MonsterSize.Normal, DropFactory.DropColor.Enemy);

		// Each minimum equals its maximum, so HP is 3000 and DEF is 30 whatever roll is made.
		df_EnemyStatus es = new df_EnemyStatus { GraphicID = 1, Attribute = 2, MinHP = 3000, MaxHP = 3000, MinATK = 50, MaxATK = 50, MinDEF = 30, MaxDEF = 30, ATKTurnMin = 2, ATKTurnMax = 2, AI_Pattern = new int[0] };
		// The same 7 passed here is used below as the enemy's touch ID and in
		// GetEnemyDamagesByDrops.
		EnemyInfo info = new EnemyInfo(es, 7, 0, 3, 0, 1, MonsterSizeDefine.MonsterSize.Normal, false, 0, 0, 0, 0);
		GameObject body = new GameObject("Enemy");
		body.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		body.AddComponent<tk2dSprite>();
		WavEnemyManager.EnemyStatus enemy = new WavEnemyManager.EnemyStatus();
		enemy.sStatus = new StageEnemyStatus(body, info, 7);
		enemy.CalcEnemyMonsStatus();
		enemy.HealthStatusInitialize();
		enemy.m_bDamageAttr = new bool[5];
		enemy.weakPoints = new List<MonsterDefineManager.WeakPointPos>();
		// Starting at full HP makes 3000 the base of the damage assertion.
		enemy.sStatus.SetHP(enemy.MaxHP);
		// These match the enemy's cell on the board map.
		enemy.Li = 0;
		enemy.La = 3;
		((List<WavEnemyManager.EnemyStatus>)typeof(WavEnemyManager).GetProperty("Enemies", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(enemies)).Add(enemy);

		// The party: one fire unit of attack 300.
		defines.AddMonster(new df_MonsterStatus { ID = 101, MonsterName = "unit", Attribute = 0, Tribe1 = 1, Rare = 1, MaxLevel = 1, MinATK = 300, MaxATK = 300, MinHP = 500, MaxHP = 500, MinREC = 50, MaxREC = 50, PictureBookID = 1, GraphicID = 1, ActiveSkillID = 1 });
		string[] motions = { "stop", "wait", "jump" };
		GameObject frameA = new GameObject("FrameA");
		PlayerUnitAttackFrameModel attackFrame = frameA.AddComponent<PlayerUnitAttackFrameModel>();
		attackFrame.MonsterAnchor = Child(frameA, "Anchor");
		attackFrame.FrameAnimationName = motions;
		frameA.AddComponent<Animator>();
		GameObject frameN = new GameObject("FrameN");
		PlayerUnitFrameModel frame = frameN.AddComponent<PlayerUnitFrameModel>();
		frame.MonsterAnchor = Child(frameN, "Anchor");
		frame.FrameAnimationName = motions;
		frameN.AddComponent<Animator>();
		frameN.AddComponent<tk2dButton>();
		party.ClearPlayerMonsters();
		// The last MonsterStatusInfo value, 101, is the ID of the unit defined above with attack
		// 300.
		party.SetPlayerMonster(new StageMonsterInfo(new GameObject("Thumb"), frameA, frameN, new GameObject("Party"), new MonsterStatusInfo(1, 0, 0, 0, 1, 101), null, 0));
		party.SetAttackUnit(0);
		Assert.Equal(1, party.GetPlayerMonstersCount());
		Assert.Equal(300, party.GetAttackUnit().mainParam.atk);

		// The chain, each touch accepted by StageAttackController.CheckTouch as ButtonDown does.
		enemy.sStatus.FrameObject = new GameObject("EnemyFrame");
		enemy.sStatus.SetInitPosition();
		StageEnemyController enemyView = Manager<StageEnemyController>();
		((List<StageEnemyStatus>)typeof(StageEnemyController).GetField("Enemys", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(enemyView)).Add(enemy.sStatus);
		StageAttackController attack = Manager<StageAttackController>();
		attack.SetController(enemyView, null);
		MethodInfo checkTouch = typeof(StageAttackController).GetMethod("CheckTouch", BindingFlags.NonPublic | BindingFlags.Instance);
		List<TouchColliderInfo> touches = (List<TouchColliderInfo>)typeof(StageAttackController).GetField("TouchList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(attack);
		// Each accepted stone is appended to the private TouchList by the test itself, so later
		// CheckTouch calls see the chain built so far.
		for (int la = 0; la < 3; la++)
		{
			int id = board.FindStone(0, la);
			StageDropsObject stone = board.GetDropStatus(id);
			Assert.Equal(DropFactory.DropColor.Fire, stone.thisColor);
			Assert.Equal("Add", checkTouch.Invoke(attack, new object[] { 0, id }).ToString());
			touches.Add(new TouchColliderInfo { TouchType = 0, TouchID = id, Color = stone.thisColor, crntType = stone.crntType, Line = stone.Line, Lane = stone.Lane });
		}
		// A water stone next to the chain does not join it.
		Assert.Equal("None", checkTouch.Invoke(attack, new object[] { 0, board.FindStone(1, 1) }).ToString());
		// The enemy's cell holds no stone, so the enemy is touched as type 1 with its own ID
		// rather than through the board.
		Assert.Equal(-1, board.FindStone(0, 3));
		Assert.Equal("Add", checkTouch.Invoke(attack, new object[] { 1, 7 }).ToString());
		touches.Add(new TouchColliderInfo { TouchType = 1, TouchID = 7, Color = DropFactory.DropColor.Enemy, Line = 0, Lane = 3 });

		// The damage pass turns the touches into damage items, and each item's damage and
		// sub-damage are applied to the enemy through doHP.
		player.CalcDropActionResult(touches.ToArray());
		foreach (WavEnemyManager.DamageItem d in enemies.GetEnemyDamagesByDrops(7))
		{
			d.doHP(d.damage);
			d.doHP(d.sub_damage);
		}

		// Each stone: atk × combo × attribute − def / stones, rounded.
		float mag = PlayerAttackDefinition.ComboMag(3) * PlayerAttackDefinition.EnemyAttackMag(PlayerAttackDefinition.Attribute.Fire_, PlayerAttackDefinition.Attribute.Wood_);
		// For example, with mag 1.5 each stone deals round(450 − 10) = 440, so HP would be 3000 −
		// 3 × 440 = 1680.
		int perStone = (int)System.Math.Round(300 * mag - 30f / 3);
		Assert.Equal(3000 - 3 * perStone, enemy.sStatus.NowHP);
		Assert.True(perStone > 0);

		// The attack takes the chain's stones off; the board then lets the stones fall to the end
		// of their line and refills every free cell.
		int water0 = board.FindStone(1, 0);
		int water1 = board.FindStone(1, 1);
		// Only stone touches (type 0) are removed; the enemy's type 1 touch has no stone.
		foreach (TouchColliderInfo t in touches)
		{
			if (t.TouchType == 0) board.StoneObjDelete(t.TouchID);
		}
		AbstractManager<NewGameManager>.GetInstance().DOWNDROP = true;
		board.SetDropColor(true, true, true, true, true, false);
		board.CreateStart();
		board.DownUpdateStart();
		// Steps at most 2000 frames and fails the test if the drop animation is still running by
		// then.
		Assert.True(Engine.RunUntil(() => !board.DropAnimationCheck(), 2000));
		for (int li = 0; li < 7; li++)
		{
			for (int la = 0; la < 6 - li % 2; la++)
			{
				Assert.Equal(li == 0 && la == 3, board.FindStone(li, la) == -1);
			}
		}
		Assert.Equal(water0, board.FindStone(1, 3));
		Assert.Equal(water1, board.FindStone(1, 4));

		// A stone broken while it still slides to its new cell goes with its break animation.
		board.StoneObjDelete(water1);
		StageDropsObject sliding = board.GetDropStatus(water0);
		Assert.True(Engine.RunUntil(() => sliding.AnimationCheck(), 200));
		board.DeleteStone(water0);
		Assert.True(Engine.RunUntil(() => !board.DropAnimationCheck(), 2000));
		Assert.Null(sliding.Drop);
	}
}
