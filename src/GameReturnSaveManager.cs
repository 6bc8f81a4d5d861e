/*
 * Saves and restores a quest in progress so that it can be resumed after an interruption, using
 * three models that SaveFileManager writes as separate records. SaveModel2 holds the quest's
 * identity and is written once by StartStage. SaveModel1 holds the turn state and is rewritten by
 * each SetTurnData call. SaveModel3 holds login bonus results and has its own save, load and
 * delete path. On resume, LoadReturnSaveData reads the models from file, ReturnQuestInitializeData
 * pushes the quest identity back into the managers, and LoadTurnData replays the turn state.
 * Export, import, load and save of turn data all use GameController, so SetGameController must run
 * before them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ゲーム戻りデータマネージャ.
/// </summary>
public class GameReturnSaveManager : AbstractManager<GameReturnSaveManager>
{
	/// <summary>
	/// Turn-state model; it is non-null only after StartStage or a successful LoadReturnSaveData,
	/// and ReturnSaveData, SetTurnData, LoadTurnData and SetLastAttack each test it for null before
	/// use.
	/// </summary>
	private ReturnSaveModel1 SaveModel1;
	/// <summary>
	/// Quest-identity model; GetReturnDungeonType, GetReturnQuestType and GettReturnStageMasterID
	/// read it with no null check, so StartStage or LoadReturnSaveData must have filled it first.
	/// </summary>
	private ReturnSaveModel2 SaveModel2;
	/// <summary>
	/// Login-bonus model, kept apart from the quest models: EndStage leaves it in place and only
	/// EndLoginBonus clears it.
	/// </summary>
	private ReturnSaveModel3 SaveModel3;

	/// <summary>
	/// Set only by SetGameController and cleared by EndStage; the export, import, load and save of
	/// turn data dereference it without a check.
	/// </summary>
	private StageGameController GameController;

	/// <summary>
	/// クエスト開始時にセーブを行う
	/// ※割り込みが掛かったときは最初から回る為、ターン内容のデータは空にしておく
	/// </summary>
	public void StartStage(QuestInfo Quest)
	{
		//データ初期化
		this.SaveModel1 = new ReturnSaveModel1();
		// Both models are created fresh, so SaveModel1 holds only default fields until SetTurnData
		// fills it; LoadTurnData on that state finds EnemyInfos and PlayerInfo null and skips
		// those imports.
		this.SaveModel2 = new ReturnSaveModel2();

		//クエスト開始マスターデータをjson形式で保存
		this.SaveModel2.JsonCode = Quest.JsonCode;

		//選択ユニット番号
		this.SaveModel2.UnitNumber = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;

		//選択クエスト情報
		this.SaveModel2.NowChapterID = AbstractManager<QuestManager>.GetInstance().NowChapterID;
		this.SaveModel2.NowSectionID = AbstractManager<QuestManager>.GetInstance().NowSectionID;
		this.SaveModel2.NowEventSectionID = AbstractManager<QuestManager>.GetInstance().GetNowEventSectionID;
		this.SaveModel2.NowAreaID = AbstractManager<QuestManager>.GetInstance().NowAreaID;
		this.SaveModel2.NowAreaNum = AbstractManager<QuestManager>.GetInstance().NowAreaNum;
		this.SaveModel2.NowStageID = AbstractManager<QuestManager>.GetInstance().NowStageID;
		this.SaveModel2.NowRank = AbstractManager<QuestManager>.GetInstance().NowRank;
		this.SaveModel2.NowLevel = AbstractManager<QuestManager>.GetInstance().NowLevel;
		this.SaveModel2.NowSectionNumber = AbstractManager<QuestManager>.GetInstance().NowSectionNumber;
		this.SaveModel2.NowDungeonType = AbstractManager<QuestManager>.GetInstance().GetNowDugeonType();
		// The helper is stored as the plain info from GetInfo, and ReturnQuestInitializeData wraps
		// it again in a FriendHelperStatusModel.
		this.SaveModel2.FriendInfo = AbstractManager<FriendHelperManager>.GetInstance().GetSelectHelperInfo().GetInfo();
		this.SaveModel2.NowQuestType = AbstractManager<QuestManager>.GetInstance().NowQuestType;

		//最後に戦ったフラグ
		this.SaveModel1.LastAttack = false;

		// A quest started anew is not a resumed one (ReturnQuestInitializeData sets the flag).
		AbstractManager<QuestManager>.GetInstance().SetReturnQuestFlg(false);

		//セーブ
		this.Save2();
		// Save2 stores the quest identity and Save1 the still-empty turn model with LastAttack
		// false, so both records exist from the first moment of the quest.
		this.Save1();
	}

	/// <summary>
	/// 復帰時のクエストデータ初期化処理
	/// </summary>
	public void ReturnQuestInitializeData()
	{
		//ユニット番号設定
		AbstractManager<PlayerInfoManager>.GetInstance().SetNowSelectUnitNumber(this.SaveModel2.UnitNumber);

		//クエスト情報設定
		AbstractManager<QuestManager>.GetInstance().SetChapterID(this.SaveModel2.NowChapterID);
		AbstractManager<QuestManager>.GetInstance().SetSectionID(this.SaveModel2.NowSectionID);
		AbstractManager<QuestManager>.GetInstance().SetNowEventSectionID(this.SaveModel2.NowEventSectionID);
		AbstractManager<QuestManager>.GetInstance().SetAreaID(this.SaveModel2.NowAreaID);
		AbstractManager<QuestManager>.GetInstance().SetStageID(this.SaveModel2.NowStageID);
		// Rank and level go back through one combined setter, unlike the other quest values, which
		// have one setter each.
		AbstractManager<QuestManager>.GetInstance().SetRankLevel(this.SaveModel2.NowRank, this.SaveModel2.NowLevel);
		AbstractManager<QuestManager>.GetInstance().SetNowSectionNumber(this.SaveModel2.NowSectionNumber);
		AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(this.SaveModel2.NowDungeonType);
		AbstractManager<QuestManager>.GetInstance().SetNowQuestType(this.SaveModel2.NowQuestType);

		//選択しているフレンド情報
		AbstractManager<FriendHelperManager>.GetInstance().SetHelper(new FriendHelperStatusModel(this.SaveModel2.FriendInfo));
		// Reads back the helper that was just set, so every value used below comes from the saved
		// FriendInfo.
		FriendHelperStatusModel FriendInfo = AbstractManager<FriendHelperManager>.GetInstance().GetSelectHelperInfo();
		// Stays null when the helper has no sub unit, and SetHellper then gets null as its second
		// argument.
		MonsterStatusInfo Sub = null;
		// A SubUnitMasterID of -1 marks a helper with no sub unit.
		if (FriendInfo.SubUnitMasterID != - 1)
		{
			// The sub unit is built with the fixed value 1 in the slot where the main unit passes
			// MainActiveSkillLv.
			Sub = new MonsterStatusInfo(FriendInfo.SubUnitLevel,
										FriendInfo.SubUnitHPPlus,
										FriendInfo.SubUnitATKPlus,
										FriendInfo.SubUnitRecoveryPlus,
										1,
										FriendInfo.SubUnitMasterID);
		}
		AbstractManager<PlayerInfoManager>.GetInstance().SetHellper(new MonsterStatusInfo(FriendInfo.MainUnitLevel,
																							FriendInfo.MainUnitHPPlus,
																							FriendInfo.MainUnitATKPlus,
																							FriendInfo.MainUnitRecoveryPlus,
																							FriendInfo.MainActiveSkillLv,
																							FriendInfo.MainUnitMasterID),
																	Sub);

		//クエスト復帰フラグ
		AbstractManager<QuestManager>.GetInstance().SetReturnQuestFlg(true);
	}


	/// <summary>
	/// プレイヤー情報のエクスポート.
	/// </summary>
	public ExportPlayerInfo PlayerInfoExport()
	{
		// Builds the player-side snapshot that SetTurnData stores in SaveModel1.PlayerInfo and
		// that PlayerInfoImport applies on resume.
		ExportPlayerInfo ret = new ExportPlayerInfo();

		//プレイヤーHP / プレイヤーＧファイナルパワー
		ret.NowPlayerHP = AbstractManager<StagePlayerManager>.GetInstance().pstat.NowHP;
		ret.NowPlayerGPP = AbstractManager<StagePlayerManager>.GetInstance().GetNowGpp();
		//フィーバー状態のときはGPP０として保存
		if (AbstractManager<NewGameManager>.GetInstance().Fever)
		{
			// During fever the stored GPP is 0, so a resume restores an empty gauge; a GPP of 80
			// in fever is saved as 0.
			ret.NowPlayerGPP = 0;
		}

		//ステージ右上データを表示している状態
		ret.StageInfoPanelEffect = GameController.StageInfoPanelEffect;

		//プレイヤー右端のモンスターインデックス
		ret.AttackUnitIdx = AbstractManager<StagePlayerMonsterManager>.GetInstance().AttackUnitIdx;

		//モンスターステータス情報
		List<ExportMonsterStatus> MonsterInfos = new List<ExportMonsterStatus>();
		// One export entry per player monster in index order; PlayerInfoImport pairs entry i with
		// GetPlayerMonster(i), so the order must match.
		int MaxMonsterCount = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount();
		for (int i = 0; i < MaxMonsterCount; i++)
		{
			//プレイヤーモンスター情報
			StagePlayerMonsterManager.MonsterStatus MonsterInfo = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster(i);

			//エクスポート形式に変換
			ExportMonsterStatus ConvertExport = new ExportMonsterStatus();
			ConvertExport.bSkillTurnMax = MonsterInfo.bSkillTurnMax;				//スキル使用可能フラグ
			ConvertExport.skillTurnPoint = MonsterInfo.skillTurnPoint;				//スキルポイント.
			ConvertExport.attackSkillPoint = MonsterInfo.attackSkillPoint;			//攻撃スキルポイント
			List<ExportHealthStatusInfo> ExportStatus = new List<ExportHealthStatusInfo>();
			// Status entries are copied one to one, so the exported array has the same length as
			// the live healthStatusData.
			int StatusCount = MonsterInfo.healthStatusData.Length;
			for (int j = 0; j < StatusCount; j++)
			{
				StagePlayerMonsterManager.HealthStatusInfo Info = MonsterInfo.healthStatusData[j];
				ExportHealthStatusInfo Status = new ExportHealthStatusInfo();
				Status.m_kind = Info.m_kind;
				Status.m_iVal = Info.m_iVal;
				Status.m_fVal = Info.m_fVal;
				Status.m_turnCount = Info.m_turnCount;

				ExportStatus.Add(Status);
			}
			ConvertExport.healthStatusData = ExportStatus.ToArray();			//状態異常

			//エクスポートリストに追加
			MonsterInfos.Add(ConvertExport);
		}
		ret.MonsterInfos = MonsterInfos.ToArray();

		// ランキングポイント.
		ret.rankingPoint = AbstractManager<StagePlayerManager>.GetInstance().GetRankingPoint();
		// コイン.
		ret.coinTotal = AbstractManager<StagePlayerManager>.GetInstance().GetCoin();

		{
			List<ExportPlayerInfo.ExportEnemyDrop> tmpEnemyDrops = new List<ExportPlayerInfo.ExportEnemyDrop>();

			// The drop count over all kinds is read again on each pass, and each drop is kept with
			// its kind and rarity only.
			for (int i = 0; i < AbstractManager<StagePlayerManager>.GetInstance().GetEnemyDropCount(StagePlayerManager.EEnemyDropKind.All); ++i)
			{
				StagePlayerManager.EnemyDrop	ed = AbstractManager<StagePlayerManager>.GetInstance().GetEnemyDropByIdx(i);

				ExportPlayerInfo.ExportEnemyDrop tmpEd = new ExportPlayerInfo.ExportEnemyDrop();

				tmpEd.m_kind = ed.m_kind;
				tmpEd.m_rarity = ed.m_rarity;

				tmpEnemyDrops.Add(tmpEd);
			}

			// Always assigned, even when empty, so PlayerInfoImport can read its Length without a
			// null check.
			ret.m_enemyDrops = tmpEnemyDrops.ToArray();
		}

		return ret;
	}

	/// <summary>
	/// プレイヤー情報のインポート.
	/// </summary>
	public void PlayerInfoImport(ExportPlayerInfo Info)
	{
		// A null Info does nothing; that is the case when SaveModel1 was created by StartStage and
		// no turn has been saved yet.
		if (Info != null)
		{
			//プレイヤーHP / プレイヤーＧファイナルパワー
			AbstractManager<StagePlayerManager>.GetInstance().pstat.NowHP = Info.NowPlayerHP;
			// HP and GPP are set outright, but ranking points and coins further down go through
			// AddRankingPoint and AddCoin, which take the saved totals as their argument.
			AbstractManager<StagePlayerManager>.GetInstance().SetNowGpp(Info.NowPlayerGPP);

			//ステージ右上データを表示している状態
			GameController.StageInfoPanelEffect = Info.StageInfoPanelEffect;

			//プレイヤー右端のモンスターインデックス
			AbstractManager<StagePlayerMonsterManager>.GetInstance().SetAttackUnit(Info.AttackUnitIdx);

			//モンスターステータス情報
			int MaxMonsterCount = Info.MonsterInfos.Length;
			// Loops over the saved entries rather than the live monster count, so every saved
			// index must be valid for GetPlayerMonster.
			for (int i = 0; i < MaxMonsterCount; i++)
			{
				//プレイヤーモンスター情報
				StagePlayerMonsterManager.MonsterStatus MonsterInfo = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster(i);

				//エクスポートデータ
				ExportMonsterStatus ExportInfo = Info.MonsterInfos[i];


				//初期化
				MonsterInfo.bSkillTurnMax = ExportInfo.bSkillTurnMax;				//スキル使用可能フラグ
				MonsterInfo.skillTurnPoint = ExportInfo.skillTurnPoint;				//スキルポイント.
				MonsterInfo.attackSkillPoint = ExportInfo.attackSkillPoint;			//攻撃スキルポイント

				List<StagePlayerMonsterManager.HealthStatusInfo> ExportStatus = new List<StagePlayerMonsterManager.HealthStatusInfo>();
				int StatusCount = ExportInfo.healthStatusData.Length;
				for (int j = 0; j < StatusCount; j++)
				{
					ExportHealthStatusInfo Info2 = ExportInfo.healthStatusData[j];
					StagePlayerMonsterManager.HealthStatusInfo Status = new StagePlayerMonsterManager.HealthStatusInfo();
					Status.m_kind = Info2.m_kind;
					Status.m_iVal = Info2.m_iVal;
					Status.m_fVal = Info2.m_fVal;
					Status.m_turnCount = Info2.m_turnCount;

					ExportStatus.Add(Status);
					
					// Each restored status overwrites slot j of the live array in place, so that
					// array must have at least as many slots as were saved.
					MonsterInfo.healthStatusData[j] = Status;
				}
				
				// Refreshes the skill point display from the restored point; skillTurnMax comes
				// from the live monster, because the export holds only skillTurnPoint and
				// bSkillTurnMax.
				MonsterInfo.Controller.SetSkillPoint(MonsterInfo.skillTurnPoint, MonsterInfo.skillTurnMax, false);

				//異常状態アイコン
				for (int j = 0; j < StatusCount; j++)
				{
					StagePlayerMonsterManager.HealthStatusInfo Info2 = MonsterInfo.healthStatusData[j];
					// An icon is requested only for statuses with turns left; a status restored
					// with m_turnCount 0 gets no icon call.
					if (Info2.m_turnCount > 0)
					{
						//スキルターンがある
						MonsterInfo.HealthStatusViewIcon(Info2.m_kind, true);
					}
				}
			}

			// ランキングポイント.
			AbstractManager<StagePlayerManager>.GetInstance().AddRankingPoint(Info.rankingPoint);
			// コイン.
			AbstractManager<StagePlayerManager>.GetInstance().AddCoin(Info.coinTotal);

			// Each saved drop is added again by its kind; a kind other than Unit or Item matches
			// no case and is skipped.
			for (int i = 0; i < Info.m_enemyDrops.Length; ++i)
			{
				switch (Info.m_enemyDrops[i].m_kind)
				{
					case StagePlayerManager.EEnemyDropKind.Unit:
						AbstractManager<StagePlayerManager>.GetInstance().AddUnit(Info.m_enemyDrops[i].m_rarity);
						break;

					case StagePlayerManager.EEnemyDropKind.Item:
						AbstractManager<StagePlayerManager>.GetInstance().AddItem(Info.m_enemyDrops[i].m_rarity);
						break;
				}
			}
		}
	}

	/// <summary>
	/// ログインボーナス情報のセーブ
	/// </summary>
	/// <param name="ProphecyResultType"></param>
	/// <param name="GrantPoint"></param>
	/// <param name="GrantStone"></param>
	public void SaveLoginBonusData(int ProphecyResultType, int GrantPoint, int GrantStone)
	{
		// Created only when absent, so a later call overwrites just these three fields and keeps
		// TotalLoginCount and TotalLoginBonus from a loaded model.
		if(this.SaveModel3 == null)
		{
			this.SaveModel3 = new ReturnSaveModel3();
		}

		//情報をセーブ
		this.SaveModel3.ProphecyResultType = ProphecyResultType;
		this.SaveModel3.GrantPoint = GrantPoint;
		this.SaveModel3.GrantStone = GrantStone;

		// The whole model is written each time, including the two login totals this method does
		// not set.
		this.Save3();
		return;
	}


	/// <summary>
	/// 化神を倒した時に戦った状態であることを記録する
	/// </summary>
	public void SetLastAttack()
	{
		// Only changes the flag in memory; it reaches the file on the next Save1 from SetTurnData,
		// and LoadTurnData passes it on to ImportEnemy.
		if (this.SaveModel1 != null)
		{
			this.SaveModel1.LastAttack = true;
		}
	}
	
	/// <summary>
	/// ゲームコントローラ設定
	/// </summary>
	public void SetGameController(StageGameController Controller)
	{
		GameController = Controller;
	}

	/// <summary>
	/// ターン内容のデータロード
	/// </summary>
	public void LoadTurnData()
	{
		// Does nothing when no turn model is loaded.
		if (this.SaveModel1 != null)
		{
			//ゲームの状態
			GameController.SetNowWave(this.SaveModel1.NowWave);
			// Wave and phase are restored before the enemy import below, which reads the phase and
			// the wave.
			GameController.SetGamePhase(this.SaveModel1.GamePhase);
			GameController.SetDropInit(this.SaveModel1.DropInit);

			//エネミー
			//ウェーブアニメーションを飛ばした場合はエネミーデータは別ウェーブになーっているので
			//ロードしない 
			if (this.SaveModel1.EnemyInfos != null
			&& this.SaveModel1.GamePhase != StageGameController.GamePhase.WaveBlaine)
			{
				// Enemies are imported only when some were saved and the saved phase is not
				// WaveBlaine, together with the saved wave and LastAttack flag.
				GameController.En_Controller.ImportEnemy(this.SaveModel1.NowWave, this.SaveModel1.EnemyInfos, this.SaveModel1.LastAttack);
			}

			//エネミーアクティブスキル
			//エネミーデータの後に読み込まなければならない為、エネミーデータ設定後に呼ぶ
			AbstractManager<EnemyActiveSkillManager>.GetInstance().ImportEnemySkills(this.SaveModel1.EnemySkillInfos);

			//ドロップ情報
			AbstractManager<StageDropManager>.GetInstance().DropMapFutureImport(this.SaveModel1.DropInfo);

			//プレイヤー情報
			//(エネミー情報をセットした後に設定しておく必要がある為、ここの位置)
			this.PlayerInfoImport(this.SaveModel1.PlayerInfo);

			//プレイヤーアクティブスキル
			AbstractManager<PlayerActiveSkillManager>.GetInstance().ImportPlayerSkills(this.SaveModel1.PlayerSkillInfos);

			//ディレクティブ
			AbstractManager<StageDirectiveManager>.GetInstance().Initialize(this.SaveModel1.DirectiveInfo);
		}
	}

	/// <summary>
	/// クエストの開始情報を取得する
	/// </summary>
	public QuestStartReceived GetQuestStartReceived()
	{
		//受け取り側
		QuestStartReceived Received = null;
		// Returns null when no quest model is held; otherwise parses the JSON stored by
		// StartStage.
		if (this.SaveModel2 != null)
		{
			//クエスト開始マスターデータを取得する
			Received = QuestStartReceived.ConvertFromString(this.SaveModel2.JsonCode);
			return Received;
		}
		return null;
	}

	/// <summary>
	/// ターン内容データのセーブ
	/// </summary>
	/// <param name="PhaseType"></param>
	public void SetTurnData(StageGameController.GamePhase PhaseType = StageGameController.GamePhase.None)
	{
		// Does nothing without a turn model; a non-None PhaseType replaces the controller's
		// current phase in the saved data.
		if (this.SaveModel1 != null)
		{
			//ゲームの状態
			if (PhaseType == StageGameController.GamePhase.None)
			{
				//現在の状態が「None」のときは「DropInitialize」状態から再開させる
				if (GameController.GamePhaseType == StageGameController.GamePhase.None)
				{
					// With the default argument and the controller in None, the phase is saved as
					// DropInitialize; any other current phase is saved as it is.
					this.SaveModel1.GamePhase = StageGameController.GamePhase.DropInitialize;
				}
				else
				{
					this.SaveModel1.GamePhase = GameController.GamePhaseType;
				}
			}
			else
			{
				this.SaveModel1.GamePhase = PhaseType;
			}

			// Wave number and the drop rearrange flag are copied from the controller unchanged.
			this.SaveModel1.NowWave = GameController.NowWave;
			this.SaveModel1.DropInit = GameController.DropInit;

			//ドロップ情報
			this.SaveModel1.DropInfo = AbstractManager<StageDropManager>.GetInstance().DropMapFutureExport();

			//エネミー情報
			this.SaveModel1.EnemyInfos = GameController.En_Controller.ExportEnemys();

			//エネミーアクティブスキル
			this.SaveModel1.EnemySkillInfos = AbstractManager<EnemyActiveSkillManager>.GetInstance().ExportEnemySkills();

			//プレイヤー情報
			this.SaveModel1.PlayerInfo = this.PlayerInfoExport();

			//プレイヤーアクティブスキル
			this.SaveModel1.PlayerSkillInfos = AbstractManager<PlayerActiveSkillManager>.GetInstance().ExportPlayerSkills();

			//ディレクティブ
			this.SaveModel1.DirectiveInfo = AbstractManager<StageDirectiveManager>.GetInstance().GetSaveInfo();

			// Each call writes the complete turn model, not only the parts that changed.
			this.Save1();
		}

		return;
	}

	/// <summary>
	/// セーブデータがあるかどうか確認する
	/// </summary>
	public bool ReturnSaveData()
	{
		// Checks only the in-memory turn model; ReturnCheck asks the save file instead.
		if (this.SaveModel1 != null)
		{
			//セーブ情報のチェック
			return true;
		}

		return false;
	}

	/// <summary>
	/// ターン内容のセーブ
	/// </summary>
	private void Save1()
	{
		if (this.SaveModel1 != null)
		{
			// Hands the model to SaveFileManager and then asks it to write that record, with
			// SaveFileType.None.
			AbstractManager<SaveFileManager>.GetInstance().SetReturnInfo1(this.SaveModel1);
			AbstractManager<SaveFileManager>.GetInstance().SaveFileReturnInfo1Save(SaveFileManager.SaveFileType.None);
		}
	}

	/// <summary>
	/// クエスト情報のセーブ
	/// </summary>
	private void Save2()
	{
		if (this.SaveModel2 != null)
		{
			// Same two-step hand-over as Save1, for the quest record.
			AbstractManager<SaveFileManager>.GetInstance().SetReturnInfo2(this.SaveModel2);
			AbstractManager<SaveFileManager>.GetInstance().SaveFileReturnInfo2Save(SaveFileManager.SaveFileType.None);
		}
	}

	/// <summary>
	/// ログインボーナス情報のセーブ
	/// </summary>
	private void Save3()
	{
		if(this.SaveModel3 != null)
		{
			// Same two-step hand-over as Save1, for the login bonus record.
			AbstractManager<SaveFileManager>.GetInstance().SetReturnInfo3(this.SaveModel3);
			AbstractManager<SaveFileManager>.GetInstance().SaveFileReturnInfo3Save(SaveFileManager.SaveFileType.None);
		}
	}

	/// <summary>
	/// 戻りデータが存在するかどうか確認する
	/// </summary>
	public bool ReturnCheck()
	{
		// Asks the save file whether return data exists and ignores what this manager holds in
		// memory.
		return AbstractManager<SaveFileManager>.GetInstance().SaveFileReturnInfoExists();
	}

	/// <summary>
	/// タイトルから復帰する
	/// </summary>
	public bool LoadReturnSaveData()
	{
		// Any exception while reading the file gives false and leaves both models as they were.
		try
		{
			AbstractManager<SaveFileManager>.GetInstance().SaveFileReturnInfoLoad();
		}
		catch
		{
			return false;
		}

		//戻りデータ取得
		this.SaveModel1 = AbstractManager<SaveFileManager>.GetInstance().GetReturnInfo1();
		// Both models are needed to resume; if either is null the result is false, though the
		// fields keep whatever was read.
		this.SaveModel2 = AbstractManager<SaveFileManager>.GetInstance().GetReturnInfo2();

		//取得失敗
		if (this.SaveModel1 == null || this.SaveModel2 == null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// ログインボーナス情報をロード
	/// </summary>
	public void LoadLoginBonusSaveData()
	{
		// Reads the file only when no model is in memory; an exception from GetReturnInfo3 leaves
		// SaveModel3 null and is swallowed, but one from the load call above is not.
		if (this.SaveModel3 == null)
		{
			//load
			AbstractManager<SaveFileManager>.GetInstance().SaveFileReturnInfoLoad3();

			//情報を取得
			try
			{
				this.SaveModel3 = AbstractManager<SaveFileManager>.GetInstance().GetReturnInfo3();
			}
			catch { }
		}

		if(this.SaveModel3 != null)
		{
			// Passes all five stored values, including the login count and bonus total that only a
			// loaded model supplies.
			AbstractManager<PlayerInfoManager>.GetInstance().SetLoginBonus(this.SaveModel3.ProphecyResultType, this.SaveModel3.GrantPoint, this.SaveModel3.GrantStone
			, this.SaveModel3.TotalLoginCount, this.SaveModel3.TotalLoginBonus);
		}
	}

	/// <summary>
	/// クエストをクリアしたので戻りのデータを削除する
	/// </summary>
	public void EndStage()
	{
		// Clears both quest models and the controller, so a later resume needs a fresh
		// LoadReturnSaveData; SaveModel3 is left untouched.
		this.SaveModel1 = null;
		this.SaveModel2 = null;
		this.GameController = null;

		// Deletes the return records from the file as well, so ReturnCheck afterwards depends only
		// on that call.
		AbstractManager<SaveFileManager>.GetInstance().SaveFileReturnInfoDelete();
	}

	/// <summary>
	/// ログインボーナスをクリアしたので戻りのデータを削除する
	/// </summary>
	public void EndLoginBonus()
	{
		// Clears only the login bonus record, in memory and in the file, and leaves any quest
		// return data in place.
		this.SaveModel3 = null;
		AbstractManager<SaveFileManager>.GetInstance().SaveFileReturnInfo3Delete();
	}

	/// <summary>
	/// 戻りクエストのダンジョン種別取得
	/// </summary>
	public QuestManager.WorldType GetReturnDungeonType()
	{
		// No null check: SaveModel2 must have been set by StartStage or LoadReturnSaveData.
		return this.SaveModel2.NowDungeonType;
	}

	/// <summary>
	/// 戻りのクエストタイプ
	/// </summary>
	/// <returns></returns>
	public QuestManager.QuestType GetReturnQuestType()
	{
		// Same requirement as above: SaveModel2 must be set.
		return this.SaveModel2.NowQuestType;
	}

	/// <summary>
	/// 戻りステージマスター取得
	/// </summary>
	/// <returns></returns>
	public int GettReturnStageMasterID()
	{
		// Returns the stage ID stored at quest start, with the same need for SaveModel2.
		return this.SaveModel2.NowStageID;
	}

}

/// <summary>
/// 戻りバトルセーブモデル 1
/// </summary>
public class ReturnSaveModel1
{
	/// <summary>
	/// ドロップ情報
	/// </summary>
	public ExportDropMapFutureInfo DropInfo;

	/// <summary>
	/// ゲーム状態
	/// </summary>
	public StageGameController.GamePhase GamePhase;

	/// <summary>
	/// 現在ウェーブ
	/// </summary>
	public int NowWave;

	/// <summary>
	/// ドロップを組み替えた
	/// </summary>
	public bool DropInit;

	/// <summary>
	/// エネミー情報
	/// </summary>
	public ExportEnemyStatusInfo[] EnemyInfos;

	/// <summary>
	/// エネミーアクティブスキル情報
	/// </summary>
	public ExportEnemyActiveSkillInfo[] EnemySkillInfos;

	/// <summary>
	/// プレイヤー情報
	/// </summary>
	public ExportPlayerInfo PlayerInfo;

	/// <summary>
	/// プレイヤーアクティブスキル情報
	/// </summary>
	public ExportPlayerActiveSkillInfo[] PlayerSkillInfos;

	/// <summary>
	/// ディレクティブ情報
	/// </summary>
	public SaveDirectiveInfo DirectiveInfo;

	/// <summary>
	/// 化身を倒した後でセーブされたフラグ
	/// </summary>
	public bool LastAttack;
}

/// <summary>
/// 戻りバトルセーブモデル 2
/// </summary>
public class ReturnSaveModel2
{
	/// <summary>
	/// クエスト開始マスターデータのjson形式データ
	/// </summary>
	public string JsonCode;

	/// <summary>
	/// ユニット番号
	/// </summary>
	public int UnitNumber;

	/// <summary>
	/// クエスト情報
	/// </summary>
	public int NowChapterID;
	public int NowSectionID;
	public int NowEventSectionID;
	public int NowAreaID;
	public int NowStageID;
	public int NowRank;
	public int NowLevel;
	public int NowSectionNumber;
	/// <summary>
	/// Read back by GetReturnDungeonType and restored through SetNowDugeonType.
	/// </summary>
	public QuestManager.WorldType NowDungeonType;
	/// <summary>
	/// The helper as stored by StartStage; ReturnQuestInitializeData rebuilds both the helper model
	/// and the main and sub units from it.
	/// </summary>
	public FriendHelperStatusInfo FriendInfo;
	public int NowAreaNum;
	public QuestManager.QuestType NowQuestType;
}

/// <summary>
/// 戻りにログインボーナス情報を保存するモデル
/// </summary>
public class ReturnSaveModel3
{
	/// <summary>
	/// 告示情報
	/// </summary>
	public int ProphecyResultType;

	/// <summary>
	/// 付与ポイント
	/// </summary>
	public int GrantPoint;

	/// <summary>
	/// 付与魔晶石
	/// </summary>
	public int GrantStone;

	/// <summary>
	/// ログインボーナス
	/// </summary>
	public int TotalLoginBonus;

	/// <summary>
	/// ログイン日数
	/// </summary>
	public int TotalLoginCount;

}

/// <summary>
/// プレイヤー情報エクスポート.
/// </summary>
public class ExportPlayerInfo
{
	/// <summary>
	/// プレイヤーHP
	/// </summary>
	public int NowPlayerHP;

	/// <summary>
	/// プレイヤーＧファイナルパワー
	/// </summary>
	public int NowPlayerGPP;

	/// <summary>
	/// ステージ右上データを表示している状態
	/// </summary>
	public bool StageInfoPanelEffect;

	/// <summary>
	/// プレイヤー右端のモンスターインデックス
	/// </summary>
	public int AttackUnitIdx;

	/// <summary>
	/// モンスターステータス情報
	/// </summary>
	public ExportMonsterStatus[] MonsterInfos;

	/// <summary>
	/// ランキングポイント.
	/// </summary>
	public int rankingPoint;

	/// <summary>
	/// コイン.
	/// </summary>
	public int	coinTotal;



	/// <summary>
	/// 敵ドロップ.
	/// </summary>
	public class ExportEnemyDrop
	{
		/// <summary>
		/// ドロップの種類.
		/// </summary>
		public StagePlayerManager.EEnemyDropKind	m_kind;
		/// <summary>
		/// レアリティ.
		/// </summary>
		public int					m_rarity;
	}
	/// <summary>
	/// Filled in drop index order by PlayerInfoExport and replayed by kind in PlayerInfoImport.
	/// </summary>
	public ExportEnemyDrop[]	m_enemyDrops;
}

/// <summary>
/// ゲームエクスポートモデル
/// </summary>
public class ExportMonsterStatus
{
	/// <summary>
	/// スキルポイント.
	/// </summary>
	public int skillTurnPoint;

	/// <summary>
	/// 攻撃スキルポイント
	/// </summary>
	public int attackSkillPoint;

	/// <summary>
	/// スキル使用可能フラグ
	/// </summary>
	public bool bSkillTurnMax;

	/// <summary>
	/// 状態異常
	/// </summary>
	public ExportHealthStatusInfo[] healthStatusData;
}

/// <summary>
/// プレイヤー状態異常エクスポートモデル
/// </summary>
public class ExportHealthStatusInfo
{
	/// <summary>
	/// ステータス種別.
	/// </summary>
	public StagePlayerMonsterManager.HealthStatusKind	m_kind;
	/// <summary>
	/// 効果割合.
	/// </summary>
	public float	m_fVal;
	/// <summary>
	/// 効果数値.
	/// </summary>
	public int		m_iVal;
	/// <summary>
	/// 残りターン数.
	/// </summary>
	public int		m_turnCount;
	/// <summary>
	/// アイコン付与属性
	/// </summary>
	public int		m_iconAttr;
}

/// <summary>
/// エネミー状態異常エクスポートモデル
/// </summary>
public class ExportEnemyHealthStatusInfo
{
	/// <summary>
	/// ステータス種別.
	/// </summary>
	public WavEnemyManager.HealthStatusKind m_kind;
	/// <summary>
	/// 効果割合.
	/// </summary>
	public float m_fVal;
	/// <summary>
	/// 効果数値.
	/// </summary>
	public int m_iVal;
	/// <summary>
	/// 残りターン数.
	/// </summary>
	public int m_turnCount;
	/// <summary>
	/// アイコン付与属性
	/// </summary>
	public int m_iconAttr;
	/// <summary>
	/// TurnTimeの種類
	/// </summary>
	public WavEnemyManager.TurnTimeKind m_ttKind;
}

/// <summary>
/// プレイヤーアクティブスキルエクスポートモデル
/// </summary>
[System.Serializable]
public class ExportPlayerActiveSkillInfo
{
	/// <summary>
	/// ユニットID
	/// </summary>
	public int unitID;
	/// <summary>
	/// 発動するスキル
	/// </summary>
	public int skillKindId;
	/// <summary>
	/// パラメータ
	/// </summary>
	public int[] param;
	/// <summary>
	/// 残りターン数
	/// </summary>
	public int turnCount;
	/// <summary>
	/// タイミング
	/// </summary>
	public int countTiming;
}

/// <summary>
/// エネミーアクティブスキルエクスポートモデル
/// </summary>
[System.Serializable]
public class ExportEnemyActiveSkillInfo
{
	/// <summary>
    /// スキル発動モンスターID
	/// </summary>
	public int enemyId;
	/// <summary>
	/// 対象モンスターID
	/// </summary>
	public int targetEnemyId;
	/// <summary>
	/// 発動するスキル
	/// </summary>
	public int skillKindId;
	/// <summary>
	/// パラメータ
	/// </summary>
	public int[] param;
	/// <summary>
	/// 残りターン数
	/// </summary>
	public int turnCount;
}
