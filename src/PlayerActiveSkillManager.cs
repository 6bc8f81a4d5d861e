/*
 * Keeps the battle's running active skill effects. A table built once maps each skill kind from 0
 * to 61 to a handler object, and a list holds one PlayerActiveSkillInfo per running effect.
 * RegisterActiveSkill looks up the handler, removes effects that may not coexist with the new
 * kind, picks a requirement object, sets a turn or action counter and shows a status icon. The two
 * Process methods count entries down and drop them through RemoveActiveSkill, while the two
 * GetPlayerActiveSkillMul methods fold every matching entry into one SkillResult.
 * ExportPlayerSkills and ImportPlayerSkills turn the list into plain records and rebuild it by
 * replaying registration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


// プレイヤーおよび敵（潜在）スキルマネージャ
public class PlayerActiveSkillManager : AbstractManager<PlayerActiveSkillManager>
{
    // スキルイベント（クラス）
	public PlayerActiveSkillEventClass Events { get; set; }


	// ---- プレイヤースキル関連

	public enum CountTiming
	{
		/// <summary>
		/// Default timing for new entries and for the constructor; ProcessPlayerActiveSkillTurn
		/// counts down only entries whose countTiming equals the value it is given.
		/// </summary>
		A,
		B
	}

	/// <summary>
	/// Skill kinds counted down by actions rather than turns: kind 26 loses one count per attack.
	/// </summary>
	public enum CountType
	{
		/// <summary>
		/// RegisterActiveSkill also sends kind 44 to the action counter, though it has no member
		/// here.
		/// </summary>
		Attack = 26
	}


	// プレイヤーアクティブスキル情報
	public class PlayerActiveSkillInfo
	{
		/// <summary>
		/// Every masked field here is written as HeapMask of the assigned value, and its getter
		/// returns HeapMask of the stored field.
		/// </summary>
		private int _unitID;
		public int unitID { get { return (HeapEncryptionMasnager.HeapMask(_unitID)); } set { _unitID = HeapEncryptionMasnager.HeapMask(value); } }
		private int _skillKindId;
		public int skillKindId { get { return (HeapEncryptionMasnager.HeapMask(_skillKindId)); } set { _skillKindId = HeapEncryptionMasnager.HeapMask(value); } }
		/// <summary>
		/// Holds ten slots from the constructor; RegisterActiveSkill copies args into the front and
		/// leaves the rest at 0, and the whole array goes to the requirement object and into
		/// exports.
		/// </summary>
		public int[] param { get; set; }

		/// <summary>
		/// The handler instance from the dictionary, shared by every entry of the same kind;
		/// per-entry data stays in this info, which is passed to GetSkillMul.
		/// </summary>
		public PlayerActiveSkillBase m_activeSkill { get; set; }
		/// <summary>
		/// Decides for each target unit whether this entry applies; RegisterActiveSkill picks the
		/// class by kind and builds it from unitID and param.
		/// </summary>
		public PlayerPassiveSkillRequirementBase m_requirement { get; set; }

		/// <summary>
		/// Turns left. A positive value marks a turn-counted entry. ProcessPlayerActiveSkillTurn
		/// lowers it only when the timing matches, and removes the entry once it reaches 0.
		/// </summary>
		private int _turnCount;
		public int turnCount { get { return (HeapEncryptionMasnager.HeapMask(_turnCount)); } set { _turnCount = HeapEncryptionMasnager.HeapMask(value); } }
		/// <summary>
		/// Actions left, used only for kinds 26 and 44. RegisterActiveSkill sets at most one of the
		/// two counters, so an entry registered with a count of 0 has both at 0. Such an entry is
		/// never counted down and stays until it is removed by kind, by overlay removal or at stage
		/// end.
		/// </summary>
		private int _actionCount;
		public int actionCount { get { return (HeapEncryptionMasnager.HeapMask(_actionCount)); } set { _actionCount = HeapEncryptionMasnager.HeapMask(value); } }
		private int _countTiming;
		public CountTiming countTiming { get { return ((CountTiming)HeapEncryptionMasnager.HeapMask(_countTiming)); } set { _countTiming = HeapEncryptionMasnager.HeapMask((int)value); } }

		/// <summary>
		/// Icons this entry registered with StagePlayerManager; RemoveActiveSkill removes each one,
		/// and counter updates push the remaining count into each.
		/// </summary>
		public List<StagePlayerManager.PlayerStatusIcon> playerIcons { get; set; }

		//--------
		/// <summary>
		/// スキル管理用情報。インスタンス生成時初期化
		/// </summary>
		public PlayerActiveSkillInfo()
		{
			// Fixed size of ten, so RegisterActiveSkill accepts at most ten arguments.
			param = new int[10];
			turnCount = 0;
			actionCount = 0;
			countTiming = CountTiming.A;
			playerIcons = new List<StagePlayerManager.PlayerStatusIcon>();
		}
	}

	//----
	// スキルリスト
	//----
	private Dictionary<int, PlayerActiveSkillBase> m_ActiveSkillDict { get; set; }			// プレイヤーアクティブスキル辞書
	/// <summary>
	/// Kept in insertion order. The Process and removal loops walk it from the end, so RemoveAt
	/// never shifts an entry that has not been visited yet. The multiplier methods walk it from the
	/// front.
	/// </summary>
	private List<PlayerActiveSkillInfo> m_ActiveSkillList { get; set; }						// プレイヤーアクティブスキルリスト


	//---------------------------------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	void Awake()
	{
		// Building the table in Awake means the dictionary and list exist before any Start in the
		// scene runs.
		Initialize();
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// 処理開始
	/// </summary>
	void Start()
	{
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// 常時更新
	/// </summary>
	void Update()
	{
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	void Initialize()
	{
		// スキルイベント初期化
		Events = new PlayerActiveSkillEventClass();

		// プレイヤースキル辞書初期化
		var dict = new Dictionary<int, PlayerActiveSkillBase>();
		// Every handler is given the same Events instance that this manager exposes. Keys must
		// stay unique, because Dictionary.Add throws ArgumentException on a duplicate key.
		dict.Add(0,new PlayerActiveSkill_000(Events));
		dict.Add(1,new PlayerActiveSkill_001(Events));
		dict.Add(2,new PlayerActiveSkill_002(Events));
		dict.Add(3,new PlayerActiveSkill_003(Events));
		dict.Add(4,new PlayerActiveSkill_004(Events));
		dict.Add(5,new PlayerActiveSkill_005(Events));
		dict.Add(6,new PlayerActiveSkill_006(Events));
		dict.Add(7,new PlayerActiveSkill_007(Events));
		dict.Add(8,new PlayerActiveSkill_008(Events));
		dict.Add(9,new PlayerActiveSkill_009(Events));
		dict.Add(10,new PlayerActiveSkill_010(Events));
		dict.Add(11,new PlayerActiveSkill_011(Events));
		dict.Add(12,new PlayerActiveSkill_012(Events));
		dict.Add(13,new PlayerActiveSkill_013(Events));
		dict.Add(14,new PlayerActiveSkill_014(Events));
		dict.Add(15,new PlayerActiveSkill_015(Events));
		dict.Add(16,new PlayerActiveSkill_016(Events));
		dict.Add(17,new PlayerActiveSkill_017(Events));
		dict.Add(18,new PlayerActiveSkill_018(Events));
		dict.Add(19,new PlayerActiveSkill_019(Events));
		dict.Add(20,new PlayerActiveSkill_020(Events));
		dict.Add(21,new PlayerActiveSkill_021(Events));
		dict.Add(22,new PlayerActiveSkill_022(Events));
		dict.Add(23,new PlayerActiveSkill_023(Events));
		dict.Add(24,new PlayerActiveSkill_024(Events));
		dict.Add(25,new PlayerActiveSkill_025(Events));
		dict.Add(26,new PlayerActiveSkill_026(Events));
		dict.Add(27,new PlayerActiveSkill_027(Events));
		dict.Add(28,new PlayerActiveSkill_028(Events));
		dict.Add(29,new PlayerActiveSkill_029(Events));
		dict.Add(30,new PlayerActiveSkill_030(Events));
		dict.Add(31,new PlayerActiveSkill_031(Events));
		dict.Add(32,new PlayerActiveSkill_032(Events));
		dict.Add(33,new PlayerActiveSkill_033(Events));
		dict.Add(34,new PlayerActiveSkill_034(Events));
		dict.Add(35,new PlayerActiveSkill_035(Events));
		dict.Add(36,new PlayerActiveSkill_036(Events));
		dict.Add(37,new PlayerActiveSkill_037(Events));
		dict.Add(38,new PlayerActiveSkill_038(Events));
		dict.Add(39,new PlayerActiveSkill_039(Events));
		dict.Add(40,new PlayerActiveSkill_040(Events));
		dict.Add(41,new PlayerActiveSkill_041(Events));
		dict.Add(42,new PlayerActiveSkill_042(Events));
		dict.Add(43,new PlayerActiveSkill_043(Events));
		dict.Add(44,new PlayerActiveSkill_044(Events));
		dict.Add(45,new PlayerActiveSkill_045(Events));
		dict.Add(46,new PlayerActiveSkill_046(Events));
		dict.Add(47,new PlayerActiveSkill_047(Events));
		dict.Add(48,new PlayerActiveSkill_048(Events));
		dict.Add(49,new PlayerActiveSkill_049(Events));
		dict.Add(50,new PlayerActiveSkill_050(Events));
		dict.Add(51,new PlayerActiveSkill_051(Events));
		dict.Add(52,new PlayerActiveSkill_052(Events));
		dict.Add(53,new PlayerActiveSkill_053(Events));
		dict.Add(54,new PlayerActiveSkill_054(Events));
		dict.Add(55,new PlayerActiveSkill_055(Events));
		dict.Add(56,new PlayerActiveSkill_056(Events));
		dict.Add(57,new PlayerActiveSkill_057(Events));
		dict.Add(58,new PlayerActiveSkill_058(Events));
		dict.Add(59,new PlayerActiveSkill_059(Events));
		dict.Add(60,new PlayerActiveSkill_060(Events));
		dict.Add(61,new PlayerActiveSkill_061(Events));
		// Kinds outside 0 to 61 are not in the table, so FindSkillBase returns null for them and
		// RegisterActiveSkill ignores them.
		m_ActiveSkillDict = dict;

		// プレイヤースキルリスト初期化
		m_ActiveSkillList = new List<PlayerActiveSkillInfo>();
	}

	//-------------------------------------------------------------------
	// 指定スキル基本データ取得
	//-------------------------------------------------------------------
	public PlayerActiveSkillBase FindSkillBase( int skillKindId )
	{
		PlayerActiveSkillBase psb = null;
		// The ContainsKey check turns an unknown kind into a null result instead of a
		// KeyNotFoundException.
		if (m_ActiveSkillDict.ContainsKey(skillKindId))
		{
			psb = m_ActiveSkillDict[skillKindId];
		}

		return psb;
	}


	// ゲームシーンオブジェクトが削除されたとき
	private void OnDaseroy()
	{
		m_ActiveSkillDict = null;
		m_ActiveSkillList = null;
	}


	//-------------------------------------------------------------------
	// プレイヤースキル（リスト）
	//-------------------------------------------------------------------
	//---------------------------------------------------------------------------
	/// <summary>
	/// プレイヤースキル登録
	/// </summary>
	public void RegisterActiveSkill( int unitIdx, int kind_id, int[] args, int nTurnCount, CountTiming ct=CountTiming.A )
	{
		//----
		PlayerActiveSkillBase basePsi = FindSkillBase(kind_id);
		// For an unknown kind nothing is removed, nothing is added and no icon appears.
		if( basePsi == null ) {
			return;
		}
		//----
		RemoveOverlaySkills( unitIdx, kind_id );

		// Overlay removal has already cleared the kinds that conflict with this one, so the new
		// entry replaces them. For a kind with no case in RemoveOverlaySkills, entries of that
		// kind simply pile up.
		PlayerActiveSkillManager.PlayerActiveSkillInfo info = new PlayerActiveSkillInfo();

		// unitIdx が負の場合はその値をそのまま登録
		if( unitIdx >= 0 ){
			// A non-negative unitIdx is a party slot and is turned into that unit's UnitID; a
			// negative value is stored unchanged. Later, when GetPlayerUnitIndexByUnitID returns
			// -1 for the stored ID, the multiplier methods flag the result as a leader skill.
			info.unitID = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(unitIdx).m_statusInfo.UnitID;

		}
		else {
			info.unitID = unitIdx;
		}
		info.skillKindId = kind_id;
		// args must not be null and must have at most ten elements, the length of param; a longer
		// array throws IndexOutOfRangeException. Slots past args.Length keep 0.
		for (int i = 0; i < args.Length; i++)
		{
			info.param[i] = args[i];
		}
		info.m_activeSkill = basePsi;

		//----
		PlayerPassiveSkillRequirementBase psr;
		// Requirement classes are chosen per kind, and any kind not listed gets
		// PlayerPassiveSkillRequirement_000000. For example, kinds 17 and 51 share the _003001_2
		// requirement, while kind 58 has its own.
		switch (info.skillKindId) {
			case 23 :
			case 24 :
			case 26 :
			case 28 :
			case 29 :
			case 30 :
			case 33 :
			case 34 :
			case 40 :
			case 42 :
			case 44 :
			case 46 :
			case 47 :
			case 48 :
			case 50:
			case 54:
			case 60:
			case 5 :
				psr = new PlayerPassiveSkillRequirement_002000(info.unitID, info.param);
				break;

			case 6 :
				psr = new PlayerPassiveSkillRequirement_004001_2(info.unitID, info.param);
				break;
			case 17 :
			case 51:
				psr = new PlayerPassiveSkillRequirement_003001_2(info.unitID, info.param);
				break;
			case 18 :
			case 52:
				psr = new PlayerPassiveSkillRequirement_003002_2(info.unitID, info.param);
				break;
			case 19 :
			case 53:
				psr = new PlayerPassiveSkillRequirement_003009_2(info.unitID, info.param);
				break;
			case 58:
				psr = new PlayerPassiveSkillRequirement_003010(info.unitID, info.param);
				break;
			default:
				psr = new PlayerPassiveSkillRequirement_000000(info.unitID, info.param);
				break;
		}
		info.m_requirement = psr;
		//----
		if (info.skillKindId == 26 || info.skillKindId == 44) {
			// Kinds 26 and 44 are counted in actions. For example, kind 26 with nTurnCount 3 gets
			// turnCount 0 and actionCount 3, so only ProcessPlayerActiveSkillActionCount wears it
			// down.
			info.turnCount = 0;
			info.actionCount = nTurnCount;
		}
		else {
			// All other kinds are counted in turns. An nTurnCount of 0 leaves both counters at 0,
			// so the entry never expires by count.
			info.turnCount = nTurnCount;
			info.actionCount = 0;
		}
		// Stored for every kind, but only the turn countdown reads it.
		info.countTiming = ct;
		m_ActiveSkillList.Add(info);

		//----
		//==
		// ステータスアイコンを登録
		StageHealthStatusIconFactory.IconKind icon = StageHealthStatusIconFactory.IconKind.None;
		// The icon depends on kind_id. Kind 24 and kinds with no case show no icon and keep
		// playerIcons empty. Each icon is registered with nTurnCount as its shown count, including
		// the action-counted kinds 26 and 44.
		switch( kind_id ){
			case 5:		//５のつく日限定	//デッドマンズタッチ
				icon = StageHealthStatusIconFactory.IconKind.EnhanceDef;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 6:		// 放浪行商隊流奇襲戦法
			{
				// args[1] picks one of consecutive icon values starting at AtPlus_Top: args[1] = 1
				// gives AtPlus_Top and args[1] = 3 gives AtPlus_Top + 2. This kind therefore needs
				// args to have at least two elements.
				int at = args[1] - 1;		// args[1] = atTable
				icon = StageHealthStatusIconFactory.IconKind.AtPlus_Top + at;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			}
			case 17:	// 攻撃強化 増ターン	//ＣＡＴＫアップ増ターン
			{
				// Same offset rule over the CatkUpT icon range: args[1] = 2 gives CatkUpT_Top + 1.
				int at = args[1] - 1;		// args[1] = atTable
				icon = StageHealthStatusIconFactory.IconKind.CatkUpT_Top + at;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			}
			case 18:	// 攻撃強化 増回復	//ＣＡＴＫアップ増回復
			{
				int heal = args[1];
				// args[1] = 1 gives CatkUpH_Top and each step above adds one to the icon value.
				icon = StageHealthStatusIconFactory.IconKind.CatkUpH_Top + (heal - 1);
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			}
			case 19:	// 攻撃強化 増弱体	//ＣＡＴＫアップ増弱体
			{
				int hAbn = args[1];
				// args[1] = 1 gives CatkUpAbnormal itself, so args[1] must be at least 1 to stay
				// at or above the base icon value.
				icon = StageHealthStatusIconFactory.IconKind.CatkUpAbnormal + (hAbn - 1);
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			}
			case 23:	// 弱点を突く（専用スキル「一点突破」用	//トドメハートブロック
				icon = StageHealthStatusIconFactory.IconKind.BlockHealthAbnormal;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 24:	// 弱点を突く（専用スキル「コロス」用	//トドメハート
				// Kind 24 registers no icon; its only visible effect is the enemy weak-point
				// change further down.
				break;
			case 26:	// リジェネ薬の詰め合わせ	//リジェネ薬の詰め合わせ
				icon = StageHealthStatusIconFactory.IconKind.Recover;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 28:	// 魔力強化	//リイリョクアップ
				icon = StageHealthStatusIconFactory.IconKind.ReiryokuUp;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 29:	// 根性叩き込み	//根性叩き込みOD
			{
				// Offset from RedUp_Top by args[1] - 1: args[1] = 2 gives RedUp_Top + 1.
				int od = args[1] - 1;
				icon = StageHealthStatusIconFactory.IconKind.RedUp_Top + od;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			}
			case 30:	// 回復惜しみなく使おう	//回復惜しみなく使おう
				icon = StageHealthStatusIconFactory.IconKind.Recover;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 33:	// 回復強化	//回復強化
				icon = StageHealthStatusIconFactory.IconKind.EnhanceHeal;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 34:	// お祓いハンド	//お払いハンド
				icon = StageHealthStatusIconFactory.IconKind.Recover;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 40:	// 攻撃強化２ターン&弱体強化＋５００%（真・OD推奨）	//スーパー攻撃状態
				{
					// Kind 40 reuses the CatkUpT icon range with the same args[1] - 1 offset as
					// kind 17.
					int atTable = args[1] - 1;
					icon = StageHealthStatusIconFactory.IconKind.CatkUpT_Top + atTable;
					info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				}
				break;
			case 42:	// 攻撃魔法	//パワーマジック
				icon = StageHealthStatusIconFactory.IconKind.CounterAttack;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 44:	// 被ダメ低下[敵味方に最も多いパラメータ	//被ダメ低下[敵味方に最も多いパラメータ
				icon = StageHealthStatusIconFactory.IconKind.EnhanceDef;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 46:	// 防御強化＋回復幅拡大	//防御強化＋回復幅拡大
				icon = StageHealthStatusIconFactory.IconKind.EnhanceDef;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 47:	// 防御強化＋攻撃強化	//防御強化＋攻撃強化
				icon = StageHealthStatusIconFactory.IconKind.EnhanceDef;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 48:	// 攻撃強化＋デメリット攻撃低下	//攻撃強化＋デメリット攻撃低下
				icon = StageHealthStatusIconFactory.IconKind.EnhanceAtk;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 50:	// 回復幅拡大	//回復幅拡大
				icon = StageHealthStatusIconFactory.IconKind.EnhanceHeal;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 51:	// 回復幅拡大期間を増加	//回帰拡大増ターン
			{
				int at = args[1] - 1;		// args[1] = atTable
				// Same offset rule over the AtPlusT range as kind 6 uses over the AtPlus range.
				icon = StageHealthStatusIconFactory.IconKind.AtPlusT_Top + at;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			}
			case 52:	// 回復幅拡大期間を増加上昇	//回帰拡大増回復
			{
				int heal = args[1];
				// args[1] = 1 gives AtPlusH_Top itself.
				icon = StageHealthStatusIconFactory.IconKind.AtPlusH_Top + (heal - 1);
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			}
			case 53:	// 回復幅拡大時に庇護状態	//回復幅拡大庇護状態
			{
				int hAbn = args[1];
				// args[1] = 1 gives AtPlusAbnormal itself.
				icon = StageHealthStatusIconFactory.IconKind.AtPlusAbnormal + (hAbn - 1);
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			}
			case 54:	// 犬神拳	//犬神拳
				icon = StageHealthStatusIconFactory.IconKind.EnhanceAtk;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 58:	// 回復阻害時攻撃強化
				icon = StageHealthStatusIconFactory.IconKind.EnhanceAtk;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
			case 60:	// ボンバー
				icon = StageHealthStatusIconFactory.IconKind.EnhanceBomb;
				info.playerIcons.Add(AbstractManager<StagePlayerManager>.GetInstance().RegistStatusIcon(icon, nTurnCount));
				break;
		}

		//----
		switch( info.skillKindId ){
			case 23:	// 弱点を突く（専用スキル「一点突破」用	//トドメハートブロック
				break;
			case 24:	// 弱点を突く（専用スキル「コロス」用	//トドメハート
				// Kind 24 calls SetWeakPointAllForAllEnemies(false) on registration. Only the
				// turn-expiry branch of ProcessPlayerActiveSkillTurn calls
				// SetWeakPointNormalForAllEnemies; removal by kind, by overlay or at stage end
				// does not.
				AbstractManager<WavEnemyManager>.GetInstance().SetWeakPointAllForAllEnemies(false);
				break;
		}
	}

	//-------------------------------------------------------------
	/// <summary>
	/// 指定要素のスキル登録抹消
	/// </summary>
	/// <param name="listIdx">Remove list index.</param>
	public void RemoveActiveSkill( int listIdx )
	{
		int idx = listIdx;

		// An index outside the list is ignored without error.
		if( 0<=idx && idx<m_ActiveSkillList.Count )
		{
			PlayerActiveSkillInfo info = m_ActiveSkillList[idx];
			//----
			for( int i=0; i<info.playerIcons.Count; ++i )
			{	//プレイヤーステータスアイコン解除
				// Icons are removed before the entry leaves the list, so no icon is left behind
				// with an entry that can no longer update it.
				AbstractManager<StagePlayerManager>.GetInstance().RemoveStatusIcon( info.playerIcons[i] );
			}
			info.playerIcons.Clear();
			// RemoveAt shifts every later entry down by one, which is why callers that remove
			// while looping walk backwards.
			m_ActiveSkillList.RemoveAt(idx);
		}
	}

	//-------------------------------------------------------------
	/// <summary>
	/// 指定スキルを全て抹消
	/// </summary>
	/// <param name="kind_id"></param>
	public void RemoveActiveSkillsByKind(int kind_id)
	{
		// Walking from the end keeps indices valid. Removing entry i shifts only later entries,
		// and those have already been checked.
		for( int i=m_ActiveSkillList.Count-1; i>=0; --i ){
			PlayerActiveSkillInfo info = m_ActiveSkillList[i];
			if( info.skillKindId == kind_id ){
				RemoveActiveSkill(i);
			}
		}
	}

	//-------------------------------------------------------------
	/// <summary>
	/// 特定スキル登録抹消
	/// </summary>
	/// <param name="unitIdx"></param>
	/// <param name="kind_id"></param>
	void RemoveOverlaySkills(int unitIdx, int kind_id)
	{
		// Each case clears the kinds listed for it before the new entry is added, so kinds in one
		// group replace each other. For example, registering 51 removes every entry of kinds 33
		// and 50 to 53. Kind 24 and kinds with no case remove nothing. The calls go through the
		// singleton from GetInstance rather than through this instance.
		switch (kind_id) {
			case 17 :
			case 18 :
			case 19 :
			case 48 :
			case 54 :
			case 58 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(17);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(18);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(19);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(48);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(54);
				// Also removes kind 35 entries from EnemyActiveSkillManager, passing -1 as its
				// first argument.
				AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(-1, 35);
				break;
			case 50 :
			case 51 :
			case 52 :
			case 53 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(33);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(50);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(51);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(52);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(53);
				break;
			case 44 :
			case 47 :
			case 5 :
			case 6 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(5);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(6);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(44);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(46);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(47);
				break;
			case 26 :
			case 30 :
			case 34 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(26);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(30);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(34);
				break;
			case 23 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(23);
				break;
			case 24 :
				break;
			case 28 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(28);
				// Kind 28 likewise removes kind 41 entries from EnemyActiveSkillManager.
				AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(-1, 41);
				break;
			case 29 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(29);
				break;
			case 42 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(42);
				break;
			case 40 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(40);
				break;
			// Kind 33 clears both the 17, 18, 19, 48 group (with enemy kind 35) and the 50 to 53
			// group. Registering any of 50 to 53 also removes 33.
			case 33 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(33);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(17);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(18);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(19);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(48);
				AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(-1, 35);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(50);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(51);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(52);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(53);
				break;
			case 46 :
				// Kind 46 clears its own kind, 33, 51 to 53, and the 5, 6, 44, 47 group;
				// registering any of 5, 6, 44 or 47 also removes 46.
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(46);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(33);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(51);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(52);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(53);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(5);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(6);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(44);
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(47);
				break;
			case 60 :
				AbstractManager<PlayerActiveSkillManager>.GetInstance().RemoveActiveSkillsByKind(60);
				break;
		}
	}

	//-------------------------------------------------
	// ステージ終了時にスキルを全て破棄
	//-------------------------------------------------
	public void ShutdownForStageEnd(){
		// Clears the list without calling RemoveActiveSkill, so this call neither removes the
		// entries' status icons nor restores enemy weak points.
		m_ActiveSkillList.Clear();
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// プレイヤーアクティブスキルターン処理
	/// </summary>
	public void ProcessPlayerActiveSkillTurn(CountTiming ct)
	{
		//----
		//***MEMO*** ループ内処理で要素を操作する可能性があるため降順でループ
		for (int i = m_ActiveSkillList.Count - 1; i >= 0; --i)
		{
			// Only entries with a positive turnCount and a matching timing change; action-counted
			// entries have turnCount 0 and are skipped. For example, turnCount 2 drops to 1 and
			// the icons show 1, and the next matching call drops it to 0 and removes the entry.
			PlayerActiveSkillInfo info = m_ActiveSkillList[i];
			// ターン制のアクティブスキル
			if (info.turnCount > 0 && info.countTiming == ct )
			{
				--info.turnCount;
				// ターン情報終了、アクティブスキル終了
				if (info.turnCount <= 0)
				{
					// アクティブスキル削除
					RemoveActiveSkill(i);

					// info still refers to the removed entry, so its kind can be read for the
					// follow-up action after RemoveActiveSkill.
					switch( info.skillKindId ){
						case 23:	// 弱点を突く（専用スキル「一点突破」用
							break;
						case 24:	// 弱点を突く（専用スキル「コロス」用
							// Undoes the weak-point change that registering kind 24 made.
							AbstractManager<WavEnemyManager>.GetInstance().SetWeakPointNormalForAllEnemies();
							break;
					}
				}
				else {
					//--------------------
					// ターン情報更新
					for( int ii=0; ii<info.playerIcons.Count; ++ii )
					{
						// Icons show the turns left after this call's decrement.
						AbstractManager<StagePlayerManager>.GetInstance().UpdateStatusIcon( info.playerIcons[ii], info.turnCount );
					}
				}
			}
		}
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// プレイヤーアクティブスキル行動回数処理
	/// </summary>
	public void ProcessPlayerActiveSkillActionCount(int kind_id = -1)
	{
		//----
		//***MEMO*** ループ内処理で要素を操作する可能性があるため降順でループ
		for (int i = m_ActiveSkillList.Count - 1; i >= 0; --i)
		{
			// The default kind_id of -1 counts down every action-counted entry; any other value
			// limits the call to that kind.
			var info = m_ActiveSkillList[i];
			// スキルＩＤ指定分
			if (kind_id != -1 && kind_id != info.skillKindId) {
				continue;
			}
			// 行動回数制のアクティブスキル
			if ( info.actionCount > 0 )
			{
				// For example, actionCount 3 becomes 2 and the icons show 2. When it reaches 0 the
				// entry and its icons are removed.
				--info.actionCount;
				// 行動回数終了、アクティブスキル終了
				if (info.actionCount <= 0)
				{
					// アクティブスキル削除
					RemoveActiveSkill(i);
				}
				else
				{
					//--------------------
					// 残り回数更新
					for( int ii=0; ii<info.playerIcons.Count; ++ii )
					{
						AbstractManager<StagePlayerManager>.GetInstance().UpdateStatusIcon( info.playerIcons[ii], info.actionCount );
					}
				}
			}
		}
	}

	//---------------------------------------------------------------------------
	/// <summary>
	/// プレイヤーアクティブスキル倍率取得
	/// </summary>
	public SkillAffectResult.SkillResult GetPlayerActiveSkillMul(int targetUnitIdx, int mainsub, Handler Finish)
	{
		// Starts from a new SkillResult. For each matching entry, the Mul fields are multiplied
		// in, the counts and ratios are added and the flags are ORed. For example, two matching
		// entries with atkMul 1.5 and 2 multiply atkMul by 3 in total.
		SkillAffectResult.SkillResult skr = new SkillAffectResult.SkillResult();

		//----
		for (int i = 0; i < m_ActiveSkillList.Count; i++)
		{
			// フラグ初期化
			bool isMatchRequirement = false;

			// 対象となるアクティブスキルの倍率計算
			PlayerActiveSkillInfo info = m_ActiveSkillList[i];
			PlayerActiveSkillBase basePsi = info.m_activeSkill;
			PlayerPassiveSkillRequirementBase psr = info.m_requirement;
			if( basePsi != null )
			{
				// Fetched again for each entry, although targetUnitIdx is the same throughout the
				// loop.
				StagePlayerMonsterManager.MonsterStatus uStatus = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(targetUnitIdx);
				// m_requirement is set by every registration path, so psr is present whenever
				// basePsi is.
				isMatchRequirement = psr.CheckRequirementPlayerUnit( uStatus, mainsub );
				if (isMatchRequirement == true)
				{
					// The handler computes its factors from this entry's param and counters.
					SkillAffectResult.SkillResult skr2 = basePsi.GetSkillMul(info );

					// リーダースキルならFLAGを折る
					int i_ = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnitIndexByUnitID(info.unitID);
					// An owner in slot i_ sets bit i_ of ownerUnitFlags; for example, slot 2 adds
					// 4. The & 31 keeps the shift inside an int's 32 bits. A lookup result of -1,
					// which includes a stored negative unitID, marks a leader skill instead.
					if (i_ == -1) skr.bLeaderSkill = true;
					else          skr.ownerUnitFlags |= 1<<(i_&31);
					// 攻撃力乗数を反映
					skr.atkMul *= skr2.atkMul;
					// 回復力乗数を反映
					skr.recMul *= skr2.recMul;
					// 最大ＨＰ乗数を反映
					skr.mhpMul *= skr2.mhpMul;
					// 最大ＧＰ乗数を反映
					skr.gppMul *= skr2.gppMul;
					// 被ダメージ乗数を反映
					skr.damageReduceMul *= skr2.damageReduceMul;
					// ボンバーダメージ乗数を反映
					skr.bombMul *= skr2.bombMul;
					// コイン乗数を反映
					skr.coinMul *= skr2.coinMul;
					// アンデッド所性を付加
					skr.bUndead |= skr2.bUndead;
					// ボンバー範囲上昇値を反映
					skr.nBombRangeUp += skr2.nBombRangeUp;
					//----
					// +回復ターン力
					skr.recRatio += skr2.recRatio;
					// 戦闘前に回復ターン速度％で回復する
					skr.recRatioAtPre += skr2.recRatioAtPre;
					// 戦闘前の固定回復値を反映
					skr.recValAtPre += skr2.recValAtPre;
					// ダメージに応じた回復率を反映
					skr.recRatioByDamage += skr2.recRatioByDamage;
					// 必殺技開始ターン数を反映
					skr.startSkillTurn += skr2.startSkillTurn;
					// 拒否ステータスビットを反映
					skr.aRejectStatusBits |= skr2.aRejectStatusBits;
					// 攻撃属性を変更
					skr.pAtkAttr = skr2.pAtkAttr;
					// Keeps only the first stone-rate change of each entry and empties the entry's
					// list. pAtkAttr just above is overwritten, so the last matching entry in list
					// order decides it.
					if (skr2.stoneRateChanges.Count > 0) { skr.stoneRateChanges.Add(skr2.stoneRateChanges[0]);    skr2.stoneRateChanges.Clear(); }
					// 敵の弱点を全部オン
					skr.bEnemyWeakPointAll |= skr2.bEnemyWeakPointAll;

					// 効果あった
					skr.bEffective = true;
				}
			}
		}

		//----
		return skr;
	} // GetPlayerActiveSkillMul

	//---------------------------------------------------------------------------
	/// <summary>
	/// 敵向けプレイヤーアクティブスキル倍率取得
	/// </summary>
	/// <returns>The player active skill mul.</returns>
	public SkillAffectResult.SkillResult GetPlayerActiveSkillMulForEnemyAttack(int targetUnitIdx, int mainsub, WavEnemyManager.EnemyStatus enemy, Handler Finish )
	{
		// Same walk as GetPlayerActiveSkillMul, but applicability is checked against the attacking
		// enemy. Only damageReduceMul, bUndead and the first counterattack of each entry are
		// merged.
		SkillAffectResult.SkillResult skr = new SkillAffectResult.SkillResult();

		//----
		for (int i = 0; i < m_ActiveSkillList.Count; i++)
		{
			// フラグ初期化
			bool isMatchRequirement = false;

			//----
			// 対象となるアクティブスキルの倍率計算
			PlayerActiveSkillManager.PlayerActiveSkillInfo info = m_ActiveSkillList[i];
			PlayerActiveSkillBase skill = info.m_activeSkill;
			PlayerPassiveSkillRequirementBase psr = info.m_requirement;
			if( skill != null )
			{
				StagePlayerMonsterManager.MonsterStatus uStatus = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(targetUnitIdx);
				// The enemy is passed in, so requirements that depend on the attacker decide here.
				isMatchRequirement = psr.CheckRequirementVsEnemy( uStatus, mainsub, enemy);
				if (isMatchRequirement == true)
				{
					SkillAffectResult.SkillResult skr2 = skill.GetSkillMul(info );

					// リーダースキルならFLAGを折る
					int i_ = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnitIndexByUnitID(info.unitID);
					// Same owner-bit and leader rule as in GetPlayerActiveSkillMul.
					if (i_ == -1) skr.bLeaderSkill = true;
					else          skr.ownerUnitFlags |= 1<<(i_&31);
					// 被ダメージ乗数を反映
					skr.damageReduceMul *= skr2.damageReduceMul;
					// アンデッド所性を付加
					skr.bUndead |= skr2.bUndead;
					// 攻撃前に反撃
					if (skr2.peCounterattacksAtDamage.Count > 0) { skr.peCounterattacksAtDamage.Add(skr2.peCounterattacksAtDamage[0]);    skr2.peCounterattacksAtDamage.Clear(); }
					// 効果あった
					skr.bEffective = true;
				}
			}
		}

		//----
		return skr;
	} // GetPlayerActiveSkillMulForEnemyAttack

	/// <summary>
	/// 指定プレイヤーユニットがスキルを実行できるか判定
	/// </summary>
	/// <returns><c>true</c>, if skill enable was checked, <c>false</c> otherwise.</returns>
	/// <param name="unitIdx">Unit index.</param>
	/// <param name="skillId">Skill identifier.</param>
	public bool CheckSkillEnable(int unitIdx, int skillId )
	{
		bool result = false;
		// FindSkillData returns a placeholder record rather than null for an unknown ID, so the
		// result hinges on FindSkillBase finding that record's kind.
		PlayerActiveSkillData psd = FindSkillData(skillId);
		if (psd != null) {
			PlayerActiveSkillBase psb = FindSkillBase(psd.kind_id);
			if (psb != null) {
				result = psb.CheckSkillEnable( unitIdx, psd.args );
			}
		}

		return result;
	}

	//-------------------------------------------------------------
	/// <summary>
	/// スキル実行
	/// </summary>
	/// <returns><c>true</c>, if skill was execed, <c>false</c> otherwise.</returns>
	/// <param name="unitIdx">Unit index.</param>
	/// <param name="skillId">Skill identifier.</param>
	/// <param name="Finish">Finish.</param>
	public bool ExecSkill(int unitIdx, int skillId, Handler Finish)
	{
		bool result = false;
		PlayerActiveSkillData psd = FindSkillData(skillId);
		if (psd != null) {
			// Resolves the master record first, then runs the overload that takes skill data.
			result = ExecSkill(unitIdx, psd, Finish);
		}
		return result;
	}

	//-------------------------------------------------------------
	/// <summary>
	/// スキルデータ指定でスキル実行
	/// </summary>
	/// <returns><c>true</c>, if skill was execed, <c>false</c> otherwise.</returns>
	/// <param name="unitIdx">Unit index.</param>
	/// <param name="asd">Skill data.</param>
	/// <param name="Finish">Finish.</param>
	public bool ExecSkill(int unitIdx, PlayerActiveSkillData asd, Handler Finish)
	{
		bool result = false;

		// When the kind has no handler, false is returned and this method does not call Finish.
		PlayerActiveSkillBase skillBase = FindSkillBase( asd.kind_id );
		if (skillBase != null) {
			result = skillBase.ExecSkill(unitIdx, asd, Finish);
		}

		return result;
	}

	//-------------------------------------------------------------------
	// スキル情報取得
	//-------------------------------------------------------------------
	public PlayerActiveSkillData FindSkillData( int skillId )
	{
		PlayerActiveSkillData psd = null;

		if( psd == null )
		{
			ActiveSkillMasters[] asms = AbstractManager<MasterDataManager>.GetInstance().GetActiveSkillMasters();
			// Scans every master entry without stopping, so if IDs repeat, the last match wins.
			for (int i = 0; i < asms.Length; ++i)
			{
				if ( skillId == asms[i].Id )
				{
					ActiveSkillMasters asm = asms[i];
					psd = new PlayerActiveSkillData(asm);
				}
			}
		}

		if (psd == null) {
			// The ID is shown with three digits, so skillId 7 appears as 007.
			string ng = "（" + skillId.ToString("000") + " スキルＩＤエラー）";
			string ngInfo = "（" + skillId.ToString("000") + " マスターに存在しないスキルＩＤ）";
			// Any ID missing from the masters yields this placeholder record instead of null.
			psd = new PlayerActiveSkillData(999, ng, ngInfo, ngInfo, 99, 99, 0, 1, 0);
		}

		return psd;
	}

	//-------------------------------------------------------------------
	// プレイヤースキルリストエクスポート
	//-------------------------------------------------------------------
	public ExportPlayerActiveSkillInfo[] ExportPlayerSkills()
	{
		List<ExportPlayerActiveSkillInfo> expsiList = new List<ExportPlayerActiveSkillInfo>();
		for(int i=0; i<m_ActiveSkillList.Count; ++i){
			PlayerActiveSkillManager.PlayerActiveSkillInfo info = m_ActiveSkillList[i];

			ExportPlayerActiveSkillInfo expsi = new ExportPlayerActiveSkillInfo();
			expsi.unitID = info.unitID;
			expsi.skillKindId = info.skillKindId;
			// Copied element by element, so the export does not share its array with the live
			// entry.
			expsi.param = new int[info.param.Length];
			for (int pIdx = 0; pIdx < info.param.Length; ++pIdx) {
				expsi.param[pIdx] = info.param[pIdx];
			}
			// One field carries whichever counter is non-zero. For example, an action count of 3
			// is exported as 3. On import it comes back as nTurnCount and returns to actionCount
			// only for kinds 26 and 44.
			if (info.actionCount != 0) {
				expsi.turnCount = info.actionCount;
			} else {
				expsi.turnCount = info.turnCount;
			}
			expsi.countTiming = (int)info.countTiming;
			expsiList.Add(expsi);
		}
		return expsiList.ToArray();
	}

	//-------------------------------------------------------------------
	// スキルを戻す
	//-------------------------------------------------------------------
	public void ImportPlayerSkills( ExportPlayerActiveSkillInfo [] ExPlayerSkillInfos )
	{
		// A null array imports nothing; the current list is not cleared first in any case.
		if( ExPlayerSkillInfos == null ) return;

		for( int i=0; i<ExPlayerSkillInfos.Length; ++i )
		{
			ExportPlayerActiveSkillInfo expsi = ExPlayerSkillInfos[i];
			// Replays RegisterActiveSkill, so overlay removal, requirement choice and icon
			// registration run again, and kind 24 reapplies the enemy weak points. Stored UnitIDs
			// are turned back into slot indices, and a negative lookup result is stored as the
			// unitID unchanged.
			RegisterActiveSkill(
				AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnitIndexByUnitID(expsi.unitID),
				expsi.skillKindId,
				expsi.param,
				expsi.turnCount,
				(PlayerActiveSkillManager.CountTiming)expsi.countTiming);
		}
	}
}
