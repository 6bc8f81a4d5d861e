/*
 * Runs one battle stage: it prepares the background, party, enemies, drops and sounds, then drives
 * the fight through a phase state machine in UpdateCoroutine until the stage is cleared, retired
 * or finished. GameScreenPreparation stores the quest in PlayStageInfo, which DLStart, the phase
 * loop and the menu all read, so it has to run before them. Each phase case does its work and
 * waits on callbacks through flag-and-yield loops. It then writes m_GamePhase to pick the next
 * case; the menu coroutine and SetGamePhase can also write that field. Update swaps stage and
 * fever music every frame, and after the loop ends the result is sent to the server with retries
 * before a handler picks the next screen.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class StageGameController : MonoBehaviour
{
	/// <summary>
	/// States of the battle loop; UpdateCoroutine has a case for every value except None, and
	/// BornPlayer's case does nothing and sets no next phase.
	/// </summary>
	public enum GamePhase
	{
		None = 0,
		DropInitialize,
		BornPlayer,
		StageStart,
		WaveStart,
		BornEnemy,
		BornDrop,
		PlayerAttack,
		EnemyTurnToPlayerTurn,
		ToPlayerTurn,
		NEXTPhase,
		EnemyAttack,
		PhaseWaveClear,
		PhaseStageClear,
		PhaseGameOver,
		PhaseRetire,
		PhaseContinue,
		PhaseFinishWait,
		DisableDrop,
		EnableDrop,
		Adventure,
		WaveBlaine,
		Tutorial_Main,
		Tutorial_Adventure,
		Tutorial_DropInit_One,
		Tutorial_DropInit_Two,
		Tutorial_DropInit_Three,
		ReturnSaveLoadPhase,
		PlayerAttackInterruption,
	}
	
	public StageController Controller;
	public StageEnemyController En_Controller;
	public StageMonsterController Mo_Controller;
	/// <summary>
	/// Fetched from this GameObject in Awake rather than assigned in the inspector, so a
	/// StageAttackController and a StageEnemyAttackController must sit on the same object.
	/// </summary>
	StageAttackController At_Controller;
	StageEnemyAttackController EnAt_Controller;
	public StageBGController Stbg_Controller;

	WavClearController WvClr_Controller;
	StageClearController StClr_Controller;
	StageGameOverController GmOvr_Controller;
	StageMenuController InMenu_Controller;
	StageStoneShopController InStoneStore_Controller;
	StageAgeRegistrationController InAgeReg_Controller;
	/// <summary>
	/// Called at the end of UpdateCoroutine with two integers that select the screen to return to;
	/// the call is skipped when this is null.
	/// </summary>
	public HandlerINTINT StartHomeScreen = null;
	public Handler StartLoginBonusScreen = null;

	QuestInfo PlayStageInfo;
	
	/// <summary>
	/// Sound id of the current stage or boss music. A value of -2 means fever music has replaced it
	/// and it must be restarted when fever ends. A value of -1 means nothing is playing and Update
	/// will not touch it.
	/// </summary>
	int StageBGMSoundID;
	/// <summary>
	/// Resource name of the music that should play outside fever; Update replays it when fever
	/// ends, so a boss wave updates it even while fever music is on.
	/// </summary>
	string NowPlaySoundName;
	/// <summary>
	/// Sound id of the clear jingle, or -1; the loop's exit code stops it.
	/// </summary>
	int EndJinSoundID;
	/// <summary>
	/// Sound id of the fever music, or -1 when none is playing; WaveStart skips starting boss music
	/// while it is not -1.
	/// </summary>
	int FeverSoundID;

	/// <summary>
	/// Index of the wave in progress, zero-based; PhaseWaveClear advances it and it is compared
	/// with En_Controller.LastWave to detect the boss wave.
	/// </summary>
	int nowWave = 0; // 現在のウェーブ
	public int NowWave { get { return nowWave; }}
	public void SetNowWave(int wave) { nowWave = wave; }

	/* フェーズ */
	int stageBgmClientId;
	/// <summary>
	/// Both music ids are forced into the range 701 to 799 in GameScreenPreparationCoroutine before
	/// use.
	/// </summary>
	int bossBgmClientId;
	/// <summary>
	/// Set for wave command type 2, where the battle is interleaved with an adventure scene: after
	/// drops settle the loop goes to Adventure, and after the adventure to EnemyAttack instead of
	/// wave clear.
	/// </summary>
	bool WaveHybrid = false;
	private GamePhase m_GamePhase;
	/// <summary>
	/// 現在のプレイヤーの戦闘の状態を取得
	/// </summary>
	public GamePhase GamePhaseType { get { return m_GamePhase; } }

	/// <summary>
	/// プレイヤーの戦闘の状態を変える
	/// </summary>
	/// <param name="type">状態</param>
	public void SetGamePhase(GamePhase type) {
		// None has no case in UpdateCoroutine, and ReturnSaveLoadPhase's case assigns no
		// successor. Mapping both to DropInitialize keeps outside callers from leaving the loop
		// stuck in a phase that never moves on.
		if (type == GamePhase.None || type == GamePhase.ReturnSaveLoadPhase) m_GamePhase = GamePhase.DropInitialize;
		else m_GamePhase = type;
	}

	private bool m_PlayerPhaseEnd = false;

	bool UpdateFlg = false;
	bool GameClearFlg = false;

	/// <summary>
	/// ウェーブ開始時の演出が終わったことを伝える
	/// </summary>
	public bool StageInfoPanelEffect { get; set; }
	/// <summary>
	/// Set once the stage-start board has played.
	/// </summary>
	bool m_StageStartFlag = false;
	
	/// <summary>
	/// One-shot flag read by the PlayerAttack case: when set, the active unit is not rotated for
	/// that turn and the flag is cleared.
	/// </summary>
	bool NotChangeActiveUnit = false;

	/// <summary>
	/// Copied from Controller in InitializeFlg and passed to the drop manager's InitController to
	/// size the drop grid.
	/// </summary>
	int Line = 0;
	int Lane = 0;
	Camera ViewCamera;

	#region ドロップ初期化フラグ

	/// <summary>
	/// False until the first BornDrop creates the drop board; afterwards BornEnemy routes later
	/// waves to EnableDrop, which recreates and reactivates the drops.
	/// </summary>
	bool dropInit = false;

	/// <summary>
	/// ドロップ初期化を行ったかを取得
	/// </summary>
	public bool DropInit { get { return dropInit; } }

	/// <summary>
	/// ドロップ初期化を行ったことをセット
	/// </summary>
	public void SetDropInit(bool Init) { dropInit = Init; }

	#endregion

	#region エネミーの当たり処理スキップ

	private bool EnemyAtWaveStart = false;

	#endregion

	/// <summary>
    /// この_gameObjectに付加されたMonoBehaviourのAwakeは、全てのMonoBehaviourのStartよりも先に、あらゆるスクリプトに対して1回だけ呼び出されます。
    /// </summary>
	private void Awake()
	{
		// Hooks the attack controller to the game manager's events; DestroyEvent removes the same
		// two handlers, and it must be called before teardown or the manager keeps references to
		// this controller.
		At_Controller = this.GetComponent<StageAttackController>();
		At_Controller.SetController(En_Controller, Mo_Controller);
		AbstractManager<NewGameManager>.GetInstance().DyingEnemy += At_Controller.StartFishingEnemiesAnimation;
		AbstractManager<NewGameManager>.GetInstance().SetAttackUpdateFlg += At_Controller.SetAttackCoroutineUpdate;
		
		EnAt_Controller = this.GetComponent<StageEnemyAttackController>();
		EnAt_Controller.SetController(En_Controller);
		
		m_InMenu = false;
		// The stage's menu button is routed to IngameMenuButtonEvent, which opens the menu only
		// when no attack line or skill UI is active.
		Controller.MenuButtonEvent = IngameMenuButtonEvent;
		
		// The phase sub-controllers are added as new components here. Each Awake on this object
		// adds a fresh set.
		WvClr_Controller = this.gameObject.AddComponent<WavClearController>();
		StClr_Controller = this.gameObject.AddComponent<StageClearController>();
		GmOvr_Controller = this.gameObject.AddComponent<StageGameOverController>();
		InMenu_Controller = this.gameObject.AddComponent<StageMenuController>();
		InStoneStore_Controller = this.gameObject.AddComponent<StageStoneShopController>();
		InAgeReg_Controller = this.gameObject.AddComponent<StageAgeRegistrationController>();

		dropInit = false;

		m_MsgBoardGO = null;

		NotChangeActiveUnit = false;
	}

	/// <summary>
	/// この_gameObjectに付加されたMonoBehaviourのStartは、すべてのスクリプトのUpdateメソッドが、 
	/// 初めて呼び出される前に呼び出されます。
	/// </summary>
	private void Start()
	{
		// Registers enemy stop and resume callbacks with the animation speed manager, so that
		// whole-stage pauses also freeze the enemies.
		AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddStopMethod(StageObjectAnimationSpeedManager.StageObjectType.Enemy, this.EnemyAnimationStop);
		AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddStopClearMethod(StageObjectAnimationSpeedManager.StageObjectType.Enemy, this.EnemyAnimationStopClear);
	}
	
	/// <summary>
	/// Undoes the two event subscriptions made in Awake; the handlers must be the same delegate
	/// targets for the removal to take effect.
	/// </summary>
	public void DestroyEvent()
	{
		AbstractManager<NewGameManager>.GetInstance().DyingEnemy -= At_Controller.StartFishingEnemiesAnimation;
		AbstractManager<NewGameManager>.GetInstance().SetAttackUpdateFlg -= At_Controller.SetAttackCoroutineUpdate;
	}

	/// <summary>
	/// This function is called when the object becomes enabled and active.
	/// </summary>
	private void OnEnable()
	{
	}

	/// <summary>
	/// This function is called when the behaviour becomes disabled or inactive.
	/// </summary>
	private void OnDisable()
	{

	}

	public void EnemyAnimationStop()
	{
		En_Controller.AllEnemyAnimationStop();
	}
	
	public void EnemyAnimationStopClear()
	{
		En_Controller.AllEnemyAnimationStopClear();
	}

	/// <summary>
	/// 変数のリセット
	/// </summary>
	void InitializeFlg(QuestInfo PlayStage, Handler Finish)
	{
		// Resets per-stage state before loading. m_GamePhase starts at DropInitialize so the loop
		// first builds the drop grid and then enters WaveBlaine.
		UpdateFlg = true;
		GameClearFlg = false;
		WaveHybrid = false;
		m_GamePhase = GamePhase.DropInitialize;
		
		m_PlayerPhaseEnd = false;

		StageInfoPanelEffect = false;

		Line = Controller.GetLine;
		Lane = Controller.GetLane;
		ViewCamera = Controller.GetViewCamera;
		
		nowWave = 0;

		// Anchors from the stage model are handed to the monster, attack and cut-in managers
		// before the model is reparented under this object.
		Mo_Controller.SetMonsterPositin(Controller.Model.MonsterAnchor, ViewCamera);
		At_Controller.SetBikuAnchor(Controller.Model.FishBasket);

		Controller.Model.transform.parent = this.gameObject.transform;

		Stbg_Controller.SetBGModel(Controller.Model.BGModel);

		AbstractManager<StagePlayerMonsterManager>.GetInstance().SetupCutinPos(Controller.Model.PlayerMonsterCutinAnchors);
		AbstractManager<WavEnemyManager>.GetInstance().SetupCutinPos(Controller.Model.EnemyMonsterCutinAnchors);

		// Finish is passed on and only fires after the background model has loaded.
		StartCoroutine(InitializeLoadCoroutine(PlayStage, Finish));
	}

	private IEnumerator InitializeLoadCoroutine(QuestInfo PlayStage, Handler Finish)
	{
		bool loop = true;

		// Falls back to background id 1 when the stage has no master record.
		int bg_id = 1;
		if (PlayStage.Stage_Info.Master != null)
			bg_id = PlayStage.Stage_Info.Master.BackgroundClientId;

		// The lambda clears loop when loading completes; the while loop yields a frame at a time
		// until then.
		Stbg_Controller.LoadBGModel(bg_id, () => loop = false);
		while (loop) yield return 0;

		// Loads start on the non-boss background; the boss waves later call SetBGModel(true).
		Stbg_Controller.SetBGModel(false);
		Finish();
	}

	/// <summary>
	/// モンスターの情報を取得
	/// </summary>
	public StageMonsterController GetMonsterController() { return Mo_Controller; }

	/// <summary>
	/// Loads the party, then the player's rod, then queues effect preloads; Finish is called once
	/// the first two are done, without waiting for the preloads.
	/// </summary>
	public void SetMonsterInfo(Handler Finish)
	{
		StartCoroutine(SetMonsterInfoCoroutine(Finish));
	}

	/// <summary>
	/// Each asynchronous step uses the same flag pattern: set loop true, pass a callback that
	/// clears it, and yield frames until it is false.
	/// </summary>
	private IEnumerator SetMonsterInfoCoroutine(Handler Finish)
	{
		bool loop = true;

		UnitMonsterStatusInfo[] monsters = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitPlusHelper();
		Mo_Controller.SetMonsterInfo(monsters, () => { loop = false; });
		while (loop) yield return 0;

		UnitInfo playerInfo = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo();

		loop = true;
		AbstractManager<StagePlayerManager>.GetInstance().InitStagePlayer(playerInfo.RodID, () => { loop = false; });
		while (loop) yield return 0;

		List<int> EffectIDList = new List<int>();
		List<int> AttackSlashIDList = new List<int>();

		// Collects each distinct unique effect id and slash effect id of the party so each is
		// queued once. Members with a null MonsterStatus are skipped.
		for (int i = 0; i < monsters.Length; i++)
		{
			if (monsters[i].Main.MonsterStatus != null)
			{
				int effectID = monsters[i].Main.MonsterStatus.baseStatus.UniqueEffectID;
				if (effectID != 0 && !EffectIDList.Contains(effectID))
					EffectIDList.Add(effectID);

				int attackType = monsters[i].Main.MonsterStatus.baseStatus.AttackType;
				int attribute = monsters[i].Main.MonsterStatus.baseStatus.Attribute;

				// The slash effect id equals 48 + attackType * 5 + attribute for attackType 0 to 2
				// and attribute 0 to 4. For example, attackType 1 and attribute 2 give 55. Any
				// other combination keeps the default 48.
				int ID = 48;
				switch (attackType)
				{
					case 0:
						switch (attribute)
						{
							case 0: ID = 48; break;
							case 1: ID = 49; break;
							case 2: ID = 50; break;
							case 3: ID = 51; break;
							case 4: ID = 52; break;
						}
						break;
					
					case 1:
						switch (attribute)
						{
							case 0: ID = 53; break;
							case 1: ID = 54; break;
							case 2: ID = 55; break;
							case 3: ID = 56; break;
							case 4: ID = 57; break;
						}
						break;
					
					case 2:
						switch (attribute)
						{
							case 0: ID = 58; break;
							case 1: ID = 59; break;
							case 2: ID = 60; break;
							case 3: ID = 61; break;
							case 4: ID = 62; break;
						}
						break;
				}

				if (!AttackSlashIDList.Contains(ID))
					AttackSlashIDList.Add(ID);
			}
		}
		// Preloads are queued with a null callback, so nothing waits for them here.
		AbstractManager<AssetsLoadManager>.GetInstance().AddLoad(AssetsLoadManager.LoadType.StageStartEffect, EffectIDList.ToArray(), null);
		AbstractManager<AssetsLoadManager>.GetInstance().AddLoad(AssetsLoadManager.LoadType.StageAttackEffect, AttackSlashIDList.ToArray(), null);

		Finish();
	}

	/// <summary>
	/// Requires PlayStageInfo, which GameScreenPreparationCoroutine stores. It registers every
	/// enemy of the quest with the enemy controller and queues their skill effects for preloading.
	/// </summary>
	public void DLStart()
	{
		At_Controller.SetStageInfo(PlayStageInfo);
		En_Controller.SetViewCamera(Controller.GetViewCamera);

		EnemyInfo[] infos = PlayStageInfo.GetEnemyInfos();
		for (int i = 0; i < infos.Length; i++)
			En_Controller.SetEnemy(infos[i]); // 生成


		List<string> EffectNameList = new List<string>();
		for (int i = 0; i < infos.Length; i++)
		{
			// AI_Pattern is read in groups of three. When the first value of a group is 3, the
			// second is an active skill id whose effect name is collected once.
			int[] skills = infos[i].status.AI_Pattern;
			for (int j = 0; j < skills.Length; j += 3)
			{
				if (skills[j] == 3)
				{
					int mpid = skills[j + 1];
					
					EnemyActiveSkillData effDat = AbstractManager<EnemyActiveSkillManager>.GetInstance().FindSkillData(mpid);
					if (effDat != null && effDat.effName != null && !EffectNameList.Contains(effDat.effName))
						EffectNameList.Add(effDat.effName);
				}
			}
		}

		AbstractManager<AssetsLoadManager>.GetInstance().AddLoad(AssetsLoadManager.LoadType.StageStartSkillEfect, EffectNameList.ToArray(), null);
	}
	
	/// <summary>
	/// エネミーを全部消す
	/// </summary>
	public void EnemyDisable()
	{
		// Marks the last wave and disables every enemy, clearing the field.
		En_Controller.SetLastWave();
		En_Controller.SetAllEnemyDisable();
	}
	
	/// <summary>
	/// ゲーム画面の準備
	/// </summary>
	public void GameScreenPreparation(QuestInfo PlayStage, Handler Finish)
	{
		// Finish fires after flags, background, BGM ids and needle loading are done; the sound
		// downloads it starts are not waited on.
		StartCoroutine(GameScreenPreparationCoroutine(PlayStage, Finish));
	}
	
	/// <summary>
	/// ゲーム画面の準備の処理
	/// </summary>
	private IEnumerator GameScreenPreparationCoroutine(QuestInfo PlayStage, Handler Finish)
	{
		// Stored before anything else because the phase loop, the menu and DLStart all read it.
		PlayStageInfo = PlayStage;
		bool loop = false;

		loop = true;
		InitializeFlg(PlayStage, () => { loop = false; });
		while (loop) yield return 0;

		AbstractManager<StageDamegeEffectManager>.GetInstance().SetPlayerFutureComboAnchor(Controller.Model.FutureComboAnchor.transform.position);

		if (PlayStage.Stage_Info.Master != null)
		{
			stageBgmClientId = PlayStage.Stage_Info.Master.StageBgmClientId;
			bossBgmClientId = PlayStage.Stage_Info.Master.BossBgmClientId;
		}
		else
		{
			stageBgmClientId = 708;
			bossBgmClientId = 715;
		}

		// Ids at or below 700 or at or above 800 are replaced by the defaults. For example, 0
		// becomes 708 and 800 becomes 715, while 750 is kept.
		if (700 >= stageBgmClientId || stageBgmClientId >= 800)
			stageBgmClientId = 708;

		if (700 >= bossBgmClientId || bossBgmClientId >= 800)
			bossBgmClientId = 715;

		EndJinSoundID = -1;
		// Empty callbacks mean the preparation continues without waiting for the BGM and sound
		// groups to finish loading.
		GameStageSoundDownload(PlayStage, () => { }, () => { });

		FeverSoundID = -1;

		loop = true;
		AbstractManager<RodFactory>.GetInstance().NeedleLoad(() => { loop = false; });
		while (loop) yield return 0;

		// The menu button stays hidden until a player turn shows it.
		IngameMenuHideButton();
		Finish();
	}

	/// <summary>
	/// ステージの音楽をダウンロードする
	/// </summary>
	public void GameStageSoundDownload(QuestInfo playStage, Handler BGMFinish, Handler JINSEFinish)
	{
		// Queues the two stage music ids together with 717, the id Update plays during fever, so
		// all three are requested before battle.
		AbstractManager<AssetsLoadManager>.GetInstance().AddLoad
				(AssetsLoadManager.LoadType.SoundBGM,
				 new int[] { 717, stageBgmClientId, bossBgmClientId }, BGMFinish);
		AbstractManager<AssetsLoadManager>.GetInstance().AddLoad
				(AssetsLoadManager.LoadType.Sound,
				 new string[] { "group_se_jin_ingame",
							   "group_se_ingame",
							   "group_in_voice_01" }, JINSEFinish);
	}

	/// <summary>
	/// ステージの音楽をシーンが始まる前にダウンロードする
	/// </summary>
	private IEnumerator _GameStageSoundDownloadCoroutine(QuestInfo playStage, Handler finish)
	{
		AbstractManager<AssetsLoadManager>.GetInstance().AddLoad
				(AssetsLoadManager.LoadType.SoundBGM,
				 new int[] { 717, stageBgmClientId, bossBgmClientId }, null);
		AbstractManager<AssetsLoadManager>.GetInstance().AddLoad
				(AssetsLoadManager.LoadType.Sound,
				 new string[] { "group_se_jin_ingame",
							   "group_se_ingame",
							   "group_in_voice_01" }, null);

		bool wait;

		// The return value decides whether to wait at all: if it is false the loop is skipped,
		// otherwise the callback clears wait and the loop ends.
		wait = AbstractManager<SoundManager>.GetInstance().PreDownloadSoundGroupByGroupName("group_se_jin_ingame", () => { wait = false; });
		while (wait) yield return 0;
		wait = AbstractManager<SoundManager>.GetInstance().PreDownloadSoundGroupByGroupName("group_se_ingame", () => { wait = false; });
		while (wait) yield return 0;
		wait = AbstractManager<SoundManager>.GetInstance().PreDownloadSoundGroupByGroupName("group_in_voice_01", () => { wait = false; });
		while (wait) yield return 0;

		finish();
	}

	/// <summary>
	/// モンスターの初期化
	/// </summary>
	public void PlayerMonsterInit(Handler Finish)
	{
		Mo_Controller.EnableMonster(Finish);

		AbstractManager<StagePlayerMonsterManager>.GetInstance().SetAttackUnit(-1);
	}
	
	/// <summary>
	/// ゲームが始まった
	/// </summary>
	public void GameStart()
	{
		// Enemy kills stay off until the player's attack phase turns them on.
		AbstractManager<NewGameManager>.GetInstance().EnemyKillFlg(false);

		// 2014/09/09 クエスト会話再チャレンジBGM止める対応
		if (!AbstractManager<QuestManager>.GetInstance().ReturnQuestFlg)
		{
			NowPlaySoundName = AbstractManager<SoundFileFactory>.GetInstance().GetSoundResourceId(stageBgmClientId);
			StageBGMSoundID = AbstractManager<SoundManager>.GetInstance().PlaySound(NowPlaySoundName, 0);
		}

		if (AbstractManager<QuestManager>.GetInstance().ReturnQuestFlg)
			m_GamePhase = GamePhase.ReturnSaveLoadPhase;

		// The battle loop runs as a coroutine on this component, so stopping or disabling this
		// object also stops it.
		StartCoroutine(UpdateCoroutine());
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
		if (AbstractManager<NewGameManager>.GetInstance().Fever)
		{
			if (StageBGMSoundID >= 0)
			{
				AbstractManager<SoundManager>.GetInstance().StopSound(StageBGMSoundID, 0);
				StageBGMSoundID = -2;
				FeverSoundID = AbstractManager<SoundManager>.GetInstance().PlaySound(717, 0);
			}
			Stbg_Controller.SetAcceleSpeed(true);
		}
		else
		{
			if (StageBGMSoundID == -2)
			{
				AbstractManager<SoundManager>.GetInstance().StopSound(FeverSoundID, 0);
				FeverSoundID = -1;
				StageBGMSoundID = AbstractManager<SoundManager>.GetInstance().PlaySound(NowPlaySoundName, 0);
			}
			Stbg_Controller.SetAcceleSpeed(false);
		}
	}

	/// <summary>
	/// Main state machine. Each pass runs the case for the current phase, which may wait many
	/// frames, then yields one frame. It loops until a case sets outFlg; afterwards it fades out,
	/// stops music, reports the result to the server and hands off to the next screen.
	/// </summary>
	private IEnumerator UpdateCoroutine()
	{
		bool outFlg = false;

		while (!outFlg)
		{
			switch (GamePhaseType)
			{
			case GamePhase.ReturnSaveLoadPhase:
				// Rebuilds the drop grid the same way DropInitialize does, then restores the saved
				// turn.
				AbstractManager<StageDropManager>.GetInstance().InitController(Lane, Line, ViewCamera, AbstractManager<StagePlayerManager>.GetInstance().GetMyFishingRodNeedleID());
				AbstractManager<StageDropManager>.GetInstance().SetDropColor(PlayStageInfo.FireStone, PlayStageInfo.WaterStone, PlayStageInfo.WoodStone, PlayStageInfo.LightStone, PlayStageInfo.DarkStone, false);
				AbstractManager<GameReturnSaveManager>.GetInstance().LoadTurnData();

				// セーブポイントから・・・
				if (En_Controller.LastWave == nowWave)
				{
					// ボスの音楽に変える
					Stbg_Controller.SetBGModel(true);
					NowPlaySoundName = AbstractManager<SoundFileFactory>.GetInstance().GetSoundResourceId(bossBgmClientId);
					StageBGMSoundID = AbstractManager<SoundManager>.GetInstance().PlaySound(NowPlaySoundName, 0);
				}
				else
				{
					// ステージの音楽に変える
					NowPlaySoundName = AbstractManager<SoundFileFactory>.GetInstance().GetSoundResourceId(stageBgmClientId);
					StageBGMSoundID = AbstractManager<SoundManager>.GetInstance().PlaySound(NowPlaySoundName, 0);
				}
				
				// ドロップ再起動
				AbstractManager<StageDropManager>.GetInstance().DownUpdateStart();

				// フェードします
				AbstractManager<NewGameManager>.GetInstance().DOWNDROP = true;
				bool fadeInWait = true;
				AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, () => { fadeInWait = false; });

				while (fadeInWait) yield return 0;

				// This case does not assign m_GamePhase, so it repeats unless SetGamePhase or
				// another writer changes the field.
				break;
				
			// Ends the player's phase early, then goes to wave clear when no enemies are left or
			// to NEXTPhase otherwise.
			case GamePhase.PlayerAttackInterruption:
				bool interruptWait = true;
				AbstractManager<StagePlayerManager>.GetInstance().PlayerPhaseEnd(() => { interruptWait = false; });
				while(interruptWait) yield return 0;//プレイヤーのフェーズ終了
				
				if (AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() == 0)
					m_GamePhase = GamePhase.PhaseWaveClear;
				else
					m_GamePhase = GamePhase.NEXTPhase;
				break;
				
			case GamePhase.Tutorial_Adventure:
				bool tutorialAdvWait = true;
				// Passes the id of whichever music is playing: stage music if StageBGMSoundID is
				// non-negative, else the fever music.
				int adv_bgm_id = StageBGMSoundID >= 0 ? StageBGMSoundID : FeverSoundID;
				AbstractManager<AdvScriptManager>.GetInstance().StartAdventure(PlayStageInfo.GetAdventureID(nowWave), adv_bgm_id, () => { tutorialAdvWait = false; }, false);
				while (tutorialAdvWait) yield return 0;
				
				m_GamePhase = GamePhase.PhaseWaveClear;
				break;

			case GamePhase.Tutorial_Main:
				m_GamePhase = GamePhase.EnemyAttack;
				break;
				
			case GamePhase.WaveBlaine:
				// Records a turn save point at the start of each wave.
				AbstractManager<GameReturnSaveManager>.GetInstance().SetTurnData(GamePhase.None);

				if (PlayStageInfo.Tutorial)
				{
					// In the tutorial, wave 3 fills the skill points and wave 5 fills the fever
					// gauge before the wave starts.
					if (nowWave == 3)
						AbstractManager<StagePlayerManager>.GetInstance().debug_skill_point_max();
					else if (nowWave == 5)
						AbstractManager<StagePlayerManager>.GetInstance().debug_fever_point_max();
				}

				int waveType = PlayStageInfo.GetWaveCommandType(nowWave);
				WaveHybrid = false;
				
				// Command type 0 is a normal battle, 1 an adventure scene, and 2 a battle
				// interleaved with an adventure. The stage-start board plays only before the first
				// battle wave, because StageStart sets StageInfoPanelEffect. Any other type leaves
				// the phase unchanged, so WaveBlaine runs again on the next pass.
				switch (waveType)
				{
				case 0://通常バトル
					if (!StageInfoPanelEffect) m_GamePhase = GamePhase.StageStart;
					else m_GamePhase = GamePhase.WaveStart;
					break;
					
				case 1://アドベンチャー
					m_GamePhase = GamePhase.Adventure;
					break;
					
				case 2://チュートリアルバトル
					if (!StageInfoPanelEffect) m_GamePhase = GamePhase.StageStart;
					else m_GamePhase = GamePhase.WaveStart;
					WaveHybrid = true;
					break;
				}
				break;
				
			case GamePhase.Adventure:
				bool advWait = true;
				int adv_bgm_2 = StageBGMSoundID >= 0 ? StageBGMSoundID : FeverSoundID;
				AbstractManager<AdvScriptManager>.GetInstance().StartAdventure(PlayStageInfo.GetAdventureID(nowWave), adv_bgm_2, () => { advWait = false; }, false);
				while (advWait) yield return 0;
				
				if (!WaveHybrid)
					m_GamePhase = GamePhase.PhaseWaveClear;
				else
					m_GamePhase = GamePhase.EnemyAttack;
				break;
			
			case GamePhase.DropInitialize:
				// Initializes the drop grid from the lane and line counts, the view camera and the
				// rod's needle, and sets the stone colours for this quest. The grid is built
				// before the first wave.
				AbstractManager<StageDropManager>.GetInstance().InitController(Lane, Line, ViewCamera, AbstractManager<StagePlayerManager>.GetInstance().GetMyFishingRodNeedleID());
				AbstractManager<StageDropManager>.GetInstance().SetDropColor(PlayStageInfo.FireStone, PlayStageInfo.WaterStone, PlayStageInfo.WoodStone, PlayStageInfo.LightStone, PlayStageInfo.DarkStone, false);
				AbstractManager<NewGameManager>.GetInstance().DOWNDROP = true;
				m_GamePhase = GamePhase.WaveBlaine;
				break;
				
			case GamePhase.BornPlayer:
				break;
				
			case GamePhase.StageStart:
				bool startBoardWait = true;
				AbstractManager<SoundManager>.GetInstance().PlaySound("JIN_ZIP_001", 0);
				// The two empty counters are filled with -1 and the wave total; the area and stage
				// names are shown on the board.
				StartBoardView(StageBoardFactory.BoardId.StageStart, () => { }, () => { startBoardWait = false; }, -1, PlayStageInfo.BattleIDDict.Count, PlayStageInfo.Area_Info.AreaName, PlayStageInfo.Stage_Info.StageName);
				while (startBoardWait) yield return 0; // ステージ開始文字のエフェクトが終わるまで待機

				m_StageStartFlag = true;
				StageInfoPanelEffect = true;
				m_GamePhase = GamePhase.WaveStart;
				break;
				
			case GamePhase.WaveStart:
				bool waveBoardWait = true;

				// The last wave is the boss wave. Ranking quests with the event-boss flag first
				// show an extra board and wait for it.
				if (En_Controller.LastWave == nowWave)
				{
					if ((PlayStageInfo.QuestType == QuestManager.QuestType.DailyRanking ||
						PlayStageInfo.QuestType == QuestManager.QuestType.PeriodRanking) &&
						PlayStageInfo.EventBossWaveFlg)
					{
						waveBoardWait = true;
						StartBoardView(StageBoardFactory.BoardId.EventBigBossWave, () => { }, () => { waveBoardWait = false; });
						while (waveBoardWait) yield return 0; // ステージ開始文字のエフェクトが終わるまで待機
					}

					waveBoardWait = true;

					// Stage music is swapped for boss music. NowPlaySoundName is always updated,
					// so even when fever music is playing Update will resume boss music once fever
					// ends.
					if (StageBGMSoundID >= 0) { AbstractManager<SoundManager>.GetInstance().StopSound(StageBGMSoundID, 0); }
					NowPlaySoundName = AbstractManager<SoundFileFactory>.GetInstance().GetSoundResourceId(bossBgmClientId);
					if(FeverSoundID == -1)
						StageBGMSoundID = AbstractManager<SoundManager>.GetInstance().PlaySound(NowPlaySoundName, 0);

					AbstractManager<SoundManager>.GetInstance().PlaySound("JIN_ZIP_005", 0);
					// The board's change trigger switches the background to the boss model partway
					// through its animation.
					StartBoardView(StageBoardFactory.BoardId.BossWave, () => Stbg_Controller.SetBGModel(true), () => waveBoardWait = false, -1, -1, null, null);
				}
				else
				{
					AbstractManager<SoundManager>.GetInstance().PlaySound("JIN_ZIP_002", 0);
					// Shows the wave number as the zero-based battle wave id plus one, out of
					// BattleIDDict.Count.
					StartBoardView(StageBoardFactory.BoardId.WaveStart, () => { }, () => { waveBoardWait = false; },
					               PlayStageInfo.GetBattleWaveID(nowWave) + 1, PlayStageInfo.BattleIDDict.Count, null, null);
				}
				while (waveBoardWait) yield return 0; // ステージ開始文字のエフェクトが終わるまで待機

				m_GamePhase = GamePhase.BornEnemy;
				break;
				
			case GamePhase.BornEnemy:
				bool bornWait = true;
				// BornEnemy returns false when the wave has no enemies to spawn, and the loop
				// jumps straight to wave clear.
				if (En_Controller.BornEnemy(nowWave, () => bornWait = false))
				{
					while (bornWait) yield return 0;

					EnemyAtWaveStart = true;

					// The first battle wave creates the drop board; later waves take EnableDrop,
					// which recreates the drops.
					if (!dropInit)
						m_GamePhase = GamePhase.BornDrop;
					else
						m_GamePhase = GamePhase.EnableDrop;
				}
				else
				{
					m_GamePhase = GamePhase.PhaseWaveClear;
				}
				
				break;
				
			case GamePhase.BornDrop:
				dropInit = true;
				AbstractManager<StageDropManager>.GetInstance().CreateStart();
				AbstractManager<StageDropManager>.GetInstance().DownUpdateStart();
				if (PlayStageInfo.Tutorial && nowWave == 1)
					AbstractManager<StageDropManager>.GetInstance().SetTutorialMap(0);
				// Lets one frame pass after the drops start before DropAnimationCheck is polled.
				yield return 0;
				
				while (AbstractManager<StageDropManager>.GetInstance().DropAnimationCheck()) yield return 0;
				
				if (WaveHybrid)
					m_GamePhase = GamePhase.Adventure;
				else
					m_GamePhase = GamePhase.EnemyAttack;
				break;
				
			case GamePhase.PlayerAttack:
				// Saves the turn at the start of each player turn.
				AbstractManager<GameReturnSaveManager>.GetInstance().SetTurnData(GamePhase.None);

				AbstractManager<NewGameManager>.GetInstance().EnemyKillFlg(true);

				if (NotChangeActiveUnit)
					NotChangeActiveUnit = false;
				else
				{
					// Rotates to the next attacking unit unless SetNotChangeActiveUnit asked to
					// keep the current one for this turn.
					AbstractManager<StagePlayerMonsterManager>.GetInstance().ShiftAttackUnitP();

					if (AbstractManager<NewGameManager>.GetInstance().Fever)
					{
						PlayerFeverSkillParam param = AbstractManager<PlayerFeverSkillManager>.GetInstance().GetCurrentFeverSkillInfo();
						// Fever skill kind 4 biases the new drops toward the attacking unit's
						// attribute. For example, attr 0 becomes type 1.
						if (param.kind_id == 4)
						{
							StagePlayerMonsterManager.MonsterStatus monster = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
							int type = monster.mainParam.attr + 1;

							At_Controller.ConfigureDropsGenerationForFeverSkill(type);
						}
					}
				}

				// フェードさせない
				AbstractManager<StagePlayerManager>.GetInstance().PlayerPhaseStart(() => { });

				// The menu button appears only outside the first dungeon, outside tutorial types 3
				// and 7, without autoplay and without fever.
				if (!AbstractManager<PlayerInfoManager>.GetInstance().FirstDungeon)
					if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType != 3 && AbstractManager<PlayerInfoManager>.GetInstance().TutorialType != 7)
						if (!At_Controller.IsAutoplay())
							if (!AbstractManager<NewGameManager>.GetInstance().Fever)
								IngameMenuAppearButton();

				bool playerPhaseWait = true;
				// The attack controller reports the next phase as an integer that is cast to
				// GamePhase.
				At_Controller.StartPlayerPhase((a) => { playerPhaseWait = false; m_GamePhase = (GamePhase)a; });
				while (playerPhaseWait) yield return 0;

				AbstractManager<NewGameManager>.GetInstance().EnemyKillFlg(false);
				bool playerEndWait = true;
				AbstractManager<StagePlayerManager>.GetInstance().PlayerPhaseEnd(() => playerEndWait = false);
				while(playerEndWait) yield return 0;//プレイヤーのフェーズ終了

				AbstractManager<StagePlayerMonsterManager>.GetInstance().HealthStatusUnlockParalyzeTurnCountAtActiveUnit();//麻痺状態のアンロックカウントpツ
				AbstractManager<StagePlayerMonsterManager>.GetInstance().AddSkillPointAll();
				
				AbstractManager<WavEnemyManager>.GetInstance().StartEnemyTurnEndProcess(() => { });
				
				// The checks run in order, so an empty enemy list overrides a game over: with HP
				// at 0 and no enemies left, the phase becomes PhaseWaveClear.
				if (AbstractManager<StagePlayerManager>.GetInstance().GetHP() <= 0)
				{
					m_GamePhase = GamePhase.PhaseGameOver;
				}

				if (AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() == 0)
				{
					m_GamePhase = GamePhase.PhaseWaveClear;
				}
				break;
				
			case GamePhase.EnemyAttack:
				bool enemyPhaseWait = true;
				// StartEnemyPhase returns whether an enemy turn is shown. Its callback only
				// releases the wait, so the next phase is chosen here.
				bool dis = EnAt_Controller.StartEnemyPhase((a) => enemyPhaseWait = false);
				if (dis)//敵ターンを移行しますか？
				{
					// The EnemyTurn board calls its Finish right away and stays alive in
					// m_MsgBoardGO. It is closed below with the enemyturn_end trigger, or
					// destroyed by PhaseGameOver if the player dies.
					StartBoardView(StageBoardFactory.BoardId.EnemyTurn, () => { }, () => { });//エネミーターン開始
					AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0139", 0);

					while(enemyPhaseWait) yield return 0;//スキルフェイズが終わり次第

					bool fishingWait = true;
					// Waits for the fishing animation of enemies beaten during the turn before
					// checking the player's HP.
					At_Controller.StartFishingEnemiesAnimation(() => fishingWait = false);
					while(fishingWait) yield return 0;	//プレイヤーの死亡確定

					if (AbstractManager<StagePlayerManager>.GetInstance().GetHP() <= 0)
						m_GamePhase = GamePhase.PhaseGameOver;
					else
					{
						if (m_MsgBoardGO != null)
						{
							GameObject go = m_MsgBoardGO;
							
							Animator animator = go.GetComponent<Animator>();
							animator.SetTrigger("enemyturn_end");
							
							EffectTrigger et = go.GetComponent<EffectTrigger>();
							if (et != null)
							{
								bool boardEndWait = true;
								et.AnimationFinish = () => boardEndWait = false;
								while (boardEndWait) yield return 0;
							}
							
							m_MsgBoardGO.SetActive(false);
							Destroy(m_MsgBoardGO);
							m_MsgBoardGO = null;
						}
						m_GamePhase = GamePhase.EnemyTurnToPlayerTurn;
					}
				}
				else
				{
					while(enemyPhaseWait) yield return 0;//スキルフェーズが終わり次第
					m_GamePhase = GamePhase.ToPlayerTurn;
				}

				if (EnemyAtWaveStart)
					EnemyAtWaveStart = false;
				
				break;
				
			// Shows the turn-change board and its sound, then passes through ToPlayerTurn to
			// PlayerAttack.
			case GamePhase.EnemyTurnToPlayerTurn://敵からプレイヤーへターンチェンジチャット
				bool playerTurnWait = true;
				StartBoardView(StageBoardFactory.BoardId.YorihimeTurn, () => { }, () => playerTurnWait = false);
				AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0138", 0);
				while (playerTurnWait) yield return 0;
				
				m_GamePhase = GamePhase.ToPlayerTurn;
				break;

			case GamePhase.ToPlayerTurn:
				m_GamePhase = GamePhase.PlayerAttack;
				break;
				
			case GamePhase.PhaseWaveClear:
				bool waveClearWait = true;
				WvClr_Controller.StartPhase(() => waveClearWait = false);
				while (waveClearWait) yield return 0;

				// Advances the wave and compares it with AllWave. For example, with AllWave 3,
				// clearing wave index 2 gives 3 and the stage is cleared.
				nowWave += 1;
				
				if (nowWave < PlayStageInfo.AllWave)
					m_GamePhase = GamePhase.WaveBlaine;
				else
					m_GamePhase = GamePhase.PhaseStageClear;
				break;
				
			case GamePhase.PhaseStageClear:
				// Fades out whichever music is playing. Setting StageBGMSoundID to -1 keeps Update
				// from restarting stage or fever music.
				if (StageBGMSoundID >= 0) AbstractManager<SoundManager>.GetInstance().StopSound(StageBGMSoundID, 2000);
				if (StageBGMSoundID == -2)
				{
					AbstractManager<SoundManager>.GetInstance().StopSound(FeverSoundID, 2000);
					FeverSoundID = -1;
				}
				StageBGMSoundID = -1;

				EndJinSoundID = AbstractManager<SoundManager>.GetInstance().PlaySound("JIN_ZIP_003", 0);
				bool stageClearWait = true;
				StClr_Controller.StartPhase(() => stageClearWait = false);
				while (stageClearWait) yield return 0;
				
				nowWave = 0;
				GameClearFlg = true;
				outFlg = true;

				break;
				
			case GamePhase.PhaseGameOver:
				IngameMenuHideButton();

				//セーブしない
				AbstractManager<SoundManager>.GetInstance().PlaySound("JIN_ZIP_004", 0);
				bool isContinue = false;
				bool gameOverWait = true;
				// The game-over controller reports a non-zero value when the player chooses to
				// continue.
				GmOvr_Controller.StartPhase((a) => { isContinue = a != 0; gameOverWait = false; });
				while(gameOverWait) yield return 0;
				// Removes a board left behind, such as the enemy-turn board of the fatal turn.
				if (m_MsgBoardGO != null)
				{
					m_MsgBoardGO.SetActive(false);
					Destroy(m_MsgBoardGO);
					m_MsgBoardGO = null;
				}

				if (isContinue)
					m_GamePhase = GamePhase.PhaseContinue;
				else
					m_GamePhase = GamePhase.PhaseRetire;
				break;
				
			// Reached from the game-over screen or from the menu's retire choice; GameClearFlg
			// false sends the retire path to the server after the loop.
			case GamePhase.PhaseRetire:
				nowWave = 0;
				GameClearFlg = false;
				outFlg = true;
				break;
				
			case GamePhase.PhaseContinue:
				// ゲームオーバー終了
				bool continueWait = true;
				GmOvr_Controller.StartContinuePhase(() => continueWait = false);
				while(continueWait) yield return 0;
				
				//ライフ回復・フィバーゲージ全回復
				AbstractManager<StageDirectiveManager>.GetInstance().AddContinueCount();
				AbstractManager<StagePlayerManager>.GetInstance().debug_fever_point_max();
				AbstractManager<StagePlayerManager>.GetInstance().debug_hp_max();
				AbstractManager<StagePlayerManager>.GetInstance().StartPlayerRecoverEffect(() => { });
				
				// Waits 90 frames scaled by DesignationFrameMul at the target frame rate. For
				// example, a multiplier of 1 at 60 fps waits 1.5 seconds.
				yield return new WaitForSeconds(90f * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate);
				GmOvr_Controller.FinalizeContinuePhase();
				m_GamePhase = GamePhase.PlayerAttack;
				break;
				
			case GamePhase.PhaseFinishWait:
				AbstractManager<Stage3DCutInManager>.GetInstance().CutInDestroy();

				// Shows the result root and leaves the loop on the first released touch.
				bool check = true;
				Controller.Model.ResultRoot.SetActive(true);
				while (check)
				{
					if (AbstractManager<InputManager>.GetInstance().TouchInfo.Released)
					{
						nowWave = 0;
						outFlg = true;
						check = false;
					}
					yield return 0;
				}
				break;

			case GamePhase.NEXTPhase:
				// Waits one frame and then until the drops stop animating. During fever the player
				// keeps the turn; otherwise the enemy attacks.
				yield return 0;

				while (AbstractManager<StageDropManager>.GetInstance().DropAnimationCheck()) yield return 0;

				if (!AbstractManager<NewGameManager>.GetInstance().Fever)
					m_GamePhase = GamePhase.EnemyAttack;
				else
					m_GamePhase = GamePhase.PlayerAttack;
				break;
				
			case GamePhase.DisableDrop:
				m_GamePhase = GamePhase.WaveStart;
				break;
				
			// For waves after the first, the existing drop board is created again, restarted and
			// reactivated.
			case GamePhase.EnableDrop:
				AbstractManager<StageDropManager>.GetInstance().CreateStart();
				AbstractManager<StageDropManager>.GetInstance().DownUpdateStart();
				AbstractManager<StageDropManager>.GetInstance().DropActiveOn(true);
				yield return 0;
				
				while (AbstractManager<StageDropManager>.GetInstance().DropAnimationCheck()) yield return 0;
				
				// Tutorial_Main is assigned here, but the WaveHybrid branch just below always sets
				// the phase afterward.
				if (PlayStageInfo.Tutorial)
					m_GamePhase = GamePhase.Tutorial_Main;

				if (WaveHybrid)
					m_GamePhase = GamePhase.Adventure;
				else
					m_GamePhase = GamePhase.EnemyAttack;
				break;
			}
			yield return 0;
		}

		// 終了
		bool isFinished = true;

		// Fades to black, then stops fever music, stage music and the clear jingle, in that order.
		AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, () => { isFinished = false; });
		while (isFinished) yield return 0; // フェードアウトが終わるまで待機

		if (FeverSoundID != -1)
		{
			AbstractManager<SoundManager>.GetInstance().StopSound(FeverSoundID, 0);
		}
		if (StageBGMSoundID >= 0)
		{
			AbstractManager<SoundManager>.GetInstance().StopSound(StageBGMSoundID, 0);
		}
		StageBGMSoundID = -1;

		if (EndJinSoundID >= 0)
		{
			AbstractManager<SoundManager>.GetInstance().StopSound(EndJinSoundID, 0);
			EndJinSoundID = -1;
		}

		int wait = 0;
		// A clear reports the result with DungeonResultCheck, retrying after errors. BackToTitle
		// returns to the title screen and ends the coroutine. Any other non-zero error outcome
		// repeats the report. Success runs QuestClearInfoUpdate, which ends the loop.
		if (GameClearFlg)
		{
			isFinished = true;
			wait = 0;
			while (isFinished)
			{// ダンジョン終了時の情報をサーバーに登録
				isFinished = true;
				wait = 0;

				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				AbstractManager<QuestManager>.GetInstance().DungeonResultCheck(() => { isFinished = false; }, (e) => { wait = e; isFinished = false; });
				while (isFinished) yield return 0;
				
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				if (wait != 0)
				{
					bool loop = true;
					ErrorExecute ret = ErrorExecute.None;
					AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(wait, (x) => { ret = x; loop = false; });
					while (loop) yield return 0;

					if (ret == ErrorExecute.BackToTitle)
					{
						AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();

						yield break;
					}
					else if (ret != 0)
					{
						isFinished = true;
						continue;
					}
				}

				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				isFinished = true;
				
				AbstractManager<QuestManager>.GetInstance().QuestClearInfoUpdate(() => { isFinished = false; });
				while (isFinished) yield return 0;
				
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}
		}
		else
		{
			// A retire or game over closes the stage save, then reports with DungeonConnectRetire.
			// On error, BackToTitle ends the coroutine without changing screen, an outcome of zero
			// stops retrying, and other outcomes retry.
			AbstractManager<GameReturnSaveManager>.GetInstance().EndStage();

			isFinished = true;
			wait = 0;

			while (isFinished)
			{
				isFinished = true;
				wait = 0;

				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				AbstractManager<QuestManager>.GetInstance().DungeonConnectRetire(() => { isFinished = false; }, (e) => { wait = e; isFinished = false; });
				while (isFinished) yield return 0;

				if (wait != 0)
				{
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

					bool loop = true;
					ErrorExecute ret = ErrorExecute.None;
					AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(wait, (x) => { ret = x; loop = false; });
					while (loop) yield return 0;

					if (ret == ErrorExecute.BackToTitle)
					{
						yield break;
					}
					else if (ret == 0)
					{
						break;
					}
					else
					{
						AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
						isFinished = true;
					}
				}
				else
				{
					break;
				}
			}

			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}

		yield return new WaitForSeconds(0.1f);

		// For quest type 0, the tutorial step is sent to the server, then the login bonus or home
		// screen opens. Otherwise a clear opens home with (8, 1), a returned quest with a pending
		// bonus opens the login bonus, and anything else opens home with (1, 0).
		if (StartHomeScreen != null)
		{
			if (AbstractManager<QuestManager>.GetInstance().GetQuestInfo().QuestType == 0)
			{
				bool wait1 = true;
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer(AbstractManager<PlayerInfoManager>.GetInstance().TutorialType, 0, (x) => { wait1 = false; });
				while (wait1) yield return 0;
				
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				
				if (AbstractManager<PlayerInfoManager>.GetInstance().LoginBonus.LoginBonusFlg)
					StartLoginBonusScreen();
				else
					StartHomeScreen(1, 0);
			}
			else if (GameClearFlg)
				StartHomeScreen(8, 1);
			else if (AbstractManager<QuestManager>.GetInstance().ReturnQuestFlg && AbstractManager<PlayerInfoManager>.GetInstance().LoginBonus.LoginBonusFlg)
				StartLoginBonusScreen();
			else
				StartHomeScreen(1, 0);
		}
	}

	#region 攻撃フェイズ

	/// <summary>
	/// アドベンチャー中か？
	/// </summary>
	/// <returns> true : アドベンチャー中 false : アドベンチャー外</returns>
	public bool IsInAdventure()
	{
		return m_GamePhase == GamePhase.Adventure;
	}

	/// <summary>
	/// アクティブなユニットを切り替えない
	/// </summary>
	public void SetNotChangeActiveUnit()
	{
		NotChangeActiveUnit = true;
	}

	#endregion

	#region メニュー

	/// <summary>
	/// メニューの状態を取得
	/// </summary>
	private bool m_InMenu = false;

	/// <summary>
	/// Opens the menu only when it is closed and neither an attack line nor the skill UI is active,
	/// so mid-attack taps are ignored.
	/// </summary>
	private void IngameMenuButtonEvent()
	{
		if (!m_InMenu && !AbstractManager<NewGameManager>.GetInstance().AttackLineUpdate &&
		    !AbstractManager<NewGameManager>.GetInstance().OnSkillUI)
			{
			IngameMenuEnter();
		}
	}

	/// <summary>
	/// メニューボタン押したとき
	/// </summary>
	private void IngameMenuEnter()
	{
		// Marks the menu open at once so repeated taps are ignored. The button is hidden after
		// 0.25 seconds while the menu opens alongside.
		m_InMenu = true;

		StartCoroutine(IngameMenuWaitButtonCoroutine());
		StartCoroutine(IngameMenuOpenCoroutine(() => { }));
	}

	/// <summary>
	/// botboardが使われているか待ちます
	/// </summary>
	private IEnumerator IngameMenuWaitButtonCoroutine()
	{
		yield return new WaitForSeconds(0.25f);
		IngameMenuHideButton();
	}

	/// <summary>
	/// メニューボタンを押せなくする
	/// </summary>
	public void IngameMenuHideButton()
	{
		Controller.Model.MenuButton.SetActive(false);
	}

	/// <summary>
	/// メニューのオープン
	/// </summary>
	private IEnumerator IngameMenuOpenCoroutine(Handler Finish)
	{
		int nRetire = 0;

		AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);

		StageMenuController.MenuStageInfo stageInfo = new StageMenuController.MenuStageInfo();
		stageInfo.areaText = PlayStageInfo.Area_Info.AreaName;
		stageInfo.stageText = PlayStageInfo.Stage_Info.StageName;
		stageInfo.totalWav = PlayStageInfo.BattleIDDict.Count;
		stageInfo.currentWav = PlayStageInfo.GetBattleWaveID(nowWave) + 1;

		bool bWait = true;
		InMenu_Controller.StartPhase(stageInfo, (int a) => { nRetire = a; bWait = false; });
		while (bWait) yield return 0;

		// Retire moves the loop to PhaseRetire without calling IngameMenuExit, so m_InMenu stays
		// true and the button stays hidden until the stage ends.
		if (nRetire == 1)
			m_GamePhase = GamePhase.PhaseRetire;
		else
			IngameMenuExit();
		
		Finish();
	}

	/// <summary>
	/// メニューのクローズ
	/// </summary>
	private void IngameMenuExit()
	{
		IngameMenuAppearButton();

		m_InMenu = false;
	}

	/// <summary>
	/// ボタンを押せるようにする
	/// </summary>
	public void IngameMenuAppearButton()
	{
		// Scale is reset before showing the button in case it was shrunk while hidden.
		Controller.Model.MenuButton.transform.localScale = new Vector3(1, 1, 1);
		Controller.Model.MenuButton.SetActive(true);
	}
	
	/// <summary>
	/// メニューの状態を取得
	/// </summary>
	/// <returns> true 入っている false 入ってない</returns>
	public bool IsInIngameMenu()
	{
		return m_InMenu;
	}

	#endregion

	#region boardの処理

	/// <summary>
	/// The one board tracked at a time. StartBoardView destroys the old board before creating a new
	/// one, and the enemy-attack and game-over cases close it.
	/// </summary>
	private GameObject m_MsgBoardGO = null;

	/// <summary>
	/// Creates a board asynchronously. ChangeTriger is attached to the board's StageBGTrigger if it
	/// has one, and Finish fires when the board is done. For EnemyTurn that happens immediately;
	/// for the others it happens after the animation ends and the board is destroyed.
	/// </summary>
	public void StartBoardView(StageBoardFactory.BoardId boardId, Handler ChangeTriger, Handler Finish, int p1 = -1, int p2 = -1, string text1 = null, string text2 = null)
	{
		if (m_MsgBoardGO != null)
		{
			Destroy(m_MsgBoardGO);
			m_MsgBoardGO = null;
		}

		StartCoroutine(ViewBoardAnimation(boardId, ChangeTriger, Finish, p1, p2, text1, text2));
	}

	private IEnumerator ViewBoardAnimation(StageBoardFactory.BoardId boardId, Handler ChangeTriger, Handler Finish, int p1, int p2, string text1, string text2)
	{
		GameObject go = null;
		// The factory reports the board through a callback, and the coroutine polls until it
		// arrives.
		AbstractManager<StageBoardFactory>.GetInstance().CreateBoard(boardId, (obj) => go = obj, p1, p2, text1, text2);
		while (go == null) yield return 0;

		Vector3 pos = go.transform.position;
		// The board is parented under this controller and keeps its world position.
		go.transform.SetParent(transform, true);
		go.transform.position = pos;

		m_MsgBoardGO = go;
		m_MsgBoardGO.SetActive(true);

		StageBGTrigger sbt = m_MsgBoardGO.GetComponent<StageBGTrigger>();
		if (sbt != null) sbt.ChangeTriggerEvent = ChangeTriger;

		if (boardId == StageBoardFactory.BoardId.EnemyTurn)
		{
			Finish();
		}
		else
		{
			EffectTrigger et = m_MsgBoardGO.GetComponent<EffectTrigger>();
            if (et != null)
            {
                bool bWait = true;
                et.AnimationFinish = () => bWait = false;
                while (bWait) yield return 0;
            }
            else
            {
                // Boards without an EffectTrigger wait 52 frames scaled by DesignationFrameMul.
                // For example, about 0.87 seconds at 60 fps with a multiplier of 1.
                yield return new WaitForSeconds(52f * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate);
            }

			m_MsgBoardGO.SetActive(false);
			Destroy(m_MsgBoardGO);
			m_MsgBoardGO = null;

			Finish();
		}
	}
	
	#endregion

	/// <summary>
	/// Picks one of the stage's three candidate tip numbers at random and returns the message of
	/// the first tip master with that id. Returns null when the stage has no master or no tip
	/// matches.
	/// </summary>
	public string GetStageTipsText()
	{
		string retTips = null;

		if (PlayStageInfo.Stage_Info.Master != null)
		{
			int tipsId;
			BaseStageMasters masters = PlayStageInfo.Stage_Info.Master;

			// The integer overload of Random.Range excludes the upper bound, so idx is 0, 1 or 2.
			int idx = Random.Range(0, 3);
			switch (idx)
			{
			case 0:
			default:
				tipsId = masters.FirstCandidateTipsNo;
				break;

			case 1: tipsId = masters.SecondCandidateTipsNo; break;
			case 2: tipsId = masters.ThirdCandidateTipsNo; break;
			}

			TipsMasters[] tipss = AbstractManager<MasterDataManager>.GetInstance().GetTipsMasters();
			for (int i = 0; i < tipss.Length; i++)
			{
				if (tipsId == tipss[i].Id)
				{
					retTips = tipss[i].Message;
					break;
				}
			}
		}

		return retTips;
	}

	/// <summary>
	/// カメラをもらう
	/// </summary>
	public Camera GetScreenCamera()
	{
		return Controller.GetViewCamera;
	}

}
