/*
 * Keeps the list of enemy-applied active skill effects for a stage and manages how long each
 * lasts. Awake builds a table from skill kind id to a shared handler object. RegisterActiveSkill
 * uses that table to turn a kind id, an argument array and a turn count into an
 * EnemyActiveSkillInfo entry with a requirement object, and places health-status icons on the
 * target enemy and on the player. The turn-processing methods count entries down and call
 * RemoveActiveSkill, which clears those icons and drops the entry. The GetEnemyActiveSkillMul
 * methods fold the live entries for one enemy into a single SkillResult, and
 * Export/ImportEnemySkills save the list and rebuild it through RegisterActiveSkill.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// EnemyActiveSkillマネージャ
/// </summary>
public class EnemyActiveSkillManager : AbstractManager<EnemyActiveSkillManager> {

    //	-------------------------------------------------------------------
	//	マネージャ関数
	//	-------------------------------------------------------------------
	void Awake(){
		// Initialize runs here so the handler table and the effect list exist by the time other
		// objects' Start methods run; the lookups and list methods below dereference both without
		// a null check.
		Initialize();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 初期化
	/// </summary>
	void Initialize(){
    	// Keys are the integer values of the Kind enum, so a kind id read from skill data indexes
    	// this table directly. Dictionary.Add throws on a repeated key, so each kind can be
    	// registered once, and each handler is built with the value Events holds while Awake runs.
    	Dictionary<int, EnemyActiveSkillBase> dictionary = new Dictionary<int, EnemyActiveSkillBase>();

    	// 登録
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S000_None, new EnemyActiveSkill_000(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S001_PlayerStatusEffect, new EnemyActiveSkill_001(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S002_PlayerBombDirectionChange, new EnemyActiveSkill_002(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S003_PlayerStatusEffect, new EnemyActiveSkill_003(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S004_PlayerNavigationChange, new EnemyActiveSkill_004(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S005_PlayerStatusEffect, new EnemyActiveSkill_005(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S006_PlayerPowerShieldChange, new EnemyActiveSkill_006(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S007_PlayerLimitationEffect, new EnemyActiveSkill_007(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S008_PlayerOperateCutInEffect, new EnemyActiveSkill_008(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S009_PlayerOperateCircleChange, new EnemyActiveSkill_009(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S010_PlayerOperateFunnelOnOff, new EnemyActiveSkill_010(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S011_PlayerStatusEffect, new EnemyActiveSkill_011(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S012_PlayerStatusEffect, new EnemyActiveSkill_012(Events));
		// No entry is added between S012 and S015; for any kind id absent from this table,
		// FindSkillBase returns null.
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S015_PlayerUnitLimitationEffect, new EnemyActiveSkill_015(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S016_PlayerUnitLimitationEffect, new EnemyActiveSkill_016(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S017_PlayerMonsterEffect, new EnemyActiveSkill_017(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S018_PlayerMonsterEffect, new EnemyActiveSkill_018(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S019_PlayerMonsterEffect, new EnemyActiveSkill_019(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S020_PlayerMonsterEffect, new EnemyActiveSkill_020(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S021_PlayerMonsterEffect, new EnemyActiveSkill_021(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S022_PlayerStatusEffect, new EnemyActiveSkill_022(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S023_PlayerStatusEffect, new EnemyActiveSkill_023(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S024_PlayerStatusEffect, new EnemyActiveSkill_024(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S025_PlayerStatusEffect, new EnemyActiveSkill_025(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S026_PlayerMonsterEffect, new EnemyActiveSkill_026(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S027_PlayerMonsterEffect, new EnemyActiveSkill_027(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S028_PlayerOperateEffect, new EnemyActiveSkill_028(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S029_StoneChange, new EnemyActiveSkill_029(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S030_StoneGravityChange, new EnemyActiveSkill_030(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S031_StoneSticking, new EnemyActiveSkill_031(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S032_PlayerStatusEffect, new EnemyActiveSkill_032(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S033_StonePointingAttack, new EnemyActiveSkill_033(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S034_PlayerStatusEffect, new EnemyActiveSkill_034(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S035_PlayerStatusEffect, new EnemyActiveSkill_035(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S036_PlayerStatusEffect, new EnemyActiveSkill_036(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S037_PlayerOperateEffect, new EnemyActiveSkill_037(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S038_PlayerStatusEffect, new EnemyActiveSkill_038(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S039_PlayerStatusEffect, new EnemyActiveSkill_039(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S040_PlayerStatusEffect, new EnemyActiveSkill_040(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S041_PlayerStatusEffect, new EnemyActiveSkill_041(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S042_StoneBombBlock, new EnemyActiveSkill_042(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S043_PlayerStatusEffect, new EnemyActiveSkill_043(Events));
		dictionary.Add((int)EnemyActiveSkillBase.Kind.S044_StoneGravityChange, new EnemyActiveSkill_044(Events));

		m_EnemySkillDict = dictionary;

    	// The effect list starts empty; RegisterActiveSkill appends to it, and the Remove and
    	// Process methods shrink it.
    	m_EnemySkillList = new List<EnemyActiveSkillInfo>();
	}

	// スキル種類毎スキルベースインスタンス取得
	public EnemyActiveSkillBase FindSkillBase(int skillKindId){
		// An unregistered kind id returns null instead of throwing; RegisterActiveSkill then
		// returns early, and CheckSkillEnable, SimulateSkill and ExecSkill report false.
		EnemyActiveSkillBase skillBase = null;

		// 種類がロードされていなければ、基本は適用しない
		if (m_EnemySkillDict.ContainsKey(skillKindId)){
			skillBase = m_EnemySkillDict[skillKindId];
		}

		return skillBase;
	}

	//デストロイ時
	void OnDaseroy(){
		m_EnemySkillDict = null;
		m_EnemySkillList = null;
	}

	//	-------------------------------------------------------------------
	//	メンバー変数
	//	-------------------------------------------------------------------
	// イベントインスタンス
	public EnemyActiveSkillEventClass Events { get; set; }
    /// <summary>
    /// Maps a skill kind id to one shared handler instance; one handler serves every entry of its
    /// kind and gets per-entry data through the EnemyActiveSkillInfo passed to GetSkillMul.
    /// </summary>
    private Dictionary<int,EnemyActiveSkillBase> m_EnemySkillDict { get; set; }
    /// <summary>
    /// Live effects in registration order. Removal and turn processing walk it from the last index
    /// down, so RemoveAt does not shift entries that are still to be visited; the Get...Mul methods
    /// walk it forward and remove nothing.
    /// </summary>
    private List<EnemyActiveSkillInfo> m_EnemySkillList { get; set; }



    // 敵アクティブスキル情報追加情報
    private class EnemySkillIconInfo
    {
        /// <summary>
        /// Icon kind shown on the enemy; None means RegisterActiveSkill places no enemy icon for
        /// the skill.
        /// </summary>
        public WavEnemyManager.HealthStatusKind m_hsKind;
        /// <summary>
        /// Attribute index passed to HealthStatusSetIcon: args[1] - 1 for kinds 8 and 22 (args[1]
        /// of 3 gives 2), and -1 for every other kind.
        /// </summary>
        public int m_iconAttr;

        public EnemySkillIconInfo()
        {
            m_hsKind = WavEnemyManager.HealthStatusKind.None;
            m_iconAttr = -1;
        }
    }

    // 敵アクティブスキル情報追加情報取得
    EnemySkillIconInfo GetEnemySkillIconInfo(int kind_id, int[] args)
    {
        EnemySkillIconInfo eSkillIconInfo = null;
        WavEnemyManager.HealthStatusKind hsKind = WavEnemyManager.HealthStatusKind.None;
        int iconAttr = -1;

        // Maps a kind id to its enemy icon. Kinds 35, 36, 40 and 41, and any kind not listed, keep
        // None, because RegisterActiveSkill puts the icons for the first four on the player
        // instead.
        switch (kind_id)
        {
        // 攻撃力DOWN
        case 7:
            hsKind = WavEnemyManager.HealthStatusKind.DamageDown;   // 敵にアイコンを設置
            break;
        // 攻撃力値DOWN
        case 8:
            hsKind = WavEnemyManager.HealthStatusKind.DamageDown;
            // For kinds 8 and 22, args needs at least two elements, or args[1] throws
            // IndexOutOfRangeException.
            iconAttr = args[1] - 1;                                 // 敵にアイコンを設置
            break;
        // 攻撃力UP
        case 12:
            hsKind = WavEnemyManager.HealthStatusKind.AtkUp;        // 敵にアイコンを設置
            break;
        // 攻撃吸収
        case 22:
            hsKind = WavEnemyManager.HealthStatusKind.DamageDrain;
            iconAttr = args[1] - 1;                                 // 敵にアイコンを設置
            break;
        // 状態異常耐性
        case 23:
            hsKind = WavEnemyManager.HealthStatusKind.BlockAbnormal;// 敵にアイコンを設置
            break;
        // スキル貫通ターン減少
        case 24:
            hsKind = WavEnemyManager.HealthStatusKind.TurnShort;    // 敵にアイコンを設置
            break;
        // アイテム連結ノーチャージ
        case 25:
            // Kind 25 reuses the DamageDrain icon of kind 22 but keeps the attribute at -1.
            hsKind = WavEnemyManager.HealthStatusKind.DamageDrain;  // アイテム連結ノーチャージダメージ吸収
            break;
        // 攻撃力UP
        case 32:
            hsKind = WavEnemyManager.HealthStatusKind.AtkUp;        // 敵にアイコンを設置
            break;
        // カウンター無効
        case 34:
            hsKind = WavEnemyManager.HealthStatusKind.CounterAttack;    // 敵にアイコンを設置
            break;
        // アイテム攻撃力ダウン
        case 35:
            // プレイヤーに設置
            break;
        // ボム無効
        case 36:
            // プレイヤーに設置
            break;
        // カウンター無効
        case 39:
            hsKind = WavEnemyManager.HealthStatusKind.CounterAttack;    // 敵にアイコンを設置
            break;
        // チャージ無効
        case 40:
            // プレイヤーに設置
            break;
        // フィーバーゲージチャージ無効
        case 41:
            // プレイヤーに設置
            break;
        // スキル貫通ターン減少
        case 43:
            hsKind = WavEnemyManager.HealthStatusKind.TurnShort;    // 敵にアイコンを設置
            break;
        }

        // スキル情報設定
        eSkillIconInfo = new EnemySkillIconInfo();
        eSkillIconInfo.m_hsKind = hsKind;
        eSkillIconInfo.m_iconAttr = iconAttr;

        return eSkillIconInfo;
    }
	
	//	-------------------------------------------------------------------
	//	ファンクション
	//	-------------------------------------------------------------------
    /// <summary>
    /// 敵アクティブスキル情報クラス
    /// </summary>
	public class EnemyActiveSkillInfo
	{
        /// <summary>
        /// param has ten slots, and RegisterActiveSkill copies args into it index by index, so args
        /// can hold at most ten values.
        /// </summary>
        public EnemyActiveSkillInfo()
        {
            param = new int[10];
            turnCount = 0;
            enemyTurnCount = 0;
            playerIcons = new List<StagePlayerManager.PlayerStatusIcon>();               // アイコンリスト
        }
        int _enemyId;
        /// <summary>
        /// Each integer property here stores HeapEncryptionMasnager.HeapMask(value) and returns
        /// HeapMask of the stored field, so reads and writes must go through the properties, not
        /// the backing fields.
        /// </summary>
        public int enemyId
        {
            get { return HeapEncryptionMasnager.HeapMask(_enemyId); }
            set { _enemyId = HeapEncryptionMasnager.HeapMask(value); }
        }
        int _targetEnemyId;
        /// <summary>
        /// RegisterActiveSkill looks up the enemy icon with this id. The Get...Mul methods match an
        /// entry when this is -1 or equals the queried enemy.
        /// </summary>
        public int targetEnemyId    // 敵全体の場合は-1
        {
            get { return HeapEncryptionMasnager.HeapMask(_targetEnemyId); }
            set { _targetEnemyId = HeapEncryptionMasnager.HeapMask(value); }
        }
        int _skillKindId;
		public int skillKindId
		{
            get { return HeapEncryptionMasnager.HeapMask(_skillKindId); }
            set { _skillKindId = HeapEncryptionMasnager.HeapMask(value); }
		}
		/// <summary>
		/// Holds the registration args padded with zeros up to ten slots; the array is handed to
		/// the requirement constructor and copied on export.
		/// </summary>
		public int[] param{ get; set;}      // スキルパラメナンバー
		public EnemyActiveSkillBase m_activeSkill { get; set;}      // 発動しているスキル
		/// <summary>
		/// Chosen by kind id in RegisterActiveSkill. The Get...Mul methods call it before applying
		/// the skill and skip the entry when it returns false.
		/// </summary>
		public PlayerPassiveSkillRequirementBase m_requirement { get; set; }    // 発動し続ける条件
        int _turnCount;
		/// <summary>
		/// Counted down by ProcessEnemyActiveSkillTurnForEveryTurn. A value of 0 or below is never
		/// decremented, so an entry holding -1 stays until another removal path drops it.
		/// </summary>
		public int turnCount
		{
            get { return HeapEncryptionMasnager.HeapMask(_turnCount); }
            set { _turnCount = HeapEncryptionMasnager.HeapMask(value); }
		}
        int _enemyTurnCount;
        /// <summary>
        /// Counted down only by ProcessEnemyActiveSkillTurn for calls that match the entry's
        /// enemyId; RegisterActiveSkill fills it only on its -1 branch and otherwise sets 0.
        /// </summary>
        public int enemyTurnCount
        {
            get { return HeapEncryptionMasnager.HeapMask(_enemyTurnCount); }
            set { _enemyTurnCount = HeapEncryptionMasnager.HeapMask(value); }
        }
        /// <summary>
        /// Handles returned by StagePlayerManager.RegistStatusIcon. RemoveActiveSkill gives each
        /// one back to RemoveStatusIcon, and the turn methods pass each one to UpdateStatusIcon.
        /// </summary>
        public List<StagePlayerManager.PlayerStatusIcon> playerIcons { get; set; }  // プレイヤーに設置したアイコン
	}


    /// <summary>
    /// 敵アクティブスキルを登録する
    /// </summary>
    /// <param name="enemyId">発動敵ユニット番号</param>
    /// <param name="targetEnemyId">効果対象敵ユニット番号(-1の場合は敵全体)</param>
    /// <param name="kind_id">スキル種類(ActiveSkillDatabase.json)</param>
    /// <param name="args">効果を規定するための整数引数。(ActiveSkillDatabase.json)</param>
    /// <param name="nTurnCount">有効ターン残ターン数(-1は永続効果)</param>
	public void RegisterActiveSkill(int enemyId, int targetEnemyId, int kind_id, int[] args, int nTurnCount){

		// Kinds absent from the handler table are ignored entirely: no overlay removal, no entry
		// and no icons.
		EnemyActiveSkillBase playerActiveSkill = FindSkillBase(kind_id);
		if (playerActiveSkill == null){
			return;
		}

        // 上書きするスキルを削除する
        RemoveOverlaySkills(enemyId, kind_id);

		// アクティブスキル情報に統合して追加
		EnemyActiveSkillInfo asd = new EnemyActiveSkillInfo();
        asd.enemyId = enemyId;
        asd.targetEnemyId = targetEnemyId;
		asd.skillKindId = kind_id;
        // args must be non-null because its Length is read; shorter arrays leave the remaining
        // param slots at 0.
        for (int i = 0; i < args.Length; i++)
        {
            asd.param[i] = args[i];
        }

		PlayerPassiveSkillRequirementBase r = null;

		// Picks the requirement class that later decides whether the entry applies. Kinds 7, 12,
		// 23, 24, 32, 34 to 36, 39 to 41 and 43 share one class, 8 and 22 share another, 25 has
		// its own, and any other kind gets the default. Each class receives the caster's enemyId
		// and the param array.
		switch (asd.skillKindId){
		// 敵状態異常耐性
		case 23:
        // 敵スキル貫通ターン減少
        case 24:
		// 敵攻撃力UP
		case 32:
		// 敵カウンター無効
		case 34:
		// 敵アイテム攻撃力ダウン
		case 35:
		// 敵ボム無効
		case 36:
        // 敵カウンター無効
        case 39:
		// 敵チャージ無効
		case 40:
		// 敵フィーバーゲージチャージ無効
		case 41:
        // 敵スキル貫通ターン減少
        case 43:
        // 敵攻撃力ダウン
        case 7:
        // 敵攻撃力UP
        case 12:
			r = new PlayerPassiveSkillRequirement_002000(asd.enemyId, asd.param);
			break;
        // 敵攻撃吸収
        case 22:
        // 敵防御力ダウン
        case 8:
            r = new PlayerPassiveSkillRequirement_005001_2(asd.enemyId, asd.param);
            break;
        // 敵アイテム連結ノーチャージダメージ吸収
        case 25:
            r = new PlayerPassiveSkillRequirement_005007_2(asd.enemyId, asd.param);
            break;
		default:
			r = new PlayerPassiveSkillRequirement_000000(asd.enemyId, asd.param);
			break;
		}

		// The handler stored here is the shared instance from the table, not a copy for this
		// entry.
		asd.m_activeSkill = playerActiveSkill;
		asd.m_requirement = r;

        WavEnemyManager.TurnTimeKind nTurnTimeKind;
        // The listed kinds and any other kind take the default branch, which puts the count in
        // turnCount. The -1 label puts it in enemyTurnCount instead. nTurnTimeKind is used only
        // for the enemy icon below.
        switch (asd.skillKindId)
        {
        case 35:                                     // 敵アクティブスキル(アイテム攻撃力ダウン)
        case 36:                                     // 敵アクティブスキル(ボム無効)
        case 39:                                     // 敵アクティブスキル(カウンター無効)
        case 40:                                     // 敵アクティブスキル(スキルチャージ無効)
        case 41:                                     // 敵アクティブスキル(フィーバーゲージチャージ無効)
        default:
			// ターン情報設定
			asd.turnCount = nTurnCount;
			asd.enemyTurnCount = 0;
            nTurnTimeKind = WavEnemyManager.TurnTimeKind.WorldTime; // プレイヤーターン進行　※敵を攻撃しないとターンが進まない
            break;
        case -1:                                 // 敵ターン進行　※敵を倒してもターンが進む
            // ターン情報設定
			asd.turnCount = 0;
			asd.enemyTurnCount = nTurnCount;
            nTurnTimeKind = WavEnemyManager.TurnTimeKind.EnemyTime;
            break;
        }

        // 敵アクティブスキル情報追加
        m_EnemySkillList.Add(asd);


        // 敵にアイコンを設置
        WavEnemyManager.HealthStatusKind icon_hsKind;
        int icon_attr;
        // Reads the raw args rather than param, so args[1] must exist for kinds 8 and 22.
        EnemySkillIconInfo eSkillIconInfo = GetEnemySkillIconInfo(kind_id, args);
        icon_hsKind = eSkillIconInfo.m_hsKind;
        icon_attr = eSkillIconInfo.m_iconAttr;

		// When GetEnemyStatus returns null, only the icon is skipped; the entry has already been
		// added to the list.
		if (icon_hsKind != WavEnemyManager.HealthStatusKind.None){
			WavEnemyManager.EnemyStatus eStatus = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(targetEnemyId);
			if (eStatus != null){
				// The icon gets the full nTurnCount, whichever counter field the entry uses.
				eStatus.HealthStatusSetIcon(icon_hsKind, nTurnCount, icon_attr, nTurnTimeKind);
			}
		}


        // プレイヤーにアイコンを設置
        StageHealthStatusIconFactory.IconKind ikPlayer = StageHealthStatusIconFactory.IconKind.None;
		// Only kinds 35, 36, 40 and 41 place a player icon. Its handle is kept in playerIcons so
		// that removal and turn updates can reach it.
		switch (asd.skillKindId){
		// 敵アイテム攻撃力ダウン
		case 35:
			ikPlayer = StageHealthStatusIconFactory.IconKind.AttackDown;
			break;
		// 敵ボム無効
		case 36:
			ikPlayer = StageHealthStatusIconFactory.IconKind.DisableBomb;
			break;
		// 敵チャージ無効
		case 40:
			ikPlayer = StageHealthStatusIconFactory.IconKind.DisableSkillPoint;
			break;
		// 敵フィーバーゲージチャージ無効
		case 41:
			ikPlayer = StageHealthStatusIconFactory.IconKind.DisableFeverPoint;
			break;
		}

		if (ikPlayer != StageHealthStatusIconFactory.IconKind.None){
			asd.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(ikPlayer, nTurnCount));
		}
	}
	
    /// <summary>
    /// 敵アクティブスキルを削除する
    /// </summary>
    /// <param name="targetEnemyId">効果対象敵ユニット番号(-1の場合は敵全体)</param>
    /// <param name="listIdx">アクティブスキルリスト位置</param>
	public void RemoveActiveSkill(int targetEnemyId, int listIdx){
		int idx = listIdx;
		// Out-of-range indexes are ignored, so the loops that call this method need no bounds
		// check of their own.
		if (0 <= idx && idx < m_EnemySkillList.Count){
			EnemyActiveSkillInfo asd = m_EnemySkillList[idx];

            // 敵アイコン
            if (targetEnemyId != -1)
            {
                // This block runs only for an entry aimed at a single enemy; with -1 no enemy icon
                // is touched.
                WavEnemyManager.HealthStatusKind icon_hsKind;
                int icon_attr;
                // Recomputes the icon kind from the stored kind id and param rather than storing
                // it, so the mapping used at registration decides what is cleared.
                EnemySkillIconInfo eSkillIconInfo = GetEnemySkillIconInfo(asd.skillKindId, asd.param);
                icon_hsKind = eSkillIconInfo.m_hsKind;
                icon_attr = eSkillIconInfo.m_iconAttr;

                WavEnemyManager.EnemyStatus eStatus = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(targetEnemyId);
                eStatus.HealthStatusClear(icon_hsKind);
            }

            // プレイヤーアイコン
			for (int i = 0;i < asd.playerIcons.Count; i++){
				// Player icons are released before the entry is dropped. The handle list is
				// cleared too, so the info object keeps no stale handles while a caller's loop
				// variable still refers to it.
				AbstractManager<StagePlayerManager>.GetInstance().RemoveStatusIcon(asd.playerIcons[i]);
			}
			asd.playerIcons.Clear();

			// RemoveAt shifts later entries down by one, which is why every caller here iterates
			// from the end.
			m_EnemySkillList.RemoveAt(idx);
		}
	}

    /// <summary>
    /// アクティブスキルを種別削除する
    /// </summary>
    /// <param name="targetEnemyId">効果対象敵ユニット番号(-1の場合は敵全体)</param>
    /// <param name="kind_id">スキル種類(ActiveSkillDatabase.json)</param>
    public void RemoveActiveSkillsByKind(int targetEnemyId, int kind_id)
    {
        int cntEnemySkill = m_EnemySkillList.Count;
        // Walks backwards so that removing index p leaves lower indexes unchanged. A targetEnemyId
        // of -1 matches every entry of the kind; otherwise only entries whose own target equals it
        // match. For example, with entries [kind 12 on enemy 2, kind 32 on enemy 2, kind 12 on
        // enemy 3], the call (2, 12) removes only the first.
        for (int p = cntEnemySkill - 1; p >= 0; p--)
        {
            EnemyActiveSkillInfo asd = m_EnemySkillList[p];
            if (targetEnemyId == -1 || asd.targetEnemyId == targetEnemyId)
            {
                if (asd.skillKindId == kind_id)
                {
                    // Passes the entry's own target, so an entry aimed at all enemies (-1) is
                    // removed without clearing an enemy icon.
                    RemoveActiveSkill(asd.targetEnemyId, p);
                }
            }
        }
    }

    /// <summary>
    /// 敵アクティブスキルを上書きする必要があるスキル削除処理
    /// </summary>
    /// <param name="enemyId">発動敵ユニット番号</param>
    /// <param name="kind_id">スキル種類(ActiveSkillDatabase.json)</param>
    void RemoveOverlaySkills(int enemyId, int kind_id)
    {
        // Runs before the new entry is added, so these kinds replace earlier effects instead of
        // stacking with them. The calls go through the singleton's GetInstance rather than this
        // object.
        switch (kind_id)
        {
        // アイテム攻撃力ダウン
        case 35:
            // Kind 35 removes player active skills of kinds 17, 18, 19, 48 and 54, plus every
            // existing enemy kind-35 entry whatever its target.
            AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(17);
            AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(18);
            AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(19);
            AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(48);
            AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(54);

            AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(-1, 35);
            break;
        // 敵攻撃力UP
        case 32:
        // 敵攻撃力UP
        case 12:
            // スキル種類が12・32の既存スキルを削除する
            AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(enemyId, 12);
            // Kinds 12 and 32 replace each other: registering either one removes both kinds. The
            // caster id passed in is compared with each entry's targetEnemyId.
            AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(enemyId, 32);
            break;
        // 敵攻撃力ダウン
        case 7:
        // 敵防御力ダウン
        case 8:
            // 全ての敵防御力ダウンを解除
            WavEnemyManager.HealthStatusKind icon_hsKind = WavEnemyManager.HealthStatusKind.DefDown;
            // Clears DefDown on living enemies that carry it, then removes kind 7 and kind 8
            // entries matched the same way as above.
            AbstractManager<EnemyActiveSkillManager>.GetInstance().HealthStatusClearForAllEnemies(icon_hsKind);
            AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(enemyId, 7);
            AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(enemyId, 8);
            break;
        // 敵フィーバーゲージチャージ無効
        case 41:
            // Kind 41 removes player kind-28 skills and every existing enemy kind-41 entry.
            AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(28);
            AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(-1, 41);
            break;
        }
    }

    /// <summary>
    /// 敵全体の敵状態を削除する
    /// </summary>
    /// <param name="kind">削除するパラメータの種類</param>
    public void HealthStatusClearForAllEnemies(WavEnemyManager.HealthStatusKind kind)
    {
        // GetEnemyCount is read again on each pass. Dead enemies are skipped, and
        // HealthStatusClear runs only where HealthStatusCheck reports the status present.
        for (int i = 0; i < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount(); i++)
        {
            WavEnemyManager.EnemyStatus enemyStatus = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i);
            if (enemyStatus.IsDead() == false && enemyStatus.HealthStatusCheck(kind) == true)
            {
                enemyStatus.HealthStatusClear(kind);
            }
        }
    }

	/// <summary>
	/// シャットダウン処理
	/// </summary>
	public void ShutdownForStageEnd(){
		
		for (int i = 0; i < m_EnemySkillList.Count; i++)
		{
		}

		// Empties the list directly; the icons registered for these entries are not removed by
		// this call.
		m_EnemySkillList.Clear();
	}

    /// <summary>
    /// 敵アクティブスキルのエンドターンが来た際の処理
    /// </summary>
    public void ProcessEnemyActiveSkillTurnForEveryTurn()
    {
        int cntEnemySkillList = m_EnemySkillList.Count;

        // Only entries with turnCount above 0 tick. For example, turnCount 2 becomes 1 and the
        // player icons are updated to 1; on the next call it becomes 0 and the entry is removed.
        // Entries holding 0 or -1 are left alone.
        for (int i = cntEnemySkillList - 1; i >= 0; i--)
        {
            EnemyActiveSkillInfo asi = m_EnemySkillList[i];

            // ターンを減少する
            if (asi.turnCount > 0) {
                asi.turnCount--;

                // 終了しているので削除する
                if (asi.turnCount <= 0)
                {
					// Removal uses the entry's own target, so for a -1 target only player icons
					// are released.
					RemoveActiveSkill(asi.targetEnemyId, i);
                }
                else
                {
                    for (int j = 0; j < asi.playerIcons.Count; j++)
                    {
                        AbstractManager<StagePlayerManager>.GetInstance().UpdateStatusIcon(asi.playerIcons[j], asi.turnCount);
                    }

                }
            }
        }
    }

    /// <summary>
    /// 敵アクティブスキルの残スキルターン数を更新する
    /// </summary>
    /// <param name="enemyId">敵ユニット番号</param>
	public void ProcessEnemyActiveSkillTurn(int enemyId){

		int cntEnemySkillList = m_EnemySkillList.Count;
		
		// Ticks enemyTurnCount only for entries whose caster enemyId matches the argument, with
		// the same reverse walk and removal at zero as the per-turn method.
		for (int i = cntEnemySkillList - 1; i >= 0; i--){
			EnemyActiveSkillInfo asi = m_EnemySkillList[i];

            if (enemyId == asi.enemyId)
            {
				// ターンを減少する
                if (asi.enemyTurnCount > 0)
                {
					asi.enemyTurnCount--;
                    
					// 終了しているので削除する
					if (asi.enemyTurnCount <= 0){
						RemoveActiveSkill(asi.targetEnemyId, i);
					} else {
                        for (int j = 0; j < asi.playerIcons.Count; j++)
                        {
                            AbstractManager<StagePlayerManager>.GetInstance().UpdateStatusIcon(asi.playerIcons[j], asi.turnCount);
                        }
                    } 
                }
			}
		}
	}

    /// <summary>
    /// 敵アクティブスキル削除
    /// </summary>
    public void RemoveActiveSkillByTargetEnemy(int targetEnemyId)
    {
        int cntEnemySkillList = m_EnemySkillList.Count;

        // Removes each entry aimed exactly at targetEnemyId. Entries aimed at all enemies (-1)
        // stay unless -1 itself is passed.
        for (int i = cntEnemySkillList - 1; i >= 0; i--)
        {
            EnemyActiveSkillInfo asi = m_EnemySkillList[i];
            if (targetEnemyId == asi.targetEnemyId)
            {
                RemoveActiveSkill(asi.targetEnemyId, i);
            }
        }
    }

    /// <summary>
    /// 敵の敵アクティブスキルを取得する
    /// </summary>
    /// <param name="targetEnemyId">敵ユニット番号</param>
    public SkillAffectResult.SkillResult GetEnemyActiveSkillMul(int targetEnemyId, Handler Finish)
    {
        // Starts from a SkillResult as its constructor sets it up; each entry that passes its
        // requirement is folded into it.
        SkillAffectResult.SkillResult skr = new SkillAffectResult.SkillResult();

        int cntEnemySkillList = m_EnemySkillList.Count;

        for (int i = 0; i < cntEnemySkillList; i++)
        {
            bool bCheckRequirement = false;
            EnemyActiveSkillInfo asi = m_EnemySkillList[i];

            // 敵全体・敵個別チェック
            if (asi.targetEnemyId == -1 || targetEnemyId == asi.targetEnemyId)
            { 
                EnemyActiveSkillBase sb = asi.m_activeSkill;
			    PlayerPassiveSkillRequirementBase r = asi.m_requirement;

				//--- チェック
                // 適用クラス確認
                if (sb != null)
                {
                    // The status comes from the queried enemy, not the caster, so the requirement
                    // is tested against the enemy that receives the effect.
                    WavEnemyManager.EnemyStatus eStatus = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(targetEnemyId);
				    bCheckRequirement = r.CheckRequirementEnemyUnit(eStatus);
				    if (bCheckRequirement){
                        SkillAffectResult.SkillResult psr = sb.GetSkillMul(asi);
                        // Multipliers combine by product, flags by OR, and counts and ratios by
                        // sum. For example, atkMul values of 1.5 and 2.0 give 3.0 from a start of
                        // 1.
                        skr.atkMul *= psr.atkMul;
                        skr.recMul *= psr.recMul;
                        skr.mhpMul *= psr.mhpMul;
                        skr.gppMul *= psr.gppMul;
                        skr.damageReduceMul *= psr.damageReduceMul;
                        skr.bombMul *= psr.bombMul;
                        skr.coinMul *= psr.coinMul;
                        skr.bUndead |= psr.bUndead;
                        skr.nBombRangeUp += psr.nBombRangeUp;
                        skr.recRatio += psr.recRatio;
                        skr.recRatioByDamage += psr.recRatioByDamage;
                        skr.startSkillTurn += psr.startSkillTurn;
                        skr.aRejectStatusBits |= psr.aRejectStatusBits;
                        skr.enemyActionTurnMinus += psr.enemyActionTurnMinus;
                        // Overwritten rather than combined, so the last matching entry in list
                        // order sets enemyActionTurnMax.
                        skr.enemyActionTurnMax = psr.enemyActionTurnMax;

                        skr.bRecAtAttack |= psr.bRecAtAttack;
                        skr.epAtkMul *= psr.epAtkMul;

                        skr.epBombDisable |= psr.epBombDisable;                                 // 敵ボムスキル無効
                        skr.epActiveSkillChargeDisable |= psr.epActiveSkillChargeDisable;       // 敵アクティブスキルチャージ無効
                        skr.epFeverSkillChargeDisable |= psr.epFeverSkillChargeDisable;         // 敵フィーバーゲージチャージ無効
                        skr.epAtkMulAtDamage += psr.epAtkMulAtDamage;                           // 敵ダメージ時攻撃力
                        skr.epAtkAtDamage += psr.epAtkAtDamage;                                 // 敵ダメージ時攻撃力

                        // Set only when at least one entry passed its requirement, so callers can
                        // tell a result that was never touched.
                        skr.bEffective = true;
                    }
                }
            }
        }
        return skr;
    }

    /// <summary>
    /// 敵の敵アクティブスキル(対プレイヤー攻撃)を取得する
    /// </summary>
    /// <param name="targetEnemyId">敵ユニット番号</param>
    /// <param name="atkAttr">プレイヤー攻撃時属性</param>
    public SkillAffectResult.SkillResult GetEnemyActiveSkillMulForPlayerAttack(int targetEnemyId, int atkAttr, Handler Finish)
    {
        // Uses the same entry filtering as GetEnemyActiveSkillMul.
        SkillAffectResult.SkillResult skr = new SkillAffectResult.SkillResult();

        int cntEnemySkillList = m_EnemySkillList.Count;

        for (int i = 0; i < cntEnemySkillList; i++)
        {
            bool bCheckRequirement = false;
            EnemyActiveSkillInfo asi = m_EnemySkillList[i];

            // 敵全体・敵個別チェック
            if (asi.targetEnemyId == -1 || targetEnemyId == asi.targetEnemyId)
            {
                EnemyActiveSkillBase sb = asi.m_activeSkill;
                PlayerPassiveSkillRequirementBase r = asi.m_requirement;

                //--- チェック
                // 適用クラス確認
                if (sb != null)
                {
                    WavEnemyManager.EnemyStatus eStatus = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(targetEnemyId);
                    // The requirement is tested with the player's attack attribute. Only damage
                    // reduction, undead, recovery at attack and epAtkMul are folded in; the other
                    // fields of the handler's result are dropped.
                    bCheckRequirement = r.CheckRequirementVsPlayer(eStatus, atkAttr);
                    if (bCheckRequirement)
                    {
                        SkillAffectResult.SkillResult psr = sb.GetSkillMul(asi);
                        skr.damageReduceMul *= psr.damageReduceMul;
                        skr.bUndead |= psr.bUndead;

                        skr.bRecAtAttack |= psr.bRecAtAttack;
                        skr.epAtkMul *= psr.epAtkMul;

                        skr.bEffective = true;
                    }
                }
            }
        }
        return skr;
    }


    /// <summary>
    /// 敵の敵アクティブスキル(対プレイヤー攻撃後)を取得する
    /// </summary>
    /// <param name="targetEnemyId">敵ユニット番号</param>
    /// <param name="linkedDrops">プレイヤー攻撃時の連結ドロップ</param>
    public SkillAffectResult.SkillResult GetEnemyActiveSkillMulForPlayerAttackAfter(int targetEnemyId, TouchColliderInfo[] linkedDrops, Handler Finish)
    {
        SkillAffectResult.SkillResult skr = new SkillAffectResult.SkillResult();

        int cntEnemySkillList = m_EnemySkillList.Count;

        for (int i = 0; i < cntEnemySkillList; i++)
        {
            bool bCheckRequirement = false;
            EnemyActiveSkillInfo asi = m_EnemySkillList[i];

            // 敵全体・敵個別チェック
            if (asi.targetEnemyId == -1 || targetEnemyId == asi.targetEnemyId)
            {
                EnemyActiveSkillBase sb = asi.m_activeSkill;
                PlayerPassiveSkillRequirementBase r = asi.m_requirement;

                //--- チェック
                // 適用クラス確認
                if (sb != null)
                {
                    WavEnemyManager.EnemyStatus eStatus = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(targetEnemyId);
                    // Tested against the linked drops of the finished attack. Only bRecAtAttack
                    // and epAtkMul are taken from the handler's result.
                    bCheckRequirement = r.CheckRequirementVsPlayerAfter(eStatus, linkedDrops);
                    if (bCheckRequirement)
                    {
                        SkillAffectResult.SkillResult psr = sb.GetSkillMul(asi);
                        skr.bRecAtAttack |= psr.bRecAtAttack;
                        skr.epAtkMul *= psr.epAtkMul;

                        skr.bEffective = true;
                    }
                }
            }
        }
        return skr;
    }


    /// <summary>
	/// 敵アクティブスキルが発動可能か
	/// </summary>
	public bool CheckSkillEnable(int enemyId, int skillId){
		bool	bRet = false;

		// スキル情報取り出し
		EnemyActiveSkillData sd = FindSkillData(skillId);
		// FindSkillData never returns null, because an unknown id yields a placeholder with kind
		// id 0. The result then depends on the handler registered under 0, if there is one.
		if (sd != null) {

			EnemyActiveSkillBase sb = FindSkillBase(sd.kind_id);
			if (sb != null) {
				// Passes the skill's master args; a placeholder's args array is empty.
				bRet = sb.CheckSkillEnable(enemyId, sd.args);
			}
		}
		return bRet;
	}

	/// <summary>
	/// 敵アクティブスキルをシミュレートする(TextUpdateだけ行う)
	/// </summary>
	public bool SimulateSkill(int enemyId, int skillId, Handler Finish){
		bool	bRet = false;

		// スキル情報取り出し
		EnemyActiveSkillData sd = FindSkillData(skillId);
		if (sd != null) {
			
			EnemyActiveSkillBase sb = FindSkillBase(sd.kind_id);
			if (sb != null) {
				// Uses the same lookup as CheckSkillEnable. This call gets args only, while
				// ExecSkill passes the whole data object, including effName.
				bRet = sb.SimulateSkill(enemyId, sd.args, Finish);
			}
        }
        return bRet;
    }

	/// <summary>
	/// 敵アクティブスキルを実行する
	/// </summary>
	public bool ExecSkill(int enemyId, int skillId, Handler Finish){
		bool	bRet = false;

		// スキル情報取り出し
		EnemyActiveSkillData sd = FindSkillData(skillId);
		if (sd != null) {

			EnemyActiveSkillBase sb = FindSkillBase(sd.kind_id);
			if (sb != null) {
				bRet = sb.ExecSkill(enemyId, sd, Finish);
			}
        }
		return bRet;
	}


	// スキルデータ取り出し
	public EnemyActiveSkillData FindSkillData(int skillId){
		EnemyActiveSkillData	sd = null;

		// スキルIＤ(マスターデータ)
		EnemyActiveSkillMasters[] masters = MasterDataManager.GetInstance().GetEnemyActiveSkillMasters();
		if (masters != null) {
			// Scans the whole master array without stopping at a match, so when Ids repeat, the
			// last matching row wins.
			for (int i = 0; i < masters.Length; ++i) {
				if (skillId == masters[i].Id) {
					EnemyActiveSkillMasters	esm = masters[i];
					
					// データ作成
					sd = new EnemyActiveSkillData(esm);
				}
			}
        } else {
            // スキルID不正
            string error_text = "（"+ skillId.ToString("000") + " マスターデータが存在しません）";
            // When master data is not loaded, returns a placeholder with a fixed id, kind id 0,
            // and a message that embeds the id zero-padded to three digits (skillId 7 gives
            // "007").
            sd = new EnemyActiveSkillData(997, error_text, 0);
        }

        // スキルID不正
        if (sd == null) {
            // Reached when master data exists but no row has this Id; returns the same kind of
            // placeholder with a different fixed id.
            string error_text = "（" + skillId.ToString("000") + " スキルＩＤエラー）";
            sd = new EnemyActiveSkillData(999, error_text, 0);
        }

        return sd;
	}

	/// <summary>
	/// 敵アクティブスキル状態をエクスポートする
	/// </summary>
	public ExportEnemyActiveSkillInfo[] ExportEnemySkills(){
		// Each entry is copied into a plain export object; param is copied element by element, so
		// later changes to a live entry do not alter the snapshot.
		List<ExportEnemyActiveSkillInfo> res = new List<ExportEnemyActiveSkillInfo>();

		for (int i = 0; i < m_EnemySkillList.Count; i++){
			EnemyActiveSkillInfo asi = m_EnemySkillList[i];

			ExportEnemyActiveSkillInfo sr = new ExportEnemyActiveSkillInfo();
			
			sr.enemyId = asi.enemyId;
			sr.targetEnemyId = asi.targetEnemyId;
			sr.skillKindId = asi.skillKindId;
			sr.param = new int[asi.param.Length];
			for (int k = 0; k < asi.param.Length; k++){
				sr.param[k] = asi.param[k];
			}

            // Only one turn count is exported: enemyTurnCount when it is nonzero, otherwise
            // turnCount. On import, RegisterActiveSkill places it again by kind, so for any kind
            // other than -1 a saved enemyTurnCount of 3 comes back as turnCount 3.
            if (asi.enemyTurnCount != 0)
            {
                sr.turnCount = asi.enemyTurnCount;
            }
            else
            {
                sr.turnCount = asi.turnCount;
            }

			res.Add(sr);
		}

		return res.ToArray();
	}

	/// <summary>
	/// 敵アクティブスキル状態をインポートする
	/// </summary>
	public void ImportEnemySkills(ExportEnemyActiveSkillInfo[] ExEnemySkillInfos){

		// Null input is ignored, and the current list is not cleared first.
		if (ExEnemySkillInfos != null) {

			for (int i = 0; i < ExEnemySkillInfos.Length; i++)
			{
				// Each saved entry goes through RegisterActiveSkill, so overlay removal runs and
				// icons are placed again. A later kind-35 or kind-41 entry therefore drops earlier
				// imported entries of its kind.
				ExportEnemyActiveSkillInfo sr = ExEnemySkillInfos[i];

				// スキル情報を加工
				RegisterActiveSkill(sr.enemyId, sr.targetEnemyId, sr.skillKindId, sr.param, sr.turnCount);
			}
		}
	}
}

/// <summary>
/// EnemyActiveSkillイベント用クラス
/// </summary>
public class EnemyActiveSkillEventClass {
	// ドロップ盤面作成のイベント
	private HandlerSetStoneMap SetDropMap;

	/// <summary>
	/// Leaves SetDropMap at its default of null.
	/// </summary>
	public EnemyActiveSkillEventClass(){
	}
}

/// <summary>
/// ActiveSkill用DataClass
/// </summary>
public class EnemyActiveSkillData {
    int _id;
	/// <summary>
	/// id and kind_id store HeapMask of the value and return HeapMask of the field, like the
	/// properties of EnemyActiveSkillInfo.
	/// </summary>
	public int id{
        get { return HeapEncryptionMasnager.HeapMask(_id); }
        set { _id = HeapEncryptionMasnager.HeapMask(value); }
    }
	public string name{ get; set;	}
    int _kind_id;
	public int kind_id{
        get { return HeapEncryptionMasnager.HeapMask(_kind_id); }
        set { _kind_id = HeapEncryptionMasnager.HeapMask(value); }
    }
	public int[] args{ get; set;}
	public string effName{get; set;}
	
    // masterデータから作る
	public EnemyActiveSkillData(EnemyActiveSkillMasters easmd){
		// Copies a master row; args[0] through args[8] take Args01 through Args09 in order.
		id = easmd.Id;
		// String.Copy gives name its own string instance and throws ArgumentNullException if the
		// master Name is null.
		name = String.Copy(easmd.Name);
		kind_id = easmd.KindId;
        args = new int[9];
        args[0] = easmd.Args01;
        args[1] = easmd.Args02;
        args[2] = easmd.Args03;
        args[3] = easmd.Args04;
        args[4] = easmd.Args05;
        args[5] = easmd.Args06;
        args[6] = easmd.Args07;
        args[7] = easmd.Args08;
        args[8] = easmd.Args09;
        effName = easmd.EffName;
	}
	
	// ダミーのデータを作る
	public EnemyActiveSkillData(int Id, string Name, int Kind_id){
		// FindSkillData uses this constructor for its placeholders. args is empty and effName
		// stays null, so any handler that indexes args would throw IndexOutOfRangeException.
		id = Id;
		name = Name;
		kind_id = Kind_id;
		args = new int[0];
	}

    public EnemyActiveSkillData()
    {
		// The parameterless form gives ten zeroed args and leaves name and effName null.
		args = new int[10];
	}
}

/// <summary>
/// プレイヤースキルの基本クラス
/// </summary>
public abstract class PlayerActiveSkillBase {
	/// <summary>
	/// プレイヤーのアクティブ・スキルID
	/// </summary>
	public enum PlayerActiveSkillID : int {
		None		= 0,		// なし（アクティブ・スキルID検索用）
	}

	// 必要引数
	protected List<int>									mIntegerArgs;

	// イベントインスタンス
	protected PlayerActiveSkillEventClass Events;

	/// <summary>
	/// PlayerActiveSkillID declares only None, and both subclasses below return it.
	/// </summary>
	abstract public int ID{ get; }

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public PlayerActiveSkillBase(PlayerActiveSkillEventClass events){
		// mIntegerArgs starts empty; Initialize reads from it, so it must be filled before
		// Initialize is called.
		Events = events;
		mIntegerArgs = new List<int>();
	}

	/// <summary>
	/// アクティブ挙動パラメータ
	/// </summary>
	public List<int> IntegerArgs{
		get { return mIntegerArgs; }
	}

	/// <summary>
	/// パラメータバイナリ取り出し
	/// </summary>
	public virtual int Read(byte[] buffer, int offset){
		// The base version consumes no bytes and returns 0.
		return 0;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public virtual void Initialize(){
		
		// Reads the layout [action id, count n, n values]. For example, the list {5, 2, 10, 20}
		// gives action 5 and argsSkill {10, 20}. A list shorter than 2 + n throws
		// ArgumentOutOfRangeException.
		int IntegerIndex = 0;	// 整数リスト使用位置

		// 識別ＩＤ（個別処理する時の識別に使用）
		int action = IntegerArgs[IntegerIndex];
		++IntegerIndex;

		// INT引数ジェネレータ（配列引数取り出し）
		int[] argsSkill = new int[IntegerArgs[IntegerIndex]];
		++IntegerIndex;
		for (int i = 0; i < argsSkill.Length; ++i) {
			argsSkill[i] = IntegerArgs[IntegerIndex];
			++IntegerIndex;
		}
	}

	/// <summary>
	/// スキル発動可能かを検索
	/// </summary>
	public virtual bool CheckSkillEnable(int unitIdx, int[] args){
		// The base answer is false; subclasses override it to allow firing.
		bool bRet = false;

		return bRet;
	}

	/// <summary>
	/// スキルを実行
	/// </summary>
	public virtual bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish){
		// The base ExecSkill does nothing and reports false.
		bool	bRet = false;

		return bRet;
	}

	/// <summary>
	/// スキル倍率取得
	/// </summary>
	public virtual SkillAffectResult.SkillResult GetSkillMul(PlayerActiveSkillManager.PlayerActiveSkillInfo pasi){
		// Returns the SkillResult exactly as its constructor creates it.
		SkillAffectResult.SkillResult skr = new SkillAffectResult.SkillResult();

		return skr;
	}
}

public class PlayerActiveSkill_000 : PlayerActiveSkillBase {

	public PlayerActiveSkill_000(PlayerActiveSkillEventClass events) : base(events){
	}

	public override int ID{ get { return (int)PlayerActiveSkillID.None; } }
}

public class PlayerActiveSkill_001 : PlayerActiveSkillBase {
	
	public PlayerActiveSkill_001(PlayerActiveSkillEventClass events) : base(events){
	}

	public override int ID{ get { return (int)PlayerActiveSkillID.None; } }

	/// <summary>
	/// スキル発動可能かを検索
	/// </summary>
	public override bool CheckSkillEnable(int unitIdx, int[] args){
		// Always reports usable, whatever the unit or the args.
		bool bRet = true;

		return bRet;
	}

	/// <summary>
	/// スキルを実行
	/// </summary>
	public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish){
		bool	bRet = true;

        // Always aims at enemy index 0, both for the attack-power adjustment and for the attack
        // call.
        int targetEnemyIdx = 0;

		// 攻撃力 % ＋属性による補正を行わない直接攻撃
		int nAtk, nAttrIdx;
		StagePlayerMonsterManager.MonsterStatus mStatus = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(unitIdx);
		// Damage is unit atk × args[0] / 100; for example, atk 1200 with args[0] = 150 gives
		// 1800.0. The attack-power skills of StagePlayerManager adjust it next, and Math.Round
		// with its default to-even midpoint rule (2.5 becomes 2) turns it into an int.
		float rAtk = mStatus.mainParam.atk * (float)asd.args[0] / 100.0f;
        rAtk = AbstractManager<StagePlayerManager>.GetInstance().AffectPlayerAttackPowerSkills(rAtk, unitIdx, targetEnemyIdx, false);
		nAtk = (int)Math.Round(rAtk);
		// args[1] is a one-based attribute number, so 1 becomes index 0.
		nAttrIdx = asd.args[1] - 1;

		// Returns whatever the executor returns, and Finish is passed through to it unchanged.
		bRet = AbstractManager<SkillExecutorManager>.GetInstance().PlayerUnitAttacksEnemies_SpendSkill(unitIdx, targetEnemyIdx, nAtk, nAttrIdx, false, 1, asd.effName, Finish, -1, false);

		return bRet;
	}
}

public class PlayerActiveSkill_002 : PlayerActiveSkillBase {
	
	public PlayerActiveSkill_002(PlayerActiveSkillEventClass events) : base(events){
	}

	public override int ID{ get { return (int)PlayerActiveSkillID.None; } }

	/// <summary>
	/// スキル発動可能かを検索
	/// </summary>
	public override bool CheckSkillEnable(int unitIdx, int[] args){
		bool bRet = true;

		return bRet;
	}

	/// <summary>
	/// スキルを実行
	/// </summary>
	public override bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish){
		bool	bRet = true;

        int targetEnemyIdx = 0;

		// 属性による補正を行わない固定値の直接攻撃
		int nAtk, nAttrIdx;
		// Damage is args[0] itself, with no unit stats or attack-power skills applied; rounding a
		// whole number leaves it unchanged.
		float rAtk = asd.args[0];
		nAtk = (int)Math.Round(rAtk);
		nAttrIdx = asd.args[1] - 1;

		// Same executor call as PlayerActiveSkill_001; only the damage figure differs.
		bRet = AbstractManager<SkillExecutorManager>.GetInstance().PlayerUnitAttacksEnemies_SpendSkill(unitIdx, targetEnemyIdx, nAtk, nAttrIdx, false, 1, asd.effName, Finish, -1, false);

		return bRet;
	}
}
