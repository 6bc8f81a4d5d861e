/*
 * Loads the shared battle effect bundles into prefab holders, then clones prefabs from them by
 * enum value, and caches skill effect prefabs by name. StageEffectLoad must finish before
 * CreateEffect is used, because CreateCoroutine reads fields of the holders that LoadCoroutine
 * fills. Skill effects go through a download step and then a cache load, and their results go into
 * SkillEffectObjectDict. SkillEffectNowLoadingList marks names whose load is still running, so
 * overlapping requests don't load the same name twice. Every public method hands its result to a
 * callback rather than returning it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary> StageEffectFactory
/// [en] Manage the base effects of battle
/// [ja] 戦闘の基本エフェクトを管理.
/// </summary>
public class StageEffectFactory : AbstractManager<StageEffectFactory>
{
	/// <summary>
	/// The values of each _F, _W, _L, _S, _D run must stay consecutive and in that order, because
	/// CreateCoroutine turns the bomb marking values into array indexes by subtracting the _F
	/// value.
	/// </summary>
	public enum EffectName
	{
		Connect = 0,	// Connect player
		Emission,	// Discharge power player
		DropTouchEffect,	// Left/Right tap of Drop effect
		SinryokuChage,	// Spiritual power increased effect
		AttackComboEffect,	// The effects of the combo hit by
		PlayerRecover,	// During recovery of Player
		GamoOverSmoke,	// Gamo Over hour

		Skill_MitamaChange,	// Transform the effect of the spirit
		PlayerDamegeCount,	// Damage(Player)
		FutureComboEffect,	// Effects of combo are counted
		PlayerMonsterEnergy,	// Monster Recover(Player)
		PlayerContinueRebirth,
		PlayerFeverMax,

		// Enemy
		kEffect,	// The product was killed performance
		EnemyNormalKegare,
		EnemyBossKegare,	// For medium

		EnemyMoveSmoke,	// Move effect
		EnemyBossMoveSmoke,	// Move effect

		EnemyAttackAnd,
		EnemyAttackAnd_2,
		EnemyAttackAnd_3,

		Kegare_bomber,	// And then explosion effects
		Kegare_BrowUp,	// Effect for next op is up

		EnemyExplosion,

		EnemyDamegeCount,	// Damage(Enemy)
		PlayerFutureDamegeCount,	// PlayerFutureDamegeCount.
		EnemyWeakPoint,	// WeakPoint(Enemy)
		EnemyUnitDrop,	// Drop(Enemy)
		EnemyItemDrop,
		BufferDirectionEffectLog,
		BufferDirectionEffectMonster,
		BufferPowerGage,
		BufferActiveCircle,

		AttackAttributeEffect_Fire_0,	// Attraction
		AttackAttributeEffect_Fire_5,
		AttackAttributeEffect_Water_0,
		AttackAttributeEffect_Water_5,
		AttackAttributeEffect_Leaf_0,
		AttackAttributeEffect_Leaf_5,
		AttackAttributeEffect_Shine_0,
		AttackAttributeEffect_Shine_5,
		AttackAttributeEffect_Dark_0,
		AttackAttributeEffect_Dark_5,
		AttackAttributeEffect_Fire_Sub,	// Attraction
		AttackAttributeEffect_Water_Sub,
		AttackAttributeEffect_Leaf_Sub,
		AttackAttributeEffect_Shine_Sub,
		AttackAttributeEffect_Dark_Sub,

        Slash_F,
        Slash_W,
        Slash_L,
        Slash_S,
        Slash_D,

        Assault_F,
        Assault_W,
        Assault_L,
        Assault_S,
        Assault_D,

        Blow_F,
        Blow_W,
        Blow_L,
        Blow_S,
        Blow_D,

		BombSkill_Marking,
		BombSkill_Marking2_F,
		BombSkill_Marking2_W,
		BombSkill_Marking2_L,
		BombSkill_Marking2_S,
		BombSkill_Marking2_D,
		BombSkill_UnitMarking_F,
		BombSkill_UnitMarking_W,
		BombSkill_UnitMarking_L,
		BombSkill_UnitMarking_S,
		BombSkill_UnitMarking_D,
		BombSkill_ExplosionFire,
		BombSkill_ExplosionWater,
		BombSkill_ExplosionLeaf,
		BombSkill_ExplosionShine,
		BombSkill_ExplosionDark,
		BombSkill_ExplosionSuka,
	}

	/// <summary>
	/// Each asset name is used both as the bundle file name (with ".unity3d" appended) and as the
	/// object name inside that bundle.
	/// </summary>
	public string ElementAttackEffectAssetName;
	/// <summary>
	/// Set from the component on the object the cache load returns; it stays null until that
	/// callback runs, or if the object lacks the component.
	/// </summary>
	private GeneralpurposeElementAttackEffectModel ElementAttackEffectModel;

	public string AttackEffectAssetName;	// Effect for player attack(prefab).
	private GeneralpurposeAttackEffectModel AttackEffectModel;

	public string EnemyEffectAssetName;
	private GeneralpurposeEnemyEffectModel EnemyEffectModel;

	public string PlayerEffectAssetName;
	private GeneralpurposePlayerEffectModel PlayerEffectModel;

	public string BombEffectAssetName;
	private GeneralpurposeBombEffectPrefab BombEffectModel;

	/// <summary>
	/// Loaded through CacheLoad2 with only this name, not with a cache path built from it like the
	/// other five.
	/// </summary>
	public string MainPlayerEffectAssetName;
	private GeneralpurposeMainPlayerEffectModel MainPlayerEffectModel;

	/// <summary>
	/// Maps a skill effect name to the loaded prefab, or to the dummy resource if the load returned
	/// null. It is created lazily by either skill coroutine, and entries are never removed here.
	/// </summary>
	private Dictionary<string, GameObject> SkillEffectObjectDict;
	/// <summary>
	/// A name is added before the first yield of its load and removed only after its dictionary
	/// entry exists, so another request sees either the entry or the loading mark.
	/// </summary>
	private List<string> SkillEffectNowLoadingList;
	/// <summary>
	/// Resources folder and object name of the fallback used when a skill effect bundle yields no
	/// object.
	/// </summary>
	public string SkillEffectPath = "SkillEffects/";
	public string SkillDummyName = "eff000";

	void Awake()
	{
		// Created here rather than lazily because both skill coroutines read it without a null
		// check.
		this.SkillEffectNowLoadingList = new List<string>();
	}

	//メインロード
	public void StageEffectLoad(int[] UniqueSkillIDs, Handler Finish)
	{
		// Finish takes no arguments, so the caller learns only that the sequence ended, not which
		// models were set.
		StartCoroutine(this.LoadCoroutine(UniqueSkillIDs, Finish));
	}

	//メインロード
	IEnumerator LoadCoroutine(int[] UniqueSkillIDs, Handler Finish)
	{
		// Shared with the load callbacks: each step sets it to true, starts a load, and polls once
		// per frame until the callback clears it, so the coroutine does not move on until that
		// callback has run.
		bool loop = true;
		string url;

		// The element attack bundle is loaded only when effects are enabled; otherwise
		// ElementAttackEffectModel keeps its previous value, null on first use.
		if (NewGameManager.GetInstance().EffectEnabled)
		{
			// For an asset name "atk" the path is the cache path, then EffectGeneralDirectoryPath,
			// then "atk.unity3d".
			url = FileManager.GetCachePath()
			+ DirectoryManager.GetInstance().EffectGeneralDirectoryPath
			+ this.ElementAttackEffectAssetName
			+ ".unity3d";
			CacheLoadManager.GetInstance().CacheLoad(
				(int)DirectoryManager.Directories.EffectGeneralGraphic,
				url,
				this.ElementAttackEffectAssetName,
				this.ElementAttackEffectAssetName,
				delegate(GameObject o)
			{
				this.ElementAttackEffectModel = o.GetComponent<GeneralpurposeElementAttackEffectModel>();
				loop = false;
			});

			while (loop)
			{
				// yield return 0 resumes on the next frame.
				yield return 0;
			}
		}

		// The loads run strictly one after another (element, enemy, attack, player, bomb, main
		// player), so only one is in flight at a time.
		loop = true;
		url = FileManager.GetCachePath()
			+ DirectoryManager.GetInstance().EffectGeneralDirectoryPath
			+ this.EnemyEffectAssetName
			+ ".unity3d";
		CacheLoadManager.GetInstance().CacheLoad(
			(int)DirectoryManager.Directories.EffectGeneralGraphic,
			url,
			this.EnemyEffectAssetName,
			this.EnemyEffectAssetName,
			delegate(GameObject o)
		{
			this.EnemyEffectModel = o.GetComponent<GeneralpurposeEnemyEffectModel>();
			loop = false;
		});

		while (loop)
		{
			yield return 0;
		}

		loop = true;
		url = FileManager.GetCachePath()
			+ DirectoryManager.GetInstance().EffectGeneralDirectoryPath
			+ this.AttackEffectAssetName
			+ ".unity3d";
		CacheLoadManager.GetInstance().CacheLoad(
			(int)DirectoryManager.Directories.EffectGeneralGraphic,
			url,
			this.AttackEffectAssetName,
			this.AttackEffectAssetName,
			delegate(GameObject o)
		{
			this.AttackEffectModel = o.GetComponent<GeneralpurposeAttackEffectModel>();
			loop = false;
		});

		while (loop)
		{
			yield return 0;
		}

		loop = true;
		url = FileManager.GetCachePath()
			+ DirectoryManager.GetInstance().EffectGeneralDirectoryPath
			+ this.PlayerEffectAssetName
			+ ".unity3d";
		CacheLoadManager.GetInstance().CacheLoad(
			(int)DirectoryManager.Directories.EffectGeneralGraphic,
			url,
			this.PlayerEffectAssetName,
			this.PlayerEffectAssetName,
			delegate(GameObject o)
		{
			this.PlayerEffectModel = o.GetComponent<GeneralpurposePlayerEffectModel>();
			loop = false;
		});

		while (loop)
		{
			yield return 0;
		}

		loop = true;
		url = FileManager.GetCachePath()
			+ DirectoryManager.GetInstance().EffectGeneralDirectoryPath
			+ this.BombEffectAssetName
			+ ".unity3d";
		CacheLoadManager.GetInstance().CacheLoad(
			(int)DirectoryManager.Directories.EffectGeneralGraphic,
			url,
			this.BombEffectAssetName,
			this.BombEffectAssetName,
			delegate(GameObject o)
		{
			this.BombEffectModel = o.GetComponent<GeneralpurposeBombEffectPrefab>();
			loop = false;
		});

		while (loop)
		{
			yield return 0;
		}

		loop = true;
		// Same wait pattern, but this load is keyed by the asset name alone.
		CacheLoadManager.GetInstance().CacheLoad2(
			this.MainPlayerEffectAssetName,
			delegate(GameObject o)
		{
			this.MainPlayerEffectModel = o.GetComponent<GeneralpurposeMainPlayerEffectModel>();
			loop = false;
		});

		while (loop)
		{
			yield return 0;
		}

		// Reached only after the last callback has cleared the flag.
		Finish();
	}

	//エフェクト生成
	public void CreateEffect(EffectName effName, HandlerObject Finish)
	{
		// Because CreateCoroutine never yields, Unity runs it to the end inside StartCoroutine, so
		// Finish is called before CreateEffect returns.
		StartCoroutine(this.CreateCoroutine(effName, Finish));
	}

	IEnumerator CreateCoroutine(EffectName effName, HandlerObject Finish)
	{
		GameObject obj = null;	// This effect instance
		GameObject copyObj = null;	// The location to be copied effects

		// Select the effect to create
		bool loop = true;
		// Each case reads a prefab from one of the loaded holders; calling this before the
		// matching holder is set dereferences null. Enum values with no case leave copyObj null.
		switch(effName)
		{
			//Player
			case EffectName.Slash_F:		copyObj = this.AttackEffectModel.Slash.Fire;			break;	// Fire slash
			case EffectName.Slash_W:		copyObj = this.AttackEffectModel.Slash.Water;			break;	// Water slash
			case EffectName.Slash_L:		copyObj = this.AttackEffectModel.Slash.Leaf;			break;	// Wood slash
			case EffectName.Slash_S:		copyObj = this.AttackEffectModel.Slash.Shine;			break;	// Light slash
			case EffectName.Slash_D:		copyObj = this.AttackEffectModel.Slash.Dark;			break;	// Dark slash

			case EffectName.Blow_F:			copyObj = this.AttackEffectModel.Blow.Fire;				break;	// Fire  blow
			case EffectName.Blow_W:			copyObj = this.AttackEffectModel.Blow.Water;			break;	// Water blow
			case EffectName.Blow_L:			copyObj = this.AttackEffectModel.Blow.Leaf;				break;	// Leaf  blow
			case EffectName.Blow_S:			copyObj = this.AttackEffectModel.Blow.Shine;			break;	// Shine blow
			case EffectName.Blow_D:			copyObj = this.AttackEffectModel.Blow.Dark;				break;	// Dark  blow

			case EffectName.Assault_F:		copyObj = this.AttackEffectModel.Assault.Fire;			break;	// Fire  assault
			case EffectName.Assault_W:		copyObj = this.AttackEffectModel.Assault.Water;			break;	// Water assault
			case EffectName.Assault_L:		copyObj = this.AttackEffectModel.Assault.Leaf;			break;	// Leaf  assault
			case EffectName.Assault_S:		copyObj = this.AttackEffectModel.Assault.Shine;			break;	// Shine assault
			case EffectName.Assault_D:		copyObj = this.AttackEffectModel.Assault.Dark;			break;	// Dark assault

			// These cases read ElementAttackEffectModel, which is loaded only when effects are
			// enabled.
			case EffectName.AttackAttributeEffect_Fire_0:	copyObj = this.ElementAttackEffectModel.Fire0;			break;	// Fire Attribute
			case EffectName.AttackAttributeEffect_Fire_5:	copyObj = this.ElementAttackEffectModel.Fire5;			break;
			case EffectName.AttackAttributeEffect_Water_0:	copyObj = this.ElementAttackEffectModel.Water0;			break;	// Water Attribute
			case EffectName.AttackAttributeEffect_Water_5:	copyObj = this.ElementAttackEffectModel.Water5;			break;
			case EffectName.AttackAttributeEffect_Leaf_0:	copyObj = this.ElementAttackEffectModel.Leaf0;			break;	// Leaf Attribute
			case EffectName.AttackAttributeEffect_Leaf_5:	copyObj = this.ElementAttackEffectModel.Leaf5;			break;
			case EffectName.AttackAttributeEffect_Shine_0:	copyObj = this.ElementAttackEffectModel.Shine0;			break;	// Shine Attribute
			case EffectName.AttackAttributeEffect_Shine_5:	copyObj = this.ElementAttackEffectModel.Shine5;			break;
			case EffectName.AttackAttributeEffect_Dark_0:	copyObj = this.ElementAttackEffectModel.Dark0;			break;	// Dark Attribute
			case EffectName.AttackAttributeEffect_Dark_5:	copyObj = this.ElementAttackEffectModel.Dark5;			break;

			case EffectName.AttackAttributeEffect_Fire_Sub:	copyObj = this.ElementAttackEffectModel.Fire_Sub;			break;	// Fire AttributeSub
			case EffectName.AttackAttributeEffect_Water_Sub:	copyObj = this.ElementAttackEffectModel.Water_Sub;			break;	// Water AttributeSub
			case EffectName.AttackAttributeEffect_Leaf_Sub:	copyObj = this.ElementAttackEffectModel.Leaf_Sub;			break;	// Leaf AttributeSub
			case EffectName.AttackAttributeEffect_Shine_Sub:	copyObj = this.ElementAttackEffectModel.Shine_Sub;			break;	// Shine AttributeSub
			case EffectName.AttackAttributeEffect_Dark_Sub:	copyObj = this.ElementAttackEffectModel.Dark_Sub;			break;	// Dark AttributeSub

			//Enemy
			case EffectName.kEffect:				copyObj = this.EnemyEffectModel.Effect_EnemyKegareScatter;			break;	// KO Effect
			case EffectName.EnemyNormalKegare:		copyObj = this.EnemyEffectModel.Effect_EnemyKegare_Default;			break;
			case EffectName.EnemyBossKegare:		copyObj = this.EnemyEffectModel.Effect_EnemyBossKegare_Default;		break;	// KO Effect for Boss
			case EffectName.EnemyMoveSmoke:			copyObj = this.EnemyEffectModel.Effect_EnemyMove;					break;	// Effect for move
			case EffectName.EnemyBossMoveSmoke:		copyObj = this.EnemyEffectModel.Effect_EnemyBossMove;				break;	// Effect for move
			case EffectName.EnemyAttackAnd:			copyObj = this.EnemyEffectModel.Effect_EnemyAttack_S;				break;
			case EffectName.EnemyAttackAnd_2:		copyObj = this.EnemyEffectModel.Effect_EnemyAttack_M;				break;
			case EffectName.EnemyAttackAnd_3:		copyObj = this.EnemyEffectModel.Effect_EnemyAttack_L;				break;

			case EffectName.Kegare_bomber:			copyObj = this.EnemyEffectModel.Effect_EnemyKegareBomb;				break;	// Explosion effect hours to KegareBomber
			case EffectName.Kegare_BrowUp:			copyObj = this.EnemyEffectModel.Effect_EnemyKegareBrowUp;			break;	// To the GreatEnemy next attack is up

			// Listed under enemy effects, but the prefab comes from the main player model.
			case EffectName.EnemyExplosion:			copyObj = this.MainPlayerEffectModel.Effect_BossPanelExplosion;		break;	// The death of large enemy effect
			// MainPlayer
			case EffectName.EnemyDamegeCount:		copyObj = this.MainPlayerEffectModel.Effect_EnemyDamegeCount;		break;	// Damage Number
			case EffectName.PlayerFutureDamegeCount:	copyObj = this.MainPlayerEffectModel.Effect_PlayerFutureDamegeCount;	break;	// Damage Number(Player)
			case EffectName.EnemyWeakPoint:			copyObj = this.MainPlayerEffectModel.Effect_EnemyWeakPoint;			break;	// It was the weakest attribute
			case EffectName.EnemyUnitDrop:			copyObj = this.MainPlayerEffectModel.Effect_EnemyUnitDrop;			break;	// Killing a player character dropped effect
			case EffectName.EnemyItemDrop:			copyObj = this.MainPlayerEffectModel.Effect_EnemyItemDrop;			break;	// Killing a player character dropped effect
			case EffectName.BufferDirectionEffectLog:	copyObj = this.MainPlayerEffectModel.Effect_BufferDirectionLog;		break;
			case EffectName.BufferDirectionEffectMonster:	copyObj = this.MainPlayerEffectModel.Effect_BufferDirectionMonster;	break;
			case EffectName.BufferPowerGage:		copyObj = this.MainPlayerEffectModel.Effect_BufferPowergage;		break;
			case EffectName.BufferActiveCircle:		copyObj = this.MainPlayerEffectModel.Effect_BufferActiveCircle;		break;
			// Player
			case EffectName.Connect:				copyObj = this.PlayerEffectModel.Effect_PlayerConnect;				break;	// Powerful player
			case EffectName.Emission:				copyObj = this.PlayerEffectModel.Effect_PlayerEmission;				break;	// Discharge power player
			case EffectName.DropTouchEffect:		copyObj = this.PlayerEffectModel.Effect_PlayerDropTouch;			break;	// Left/Right tap of Drop effect
			case EffectName.SinryokuChage:			copyObj = this.PlayerEffectModel.Effect_PlayerSinryokuChage;		break;	// Spiritual power increased effect
			// The combo effects come from MainPlayerEffectModel, while the other player cases here
			// use PlayerEffectModel.
			case EffectName.AttackComboEffect:		copyObj = this.MainPlayerEffectModel.Effect_PlayerAttackComboEffect;break;	// Attacks combo effect
			case EffectName.GamoOverSmoke:			copyObj = this.PlayerEffectModel.Effect_PlayerSmoke;				break;	// Gamo Over hour
			case EffectName.Skill_MitamaChange:		copyObj = this.PlayerEffectModel.Effect_PlayerMitamaChege;			break;	// Transform the effect of the spirit
			case EffectName.PlayerDamegeCount:		copyObj = this.PlayerEffectModel.Effect_PlayerDamegeCount;			break;	// Damage Number
			case EffectName.FutureComboEffect:		copyObj = this.MainPlayerEffectModel.Effect_PlayerComboEffect;		break;	// Combo effect
			case EffectName.PlayerMonsterEnergy:	copyObj = this.PlayerEffectModel.Effect_PlayerMonsterEnergy;		break;	// Monster Recover(Player)
			case EffectName.PlayerRecover:			copyObj = this.PlayerEffectModel.Effect_PlayerPlayerRecover;		break;	// During recovery of Player
			case EffectName.PlayerContinueRebirth:	copyObj = this.PlayerEffectModel.Effect_PlayerContinueRebirth;		break;	// Continue Rebirth.
			case EffectName.PlayerFeverMax:			copyObj = this.PlayerEffectModel.Effect_PlayerFeverMax;			break;

			//ボムスキル
			case EffectName.BombSkill_Marking:		copyObj = this.BombEffectModel.Effect_BombMarking;					break;

			case EffectName.BombSkill_Marking2_F: case EffectName.BombSkill_Marking2_W: case EffectName.BombSkill_Marking2_L:
			case EffectName.BombSkill_Marking2_S: case EffectName.BombSkill_Marking2_D:
				// The index is the distance from the _F value: BombSkill_Marking2_L gives L minus
				// F = 2, so Effect_BombMarking2[2]. The array needs at least five entries.
				copyObj = this.BombEffectModel.Effect_BombMarking2[(int)effName - (int)EffectName.BombSkill_Marking2_F];	break;

			case EffectName.BombSkill_UnitMarking_F: case EffectName.BombSkill_UnitMarking_W: case EffectName.BombSkill_UnitMarking_L:
			case EffectName.BombSkill_UnitMarking_S: case EffectName.BombSkill_UnitMarking_D:
				// Same offset rule: BombSkill_UnitMarking_D gives 4, so Effect_BombUnitMarking[4].
				copyObj = this.BombEffectModel.Effect_BombUnitMarking[(int)effName - (int)EffectName.BombSkill_UnitMarking_F];	break;

			// Only element 0 of each explosion array is used.
			case EffectName.BombSkill_ExplosionFire:		copyObj = this.BombEffectModel.Effect_BombFire[0];					break;
			case EffectName.BombSkill_ExplosionWater:		copyObj = this.BombEffectModel.Effect_BombWater[0];					break;
			case EffectName.BombSkill_ExplosionLeaf:		copyObj = this.BombEffectModel.Effect_BombLeaf[0];					break;
			case EffectName.BombSkill_ExplosionShine:		copyObj = this.BombEffectModel.Effect_BombShine[0];					break;
			case EffectName.BombSkill_ExplosionDark:		copyObj = this.BombEffectModel.Effect_BombDark[0];					break;
		}

		// The loop flag is cleared whether or not a prefab was found; with a null prefab Finish
		// receives null.
		if (copyObj != null)
		{
			// The stored prefab is cloned; only the clone gets its sound triggers started, and the
			// caller receives and owns that clone.
			obj = Instantiate(copyObj) as GameObject;
			if (obj != null)
			{
				SoundManager.GetInstance().StartupSoundTriggers(obj);
			}
		}
		loop = false;

		// The flag is already false, so this loop never yields and Finish runs in the same frame.
		while (loop)
		{
			yield return 0;
		}

		Finish(obj);
	}

	//スキルエフェクト生成
	public void CreateSkillEffect(string name, HandlerObject Finish)
	{
		// Unlike CreateEffect, Finish receives the cached prefab itself, not a clone; callers that
		// change it change the shared entry.
		StartCoroutine(this.CreateSkillEffectCoroutine(name, Finish));
	}

	IEnumerator CreateSkillEffectCoroutine(string name, HandlerObject Finish)
	{
		if (this.SkillEffectObjectDict == null)
		{
			this.SkillEffectObjectDict = new Dictionary<string, GameObject>();
		}

		// Three paths: a cached name goes straight to Finish, a name being loaded elsewhere waits,
		// and any other name is loaded here.
		if (this.SkillEffectObjectDict.ContainsKey(name) == false)
		{
			if (this.SkillEffectNowLoadingList.Contains(name))
			{
				//待機
				while (SkillEffectObjectDict.ContainsKey(name) == false)
				{
					// Polls each frame until the coroutine that owns the load adds the entry.
					yield return 0;
				}
			}
			else
			{
				// Marked before the first yield so a second request for the same name in a later
				// frame takes the waiting branch.
				this.SkillEffectNowLoadingList.Add(name);

				List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();
				// For name "sk1" this is EffectSkillDirectoryPath followed by "sk1.unity3d", a
				// path relative to the cache folder.
				string FileName = DirectoryManager.GetInstance().EffectSkillDirectoryPath + name + ".unity3d";
				FileList.Add(new DownloadAssetCollection(
					(int)DirectoryManager.Directories.EffectSkillGraphic,
					FileName
				));

				bool loop = true;
				int[] outType;
				string[] outFileName;
				// CheckFileName turns the request list into the type and file name arrays that
				// AssetBundleLoad takes; the download must finish before CacheLoad reads the file
				// from the cache path.
				CacheLoadManager.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);
				CacheLoadManager.GetInstance().AssetBundleLoad(
					outType,
					outFileName,
					delegate()
				{
					loop = false;
				},
					null
				);

				while (loop)
				{
					yield return 0;
				}

				// The single request's stored path, prefixed with the cache path; the object
				// inside the bundle is looked up under the skill name.
				string url = FileManager.GetCachePath() + FileList[0].FilePathName;
				string objName = name;
				GameObject Obj = null;

				loop = true;
				CacheLoadManager.GetInstance().CacheLoad(
					(int)DirectoryManager.Directories.EffectSkillGraphic,
					url,
					objName,
					objName,
					delegate(GameObject o)
				{
					Obj = o;
					loop = false;
				});

				while (loop)
				{
					yield return 0;
				}

				// A null result falls back to the dummy prefab from Resources, so waiting requests
				// still find an entry.
				if (Obj == null)
				{
					Obj = Resources.Load(SkillEffectPath + SkillDummyName) as GameObject;
				}

				SkillEffectObjectDict.Add(name, Obj);
				// Removed only after the entry is added, keeping the rule that a name is always
				// either marked as loading or present in the dictionary.
				this.SkillEffectNowLoadingList.Remove(name);
			}
		}

		GameObject CreateObj = null;

		// After either branch the name has an entry, so Finish gets the stored prefab, or the
		// dummy if the bundle yielded nothing.
		if (SkillEffectObjectDict.ContainsKey(name))
		{
			CreateObj = SkillEffectObjectDict[name];
		}

		Finish(CreateObj);
	}

	//スキルエフェクト
	public void SkillEffectLoad(string[] IDs, Handler Finish)
	{
		// Preloads several skill effects in one pass; Finish runs once when the batch is done.
		StartCoroutine(SkillEffectLoadCoroutine(IDs, Finish));
	}

	public IEnumerator SkillEffectLoadCoroutine(string[] IDs, Handler Finish)
	{
		if (SkillEffectObjectDict == null)
		{
			SkillEffectObjectDict = new Dictionary<string, GameObject>();
		}

		List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();

		// One request per ID in the same order, so FileList[i] pairs with IDs[i] in the second
		// loop.
		for (int i = 0; i < IDs.Length; i++)
		{
			string FileName = DirectoryManager.GetInstance().EffectSkillDirectoryPath + IDs[i] + ".unity3d";
			FileList.Add(new DownloadAssetCollection(
				(int)DirectoryManager.Directories.EffectSkillGraphic,
				FileName
			));
		}

		bool loop = true;
		int[] outType;
		string[] outFileName;
		// All files for the batch go through a single download call, unlike the one-file request
		// in CreateSkillEffectCoroutine.
		CacheLoadManager.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);
		CacheLoadManager.GetInstance().AssetBundleLoad(
			outType,
			outFileName,
			delegate()
		{
			loop = false;
		},
			null
		);

		while (loop)
		{
			yield return 0;
		}

		for (int i = 0; i < IDs.Length; i++)
		{
			// Null IDs, cached names and names already loading elsewhere are skipped; skipped
			// loading names are not waited for, so their entries may appear only after Finish
			// runs.
			if ((IDs[i] != null) && (this.SkillEffectObjectDict.ContainsKey(IDs[i]) == false)
				&& (this.SkillEffectNowLoadingList.Contains(IDs[i]) == false))
			{
				// Marked as loading so CreateSkillEffectCoroutine waits on this load instead of
				// starting its own.
				this.SkillEffectNowLoadingList.Add(IDs[i]);
				string url = FileManager.GetCachePath() + FileList[i].FilePathName;
				string objName = IDs[i];
				GameObject Obj = null;

				// Each cache load finishes before the next ID is started.
				loop = true;
				CacheLoadManager.GetInstance().CacheLoad(
					(int)DirectoryManager.Directories.EffectSkillGraphic,
					url,
					objName,
					objName,
					delegate(GameObject o)
				{
					Obj = o;
					loop = false;
				});

				while (loop)
				{
					yield return 0;
				}

				// Same fallback as the single-name path, so every processed ID ends with an entry.
				if (Obj == null)
				{
					Obj = Resources.Load(SkillEffectPath + SkillDummyName) as GameObject;
				}

				SkillEffectObjectDict.Add(IDs[i], Obj);
				this.SkillEffectNowLoadingList.Remove(IDs[i]);
			}
		}

		// Called once after every unskipped ID has been added to the dictionary.
		Finish();
	}
}
