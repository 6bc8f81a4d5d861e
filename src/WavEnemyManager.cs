/*
 * Keeps the enemy side of a turn-based battle on a hex board: one EnemyStatus record per enemy,
 * holding HP, queued damage, status effects, weak points, its AI program and its move state.
 * _SetWavEnemyCoroutine builds each record and its EnemyController, then appends it to Enemies,
 * which all lookups by enemy ID search linearly. During the player's attack, damage is queued with
 * AddEnemyDamage and handed out as DamageItem arrays whose doHP handlers later apply it to HP. In
 * the enemy phase, EnemyPhaseStart, EnemyPhaseExec, EnemyActionThink and a repeatedly polled
 * EnemyActionExec count turns down, run each acting enemy's AI bytecode into an action list, then
 * play every move, each skill in turn, and the normal attacks. Movement reads small step programs
 * built once by LoadEnemyMovePrograms, the neighbour table HexAroundLPos and the size tables in
 * MonsterSizeDefine. Nearly every numeric field is stored through HeapEncryptionMasnager and is
 * read and written only through its property.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//敵管理クラス
public class WavEnemyManager : AbstractManager<WavEnemyManager>
{
    //--------------------[HealthStatus]-------------------------
    public enum TurnTimeKind
    {
        /// <summary>
        /// Slots with WorldTime are counted down by HealthStatusProcessTurnForEveryTurn, which
        /// _EnemyTurnEndProcess runs for every enemy at the end of each enemy turn.
        /// </summary>
        WorldTime = 0,
        /// <summary>
        /// Slots with EnemyTime are counted down only by HealthStatusProcessTurn, which
        /// EnemyActionExec runs for an enemy after that enemy has finished acting, so they last a
        /// number of that enemy's own actions.
        /// </summary>
        EnemyTime = 1,
    }

    /// <summary>
    /// One status slot per HealthStatusKind, kept in EnemyStatus.healthStatusData at the kind's int
    /// value. m_turnCount decides whether the slot counts: any nonzero value makes
    /// HealthStatusCheck report it active, only positive values let the ratio and damage getters
    /// return its values, and paralysis uses -1 as an active state with nothing left to count down.
    /// </summary>
    public class HealthStatusInfo
    {
        //==========
        //変数
        private int _m_kind;
        /// <summary>
        /// The setter stores the result of HeapEncryptionMasnager.HeapMask and the getter passes
        /// the stored field through HeapMask again, and the code uses that result as the value it
        /// wrote. Every masked property in this file follows the same pattern, and no code here
        /// touches the backing fields directly.
        /// </summary>
        public HealthStatusKind m_kind 
        {
            get {
                return (HealthStatusKind)HeapEncryptionMasnager.HeapMask(_m_kind);}
            set {
                _m_kind = HeapEncryptionMasnager.HeapMask((int)value);}
        }

        /// <summary>
        /// Float values sit in a long field: the setter converts with HeapMask_DoubleConvertToInt,
        /// and the getter converts back with HeapMask_IntConvertToDouble and then narrows the
        /// double to float.
        /// </summary>
        private long _m_fVal;
        /// <summary>
        /// Multiplier stored by the ratio overload of HealthStatusSet. HealthStatusGetRatio returns
        /// it only while m_turnCount is positive and returns 1.0 otherwise.
        /// </summary>
        public float m_fVal 
        {
            get {
                return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_m_fVal);}
            set {
                _m_fVal = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value);}
        }

        private int _m_iVal;
        /// <summary>
        /// Per-turn amount stored by the int overload of HealthStatusSet; for poison it is the
        /// damage that _AffectPoisonDamageCoroutine applies. HealthStatusGetDamage returns it only
        /// while m_turnCount is positive.
        /// </summary>
        public int m_iVal 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_m_iVal);}
            set {
                _m_iVal = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _m_turnCount;
        /// <summary>
        /// Remaining turns. The two turn passes decrement only positive counts, so a value of -1 is
        /// never counted down and stays until HealthStatusClear resets it.
        /// </summary>
        public int m_turnCount 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_m_turnCount);}
            set {
                _m_turnCount = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _m_iconAttr;
        /// <summary>
        /// -1 selects the default icon. Any other value is added as an offset to a per-attribute
        /// icon kind in _HealthStatusViewIconCoroutine for DamageDown and DamageDrain.
        /// </summary>
        public int m_iconAttr 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_m_iconAttr);}
            set {
                _m_iconAttr = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _m_turnTimeKind;
        /// <summary>
        /// Decides which of the two turn passes decrements this slot. All setters write it except
        /// HealthStatusClear, which leaves the previous timing in place.
        /// </summary>
        public TurnTimeKind m_turnTimeKind 
        {
            get {
                return (TurnTimeKind)HeapEncryptionMasnager.HeapMask(_m_turnTimeKind);}
            set {
                _m_turnTimeKind = HeapEncryptionMasnager.HeapMask((int)value);}
        }

        /// <summary>
        /// Icon object created on first show and reused while non-null. Hiding destroys it (poison)
        /// or hands it to Controller.RemoveSkillIcon (other kinds), and then sets this back to
        /// null.
        /// </summary>
        public GameObject m_iconGo { get; set; }

        /// <summary>
        /// Every slot starts inactive, with a zero turn count, no icon, WorldTime timing and icon
        /// attribute -1. HealthStatusGetRatio still returns 1.0 for such a slot because it checks
        /// the turn count before reading m_fVal.
        /// </summary>
        public HealthStatusInfo( )
        {
            m_kind = HealthStatusKind.None;
            m_fVal = 0.0f;
            m_iVal = 0;
            m_turnCount = 0;
            m_turnTimeKind = TurnTimeKind.WorldTime;
            m_iconAttr = -1;
            m_iconGo = null;
        }
    }
    //-----------------------------------------------------------

    /// <summary>
    /// ダメージ情報
    /// </summary>
    public class DamageItem
    {
        public const int DamageFromBomb = -1;
        public const int DamageFromAtLeast1 = 99;

        /// <summary>
        /// Main damage amount of one queued hit. CalcTotalDamage adds it to sub_damage, while
        /// ApplyDamageOthers applies only this part.
        /// </summary>
        private int _damage;
        public int damage
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_damage);}
            set {
                _damage = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _sub_damage;
        /// <summary>
        /// Extra damage that is counted in CalcTotalDamage and in the per-unit and per-drop totals,
        /// but is not applied by ApplyDamageOthers.
        /// </summary>
        public int sub_damage
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_sub_damage);}
            set {
                _sub_damage = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _attribute;
        /// <summary>
        /// Attribute index of the hit. When it is non-negative, AddDamage also sets the matching
        /// m_bDamageAttr flag that the AI reads.
        /// </summary>
        public int attribute
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_attribute);}
            set {
                _attribute = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _advantage;
        /// <summary>
        /// Advantage value passed in at queue time. The grouping methods keep the value of the
        /// first item in each group.
        /// </summary>
        public PlayerAttackDefinition.Advantage advantage
        {
            get {
                return (PlayerAttackDefinition.Advantage)HeapEncryptionMasnager.HeapMask(_advantage);}
            set {
                _advantage = HeapEncryptionMasnager.HeapMask((int)value);}
        }

        private int _playerUnit;
        /// <summary>
        /// Key for GetDamagesByPlayerUnit: every hit from the same unit is summed into one item.
        /// </summary>
        public int playerUnit
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_playerUnit);}
            set {
                _playerUnit = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _dropNumber;
        /// <summary>
        /// Key for GetDamagesByDrops. Negative numbers are left out of that grouping and are
        /// exactly the items that ApplyDamageOthers applies directly.
        /// </summary>
        public int dropNumber
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_dropNumber);}
            set {
                _dropNumber = HeapEncryptionMasnager.HeapMask(value);}
        }

        //ＨＰへの反映処理
        public HandlerINT doHP { get; set; }

        /// <summary>
        /// doHP starts null. It is assigned only by WavEnemyManager.SetupEnemyDamages, which runs
        /// when the lists are handed out by the GetEnemyDamages* methods.
        /// </summary>
        public DamageItem(int dmg, int subDmg, int attr, PlayerAttackDefinition.Advantage advn, int pUnit, int dropNum)
        {
            damage = dmg;
            sub_damage = subDmg;
            attribute = attr;
            advantage = advn;
            playerUnit = pUnit;
            dropNumber = dropNum;
            doHP = null;
        }

        /// <summary>
        /// Copies the six values but leaves doHP null. The grouping methods use this to build
        /// totals that can be summed without changing the queued items.
        /// </summary>
        public DamageItem(DamageItem source)
        {
            damage = source.damage;
            sub_damage = source.sub_damage;
            attribute = source.attribute;
            advantage = source.advantage;
            playerUnit = source.playerUnit;
            dropNumber = source.dropNumber;
            doHP = null;
        }
    }

    //敵ステータス
    public class EnemyStatus
    {
        //バー表示長さ
        private const int DispFrameTime = 60;

        /// <summary>
        /// Movement speed in world units per frame. _Move1Animation divides the distance by this
        /// value to get the frame count, so a distance of 1.0 takes 8 frames.
        /// </summary>
        public const float moveSpeed = 0.125f;

        //敵のコントローラ
        public EnemyController Controller;
        /// <summary>
        /// Stage-side record of this enemy, which owns the real current HP (NowHP, SetHP), the
        /// enemy ID, the EnemyInfo and the frame objects. HP methods here read and write through it
        /// instead of keeping a copy.
        /// </summary>
        public StageEnemyStatus sStatus;

        //--------------------------------------------------

        private int _attr;
        /// <summary>
        /// Element attribute copied from EnemyInfo.Attribute by CalcEnemyMonsStatus. It is passed
        /// to DamageToPlayer as the attacking enemy's attribute.
        /// </summary>
        public int attr 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_attr);}
            set {
                _attr = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _MaxHP;//最大ＨＰ
        /// <summary>
        /// Upper bound used by AddHP and AffectDamage, and the denominator of the AI conditions
        /// that work with HP percentages.
        /// </summary>
        public int MaxHP 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_MaxHP);}
            set {
                _MaxHP = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _atk;//攻撃力
        /// <summary>
        /// Base attack. Before calling DamageToPlayer, EnemyActionExec multiplies it by any
        /// active-skill atkMul and truncates the result to int.
        /// </summary>
        public int atk 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_atk);}
            set {
                _atk = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _def;//防御力
        /// <summary>
        /// Defence copied from EnemyInfo.GetDEF when the stats are calculated.
        /// </summary>
        public int def 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_def);}
            set {
                _def = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _rec;//回復力
        /// <summary>
        /// Always set to 0 by CalcEnemyMonsStatus.
        /// </summary>
        public int rec
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_rec);}
            set {
                _rec = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _actionTurnMax;//行動ターン
        /// <summary>
        /// Base number of turns between actions, rolled once at creation. GetActionTurnMax adjusts
        /// it through active skills every time the countdown is reset.
        /// </summary>
        public int actionTurnMax 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_actionTurnMax);}
            set {
                _actionTurnMax = HeapEncryptionMasnager.HeapMask(value);}
        }
        //弱点ポイントの最大数
        private int _nWeakPointNormalMaxCount;
        /// <summary>
        /// Set to 1 by CalcEnemyMonsStatus. After an action, EnemyActionExec re-rolls a single weak
        /// point only while weakPoints.Count is at most this value, so an enemy showing all of its
        /// points (3 or 6) keeps them.
        /// </summary>
        public int nWeakPointNormalMaxCount 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_nWeakPointNormalMaxCount);}
            set {
                _nWeakPointNormalMaxCount = HeapEncryptionMasnager.HeapMask(value);}
        }

        private long _weakpoint_ratio;
        /// <summary>
        /// Copied from MonsterDefineManager's WeakRatio when the stats are calculated.
        /// </summary>
        public float weakpoint_ratio 
        {
            get {
                return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_weakpoint_ratio);}
            set {
                _weakpoint_ratio = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value);}
        }

        private int _Li;//盤面上行ごと位置
        /// <summary>
        /// Board row of the enemy's anchor cell. CheckHEXLineLevel(Li) picks which row of neighbour
        /// and footprint offsets applies.
        /// </summary>
        public int Li 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_Li);}
            set {
                _Li = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _La;//盤面上列位置
        /// <summary>
        /// Board column of the anchor cell, paired with Li in every position check and passed as x
        /// to Controller.MovePos.
        /// </summary>
        public int La 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_La);}
            set {
                _La = HeapEncryptionMasnager.HeapMask(value);}
        }

        /// <summary>
        /// 弱点ポイント
        /// </summary>
        public List<MonsterDefineManager.WeakPointPos> weakPoints { get; set; }

        private int _actionTurnLeft;//次に行動するまでターン
        /// <summary>
        /// Countdown to the next action. EnemyPhaseExec decrements it while it is positive and
        /// gives the enemy its turn when it reaches 0. After acting, EnemyActionExec refills it
        /// from GetActionTurnMax.
        /// </summary>
        public int actionTurnLeft 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_actionTurnLeft);}
            set {
                _actionTurnLeft = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _bAtWaveStart;//ウエーブ開始時
        /// <summary>
        /// True from creation until the first ThinkAction. While it is set, EnemyPhaseExec shows
        /// the counter without the animated countdown, and EnemyAI_Process jumps to the
        /// Condition_AtWaveStart target instead of counting a normal run.
        /// </summary>
        public bool bAtWaveStart 
        {
            get {
                return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bAtWaveStart);}
            set {
                _bAtWaveStart = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);}
        }

        private int _bAtOnce;//一回だけか
        /// <summary>
        /// Cleared by the first Condition_Once that runs, so that branch can be taken only once in
        /// this enemy's life.
        /// </summary>
        public bool bAtOnce 
        {
            get {
                return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bAtOnce);}
            set {
                _bAtOnce = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);}
        }

        /// <summary>
        /// アスタリスクカウントに従った動作をしていない状態か 
        /// true:していない false:している
        /// </summary>
        private int _bActionDone;
        /// <summary>
        /// Handshake flag for EnemyActionExec. It is cleared when a move, skill or attack starts
        /// and is set back by that action's finish callback, and the phase advances only after it
        /// is true again. EnemyPhaseExec sets it true after counting down.
        /// </summary>
        public bool bActionDone 
        {
            get {
                return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bActionDone);}
            set {
                _bActionDone = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);}
        }

        /// <summary>
        /// プレイヤーが味方の反撃で攻撃した状態かどうか
        /// </summary>
        private int _bPlayerCounterattacking;
        /// <summary>
        /// Set from DamageToPlayer's return value and cleared when the counterattack coroutine
        /// finishes. The SkillExecuting and NormalAttacking phases do not finish while it is true.
        /// </summary>
        public bool bPlayerCounterattacking 
        {
            get {
                return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bPlayerCounterattacking);}
            set {
                _bPlayerCounterattacking = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);}
        }

        //--------------------[HealthStatus]-------------------

        /// <summary>
        /// 状態変化データ
        /// </summary>
        public HealthStatusInfo[] healthStatusData { get; set; }

        //-----------------------------------------------------------
        //ビュー用
        /// <summary>
        /// ビューのため
        /// </summary>
        private long _dispHP;
        /// <summary>
        /// HP value currently drawn on the bar. It moves from oldHP toward sStatus.NowHP over
        /// DispFrameTime frames, and _SetHPToController snaps it to NowHP if it equals -1 while no
        /// animation is running.
        /// </summary>
        private float dispHP 
        {
            get {
                return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_dispHP);}
            set {
                _dispHP = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value);}
        }

        private long _oldHP;
        /// <summary>
        /// Start value of the running bar animation. SetNowHP takes it from dispHP when an
        /// animation is already running, so a second hit continues from where the bar is drawn.
        /// </summary>
        private float oldHP 
        {
            get {
                return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_oldHP);}
            set {
                _oldHP = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value);}
        }

        private int _dispTime;
        /// <summary>
        /// Frames left in the bar animation, where 0 means idle. SetNowHP restarts it at
        /// DispFrameTime on every animated change.
        /// </summary>
        private int dispTime 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_dispTime);}
            set {
                _dispTime = HeapEncryptionMasnager.HeapMask(value);}
        }

        /// <summary>
        /// ビューのため
        /// </summary>
        private System.Collections.IEnumerator m_hpBarCoroutine = null;

        //-----------------------------------------------------------

        private int _bCounting;
        /// <summary>
        /// True while the controller plays the animated turn countdown. The MoveStart and
        /// SkillStart phases wait for it to become false before they start.
        /// </summary>
        public bool bCounting 
        {
            get {
                return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_bCounting);}
            set {
                _bCounting = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);}
        }

        private int _actionPhase;
        /// <summary>
        /// Where this enemy is in the enemy turn. EnemyPhaseExec sets ThinkAboutAction,
        /// EnemyActionExec steps it through the MoveStart/Moving, SkillStart/SkillExecuting and
        /// NormalAttackStart/NormalAttacking pairs into OthersWaiting, and the final pass returns
        /// it to None.
        /// </summary>
        public EnemyActionPhase actionPhase 
        {
            get {
                return (EnemyActionPhase)HeapEncryptionMasnager.HeapMask(_actionPhase);}
            set {
                _actionPhase = HeapEncryptionMasnager.HeapMask((int)value);}
        }

        private int _m_ExecSkillId;
        /// <summary>
        /// Skill ID taken from an Action_UseSkill entry's ai_arg1 when the skill phase starts, and
        /// -1 when no skill is running. The cut-in and ExecSkill both read it.
        /// </summary>
        public int m_ExecSkillId 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_m_ExecSkillId);}
            set {
                _m_ExecSkillId = HeapEncryptionMasnager.HeapMask(value);}
        }

        /// <summary>
        /// The enemy's compiled AI commands together with their two run states. It is built once in
        /// _SetWavEnemyCoroutine.
        /// </summary>
        public EnemyAIProgram m_ai_program { get; set; }

        /// <summary>
        /// Actions chosen by the last AI run. EnemyActionExec removes an entry each time it starts
        /// one, so the list empties as the turn plays out.
        /// </summary>
        public List<EnemyAIMnemonic> m_ai_exec_list { get; set; }

        private int _m_nActionCount;
        /// <summary>
        /// Counts AI runs made after the wave start; EnemyAI_Process increments it.
        /// </summary>
        public int m_nActionCount 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_m_nActionCount);}
            set {
                _m_nActionCount = HeapEncryptionMasnager.HeapMask(value);}
        }

        /// <summary>
        /// One flag per attribute index, five as created. AddDamage sets them and ThinkAction
        /// clears them after each think, so Condition_AttrAttackFromPlayer sees only hits taken
        /// since the last think.
        /// </summary>
        public bool[] m_bDamageAttr { get; set; }

        //移動AI
        public WavEnemyManager.EnemyMoveAI emai { get; set; }
        /// <summary>
        /// Position in the current move program. ResetPC returns it to step 0 whenever the pattern
        /// changes.
        /// </summary>
        public WavEnemyManager.EnemyMoveWork emai2w { get; set; }
        private int _newLi;//盤面上行ごと位置
        /// <summary>
        /// Planned row. EnemyPhaseExec copies Li into it, CalcMoveAction overwrites it with the
        /// chosen destination, and overlap checks with bCheckNewLocation place other enemies here.
        /// </summary>
        public int newLi 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_newLi);}
            set {
                _newLi = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _newLa;//盤面上列位置
        /// <summary>
        /// Planned column, with the same lifecycle as newLi.
        /// </summary>
        public int newLa 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_newLa);}
            set {
                _newLa = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _dy;
        public int dy 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_dy);}
            set {
                _dy = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _dx;
        public int dx 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_dx);}
            set {
                _dx = HeapEncryptionMasnager.HeapMask(value);}
        }
        //補間座標
        public UnityEngine.Vector3 cpos { get;set;} //移動前のまま
        /// <summary>
        /// Destination world position. _Move1Animation eases the sprite from cpos toward it.
        /// </summary>
        public UnityEngine.Vector3 npos { get;set;} //移動後(目的地)
        private int _moveFrame; //移動時間
        /// <summary>
        /// Total frames of the current move: distance divided by moveSpeed, truncated.
        /// </summary>
        public int moveFrame 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_moveFrame);}
            set {
                _moveFrame = HeapEncryptionMasnager.HeapMask(value);}
        }

        private int _moveCount; //移動中カウント
        /// <summary>
        /// Frames elapsed in the current move. The animation loop ends once it reaches moveFrame.
        /// </summary>
        public int moveCount 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_moveCount);}
            set {
                _moveCount = HeapEncryptionMasnager.HeapMask(value);}
        }

        //-----------------------------------------------------------
        public List<DamageItem> damageList { get; set; }

        /// <summary>
        /// Only view and flag state is set here. sStatus, Controller, the AI fields and arrays are
        /// filled in by _SetWavEnemyCoroutine, and damageList stays null until ClearDamageList
        /// runs.
        /// </summary>
        public EnemyStatus()
        {
            dy = 0;
            dx = 0;
            bActionDone = false;
            bPlayerCounterattacking = false;
            dispHP = 0.0f;
            oldHP = 0.0f;
            dispTime = 0;
            bCounting = false;
            m_nActionCount = 0;
        }

        /// <summary>
        /// Drops the controller reference. DeleteWavEnemy calls this after destroying the
        /// component.
        /// </summary>
        public void Destroy()
        {
            Controller = null;
        }

        //--------------------------------------------------
        /// <summary>
        /// 敵モンスターBASEステータス計算。
        /// </summary>
        public void CalcEnemyMonsStatus()
        {
            // Reads every base value from sStatus.Info, so sStatus must be assigned first, as
            // _SetWavEnemyCoroutine does.
            EnemyInfo eInfo = sStatus.Info;

            attr = eInfo.Attribute;
            MaxHP = eInfo.GetHP();
            atk = eInfo.GetATK();
            def = eInfo.GetDEF();
            rec = 0;

            nWeakPointNormalMaxCount = 1;
            weakpoint_ratio = AbstractManager<MonsterDefineManager>.GetInstance().WeakRatio;

            // The integer form of UnityEngine.Random.Range excludes its upper bound, so the +1
            // makes ATKTurnMax itself possible; a minimum of 2 and maximum of 4 gives 2, 3 or 4.
            actionTurnMax = UnityEngine.Random.Range(eInfo.ATKTurnMin, eInfo.ATKTurnMax + 1);
        }

        /// <summary>
        /// 行動ターンを取得する。
        /// </summary>
        /// <returns>行動ターン</returns>
        public int GetActionTurnMax()
        {
            int ret = actionTurnMax;
            // Asks the active-skill manager for this enemy's current skill effects each time the
            // countdown is refilled.
            SkillAffectResult.SkillResult easr = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(
                    sStatus.EnemyID,
                    () => { });
            // The reduction has a floor of 1 turn. For example, a base of 3 with a reduction of 5
            // gives 1.
            if (easr.enemyActionTurnMinus != 0)
            {
                //ターン数を減算する。
                ret -= easr.enemyActionTurnMinus;
                //最低は１。
                if (ret < 1) ret = 1;
            }
            // A nonzero fixed count replaces the result even after a reduction, so it takes
            // priority. For example, a base of 3, a reduction of 5 and a fixed count of 4 give 4.
            if (easr.enemyActionTurnMax != 0)
            {
                //ターン数指定で置き換える。
                ret = easr.enemyActionTurnMax;
            }
            return ret;
        }

        /// <summary>
        /// マップ配置サイズを取得する。
        /// </summary>
        /// <returns>マップ配置サイズ</returns>
        public MonsterSizeDefine.MonsterSize GetMapSize()
        {
            // Board footprint size, which is used as an index into the MonsterSizeDefine tables.
            return sStatus.Info.Size;
        }

        /// <summary>
        /// 弱点予告が有効か調べる
        /// </summary>
        /// <returns>弱点予告が有効な時trueを返す。</returns>
        public bool IsWeakPointEnable()
        {
            bool ret = false;
            // Looks the size up in MonsterSizeDefine.WeakPointFlg, so support for weak points
            // depends only on footprint size.
            MonsterSizeDefine.MonsterSize size = GetMapSize();
            ret = MonsterSizeDefine.WeakPointFlg[(int)size];
            return ret;
        }

        /// <summary>
        /// Forwarded to the controller. KegareAnimationStop calls this for every enemy once Start
        /// has registered it with StageObjectAnimationSpeedManager.
        /// </summary>
        public void KegareEffectStop()
        {
            Controller.AnimationStop();
        }
        /// <summary>
        /// Counterpart of KegareEffectStop, reached through KegareAnimationStopClear.
        /// </summary>
        public void KegareEffectStopClear()
        {
            Controller.AnimationStopClear();
        }

        /// <summary>
        /// ビューのため
        /// 敵ＨＰ表示用倍率をＨＰバーへ反映させる。
        /// 
        /// dispTimeが０以上ならバー表示
        /// </summary>
        private System.Collections.IEnumerator _SetHPToController()
        {

            // Runs once per frame, easing the drawn HP toward NowHP, pushing it to the controller,
            // and leaving once dispTime is 0. SetNowHP may change oldHP and dispTime while the
            // loop runs, and the loop uses the new values on its next frame.
            while (true)
            {
                if (dispTime > 0)
                {
                    //カウント
                    dispTime--;
                    if (dispTime == 0)
                    {
                        // On the last frame the bar snaps to the stored HP, so the loop ends on
                        // the exact value rather than an interpolated one.
                        dispHP = sStatus.NowHP; //一致させて戻る
                    }
                    else
                    {
                        // Linear interpolation over DispFrameTime (60) frames. For example, with
                        // oldHP 100, NowHP 40 and dispTime 45, the bar shows (40 - 100) * 15 / 60
                        // + 100 = 85.
                        dispHP = ((sStatus.NowHP - oldHP) * (DispFrameTime - dispTime) / DispFrameTime) + oldHP;
                    }
                    //バー反映
                }
                else if (dispHP == -1.0f)
                {
                    // With no animation running, a -1 marker is replaced by the stored HP before
                    // drawing.
                    dispHP = sStatus.NowHP;
                    dispTime = 0;
                }

                EnemyController enmcon = Controller;
                // Controller becomes null after DeleteWavEnemy, so the draw is skipped then while
                // the loop still runs to its end.
                if (enmcon != null)
                {
                    enmcon.SetHP((int)(dispHP), MaxHP);
                }
                //抜けるときはdispHPがsStatusと一致している
                if (dispTime == 0)
                {
                    break;
                }
                // Waits one frame between interpolation steps.
                yield return 0;
            }
            // Clearing the handle allows the next SetNowHP to start a fresh coroutine. While the
            // handle is set, SetNowHP only resets the timing and lets this loop continue.
            m_hpBarCoroutine = null;
        }

        //--------------------------------------------------
        /// <summary>
        /// 最大ＨＰを設定する。
        /// </summary>
        /// <param name="mhp">最大ＨＰ</param> 
        public void SetMaxHP(int mhp, bool bRefresh = false)
        {
            // With bRefresh, current HP is also filled to the new maximum at once, without the bar
            // animation.
            MaxHP = mhp;
            if (bRefresh)
            {
                RefreshHP();
            }
        }

        /// <summary>
        /// ＨＰを更新する。
        /// </summary>
        public void RefreshHP()
        {
            // Sets NowHP to MaxHP through the immediate path, which also pushes the value to the
            // controller.
            SetNowHP(MaxHP, false);
        }

        /// <summary>
        /// 現在のＨＰを設定する
        /// </summary>
        /// <param name="newHP"></param>
        /// <param name="bChanging"></param>
        private void SetNowHP(int newHP, bool bChanging = true)
        {
            // Animated path: records where the bar starts, restarts the 60-frame window and writes
            // NowHP at once. Game logic therefore sees the new HP straight away and only the
            // display lags behind.
            if (bChanging)
            {
                //加算継続中の場合は表示値を取得する。 抜ける時に反映する
                if (dispTime > 0)
                {
                    // An animation is already running, so the bar continues from its drawn value
                    // instead of jumping back to the old stored HP.
                    oldHP = dispHP;
                }
                else
                {
                    oldHP = sStatus.NowHP;
                }
                dispTime = DispFrameTime;
                sStatus.SetHP(newHP);
                // At most one bar coroutine runs per enemy. A running one picks up the new oldHP
                // and dispTime on its next frame.
                if (m_hpBarCoroutine == null)
                {
                    m_hpBarCoroutine = _SetHPToController();
                    // Started on the WavEnemyManager singleton because EnemyStatus is a plain
                    // class and cannot run coroutines itself.
                    AbstractManager<WavEnemyManager>.GetInstance().StartCoroutine(m_hpBarCoroutine);
                }
            }
            else
            {
                //加算終了
                dispTime = 0;
                // Immediate path: writes the HP and pushes it straight to the controller, which
                // must be non-null here.
                sStatus.SetHP(newHP);
                EnemyController eCon = Controller;
                eCon.SetHP(sStatus.NowHP, MaxHP);
            }
        }

        /// <summary>
        /// ＨＰを加算する。
        /// </summary>
        /// <param name="addHP">ＨＰ</param> 
        public int AddHP(int addHP)
        {
            //加算
            int v = sStatus.NowHP + addHP;
            // The result is clamped to [0, MaxHP] before the animated write. For example, NowHP 90
            // with MaxHP 100 and addHP 25 stores 100, and the method returns that stored value.
            if (v > MaxHP) v = MaxHP;
            if (v < 0) v = 0;

            //表示更新
            SetNowHP(v, true);

            return GetHP();
        }

        /// <summary>
        /// 現在のＨＰを取得する。
        /// </summary>
        public int GetHP()
        {
            return sStatus.NowHP;
        }

        /// <summary>
        /// ＨＰが０かどうか調べる
        /// </summary>
        /// <returns>ＨＰが０の時trueを返す。</returns>
        public bool IsDead()
        {
            // HP of zero or below counts as dead.
            if (sStatus.NowHP <= 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// 敵へダメージを与える。
        /// </summary>
        /// <param name="damege">ダメージ</param> 
        public bool AffectDamage(int damege)
        {
            // Returns true when the hit is lethal, that is when damage is at least NowHP, and then
            // stores 0. For example, NowHP 50 with damage 50 stores 0 and returns true, while
            // damage 20 stores 30 and returns false.
            bool ret = false;
            int v = -1;

            //消滅チェック
            if (sStatus.NowHP <= damege)
            {
                v = 0;
                ret = true;
            }
            else
            {
                v = sStatus.NowHP - damege;
                ret = false;
            }
            // Only a negative damage can exceed MaxHP here; it acts as healing and is capped.
            if (v > MaxHP) v = MaxHP;

            //表示更新
            SetNowHP(v, true);

            return ret;
        }

        /// <summary>
        /// アウトプットフィードバック用ダメージリストのクリア
        /// </summary>
        public void ClearDamageList()
        {
            // Creates the list on first use. AddDamage and the grouping methods index damageList
            // without a null check, so this must run for an enemy before they do.
            if (damageList == null)
            {
                damageList = new List<DamageItem>();
            }
            damageList.Clear();
        }

        /// <summary>
        /// リストからトータルのダメージを算出して返す。
        /// </summary>
        public int CalcTotalDamage()
        {
            // Sums damage plus sub_damage over every queued item, giving 0 when nothing is queued.
            // For example, items (30, 5) and (20, 0) give 55.
            int total = 0;
            if (damageList == null) return total;

            for (int id = 0; id < damageList.Count; id++)
            {
                total += damageList[id].damage;
                total += damageList[id].sub_damage;
            }
            return total;
        }

        /// <summary>
        /// ダメージリストへ追加する。
        /// </summary>
        /// <param name="dmg">ダメージ</param>
        /// <param name="attr">属性</param>
        /// <param name="advn">相性</param>
        /// <param name="pUnit">プレイヤーユニット</param>
        /// <param name="dropNum">石番号</param>
        public int AddDamage(int dmg, int subDmg, int attr, PlayerAttackDefinition.Advantage advn, int pUnit, int dropNum)
        {
            // Only queues the hit; HP changes later, through a doHP handler or ApplyDamageOthers.
            // The return value is the running total after this hit.
            DamageItem item = new DamageItem(dmg, subDmg, attr, advn, pUnit, dropNum);
            damageList.Add(item);

            //属性攻撃をしたかどうかフラグ記録
            if (attr >= 0)
            {
                // A negative attribute means none and is not recorded. A non-negative one must be
                // below the length of m_bDamageAttr.
                int eId = attr;
                m_bDamageAttr[eId] = true;
            }
            return CalcTotalDamage();
        }

        public void ClearDamageInfoForAIAfterEnemyTurn()
        {
            // Called at creation and after every ThinkAction, so the attribute flags cover one
            // think cycle each.
            for (int i = 0; i < m_bDamageAttr.Length; i++)
                m_bDamageAttr[i] = false;
        }

        public List<DamageItem> GetDamagesByPlayerUnit()
        {
            // Builds one summed item per distinct playerUnit. Each item takes its non-damage
            // fields from the first hit of that unit; for example, unit 0 hitting for 10 and 15
            // and unit 2 for 7 gives items of 25 and 7.
            Dictionary<int, DamageItem> wk_items_byPlayerUnit = new Dictionary<int, DamageItem>();
            for (int id = 0; id < damageList.Count; id++)
            {
                int key_pu = damageList[id].playerUnit;
                if (!wk_items_byPlayerUnit.ContainsKey(key_pu))
                {
                    // Items are copied here, so the per-unit totals leave damageList unchanged.
                    wk_items_byPlayerUnit.Add(key_pu, new DamageItem(damageList[id]));
                }
                else
                {
                    wk_items_byPlayerUnit[key_pu].damage += damageList[id].damage;
                    wk_items_byPlayerUnit[key_pu].sub_damage += damageList[id].sub_damage;
                }
            }
            List<DamageItem> result = new List<DamageItem>(wk_items_byPlayerUnit.Values);
            return result;
        }

        public List<DamageItem> GetDamagesByDrops()
        {
            // Same grouping keyed by dropNumber, skipping negative numbers, so hits that did not
            // come from a drop are left for ApplyDamageOthers.
            Dictionary<int, DamageItem> wk_items_byDrops = new Dictionary<int, DamageItem>();
            for (int id = 0; id < damageList.Count; id++)
            {
                int key_dn = damageList[id].dropNumber;
                if (key_dn >= 0)
                {
                    if (!wk_items_byDrops.ContainsKey(key_dn))
                    {
                        DamageItem damageItem = new DamageItem(damageList[id]);
                        wk_items_byDrops.Add(key_dn, damageItem);
                    }
                    else
                    {
                        wk_items_byDrops[key_dn].damage += damageList[id].damage;
                        wk_items_byDrops[key_dn].sub_damage += damageList[id].sub_damage;
                    }
                }
            }
            List<DamageItem> result = new List<DamageItem>(wk_items_byDrops.Values);

            wk_items_byDrops = null;

            return result;
        }

        public List<DamageItem> GetDamages()
        {
            // Returns the live list rather than a copy, so SetupEnemyDamages sets doHP on the
            // queued items themselves.
            return damageList;
        }

        public bool ApplyDamageOthers(int damageKind = 255)
        {
            bool isneg = false;
            // Applies the damage part of every queued item whose dropNumber is negative at once
            // through AffectDamage. It returns true if at least one such item existed, and leaves
            // the items in the list.
            for (int id = 0; id < damageList.Count; id++)
            {
                int key_dn = damageList[id].dropNumber;
                if (key_dn < 0)
                {
                    AffectDamage(damageList[id].damage);
                    isneg = true;
                }
            }
            return isneg;
        }

        public bool WillDie()
        {
            // Predicts without touching HP. For example, NowHP 40 with a queued total of 40
            // returns true, and with 39 returns false.
            if (sStatus.NowHP - CalcTotalDamage() <= 0) return true;
            return false;
        }

        /// <summary>
        /// 現在行動するまでの残りターンにプラスアルファする
        /// </summary>
        public int AddTurnLeft(int addTurns)
        {
            // Adds or, with a negative value, removes turns, with a floor of 1. For example, 2
            // turns left with addTurns -5 gives 1.
            actionTurnLeft += addTurns;
            if (actionTurnLeft <= 1) actionTurnLeft = 1;

            //ターン数に添ったカウントダウン
            bCounting = true;
            // bCounting stays true until the controller's countdown calls back, which holds the
            // MoveStart and SkillStart phases for that time.
            Controller.StartTurnLeftCountDown(actionTurnLeft, () => { bCounting = false; });
            return actionTurnLeft;
        }

        /// <summary>
        /// 敵状態変化初期化
        /// </summary>
        public void HealthStatusInitialize()
        {
            // Creates one inactive slot per kind, Count in total. Every HealthStatus* method
            // indexes this array without a check, so this must run first, as _SetWavEnemyCoroutine
            // does.
            healthStatusData = new HealthStatusInfo[(int)HealthStatusKind.Count];
            for (int i = 0; i < healthStatusData.Length; i++)
            {
                healthStatusData[i] = new HealthStatusInfo();
            }
        }
        /// <summary>
        /// 敵状態変化終了
        /// </summary>
        public void HealthStatusFinalize()
        {
            // Releases every slot and then the array, after which the HealthStatus* methods can no
            // longer be used on this enemy.
            for (int i = 0; i < healthStatusData.Length; i++)
            {
                healthStatusData[i] = null;
            }
            healthStatusData = null;
        }

        /// <summary>
        /// 数値状態情報の削除
        /// </summary>
        public void HealthStatusClear(HealthStatusKind kind)
        {
            int kindid = (int)kind;
            HealthStatusInfo hsd = healthStatusData[kindid];
            // The icon is hidden only for an active slot, which includes the -1 paralysis state.
            if (hsd.m_turnCount != 0)
            {
                //アイコン非表示
                HealthStatusViewIcon(kind, false);
            }
            // Resets the slot's values with the ratio back to 1.0, while m_turnTimeKind keeps its
            // previous value.
            hsd.m_kind = HealthStatusKind.None;
            hsd.m_turnCount = 0;
            hsd.m_fVal = 1.0f;
            hsd.m_iVal = 0;
            hsd.m_iconAttr = -1;
        }

        /// <summary>
        /// 数値状態情報の数値確認
        /// </summary>
        public bool HealthStatusCheck(HealthStatusKind kind)
        {
            // Any nonzero count is active here, so -1 paralysis counts as active even though the
            // ratio and damage getters ignore it.
            bool ret = false;
            int kindid = (int)kind;
            HealthStatusInfo hsd = healthStatusData[kindid];
            if (hsd.m_turnCount != 0)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// 数値状態情報の設定 倍率
        /// </summary>
        public void HealthStatusSet(HealthStatusKind kind, float ratio, int turnCnt, TurnTimeKind ttKind)
        {
            // Overwrites the slot completely, so a new application replaces the old count instead
            // of adding to it. The icon is shown through a coroutine and so appears after the
            // values are already stored.
            int kindid = (int)kind;
            HealthStatusInfo hsd = healthStatusData[kindid];
            bool bResult = true;

            //状態異常排除ビットが立っていたら、状態変化を拒否する。
            SkillAffectResult.SkillResult easr = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(
                    sStatus.EnemyID,
                    () => { });
            // Any nonzero reject bit refuses the status, whatever the kind being applied.
            if (easr.aRejectStatusBits != 0)
            {
                //拒否対象か？
                bResult = false;
            }

            if (bResult)
            {
                //付与する
                hsd.m_kind = kind;
                hsd.m_turnCount = turnCnt;
                hsd.m_fVal = ratio;
                hsd.m_iVal = 0;
                hsd.m_iconAttr = -1;
                hsd.m_turnTimeKind = ttKind;

                //アイコン表示
                HealthStatusViewIcon(kind, true);
            }
        }
        /// <summary>
        /// 数値状態情報の設定 数値
        /// </summary>
        public void HealthStatusSet(HealthStatusKind kind, int damage, int turnCnt, TurnTimeKind ttKind)
        {
            // Same flow as the ratio overload, but stores the amount in m_iVal with the ratio at
            // 1.0. Poison is applied through this overload, and its amount is read each pre-turn.
            int kindid = (int)kind;
            HealthStatusInfo hsd = healthStatusData[kindid];
            bool bResult = true;

            //状態異常排除ビットが立っていたら、状態変化を拒否する。
            SkillAffectResult.SkillResult easr = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(
                    sStatus.EnemyID,
                    () => { });
            // Uses the same rejection rule as the ratio overload.
            if (easr.aRejectStatusBits != 0)
            {
                //拒否対象か？
                bResult = false;
            }

            if (bResult)
            {
                //付与する
                hsd.m_kind = kind;
                hsd.m_turnCount = turnCnt;
                hsd.m_fVal = 1.0f;
                hsd.m_iVal = damage;
                hsd.m_iconAttr = -1;
                hsd.m_turnTimeKind = ttKind;

                //アイコン表示
                HealthStatusViewIcon(kind, true);
            }
        }

        /// <summary>
        /// バリアに対してターン数を減らす。
        /// </summary>
        /// <param name="turnCnt">ターン数</param>
        public void HealthStatusAddTurnCount(int turnCnt)
        {

            //バリアの場合
            bool bResult = true;

            //状態異常排除ビットが立っていたら、状態変化を拒否する。
            SkillAffectResult.SkillResult easr = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(
                    sStatus.EnemyID,
                    () => { });
            if (easr.aRejectStatusBits != 0)
            {
                //拒否対象か？
                bResult = false;
            }

            if (bResult)
            {
                //状態異常をターン計算に入れる。
                //敵の場合はターンカウントはマイナス１固定。
                HealthStatusKind kind = HealthStatusKind.Paralyze;
                int kindid = (int)kind;
                HealthStatusInfo hsd = healthStatusData[kindid];
                // Paralysis is applied only when the slot is inactive. Count -1 marks it active
                // with nothing to count down; the real delay comes from AddTurnLeft pushing
                // actionTurnLeft back, and EnemyPhaseExec clears the slot when that counter next
                // reaches 0.
                if (hsd.m_turnCount == 0)
                {
                    //付与する
                    hsd.m_kind = kind;
                    // A negative count is skipped by both turn passes, which decrement only
                    // positive counts, so the status lasts until EnemyPhaseExec clears it.
                    hsd.m_turnCount = -1;
                    hsd.m_fVal = 1.0f;
                    hsd.m_iVal = 0;
                    hsd.m_iconAttr = -1;
                    hsd.m_turnTimeKind = TurnTimeKind.WorldTime;

                    //アイコン表示
                    HealthStatusViewIcon(kind, true);

                    //自分の行動残りターン数込みで、ターン数を加算。
                    AddTurnLeft(turnCnt);
                }
            }
        }

        /// <summary>
        /// 数値状態情報の設定 味方ユニットのターゲットアイコンに相性を使用する為、相性を追加。
        /// </summary>
        public void HealthStatusSetIcon(HealthStatusKind kind, int turnCnt, int iconAttr, TurnTimeKind ttKind)
        {
            // Like HealthStatusSet but with no rejection check and with an icon attribute, which
            // picks a per-attribute icon for DamageDown and DamageDrain.
            int kindid = (int)kind;
            HealthStatusInfo hsd = healthStatusData[kindid];
            bool bResult = true;

            if (bResult)
            {
                //付与する
                hsd.m_kind = kind;
                hsd.m_turnCount = turnCnt;
                hsd.m_fVal = 1.0f;
                hsd.m_iVal = 0;
                hsd.m_iconAttr = iconAttr;
                hsd.m_turnTimeKind = ttKind;

                //アイコン表示
                HealthStatusViewIcon(kind, true, iconAttr);
            }
        }

        /// <summary>
        /// 状態異常の表示設定
        /// </summary>
        public void HealthStatusViewIcon(HealthStatusKind kind, bool bVisible, int iconAttr = -1)
        {
            //コルーチン
            AbstractManager<StagePlayerMonsterManager>.GetInstance().StartCoroutine(_HealthStatusViewIconCoroutine(kind, bVisible, iconAttr));
        }

        /// <summary>
        /// コルーチン
        /// アイコン生成処理
        /// </summary>
        private System.Collections.IEnumerator _HealthStatusViewIconCoroutine(HealthStatusKind kind, bool bVisible, int iconAttr)
        {
            // Runs on StagePlayerMonsterManager, since EnemyStatus cannot start coroutines. Poison
            // gets an effect object that is loaded asynchronously and attached to the unit, while
            // every other kind gets a skill icon from the controller. Showing reuses an existing
            // object, and hiding removes it and clears m_iconGo.
            int kindid = (int)kind;
            HealthStatusInfo hsd = healthStatusData[kindid];

            switch (kind)
            {
                case HealthStatusKind.Poison:
                    {
                        GameObject iconGo = hsd.m_iconGo;
                        if (bVisible)
                        {
                            //生成
                            if (iconGo == null)
                            {
                                GameObject go = null;
                                string effName = "eff025"; //毒エフェクト

                                // SkillEffectLoad hands the object back through its callback, so
                                // the loop below polls once per frame until go is set.
                                AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectLoad(effName,
                                (GameObject obj) =>
                                {
                                    go = obj;
                                },
                                SkillExecutorManager.SkillEffectAttachKind.OldType, true);
                                while (go == null)
                                {
                                    yield return 0;
                                }

                                // The loaded effect is parented under a new empty object, so the
                                // group is attached with SetOnUnit and later destroyed as a single
                                // object.
                                iconGo = new GameObject();
                                iconGo.name = "EnemyPoisonEff";
                                go.transform.SetParent(iconGo.transform);

                                Controller.SetOnUnit(iconGo);
                                hsd.m_iconGo = iconGo;
                            }
                            // Activates the icon and refreshes its count both on first creation
                            // and on reuse.
                            iconGo.SetActive(true);
                            //カウント取得
                            HealthStatusUpdateIconCount(kind);
                        }
                        else
                        {
                            //削除
                            if (iconGo != null)
                            {
                                // The poison holder is destroyed outright, while every other kind
                                // is handed back through Controller.RemoveSkillIcon.
                                GameObject.Destroy(iconGo);
                                hsd.m_iconGo = null;
                            }
                        }
                    }
                    break;
                case HealthStatusKind.None:
                case HealthStatusKind.DamageDown:
                case HealthStatusKind.Paralyze:
                case HealthStatusKind.AtkUp:
                case HealthStatusKind.WeakPoint:
                case HealthStatusKind.DamageDrain:
                case HealthStatusKind.BlockAbnormal:
                case HealthStatusKind.CounterAttack:
                case HealthStatusKind.TurnShort:
                case HealthStatusKind.DefDown:
                default:
                    //アイコンID
                    {
                        GameObject iconGo = hsd.m_iconGo;
                        if (bVisible)
                        {
                            //生成
                            if (iconGo == null)
                            {
                                // Fallback kind kept for None, WeakPoint and any kind the switch
                                // below does not name.
                                StageHealthStatusIconFactory.IconKind iconKind = StageHealthStatusIconFactory.IconKind.ReiryokuUp;
                                switch (kind)
                                {
                                    case HealthStatusKind.DefDown:
                                        iconKind = StageHealthStatusIconFactory.IconKind.DefDown;
                                        break;
                                    case HealthStatusKind.Paralyze:
                                        iconKind = StageHealthStatusIconFactory.IconKind.Paralyze;
                                        break;
                                    case HealthStatusKind.Poison:
                                        iconKind = StageHealthStatusIconFactory.IconKind.Poison;
                                        break;
                                    case HealthStatusKind.DamageDown:
                                        if (iconAttr == -1)
                                        {
                                            iconKind = StageHealthStatusIconFactory.IconKind.EnhanceDef;
                                        }
                                        else
                                        {
                                            // With an attribute, the icon kind is
                                            // PlayerEnhanceAtkFire plus the attribute index, which
                                            // relies on the per-attribute entries being
                                            // consecutive in IconKind. For example, attribute 2
                                            // gives the entry two places after
                                            // PlayerEnhanceAtkFire.
                                            iconKind = (StageHealthStatusIconFactory.IconKind)((int)StageHealthStatusIconFactory.IconKind.PlayerEnhanceAtkFire + iconAttr);
                                        }
                                        break;
                                    case HealthStatusKind.AtkUp:
                                        iconKind = StageHealthStatusIconFactory.IconKind.EnhanceAtk;
                                        break;
                                    case HealthStatusKind.WeakPoint:
                                        break;
                                    case HealthStatusKind.DamageDrain:
                                        if (iconAttr == -1)
                                        {
                                            iconKind = StageHealthStatusIconFactory.IconKind.DamageDrain;
                                        }
                                        else
                                        {
                                            // Uses the same offset scheme, counted from
                                            // PlayerRepairFire.
                                            iconKind = (StageHealthStatusIconFactory.IconKind)((int)StageHealthStatusIconFactory.IconKind.PlayerRepairFire + iconAttr);
                                        }
                                        break;
                                    case HealthStatusKind.BlockAbnormal:
                                        iconKind = StageHealthStatusIconFactory.IconKind.BlockHealthAbnormal;
                                        break;
                                    case HealthStatusKind.CounterAttack:
                                        iconKind = StageHealthStatusIconFactory.IconKind.CounterAttack;
                                        break;
                                    case HealthStatusKind.TurnShort:
                                        iconKind = StageHealthStatusIconFactory.IconKind.EnemyTurnShort;
                                        break;
                                }
                                GameObject go = Controller.AddSkillIcon(iconKind, -1);
                                iconGo = go;
                                hsd.m_iconGo = iconGo;
                            }
                            // Runs after creation or reuse, so the count shown always matches the
                            // slot's current m_turnCount.
                            iconGo.SetActive(true);
                            //カウント取得
                            HealthStatusUpdateIconCount(kind);
                        }
                        else
                        {
                            //削除
                            if (iconGo != null)
                            {
                                // RemoveSkillIcon gets the object back, and the slot forgets it so
                                // that the next show creates a new one.
                                Controller.RemoveSkillIcon(iconGo);
                                hsd.m_iconGo = null;
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 数値状態情報の数値確認
        /// </summary>
        public void HealthStatusUpdateIconCount(HealthStatusKind kind)
        {
            // Pushes the slot's m_turnCount to its icon. Poison uses SetPoisonCount and only when
            // its holder exists and is active; other kinds pass whatever object the slot holds to
            // SetSkillIconCount.
            int kindid = (int)kind;
            HealthStatusInfo hsd = healthStatusData[kindid];
            switch (kind)
            {
                case HealthStatusKind.Poison:
                    {
                        GameObject go = hsd.m_iconGo;
                        if (go != null && go.activeSelf)
                        {
                            Controller.SetPoisonCount(go, hsd.m_turnCount);
                        }
                    }
                    break;
                case HealthStatusKind.None:
                case HealthStatusKind.DamageDown:
                case HealthStatusKind.Paralyze:
                case HealthStatusKind.AtkUp:
                case HealthStatusKind.WeakPoint:
                case HealthStatusKind.DamageDrain:
                case HealthStatusKind.BlockAbnormal:
                case HealthStatusKind.CounterAttack:
                case HealthStatusKind.TurnShort:
                case HealthStatusKind.DefDown:
                default:
                    {
                        GameObject go = hsd.m_iconGo;
                        Controller.SetSkillIconCount(go, hsd.m_turnCount);
                    }
                    break;
            }
        }

        /// <summary>
        /// 数値状態情報のターン毎処理
        /// </summary>
        public void HealthStatusProcessTurnForEveryTurn()
        {
            // Decrements every positive WorldTime count once. When a count reaches 0 its icon is
            // hidden, except for paralysis, which turns into -1 and stays shown until
            // EnemyPhaseExec clears it; for example, paralysis with 2 turns becomes -1 after two
            // passes.
            for (int i = 0; i < healthStatusData.Length; i++)
            {
                HealthStatusInfo hsd = healthStatusData[i];
                if (hsd.m_turnTimeKind == TurnTimeKind.WorldTime)
                {
                    if (hsd.m_turnCount > 0)
                    {
                        hsd.m_turnCount--;
                        if (hsd.m_turnCount == 0)
                        {
                            // Only paralysis survives reaching 0. Other kinds keep their values,
                            // but the getters now see them as inactive.
                            if (hsd.m_kind == HealthStatusKind.Paralyze)
                            {
                                //パラライズの場合は残り１に修正
                                hsd.m_turnCount = -1;
                                //カウント取得
                                HealthStatusUpdateIconCount(hsd.m_kind);
                            }
                            else
                            {
                                //アイコン非表示
                                HealthStatusViewIcon(hsd.m_kind, false);
                            }
                        }
                        else
                        {
                            //カウント取得
                            HealthStatusUpdateIconCount(hsd.m_kind);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 数値状態情報のターン毎処理
        /// </summary>
        public void HealthStatusProcessTurn()
        {
            // Same countdown for EnemyTime slots, with no paralysis special case. EnemyActionExec
            // calls it once for each enemy after that enemy has finished its action.
            for (int i = 0; i < healthStatusData.Length; i++)
            {
                HealthStatusInfo hsd = healthStatusData[i];
                if (hsd.m_turnTimeKind == TurnTimeKind.EnemyTime)
                {
                    if (hsd.m_turnCount > 0)
                    {
                        hsd.m_turnCount--;
                        if (hsd.m_turnCount == 0)
                        {
                            //アイコン非表示
                            HealthStatusViewIcon(hsd.m_kind, false);
                        }
                        else
                        {
                            //カウント取得
                            HealthStatusUpdateIconCount(hsd.m_kind);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 数値状態情報の倍率取得
        /// 
        /// （デフォルト倍率１.０ｆ）
        /// </summary>
        public float HealthStatusGetRatio(HealthStatusKind kind)
        {
            // Returns a neutral 1.0 unless the count is positive. For example, DamageDown at 0.5
            // with 2 turns left returns 0.5, and the same slot at -1 returns 1.0.
            float ret = 1.0f;
            int kindid = (int)kind;
            HealthStatusInfo hsd = healthStatusData[kindid];
            if (hsd.m_turnCount > 0)
            {
                ret = hsd.m_fVal;
            }
            return ret;
        }

        /// <summary>
        /// 数値状態情報の数値取得
        /// 
        /// （デフォルト値０）
        /// </summary>
        public int HealthStatusGetDamage(HealthStatusKind kind)
        {
            // Returns 0 unless the count is positive; _ProcessEnemiesPreTurnCoroutine uses a
            // nonzero result as the test for poison.
            int ret = 0;
            int kindid = (int)kind;
            HealthStatusInfo hsd = healthStatusData[kindid];
            if (hsd.m_turnCount > 0)
            {
                ret = hsd.m_iVal;
            }
            return ret;
        }
        /// <summary>
        /// 毒のダメージ演出処理
        /// </summary>
        public System.Collections.IEnumerator _AffectPoisonDamageCoroutine(Handler finish)
        {
            // Reads the poison amount, and if it is nonzero starts the poison animation and
            // applies the damage. finish is called on every path, so the counter in
            // _ProcessEnemiesPreTurnCoroutine always drops back.
            int damage = HealthStatusGetDamage(HealthStatusKind.Poison);
            if (damage != 0)
            {
                bool wait = false;
                //敵が毒の間、エフェクト演出
                Controller.StartPoisonDamageAnimation(() =>
                {
                    wait = false;
                });

                while (wait)
                {
                    yield return 0;
                }

                // Goes through AffectDamage, so lethal poison leaves HP at 0 with the animated
                // bar.
                AffectDamage(damage);
            }
            finish();
        }
    }

    /// <summary>
    /// The three weak points of a Medium1 enemy. MakeWeakPoint picks one of them, and
    /// _SetWeakPointAllCoroutine shows all three.
    /// </summary>
    private MonsterDefineManager.WeakPointPos[] elem_Medium1 = new MonsterDefineManager.WeakPointPos[]{
		MonsterDefineManager.WeakPointPos.mm,//真ん中
		MonsterDefineManager.WeakPointPos.lb,//左下
		MonsterDefineManager.WeakPointPos.rb,//右下
	};
    /// <summary>
    /// The same for Medium2.
    /// </summary>
    private MonsterDefineManager.WeakPointPos[] elem_Medium2 = new MonsterDefineManager.WeakPointPos[]{
		MonsterDefineManager.WeakPointPos.mm,//真ん中
		MonsterDefineManager.WeakPointPos.lt,//左上
		MonsterDefineManager.WeakPointPos.rt,//右上
	};

    /// <summary>
    /// Row and column offset pair, with dy in rows and dx in columns, used for neighbour steps and
    /// footprint cells.
    /// </summary>
    public class HexPos
    {
        private int _dy;
        private int _dx;
        public int dy 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_dy);}
            set {
                _dy = HeapEncryptionMasnager.HeapMask(value);}
        }

        public int dx 
        {
            get {
                return HeapEncryptionMasnager.HeapMask(_dx);}
            set {
                _dx = HeapEncryptionMasnager.HeapMask(value);}
        }

        public HexPos() {
            dy = 0;
            dx = 0;
        }
        public HexPos( int y, int x ) {
            dy = y;
            dx = x;
        }
    }

    /// <summary>
    /// Neighbour offsets indexed [hexLineLevel, direction]. Index 0 is the cell itself; 1 to 6 are
    /// up-left, up-right, left, right, down-left and down-right, in the order GetDestMapLocation
    /// maps them. The two rows differ because alternate rows are shifted, so up-left is (-1, -1)
    /// from a level-0 row but (-1, 0) from a level-1 row.
    /// </summary>
    public WavEnemyManager.HexPos[,] HexAroundLPos = new WavEnemyManager.HexPos[2, 7]{
        {
            //hexLineLevel 0
            new HexPos(0, 0),
            new HexPos(-1, -1),
            new HexPos(-1, 0),
            new HexPos(0, -1),
            new HexPos(0, 1),
            new HexPos(1, -1),
            new HexPos(1, 0),
        },
        {
            //hexLineLevel 1
            new HexPos(0, 0),
            new HexPos(-1, 0),
            new HexPos(-1, +1),
            new HexPos(0, -1),
            new HexPos(0, 1),
            new HexPos(1, 0),
            new HexPos(1, +1),
        }
    };

    /// <summary>
    /// Sprite names indexed by drop rarity minus 1 in _EnemyDropEffectCoroutine, so a unit drop
    /// rarity must be 1 to 6.
    /// </summary>
    private string[] m_unitIconNames = new string[]{
        "Gatya_f4_seidou",
        "Gatya_f4_seidou",
        "Gatya_f3_gin",
        "Gatya_f2_kin",
        "Gatya_f1_niji",
        "Gatya_f1_niji",
    };

    /// <summary>
    /// Sprite names for item drops, indexed the same way, so an item drop rarity must be 1 to 4.
    /// </summary>
    private string[] m_itemIconNames = new string[]{
        "ItemBox1",
        "ItemBox2",
        "ItemBox3",
        "ItemBox4",
    };

    /// <summary>
    /// 敵が指定されたマップサイズでどのくらいの大きさになるか返す。
    /// </summary>
    /// <param name="eSize">敵のサイズ</param>
    /// <param name="hexLineLevel">行の偶奇</param>
    /// <param name="posId">位置番号</param>
    /// <returns>位置</returns>
    public HexPos GetHexEnemyLPos(MonsterSizeDefine.MonsterSize eSize, int hexLineLevel, int posId)
    {
        // Returns the offset of the posId-th cell of an enemy's footprint. The size's ID list
        // picks an entry from the row and column tables that match the anchor row's parity.
        HexPos hexLPos = new HexPos();
        MonsterSize_StoneMapStatus mss = MonsterSizeDefine.StoneMapStatus[(int)eSize];

        if (hexLineLevel == 0)
        {
            hexLPos.dy = mss.Lines_lv0[MonsterSizeDefine.StoneMapEnemyStatusIDs[(int)eSize].IDs[posId]];
            hexLPos.dx = mss.Lanes_lv0[MonsterSizeDefine.StoneMapEnemyStatusIDs[(int)eSize].IDs[posId]];
        }
        else
        {
            hexLPos.dy = mss.Lines_lv1[MonsterSizeDefine.StoneMapEnemyStatusIDs[(int)eSize].IDs[posId]];
            hexLPos.dx = mss.Lanes_lv1[MonsterSizeDefine.StoneMapEnemyStatusIDs[(int)eSize].IDs[posId]];
        }
        return hexLPos;
    }

    //敵のステータスデータを保持するリスト
    private List<EnemyStatus> Enemies { get; set; }
    /// <summary>
    /// Stone IDs queued by AddStoneBreakList without duplicates. ExecStoneBreakList deletes and
    /// clears them after each MoveEnemy.
    /// </summary>
    private List<int> StoneBreakList { get; set; }


    /// <summary>
    /// Three anchors indexed 0 to 2 by _SkillCutinAnimation. SetupCutinPos must supply them before
    /// any enemy skill plays.
    /// </summary>
    private GameObject[] m_CutinPosListt { get; set; }
    //------------------------Unity standard function --------------------------
    void Update()
    {
    }

    //------------------------user define function --------------------------
    /// <summary>
    /// 初期化
    /// </summary>
    void Awake()
    {
        // Runs in Awake, so the lists and move programs exist before other components' Start
        // methods call in.
        Initialize();
    }

    void Start()
    {
        // Registers callbacks so that StageObjectAnimationSpeedManager can stop, and clear the
        // stop on, the kegare animation of every enemy.
        AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddStopMethod(StageObjectAnimationSpeedManager.StageObjectType.EnemyKegare, KegareAnimationStop);
        AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddStopClearMethod(StageObjectAnimationSpeedManager.StageObjectType.EnemyKegare, KegareAnimationStopClear);
    }
    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Initialize()
    {
        //管理配列の初期化
        this.Enemies = new List<EnemyStatus>();
        this.StoneBreakList = new List<int>();

        // The move programs must be loaded before any enemy thinks about moving.
        LoadEnemyMovePrograms();
    }

    public void SetupCutinPos(GameObject[] posList)
    {
        m_CutinPosListt = posList;
    }

    /// <summary>
    /// 敵の生成処理
    /// </summary>
    /// <param name="sStatus">敵情報を保持したクラス</param>
    public void SetWavEnemy(bool GameReturn, StageEnemyStatus sStatus, int ID, HandlerINT Finish)
    {
        // Asynchronous: the enemy appears in Enemies only at the end of the coroutine, after its
        // controller has started up.
        StartCoroutine(_SetWavEnemyCoroutine(GameReturn, sStatus, ID, Finish));
    }

    private System.Collections.IEnumerator _SetWavEnemyCoroutine(bool GameReturn, StageEnemyStatus sStatus, int ID, HandlerINT Finish)
    {
        //生成オブジェクト
        GameObject obj = sStatus.FrameObject;
        //ステータス
        EnemyStatus status = new EnemyStatus();
        // Builds the record and attaches a new EnemyController to the frame object, wiring in the
        // sprites from FrameStatus.
        status.sStatus = sStatus;

        //EnemyControllerに各パーツをセットする
        EnemyController econ = obj.AddComponent<EnemyController>();
        //カウントアイテム
        econ.ALCount01 = sStatus.FrameStatus.Count01SpriteObject.GetComponent<tk2dSprite>();
        econ.ALCount10 = sStatus.FrameStatus.Count10SpriteObject.GetComponent<tk2dSprite>();
        econ.HPDot = sStatus.FrameStatus.HPBarObject.GetComponent<tk2dSprite>();
        econ.HPBarRoot = sStatus.FrameStatus.HPBarRoot;
        econ.UnitMonster = sStatus.EnemyGraphic;
        econ.UnitFrame = new tk2dSprite[sStatus.FrameStatus.FrameObject.Length];
        for (int i = 0; i < econ.UnitFrame.Length; i++)
        {
            econ.UnitFrame[i] = sStatus.FrameStatus.FrameObject[i].GetComponent<tk2dSprite>();
        }
        econ.UnitDeco = sStatus.FrameStatus.UnitElementObject.GetComponent<tk2dSprite>();
        econ.Model = sStatus.FrameStatus;
        status.Controller = econ;

        //ステータス計算
        EnemyStatus enemy = status;
        // Order matters here: the stats come from sStatus, then the status slots must exist before
        // anything can apply a status.
        enemy.CalcEnemyMonsStatus();
        //状態変化初期化
        enemy.HealthStatusInitialize();

        // Uses the AI_Pattern array when it is non-null, and otherwise the built-in program
        // selected by MonsterID.
        enemy.m_ai_program = GenerateEnemyAI(enemy.sStatus.Status.AI_Pattern, enemy.sStatus.Info.MonsterID);

        enemy.actionPhase = EnemyActionPhase.None;
        enemy.m_ExecSkillId = -1;
        enemy.m_ai_exec_list = new List<EnemyAIMnemonic>();
        // Five attribute flags. AddDamage indexes this array with the attribute of each hit.
        enemy.m_bDamageAttr = new bool[5];
        enemy.ClearDamageInfoForAIAfterEnemyTurn();

        //移動AI
        enemy.emai = new WavEnemyManager.EnemyMoveAI();
        // The move pattern comes from the stage data; a pattern of -1 makes the first move pick a
        // random program in ThinkMoveActionForProg.
        enemy.emai.ai_type = WavEnemyManager.MoveAI_Type.InstalledProgram;
        enemy.emai.ptrn = enemy.sStatus.Status.MovePattern;
        enemy.emai2w = new WavEnemyManager.EnemyMoveWork();

        bool loop = true;
        // StartupEnemyMonster reports completion through its callback, and the loop waits one
        // frame at a time until then.
        econ.StartupEnemyMonster(
            status.attr,
            sStatus.Info.Size,
            sStatus.EnemyID,
            () =>
            {
                loop = false;
                return;
            });
        while (loop)
        {
            yield return 0;
        }

        // When GameReturn is true, the HP refill and counter setup are skipped, so HP stays as
        // stored in sStatus.
        if (!GameReturn)
        {
            //初回生成
            enemy.RefreshHP();
            econ.SetHP(enemy.MaxHP, enemy.MaxHP);
            // Starting at 1 means the first EnemyPhaseExec decrements it to 0, so a new enemy acts
            // in the first enemy phase.
            enemy.actionTurnLeft = 1;
            enemy.Controller.SetTurnLeft(0);
        }

        //フレーム位置を更新
        enemy.bAtWaveStart = true;
        // Both flags start true, so the first AI run uses the wave-start entry and Condition_Once
        // can fire once.
        enemy.bAtOnce = true;
        enemy.Li = sStatus.NowLine;
        enemy.La = sStatus.NowLane;
        // MovePos takes the column as x and the row as y.
        enemy.Controller.MovePos(new Vector2(enemy.La, enemy.Li));

        enemy.weakPoints = new List<MonsterDefineManager.WeakPointPos>();

        //WavEnemyManagerの配列にenemyを追加
        Finish(ID);

        // Finish(ID) has already run at this point, so code in that callback cannot yet find the
        // new enemy through GetEnemyStatus.
        this.Enemies.Add(status);
    }

    /// <summary>
    /// アニメーションの再生を止める
    /// </summary>
    void KegareAnimationStop()
    {
        // Forwards the stop to every enemy's controller.
        for (int i = 0; i < Enemies.Count; i++)
        {
            Enemies[i].KegareEffectStop();
        }
    }
    /// <summary>
    /// Forwards the stop-clear to every enemy's controller.
    /// </summary>
    void KegareAnimationStopClear()
    {
        for (int i = 0; i < Enemies.Count; i++)
        {
            Enemies[i].KegareEffectStopClear();
        }
    }

    /// <summary>
    /// 敵終了処理
    /// </summary>
    /// <param name="enemy">敵ステータス</param>
    public void FinalizeWavEnemy(EnemyStatus enemy)
    {
        // Releases the status slots and the weak-point list; weakPoints must still be non-null
        // when this runs.
        enemy.HealthStatusFinalize();
        enemy.weakPoints.Clear();
        enemy.weakPoints = null;
    }

    /// <summary>
    /// 指定ＩＤの敵削除
    /// </summary>
    /// <param name="ID">敵ID</param>
    public void DeleteWavEnemy(int ID)
    {
        //指定のＩＤのIndex取得
        EnemyStatus enemy = GetEnemyStatus(ID);
        // Grants the enemy's rewards, removes active skills that target it, destroys its
        // controller component, removes it from Enemies and deactivates its stage record. An
        // unknown ID does nothing.
        if (enemy != null)
        {
            EnemyInfo eInfo = enemy.sStatus.Info;

            //ランキングポイント
            int rankingPoint = eInfo.DropRankPoint;
            AbstractManager<StagePlayerManager>.GetInstance().AddRankingPoint(rankingPoint);
            //コイン
            int dropCoin = eInfo.DropCoin;
            AbstractManager<StagePlayerManager>.GetInstance().AddCoin(dropCoin);

            bool dropUnit = false;
            bool dropItem = false;
            // A Unit drop grants a unit and a Piece drop grants an item, both at DropRare; any
            // other type grants nothing.
            switch (eInfo.DropType)
            {
                case MonsterDefineManager.DropType.Unit: dropUnit = true; dropItem = false; break;
                case MonsterDefineManager.DropType.Piece: dropUnit = false; dropItem = true; break;
                case MonsterDefineManager.DropType.None:
                default:
                    dropUnit = false;
                    dropItem = false;
                    break;
            }
            if (dropUnit)
            {
                AbstractManager<StagePlayerManager>.GetInstance().AddUnit(eInfo.DropRare);
            }
            if (dropItem)
            {
                AbstractManager<StagePlayerManager>.GetInstance().AddItem(eInfo.DropRare);
            }


            // Removes active skills that target this enemy before the record is dropped.
            AbstractManager<EnemyActiveSkillManager>.GetInstance().RemoveActiveSkillByTargetEnemy(enemy.sStatus.EnemyID);
            //オブジェクト削除
            StageEnemyStatus sStatus = enemy.sStatus;
            GameObject obj = sStatus.FrameObject;
            EnemyController econ = enemy.Controller;
            // Destroys only the EnemyController component; the frame object is hidden through
            // sStatus.SetActive(false) below.
            GameObject.Destroy(econ);
            enemy.Controller = null;

            //WavEnemyManagerの配列からenemyを削除
            Enemies.Remove(enemy);
            // Deactivated after removal from Enemies, so lookups by ID no longer find the enemy.
            enemy.sStatus.SetActive(false);
            enemy.Destroy();
        }
    }

    /// <summary>
    /// 敵がアイテムを落とす演出
    /// </summary>
    /// <param name="ID">敵ID</param>
    public void EnemyDropEffect(int ID)
    {
        //指定のＩＤのIndex取得
        EnemyStatus enemy = GetEnemyStatus(ID);
        // Uses the same drop-type choice as DeleteWavEnemy, but only plays the effect and grants
        // nothing.
        if (enemy != null)
        {
            EnemyInfo eInfo = enemy.sStatus.Info;

            bool dropUnit = false;
            bool dropItem = false;
            switch (eInfo.DropType)
            {
                case MonsterDefineManager.DropType.Unit: dropUnit = true; dropItem = false; break;
                case MonsterDefineManager.DropType.Piece: dropUnit = false; dropItem = true; break;
                case MonsterDefineManager.DropType.None:
                default:
                    dropUnit = false;
                    dropItem = false;
                    break;
            }
            if (dropUnit)
            {
                StartCoroutine(_EnemyDropEffectCoroutine(enemy, StagePlayerManager.EEnemyDropKind.Unit, eInfo.DropRare,
                            () => { }));
            }
            if (dropItem)
            {
                StartCoroutine(_EnemyDropEffectCoroutine(enemy, StagePlayerManager.EEnemyDropKind.Item, eInfo.DropRare,
                            () => { }));
            }
        }
    }
    private System.Collections.IEnumerator _EnemyDropEffectCoroutine(EnemyStatus enemy, StagePlayerManager.EEnemyDropKind dropKind, int dropRare, Handler finish)
    {
        // Creates the drop effect, sets its sprite for the rarity, places it on the enemy's cell,
        // waits for the effect to finish, then destroys it and calls finish.
        GameObject go = null;
        // Default kept only if dropKind is neither Unit nor Item.
        StageEffectFactory.EffectName effId = StageEffectFactory.EffectName.EnemyWeakPoint;

        switch (dropKind)
        {
            case StagePlayerManager.EEnemyDropKind.Unit:
                effId = StageEffectFactory.EffectName.EnemyUnitDrop;
                break;
            case StagePlayerManager.EEnemyDropKind.Item:
                effId = StageEffectFactory.EffectName.EnemyItemDrop;
                break;
        }

        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(effId,
        (GameObject obj) =>
        {
            go = obj;
        });

        while (go == null) yield return 0;

        // Rarity in the data starts at 1, so DropRare 3 reads index 2 of the name tables.
        int rarity = dropRare - 1;
        tk2dSprite spr = go.transform.FindChild("Unit_Itemanchor/Unit_Itemanchor (1)").gameObject.GetComponent<tk2dSprite>();

        string sprName;
        switch (dropKind)
        {
            case StagePlayerManager.EEnemyDropKind.Unit:
                sprName = m_unitIconNames[rarity];
                spr.SetSprite(spr.Collection.GetSpriteIdByName(sprName));
                break;
            case StagePlayerManager.EEnemyDropKind.Item:
                sprName = m_itemIconNames[rarity];
                spr.SetSprite(spr.Collection.GetSpriteIdByName(sprName));
                break;
        }
        Vector3 pos = AbstractManager<DropFactory>.GetInstance().GetPosition(enemy.Li, enemy.La);
        // Keeps the effect's own depth, so only x and y come from the board position.
        pos.z = go.transform.localPosition.z;

        switch (enemy.GetMapSize())
        {
            case MonsterSizeDefine.MonsterSize.Medium1:
            case MonsterSizeDefine.MonsterSize.Medium2:
                GameObject anchorGo = enemy.Controller.gameObject.transform.FindChild("EffectHitAnchor").gameObject;
                // Medium enemies are offset by the controller's EffectHitAnchor, so the effect
                // lines up with the larger body rather than the anchor cell.
                pos += anchorGo.transform.localPosition;
                break;
        }

        go.transform.localPosition = pos;

        EffectTrigger et = go.GetComponent<EffectTrigger>();
        bool bWait = true;
        // The effect's finish callback ends the wait loop below.
        et.AnimationFinish = () =>
        {
            bWait = false;
        };
        while (bWait)
        {
            yield return 0;
        }
        GameObject.Destroy(go);
        finish();
    }

    /// <summary>
    /// 敵の数取得
    /// </summary>
    public int GetEnemyCount()
    {
        return this.Enemies.Count;
    }

    /// <summary>
    /// 敵の情報取得
    /// </summary>
    public EnemyStatus GetEnemyStatusByIdx(int idx)
    {
        EnemyStatus ret = null;
        // Returns null when idx is not below Count; negative indexes are not checked.
        if (idx < Enemies.Count)
        {
            int eId = idx;
            ret = Enemies[eId];
        }
        return ret;
    }

    /// <summary>
    /// 敵のＩＤ取得
    /// </summary>
    public int GetEnemyIdByIdx(int idx)
    {
        // Lookup by position in Enemies, where order is creation order with deleted enemies
        // removed.
        EnemyStatus ret = null;
        if (idx < Enemies.Count)
        {
            int eId = idx;
            ret = Enemies[eId];
        }
        return ret.sStatus.EnemyID;
    }

    /// <summary>
    /// 敵の情報を指定したidから取得する。
    /// </summary>
    /// <param name="enemyId">敵ID</param>
    /// <returns>敵データ</returns>
    public EnemyStatus GetEnemyStatus(int enemyId)
    {
        // Linear search returning the first enemy with this ID, or null when none has it.
        EnemyStatus ret = null;
        for (int id = 0; id < Enemies.Count; id++)
        {
            if (Enemies[id].sStatus.EnemyID == enemyId)
            {
                ret = Enemies[id];
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// 指定位置にいる敵のＩＤを返す
    /// </summary>
    /// <returns>敵ＩＤ。指定位置に敵がいなかった場合は-1を返す</returns>
    private int FindEnemyAtLocation(int li, int la)
    {
        // Compares only the anchor cell, not the whole footprint, so a cell covered by a large
        // enemy's other cells is not matched. Returns -1 when nothing is found.
        int ret = -1;
        for (int id = 0; id < Enemies.Count; id++)
        {
            if (Enemies[id].Li == li && Enemies[id].La == la)
            {
                //見つかった
                ret = Enemies[id].sStatus.EnemyID;
            }
        }
        return ret;
    }

    /// <summary>
    /// 敵の属性を求める
    /// </summary>
    /// <param name="enemyId">敵ＩＤ</param>
    /// <returns>属性。範囲外の時は-1を返す。</returns>
    public int GetAttribute(int enemyId)
    {
        int ret = -1;
        for (int id = 0; id < Enemies.Count; id++)
        {
            if (Enemies[id].sStatus.EnemyID == enemyId)
            {
                ret = id;
            }
        }
        // -1 when no enemy has the ID.
        if (ret != -1)
        {
            return Enemies[ret].attr;
        }
        else
        {
            return ret;
        }
    }

    /// <summary>
    /// 指定位置にいる敵のＩＤを調べる
    /// </summary>
    /// <param name="li">行ごと</param>
    /// <param name="la">列</param>
    /// <param name="myEnemyId">自分のＩＤ</param>
    /// <param name="mySize">範囲</param>
    /// <param name="bCheckNewLocation">新規位置か</param>
    /// <returns>自分の位置に被ってる敵のＩＤ</returns>
    public int CheckEnemyAtLocationOnMap(int li, int la, int myEnemyId, MonsterSizeDefine.MonsterSize mySize, bool bCheckNewLocation = true)
    {
        int retEnemyId = -1;

        //自分の中心から、見るべきマップ上の位置を取得する
        int hexLineLevel = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(li);
        // For each cell of this enemy's footprint placed at (li, la), compares against every cell
        // of every other enemy's footprint and returns the ID of an enemy found overlapping, or
        // -1. Footprints come from GetHexEnemyLPos with the row parity of each anchor.
        int chck = MonsterSizeDefine.CheckPoints[(int)mySize];
        for (int cnt = 0; cnt < chck; cnt++)
        {
            HexPos hexLPos = GetHexEnemyLPos(mySize, hexLineLevel, cnt);
            int tLi = li + hexLPos.dy;
            int tLa = la + hexLPos.dx;

            for (int eID = 0; eID < Enemies.Count; eID++)
            {
                //自分以外かどうかチェック
                if (Enemies[eID].sStatus.EnemyID != myEnemyId)
                {
                    //他の敵のマップ配置を調べる
                    int chck2 = MonsterSizeDefine.CheckPoints[(int)Enemies[eID].sStatus.Info.Size];

                    int hexLineLevel2;
                    // With bCheckNewLocation, other enemies are placed at their planned cells.
                    // EnemyPhaseExec sets those to the current cells and CalcMoveAction updates
                    // them as each enemy decides, so targets chosen earlier in the same turn are
                    // respected.
                    if (bCheckNewLocation)
                    {
                        hexLineLevel2 = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(Enemies[eID].newLi);
                    }
                    else
                    {
                        hexLineLevel2 = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(Enemies[eID].Li);
                    }

                    for (int cnt2 = 0; cnt2 < chck2; cnt2++)
                    {
                        HexPos hexLPos2 = GetHexEnemyLPos(Enemies[eID].sStatus.Info.Size, hexLineLevel2, cnt2);
                        int th2 = -1;
                        int tw2 = -1;
                        if (bCheckNewLocation)
                        {
                            th2 = Enemies[eID].newLi + hexLPos2.dy;
                            tw2 = Enemies[eID].newLa + hexLPos2.dx;
                        }
                        else
                        {
                            th2 = Enemies[eID].Li + hexLPos2.dy;
                            tw2 = Enemies[eID].La + hexLPos2.dx;
                        }

                        if (th2 == tLi && tw2 == tLa)
                        {
                            //見つかったので終了
                            retEnemyId = Enemies[eID].sStatus.EnemyID;
                            // Leaves only the cell loop for this enemy; the check below then
                            // leaves the loop over enemies.
                            break;
                        }
                    }
                }

                //見つかったら終了
                if (retEnemyId != -1)
                {
                    break;
                }
            }
        }
        return retEnemyId;
    }

    /// <summary>
    /// 敵の停止処理
    /// </summary>
    /// <param name="id">敵ＩＤ</param>
    private void StayEnemy(int id, int li, int la)
    {
        // Sets the anchor and marks every footprint cell as Enemy on the drop map.
        EnemyStatus enemy = GetEnemyStatus(id);
        if (enemy != null)
        {
            enemy.Li = li;
            enemy.La = la;
            MonsterSizeDefine.MonsterSize msz = enemy.sStatus.Info.Size;
            AbstractManager<StageDropManager>.GetInstance().SetEnemyMap(li, la, msz, DropFactory.DropColor.Enemy);
        }
    }

    /// <summary>
    /// 指定された敵の消去
    /// </summary>
    /// <param name="ID">敵ＩＤ</param>
    public void EraseEnemy(int ID)
    {
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            int li = enemy.Li;
            int la = enemy.La;
            MonsterSizeDefine.MonsterSize msz = enemy.sStatus.Info.Size;
            // Clears the footprint at the current anchor back to None, the board-side reverse of
            // StayEnemy; Li and La themselves are unchanged.
            AbstractManager<StageDropManager>.GetInstance().SetEnemyMap(li, la, msz, DropFactory.DropColor.None);
        }
    }

    /// <summary>
    /// 敵を制御不能にして黒いポリゴンにする。
    /// </summary>
    /// <param name="ID">敵ＩＤ</param>
    public void DisableEnemy(int ID)
    {
        // Switches the enemy's sprite to its disabled look through the controller.
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            enemy.Controller.SetDisableMonsterSprite();
        }
    }

    /// <summary>
    /// 指定セル上にいる石の消滅処理
    /// </summary>
    /// <returns>石があって消滅させた時はtrue、石がなかった時はfalseを返す。</returns>
    public bool EraseStone(int li, int la, bool bFromMap = false)
    {
        bool ret = false;
        int stId = -1;

        // FindStone returns -1 for an empty cell, and nothing is deleted then.
        stId = AbstractManager<StageDropManager>.GetInstance().FindStone(li, la);
        if (stId != -1)
        {
            //石削除
            if (bFromMap)
            {
                // bFromMap chooses DeleteStoneforMap instead of DeleteStone.
                AbstractManager<StageDropManager>.GetInstance().DeleteStoneforMap(stId);
            }
            else
            {
                AbstractManager<StageDropManager>.GetInstance().DeleteStone(stId);
            }

            ret = true;
        }

        return ret;
    }

    /// <summary>
    /// 敵のサイズに応じて弱点位置を決める
    /// </summary>
    /// <returns>弱点位置。弱点が無い時はNoneを返す。</returns>
    public MonsterDefineManager.WeakPointPos MakeWeakPoint(EnemyStatus enemy)
    {
        // Normal size gets no weak point; each Medium size picks one of its three, and Maximum
        // picks one of the six positions after None.
        MonsterDefineManager.WeakPointPos ret = MonsterDefineManager.WeakPointPos.None;

        MonsterSizeDefine.MonsterSize mSize = enemy.GetMapSize();
        switch (mSize)
        {
            case MonsterSizeDefine.MonsterSize.Normal:
            default:
                ret = MonsterDefineManager.WeakPointPos.None;
                break;
            case MonsterSizeDefine.MonsterSize.Medium1:
                {
                    MonsterDefineManager.WeakPointPos[] weakPoints = elem_Medium1;
                    ret = weakPoints[UnityEngine.Random.Range(0, weakPoints.Length)];
                }
                break;
            case MonsterSizeDefine.MonsterSize.Medium2:
                {
                    MonsterDefineManager.WeakPointPos[] weakPoints = elem_Medium2;
                    ret = weakPoints[UnityEngine.Random.Range(0, weakPoints.Length)];
                }
                break;
            case MonsterSizeDefine.MonsterSize.Maximum:
                {
                    // The integer Range excludes 7, so this yields 1 to 6, which relies on the six
                    // positions following None in the enum.
                    int weakPointCount = UnityEngine.Random.Range(1, 7);
                    ret = (MonsterDefineManager.WeakPointPos)((int)MonsterDefineManager.WeakPointPos.None + weakPointCount);
                }
                break;
        }
        return ret;
    }
    /// <summary>
    /// 敵の弱点予告
    /// 文字予告編
    /// </summary>
    /// <param name="enemy">敵</param>
    /// <param name="nWeakPointCount">弱点ポイント数。ボスで無い場合は０か１で良い。</param>
    private bool SetWeakPoint(EnemyStatus enemy, int nWeakPointCount = 1)
    {
        bool ret = true;

        // The work happens in a coroutine, so the return value is always true and carries no
        // result.
        StartCoroutine(SetWeakPointCoroutine(enemy, nWeakPointCount));

        return ret;
    }
    /// <summary>
    /// Clears the weak points, waits one frame, then adds one random point; Normal size ends with
    /// none.
    /// </summary>
    private System.Collections.IEnumerator SetWeakPointCoroutine(EnemyStatus enemy, int nWeakPointCount = 1)
    {
        //消去
        enemy.weakPoints.Clear();
        enemy.Controller.ClearWeakPoints();

        yield return 0;

        //生成
        MonsterDefineManager.WeakPointPos weakPoint = MakeWeakPoint(enemy);
        if (weakPoint != MonsterDefineManager.WeakPointPos.None)
        {
            enemy.weakPoints.Add(weakPoint);
            enemy.Controller.SetWeakPoint(weakPoint);
        }
    }

    /// <summary>
    /// 敵の全体を弱点表示する
    /// </summary>
    /// <param name="enemy">敵</param>
    public bool SetWeakPointAll(EnemyStatus enemy)
    {
        bool ret = true;
        StartCoroutine(_SetWeakPointAllCoroutine(enemy));
        return ret;
    }
    /// <summary>
    /// Shows every weak point the size has: three for Medium, six for Maximum and none for Normal.
    /// </summary>
    private System.Collections.IEnumerator _SetWeakPointAllCoroutine(EnemyStatus enemy)
    {
        MonsterSizeDefine.MonsterSize mSize = enemy.GetMapSize();

        //消去
        enemy.weakPoints.Clear();
        enemy.Controller.ClearWeakPoints();

        yield return 0;

        switch (mSize)
        {
            case MonsterSizeDefine.MonsterSize.Normal:
                break;
            case MonsterSizeDefine.MonsterSize.Medium1:
                {
                    MonsterDefineManager.WeakPointPos[] weakPoints = elem_Medium1;
                    foreach (MonsterDefineManager.WeakPointPos weakPoint in weakPoints)
                    {
                        enemy.weakPoints.Add(weakPoint);
                        enemy.Controller.SetWeakPoint(weakPoint);
                    }
                }
                break;
            case MonsterSizeDefine.MonsterSize.Medium2:
                {
                    MonsterDefineManager.WeakPointPos[] weakPoints = elem_Medium2;

                    foreach (MonsterDefineManager.WeakPointPos weakPoint in weakPoints)
                    {
                        enemy.weakPoints.Add(weakPoint);
                        enemy.Controller.SetWeakPoint(weakPoint);
                    }
                }
                break;
            case MonsterSizeDefine.MonsterSize.Maximum:
                {
                    // Steps through the six positions that follow None.
                    for (int i = 1; i < 7; i++)
                    {
                        MonsterDefineManager.WeakPointPos weakPoint = (MonsterDefineManager.WeakPointPos)((int)MonsterDefineManager.WeakPointPos.None + i);
                        enemy.weakPoints.Add(weakPoint);
                        enemy.Controller.SetWeakPoint(weakPoint);
                    }

                }
                break;
        }
    }
    /// <summary>
    /// 全ての敵の全体を弱点表示する
    /// </summary>
    /// <param name="bCheckOnly">確認のみ</param>
    public bool SetWeakPointAllForAllEnemies(bool bCheckOnly = false)
    {
        // Returns whether any enemy supports weak points. With bCheckOnly the enemies are only
        // queried and nothing is shown.
        bool ret = false;
        for (int i = 0; i < GetEnemyCount(); i++)
        {
            EnemyStatus enemy = GetEnemyStatusByIdx(i);
            bool bEnable = enemy.IsWeakPointEnable();
            if (bEnable && !bCheckOnly)
            {
                SetWeakPointAll(enemy);
            }
            ret |= bEnable;
        }
        return ret;
    }
    /// <summary>
    /// 敵の弱点位置を通常に戻す。
    /// </summary>
    public bool SetWeakPointNormalForAllEnemies()
    {
        // Replaces any weak points with one fresh random point on every enemy that supports them.
        bool ret = false;
        for (int i = 0; i < GetEnemyCount(); i++)
        {
            EnemyStatus enemy = GetEnemyStatusByIdx(i);
            bool bEnable = enemy.IsWeakPointEnable();
            if (bEnable)
            {
                SetWeakPoint(enemy, 1);
            }
            ret |= bEnable;
        }
        return ret;
    }


    public ButtonManager.ButtonType ConvertWeakPointPosToStageEnemyCollider(MonsterDefineManager.WeakPointPos wp)
    {
        // Fixed mapping from positions to collider buttons. Positions not listed, None included,
        // fall back to Collider1, the same as mm.
        ButtonManager.ButtonType ret = ButtonManager.ButtonType.Stage_Enemy_Collider1;

        switch (wp)
        {
            case MonsterDefineManager.WeakPointPos.mm:
                ret = ButtonManager.ButtonType.Stage_Enemy_Collider1;
                break;
            case MonsterDefineManager.WeakPointPos.lm:
                ret = ButtonManager.ButtonType.Stage_Enemy_Collider4;
                break;
            case MonsterDefineManager.WeakPointPos.rt:
                ret = ButtonManager.ButtonType.Stage_Enemy_Collider3;
                break;
            case MonsterDefineManager.WeakPointPos.lt:
                ret = ButtonManager.ButtonType.Stage_Enemy_Collider2;
                break;
            case MonsterDefineManager.WeakPointPos.rm:
                ret = ButtonManager.ButtonType.Stage_Enemy_Collider5;
                break;
            case MonsterDefineManager.WeakPointPos.lb:
                ret = ButtonManager.ButtonType.Stage_Enemy_Collider6;
                break;
            case MonsterDefineManager.WeakPointPos.rb:
                ret = ButtonManager.ButtonType.Stage_Enemy_Collider7;
                break;

        }
        return ret;
    }

    public MonsterDefineManager.WeakPointPos ConvertStageEnemyColliderToWeakPointPos(ButtonManager.ButtonType stageEnemyCollider)
    {
        // Reverse of the mapping above; colliders not listed give None.
        MonsterDefineManager.WeakPointPos ret = MonsterDefineManager.WeakPointPos.None;

        switch (stageEnemyCollider)
        {
            case ButtonManager.ButtonType.Stage_Enemy_Collider1:
                ret = MonsterDefineManager.WeakPointPos.mm;
                break;
            case ButtonManager.ButtonType.Stage_Enemy_Collider4:
                ret = MonsterDefineManager.WeakPointPos.lm;
                break;
            case ButtonManager.ButtonType.Stage_Enemy_Collider3:
                ret = MonsterDefineManager.WeakPointPos.rt;
                break;
            case ButtonManager.ButtonType.Stage_Enemy_Collider2:
                ret = MonsterDefineManager.WeakPointPos.lt;
                break;
            case ButtonManager.ButtonType.Stage_Enemy_Collider5:
                ret = MonsterDefineManager.WeakPointPos.rm;
                break;
            case ButtonManager.ButtonType.Stage_Enemy_Collider6:
                ret = MonsterDefineManager.WeakPointPos.lb;
                break;
            case ButtonManager.ButtonType.Stage_Enemy_Collider7:
                ret = MonsterDefineManager.WeakPointPos.rb;
                break;
        }
        return ret;
    }


    /// <summary>
    /// 敵の配置処理
    /// </summary>
    /// <param name="ID">敵ＩＤ</param>
    /// <param name="li">行ごと</param>
    /// <param name="la">列</param>
    public void SetEnemyOnMap(int ID, int li, int la)
    {
        //敵のＩＤ指定
        EnemyStatus enemy = GetEnemyStatus(ID);
        // StayEnemy runs before the null check but does nothing itself for an unknown ID.
        StayEnemy(ID, li, la);//一時的に配置
        if (enemy != null)
        {
            //敵用生成設定
            enemy.Controller.MovePos(new Vector2(la, li));

            //配置処理を行う
            Vector3 enemyPos = AbstractManager<DropFactory>.GetInstance().GetPosition(li, la);
            // Places the sprite at the cell's world position from DropFactory, passing the size
            // along to SetPosition.
            enemy.Controller.SetPosition(enemy.sStatus.Info.Size, enemyPos);
        }
    }

    /// <summary>
    /// Same as SetEnemyOnMap, but the controller's world position is left unchanged.
    /// </summary>
    public void SetEnemyOnMap_NowWait(int ID, int li, int la)
    {
        EnemyStatus enemy = GetEnemyStatus(ID);
        StayEnemy(ID, li, la);//一時的に配置
        if (enemy != null)
        {
            enemy.Controller.MovePos(new Vector2(la, li));
        }
    }
    /// <summary>
    /// 敵の移動処理
    /// （石消去・敵配置更新を合わせて行う）
    /// </summary>
    /// <param name="ID">敵ＩＤ</param>
    /// <param name="li">行ごと</param>
    /// <param name="la">列</param>
    public void MoveEnemy(int ID, int li, int la)
    {
        //指定のセルにあった情報を消去する（移動失敗でも配置しなおすので消す）
        EraseEnemy(ID);

        // The old footprint is cleared first, so stones are removed under every footprint cell at
        // the new anchor and the enemy is then placed there. Row parity of the new row picks the
        // offset tables.
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            MonsterSizeDefine.MonsterSize mSize = enemy.sStatus.Info.Size;

            //移動範囲内にいる石を消去
            //中心位置の消去
            MonsterSize_StoneMapStatus ss = MonsterSizeDefine.StoneMapStatus[(int)mSize];
            int hexLineLevel = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(li);
            if (hexLineLevel == 0)
            {
                for (int i = 0; i < ss.Lines_lv0.Length; i++)
                {
                    // EraseStone returns false for empty cells, so cells without stones are simply
                    // passed over.
                    EraseStone(li + ss.Lines_lv0[i], la + ss.Lanes_lv0[i]);
                }
            }
            else
            {
                for (int i = 0; i < ss.Lines_lv1.Length; i++)
                {
                    EraseStone(li + ss.Lines_lv1[i], la + ss.Lanes_lv1[i]);
                }
            }
        }

        // Runs even for an unknown ID; StayEnemy and the null check make it do nothing then.
        SetEnemyOnMap(ID, li, la);

        // Stones queued by AddStoneBreakList are deleted here, after the enemy has been placed.
        ExecStoneBreakList();
    }

    /// <summary>
    /// 敵へダメージを与える。
    /// </summary>
    /// <param name="ID">敵ＩＤ</param>
    /// <param name="damege">ダメージ</param>
    public bool EnemyDamage(int ID, int damege)
    {
        // Applies damage to HP at once and returns whether it was lethal; an unknown ID returns
        // false.
        bool ret = false;
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            ret = enemy.AffectDamage(damege);
        }
        return ret;
    }

    public List<DamageItem> GetEnemyDamageList(int ID)
    {
        // Returns the live queue, or null for an unknown ID.
        List<DamageItem> ret = null;
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            ret = enemy.damageList;
        }
        return ret;
    }
    public void ClearEnemyDamage(int ID)
    {
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            enemy.ClearDamageList();
        }
    }
    /// <summary>
    /// 予約リストに、敵へのダメージを与えるリクエストを登録する。
    /// </summary>
    /// <param name="ID">敵ＩＤ</param>
    /// <param name="dmg">ダメージ</param>
    /// <param name="attr">属性</param>
    /// <param name="advn">相性</param>
    /// <param name="pUnit">プレイヤーユニット</param>
    /// <param name="dropNum">石番号</param>
    public void AddEnemyDamage(int ID, int dmg, int subDmg, int attr, PlayerAttackDefinition.Advantage advn, int pUnit, int dropNum)
    {
        // Hits for an unknown ID are dropped.
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            enemy.AddDamage(dmg, subDmg, attr, advn, pUnit, dropNum);
        }
    }
    /// <summary>
    /// リストに入っているリクエストのトータルダメージを求めて返す。
    /// </summary>
    /// <param name="ID">敵ＩＤ</param>
    /// <returns>リストに入っているダメージの算出結果</returns>
    public int GetEnemyDamage(int ID)
    {
        int ret = 0;
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            ret = enemy.CalcTotalDamage();
        }
        return ret;
    }

    /// <summary>
    /// ダメージリストのアウトプットフィードバック用関数ハンドラを設定する。
    /// </summary>
    private void SetupEnemyDamages(int id, List<DamageItem> list)
    {
        // Gives each item a doHP handler that applies an amount to enemy id through EnemyDamage.
        // The ID is looked up when the handler is invoked, so an enemy deleted in between is
        // ignored.
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Whoever invokes doHP chooses the amount, so HP changes only when that handler is
                // called.
                list[i].doHP = (int d) =>
                {
                    EnemyDamage(id, d);
                };
            }
        }
    }

    public DamageItem[] GetEnemyDamagesByPlayerUnit(int enemyId)
    {
        List<DamageItem> enemyDamages = null;
        EnemyStatus enemy = GetEnemyStatus(enemyId);
        if (enemy != null)
        {
            // Grouped copies with handlers attached, one per attacking unit.
            enemyDamages = enemy.GetDamagesByPlayerUnit();
            if (enemyDamages != null)
            {
                SetupEnemyDamages(enemyId, enemyDamages);
            }
        }
        return enemyDamages.ToArray();
    }

    public DamageItem[] GetEnemyDamagesByDrops(int enemyId)
    {
        List<DamageItem> enemyDamages = null;
        EnemyStatus enemy = GetEnemyStatus(enemyId);
        if (enemy != null)
        {
            // Grouped copies with handlers attached, one per drop number.
            enemyDamages = enemy.GetDamagesByDrops();
            if (enemyDamages != null)
            {
                SetupEnemyDamages(enemyId, enemyDamages);
            }
        }
        return enemyDamages.ToArray();
    }

    public DamageItem[] GetEnemyDamages(int enemyId)
    {
        List<DamageItem> enemyDamages = null;
        EnemyStatus enemy = GetEnemyStatus(enemyId);
        if (enemy != null)
        {
            // The raw queued items; handlers are attached to the live objects themselves.
            enemyDamages = enemy.GetDamages();
            if (enemyDamages != null)
            {
                SetupEnemyDamages(enemyId, enemyDamages);
            }
        }
        return enemyDamages.ToArray();
    }

    public bool ApplyDamageOthers(int ID, int damageKind = 255)
    {
        bool ret = false;
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            ret = enemy.ApplyDamageOthers(damageKind);
        }
        return ret;
    }
    /// <summary>
    /// Empties every enemy's queue, creating it where missing.
    /// </summary>
    public void ClearAllEnemyDamage()
    {
        for (int i = 0; i < Enemies.Count; i++)
        {
            EnemyStatus enemy = Enemies[i];
            enemy.ClearDamageList();
        }
    }

    /// <summary>
    /// 敵が死んでいるかどうか
    ///  true ：死亡
    ///  false：生存
    /// </summary>
    public bool IsEnemyDead(int ID)
    {
        // An unknown ID counts as dead.
        bool ret = true;
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            ret = enemy.IsDead();
        }
        return ret;
    }

    /// <summary>
    /// リクエストに対してダメージを与えた場合に敵が死ぬかどうかを求める。
    /// </summary>
    /// <param name="ID">敵ＩＤ</param>
    /// <returns></returns>
    public bool WillEnemyDie(int ID)
    {
        // An unknown ID counts as dying.
        bool ret = true;
        EnemyStatus enemy = GetEnemyStatus(ID);
        if (enemy != null)
        {
            ret = enemy.WillDie();
        }
        return ret;
    }

    /// <summary>
    /// 各敵の状態変化処理関数（毎ターン毎：パラライズ）
    /// </summary>
    public void HealthStatusProcessTurnForEveryTurn()
    {
        // Runs the WorldTime status pass for every enemy.
        for (int idx = 0; idx < Enemies.Count; idx++)
        {
            EnemyStatus enemy = Enemies[idx];
            enemy.HealthStatusProcessTurnForEveryTurn();
        }
    }

    public void ProcessEnemiesPreTurn(Handler finish)
    {
        StartCoroutine(_ProcessEnemiesPreTurnCoroutine(finish));
    }

    /// <summary>
    /// 敵の行動前のターン経過処理
    /// </summary>
    private System.Collections.IEnumerator _ProcessEnemiesPreTurnCoroutine(Handler finish)
    {
        // Counts running poison coroutines: each start adds one and its finish subtracts one. The
        // wait below ends once every poisoned enemy has been processed.
        int finishWaitCount = 0;
        for (int idx = 0; idx < Enemies.Count; idx++)
        {
            EnemyStatus enemy = Enemies[idx];

            int nPoisonDmgTotal = enemy.HealthStatusGetDamage(HealthStatusKind.Poison);
            if (nPoisonDmgTotal != 0)
            {
                finishWaitCount += 1;
                StartCoroutine(enemy._AffectPoisonDamageCoroutine(() =>
                {
                    finishWaitCount -= 1;
                }));
            }
        }

        while (finishWaitCount > 0)
        {
            yield return 0;
        }

        // After poison, StartFishingEnemiesAnimation on the parent's StageAttackController runs,
        // and its callback ends the wait before finish.
        bool bWait = true;
        //フレーム演出
        StageAttackController atCon = this.gameObject.transform.parent.GetComponent<StageAttackController>();
        //生き残っている敵から手前にかかります演出
        atCon.StartFishingEnemiesAnimation(() =>
        {
            bWait = false;
        });
        while (bWait)
        {
            yield return 0;
        }

        finish();
    }

    /// <summary>
    /// 敵行動の前処理
    /// </summary>
    public void EnemyPhaseStart()
    {
        // Clears the action and counterattack flags on every enemy, then calls SetLightDownDrop on
        // the drop manager.
        for (int idx = 0; idx < Enemies.Count; idx++)
        {
            EnemyStatus enemy = Enemies[idx];
            enemy.bActionDone = false;
            enemy.bPlayerCounterattacking = false;
        }

        AbstractManager<StageDropManager>.GetInstance().SetLightDownDrop();
    }

    /// <summary>
    /// 敵行動の実行
    /// 敵のターン経過処理
    /// 敵の行動開始処理
    /// </summary>
    /// <returns>敵の行動ターンが０またはそれ以下の時、行動を行うのでtrue、そうでなければfalse</returns>
    public bool EnemyPhaseExec()
    {
        // For each enemy with a positive counter, decrements it and shows it, instantly at wave
        // start and animated otherwise. An enemy that reaches 0 clears spent paralysis and is
        // marked to think. Returns true if any enemy acts this turn.
        bool ret = false;

        for (int i = 0; i < Enemies.Count; i++)
        {
            EnemyStatus enemy = Enemies[i];
            // Enemies already at 0 are untouched, including the flags EnemyPhaseStart left false.
            if (enemy.actionTurnLeft > 0)
            {
                enemy.actionTurnLeft--;
                if (enemy.bAtWaveStart)
                {
                    //ターンのHPバーを更新
                    enemy.Controller.SetTurnLeft(enemy.actionTurnLeft);
                }
                else
                {
                    //一定時間かけて「アスタリスクカウント」。
                    enemy.bCounting = true;
                    enemy.Controller.StartTurnLeftCountDown(enemy.actionTurnLeft, () =>
                    {
                        enemy.bCounting = false;
                    });
                }
                if (enemy.actionTurnLeft == 0)
                {
                    //継続カウントをここで行う→麻痺
                    if (enemy.HealthStatusCheck(HealthStatusKind.Paralyze))
                    {
                        int kindid = (int)HealthStatusKind.Paralyze;
                        HealthStatusInfo hsd = enemy.healthStatusData[kindid];
                        // Paralysis at -1 has served its time and is removed now; paralysis with a
                        // positive count stays on.
                        if (hsd.m_turnCount < 0)
                        {
                            //-1以下だったら消去
                            enemy.HealthStatusClear((HealthStatusKind)kindid);
                        }
                    }

                    //今回敵の番
                    enemy.actionPhase = EnemyActionPhase.ThinkAboutAction;
                    ret = true;
                }
                // Set for every counted enemy, so the first start check in EnemyActionExec passes.
                enemy.bActionDone = true;
                // Planned position starts at the current one, so enemies that do not move are
                // checked at their own cells in overlap tests.
                enemy.newLi = enemy.Li;
                enemy.newLa = enemy.La;
            }
        }

        return ret;

    }

    public int EnemyActionThink()
    {
        int ret = 0;

        // The simulation map is refreshed from the live board before any AI condition reads it.
        AbstractManager<StageDropSimulationManager>.GetInstance().CopyCurrentDropMap();

        for (int i = 0; i < Enemies.Count; i++)
        {
            EnemyStatus enemy = Enemies[i];
            switch (enemy.actionPhase)
            {
                case EnemyActionPhase.ThinkAboutAction:
                    ThinkAction(enemy);
                    // ThinkAction adds a fallback attack unless the enemy was still at wave start,
                    // so an empty plan can only follow that first think.
                    if (enemy.m_ai_exec_list.Count == 0)
                    {
                        enemy.actionPhase = EnemyActionPhase.OthersWaiting;
                    }
                    else
                    {
                        for (int wi = 0; wi < enemy.m_ai_exec_list.Count; wi++)
                        {
                            EnemyAIMnemonic AIM = enemy.m_ai_exec_list[wi];
                            switch (AIM.ai_command)
                            {
                                case EnemyAI_Command.Action_UseSkill:
                                    //敵がスキルを使う前に実行する処理
                                    break;
                                case EnemyAI_Command.Action_Move:
                                    //敵が移動前に実行する処理
                                    break;
                                case EnemyAI_Command.Action_Attack:
                                    //敵が攻撃をしかける前に実行する処理。
                                    break;
                            }
                        }
                        //今回敵の番
                        ret++;
                    }
                    break;
                case EnemyActionPhase.None:
                case EnemyActionPhase.MoveStart:
                case EnemyActionPhase.Moving:
                case EnemyActionPhase.NormalAttackStart:
                case EnemyActionPhase.NormalAttacking:
                case EnemyActionPhase.OthersWaiting:
                case EnemyActionPhase.SkillStart:
                case EnemyActionPhase.SkillExecuting:
                default:
                    break;
            }
        }
        return ret;
    }
    /// <summary>
    /// 敵の行動の実行処理
    /// 敵の内部行動が終わっていれば今回のターンの行動がまだな敵の内部行動を開始する。
    /// 敵の内部行動実行中（移動からの通常攻撃まで）はそれぞれの処理を行う。
    /// かたまり単位で敵の内部行動を処理するので１ターンに複数回呼ばれる。
    /// </summary>
    /// <returns>敵の行動終了。全ての敵の行動が終了しているので敵のターン継続アドバンス処理へ移行するのでtrue 、そうでなければfalse</returns>
    public bool EnemyActionExec()
    {
        // Polled repeatedly until it returns true. Stages run in a fixed order: all moves first,
        // then skills one enemy at a time, then the normal attacks together; a stage is entered
        // only when the previous one has no work left.
        bool bAllReady = true;

        //移動の開始と進行
        for (int i = 0; i < Enemies.Count; i++)
        {
            EnemyStatus enemy = Enemies[i];

            // Each poll, an enemy that is not mid-move takes the first Action_Move from its list,
            // removes it and enters MoveStart.
            if (enemy.actionPhase != WavEnemyManager.EnemyActionPhase.Moving)
            {
                int j = 0;
                for (; j < enemy.m_ai_exec_list.Count; j++)
                {
                    if (enemy.m_ai_exec_list[j].ai_command == EnemyAI_Command.Action_Move)
                    {
                        //開始は準備の状態だけ進行中状態にする
                        enemy.actionPhase = EnemyActionPhase.MoveStart;
                        break;
                    }
                }
                if (j < enemy.m_ai_exec_list.Count)
                {
                    enemy.m_ai_exec_list.RemoveAt(j);
                }
            }
            switch (enemy.actionPhase)
            {
                case EnemyActionPhase.MoveStart:
                    if (enemy.bActionDone)
                    {
                        // A move starts only after the previous action has finished and the turn
                        // countdown animation has ended.
                        if (enemy.bCounting == false)
                        {
                            enemy.bActionDone = false;
                            //移動
                            enemy.actionPhase = EnemyActionPhase.Moving;
                            // bActionDone was cleared above and is set again by the move's finish
                            // callback, which moves the phase on in a later poll.
                            Move1Start(enemy,
                                () =>
                                {
                                    enemy.bActionDone = true;
                                });
                        }
                    }
                    //継続
                    break;
                case EnemyActionPhase.Moving:
                    //enemy側で進行中。completeのタイミングを合わせる
                    if (enemy.bActionDone)
                    {
                        // Any actions still queued send the enemy back to ThinkAboutAction, and
                        // the later stages take them from the list.
                        if (enemy.m_ai_exec_list.Count > 0)
                        {
                            enemy.actionPhase = EnemyActionPhase.ThinkAboutAction;
                        }
                        else
                        {
                            enemy.actionPhase = EnemyActionPhase.OthersWaiting;
                        }
                    }
                    //継続
                    break;
                default:
                    break;
            }
        }
        //移動中の敵の存在チェック
        for (int i = 0; i < Enemies.Count; i++)
        {
            EnemyStatus enemy = Enemies[i];
            // A moving enemy, or a thinking enemy with a queued move, holds back the skill and
            // attack stages.
            if (enemy.actionPhase == EnemyActionPhase.MoveStart
                || enemy.actionPhase == EnemyActionPhase.Moving)
            {
                //移動中なので継続
                return false;
            }
            else if (enemy.actionPhase == EnemyActionPhase.ThinkAboutAction)
            {
                //AI思考が終わっていないので継続
                for (int j = 0; j < enemy.m_ai_exec_list.Count; j++)
                {
                    if (enemy.m_ai_exec_list[j].ai_command == EnemyAI_Command.Action_Move)
                    {
                        return false;
                    }
                }
            }
        }
        //======================================================
        //移動完了。
        //次にスキル発動の処理へ
        //======================================================

        //全部終わってるかチェック
        {
            for (int i = 0; i < Enemies.Count; i++)
            {
                EnemyStatus enemy = Enemies[i];
                // Skills run one enemy at a time: the loop stops at the first enemy that is not
                // done, so skills play in list order and never overlap.
                if (enemy.actionPhase != WavEnemyManager.EnemyActionPhase.SkillExecuting)
                {
                    int j = 0;
                    for (; j < enemy.m_ai_exec_list.Count; j++)
                    {
                        if (enemy.m_ai_exec_list[j].ai_command == EnemyAI_Command.Action_UseSkill)
                        {
                            // The skill ID travels in ai_arg1 of the queued entry.
                            enemy.m_ExecSkillId = enemy.m_ai_exec_list[j].ai_arg1;
                            //開始は準備の状態だけ進行中状態にする
                            enemy.actionPhase = EnemyActionPhase.SkillStart;
                            break;
                        }
                    }
                    if (j < enemy.m_ai_exec_list.Count)
                    {
                        enemy.m_ai_exec_list.RemoveAt(j);
                    }
                }
                // Assumed busy until the switch shows that the enemy has no running skill.
                bAllReady = false;
                switch (enemy.actionPhase)
                {
                    case EnemyActionPhase.SkillStart:
                        if (enemy.bActionDone)
                        {
                            if (enemy.bCounting == false)
                            {
                                enemy.bActionDone = false;
                                //攻撃モーション
                                enemy.actionPhase = EnemyActionPhase.SkillExecuting;
                                Skill1Start(enemy,
                                    () =>
                                    {
                                        enemy.bActionDone = true;
                                    });
                            }
                        }
                        //継続
                        break;
                    case EnemyActionPhase.SkillExecuting:
                        //enemy側で進行中。completeのタイミングを合わせる
                        if (enemy.bActionDone && !enemy.bPlayerCounterattacking)
                        {
                            // The skill is finished and a counterattack, if any, is over, so the
                            // skill ID is released.
                            enemy.m_ExecSkillId = -1;
                            enemy.actionPhase = EnemyActionPhase.OthersWaiting;
                        }
                        //継続
                        break;
                    default:
                        bAllReady = true;//進行中でなければ準備完了
                        break;
                }
                if (bAllReady == false)
                {
                    break;
                }
            }
            if (!bAllReady)
            {
                return false;
            }
        }
        //======================================================
        //スキル発動完了。
        //次に通常攻撃の処理へ移行。
        //======================================================

        //ディレイだけ掌握してて、開始のタイミング待たないので。
        int counter_each_enemy = 0;
        //通常攻撃の開始
        for (int i = 0; i < Enemies.Count; i++)
        {
            EnemyStatus enemy = Enemies[i];
            // All ready enemies start their attacks in the same poll; counter_each_enemy counts
            // them and is passed to Attack1Start as its delay argument.
            if (enemy.actionPhase != WavEnemyManager.EnemyActionPhase.NormalAttacking)
            {
                int j = 0;
                for (; j < enemy.m_ai_exec_list.Count; j++)
                {
                    if (enemy.m_ai_exec_list[j].ai_command == EnemyAI_Command.Action_Attack)
                    {
                        //開始は準備の状態だけ進行中状態にする
                        enemy.actionPhase = EnemyActionPhase.NormalAttackStart;
                        break;
                    }
                }
                if (j < enemy.m_ai_exec_list.Count)
                {
                    enemy.m_ai_exec_list.RemoveAt(j);
                }
            }
            if (enemy.actionPhase == EnemyActionPhase.NormalAttackStart)
            {
                if (enemy.bActionDone)
                {
                    enemy.bActionDone = false;
                    //攻撃モーション
                    enemy.actionPhase = EnemyActionPhase.NormalAttacking;
                    Attack1Start(enemy, counter_each_enemy,
                        () =>
                        {
                            enemy.bActionDone = true;
                            //ダメージ計算の前にスキルを取得。
                            float atk_f = enemy.atk;
                            SkillAffectResult.SkillResult easr = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(
                                enemy.sStatus.EnemyID,
                                () => { });
                            if (easr.atkMul != 1.0f)
                            {
                                atk_f *= easr.atkMul;
                            }
                            int atk = (int)atk_f;
                            // A true result means a player counterattack is playing, which holds
                            // this enemy in NormalAttacking until it ends.
                            enemy.bPlayerCounterattacking = DamageToPlayer(enemy, atk, enemy.attr);
                        });
                    counter_each_enemy += 1; //１つごとに加算
                }
            }
        }
        //全部終わってるかチェック
        for (int i = 0; i < Enemies.Count; i++)
        {
            EnemyStatus enemy = Enemies[i];
            // Stops at the first enemy still attacking; every other phase counts as ready.
            bAllReady = false;
            switch (enemy.actionPhase)
            {
                case EnemyActionPhase.NormalAttacking:
                    //enemy側で進行中。completeのタイミングを合わせる
                    if (enemy.bActionDone && !enemy.bPlayerCounterattacking)
                    {
                        if (enemy.m_ai_exec_list.Count > 0)
                        {
                            enemy.actionPhase = EnemyActionPhase.ThinkAboutAction;
                        }
                        else
                        {
                            enemy.actionPhase = EnemyActionPhase.OthersWaiting;
                        }
                    }
                    //継続
                    break;
                case EnemyActionPhase.OthersWaiting:
                    bAllReady = true;//進行中でなければ準備完了
                    break;
                default:
                    bAllReady = true;//進行中でなければ準備完了
                    break;
            }
            if (bAllReady == false)
            {
                break;
            }
        }
        // Runs only when no enemy is busy. Each OthersWaiting enemy gets a new countdown, returns
        // to None, may re-roll a weak point, and runs its active-skill turn and its EnemyTime
        // status pass. Enemies that did not act this turn are untouched.
        if (bAllReady)
        {
            //全員の攻撃が終わっていたら、
            //OthersWaitingの敵は行動ターンを再設定してNoneに戻す
            for (int i = 0; i < Enemies.Count; i++)
            {
                EnemyStatus enemy = Enemies[i];
                if (enemy.actionPhase == EnemyActionPhase.OthersWaiting)
                {
                    // GetActionTurnMax applies the skill changes to the base count each time.
                    enemy.actionTurnLeft = enemy.GetActionTurnMax();
                    //ターンのHPバーを更新
                    enemy.Controller.SetTurnLeft(enemy.actionTurnLeft);
                    enemy.actionPhase = EnemyActionPhase.None;
                    //--[HealthStatus]-----------------
                    if (enemy.IsWeakPointEnable() && enemy.weakPoints.Count <= enemy.nWeakPointNormalMaxCount)
                    {
                        SetWeakPoint(enemy, 1);
                    }
                    // Passes this enemy's ID to ProcessEnemyActiveSkillTurn, once per action it
                    // completes.
                    AbstractManager<EnemyActiveSkillManager>.GetInstance().ProcessEnemyActiveSkillTurn(enemy.sStatus.EnemyID);
                    //	敵の状態変化ターン経過
                    enemy.HealthStatusProcessTurn();
                }
            }
        }
        return bAllReady;
    }

    /// <summary>
    /// 敵の移動処理
    /// [１]移動先生成
    /// [２]移動処理：アニメーション実行
    /// [３]配置処理：移動用配置
    /// </summary>
    /// <param name="enemy">敵ステータス</param>
    private void Move1Start(EnemyStatus enemy, Handler Finish)
    {
        //[１]移動先生成：移動先の算出
        bool bAnti = CalcMoveAction(enemy);
        // CalcMoveAction picks the destination. Only when the enemy really moves does the
        // animation run, and then board state is committed; otherwise Finish is called at once.
        if (bAnti)
        {
            //[２]移動処理：アニメーション実行
            StartCoroutine(_Move1Animation(enemy,
                () =>
                {
                    //[３]配置処理：移動用配置
                    MoveEnemy(enemy.sStatus.EnemyID, enemy.newLi, enemy.newLa);
                    // MoveEnemy updated Li and La through StayEnemy, so the stage record gets the
                    // new cell.
                    enemy.sStatus.SetLineLanePosition(enemy.Li, enemy.La);

                    Finish();
                }));
        }
        else
        {
            //移動しない
            Finish();
        }
    }

    private System.Collections.IEnumerator _Move1Animation(EnemyStatus enemy, Handler Finish)
    {
        // Eases the sprite from the old cell to the new one with sin(ratio * π / 2), so it slows
        // near the end: halfway through the frames it has covered sin(π / 4), about 0.71, of the
        // distance.
        enemy.Controller.StartMoveEffect(enemy.sStatus.Info.Size, () => { });
        AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0141");

        //dropDisable
        enemy.cpos = AbstractManager<DropFactory>.GetInstance().GetPosition(enemy.Li, enemy.La);
        enemy.npos = AbstractManager<DropFactory>.GetInstance().GetPosition(enemy.newLi, enemy.newLa);

        float distf = Vector3.Distance(enemy.npos, enemy.cpos);
        float framef = distf / EnemyStatus.moveSpeed;

        // Drop creation and falling are paused for the duration of the move and restored after the
        // final wait.
        AbstractManager<StageDropManager>.GetInstance().SetEnterTriggerFlg(true);
        AbstractManager<StageDropManager>.GetInstance().CreateOff();
        AbstractManager<StageDropManager>.GetInstance().DownUpdateoff();

        // Distance over 0.125 per frame, truncated; a distance of 0.5 gives 4 frames.
        enemy.moveFrame = (int)framef;
        enemy.moveCount = 0;
        bool EndFlg = false;
        while (true)
        {
            enemy.moveCount++;
            float ratio = enemy.moveCount / (float)enemy.moveFrame;
            float th = ratio * Mathf.PI / 2.0f;
            float md = Mathf.Sin(th);
            Vector3 pos = ((enemy.npos - enemy.cpos) * md) + enemy.cpos;
            //補間した移動
            enemy.Controller.SetPosition(enemy.sStatus.Info.Size, pos);

            // The frame at moveCount equal to moveFrame is drawn with ratio 1.0 before the loop
            // ends, so the sprite lands exactly on npos.
            if (enemy.moveCount >= enemy.moveFrame)
            {
                EndFlg = true;
            }

            if (EndFlg)
            {
                break;
            }
            yield return 0;
        }

        // A fixed wait before the drop systems are resumed and the move effect is stopped.
        yield return new WaitForSeconds(0.305f);
        AbstractManager<StageDropManager>.GetInstance().SetEnterTriggerFlg(false);
        AbstractManager<StageDropManager>.GetInstance().CreateStart();
        AbstractManager<StageDropManager>.GetInstance().DownUpdateStart();
        enemy.Controller.StopMoveEffect(() => { });

        // 終了
        Finish();
    }


    /// <summary>
    /// 破壊予定の石ＩＤを追加する。
    /// （エネミースキルでドロップを破壊していく時に使用）
    /// </summary>
    /// <param name="stoneId">石番号</param>
    public void AddStoneBreakList(int stoneId)
    {
        // Duplicate IDs are ignored, so each stone is deleted only once.
        for (int si = 0; si < StoneBreakList.Count; si++)
        {
            if (StoneBreakList[si] == stoneId)
            {
                return;
            }
        }

        StoneBreakList.Add(stoneId);
    }

    /// <summary>
    /// 登録したドロップを破壊する。
    /// </summary>
    private void ExecStoneBreakList()
    {
        // Deletes every queued stone and empties the queue.
        for (int si = 0; si < StoneBreakList.Count; si++)
        {
            AbstractManager<StageDropManager>.GetInstance().DeleteStone(StoneBreakList[si]);
        }
        StoneBreakList.Clear();
    }

    /// <summary>
    /// 敵の攻撃処理
    /// </summary>
    /// <param name="enemy">敵ステータス</param>
    private void Attack1Start(EnemyStatus enemy, int delay, Handler Finish)
    {
        // Starts the attack animation coroutine; Finish runs after the attack animation has
        // stopped.
        StartCoroutine(_Attack1Animation(enemy, delay,
                () =>
                {
                    Finish();
                }));
    }

    private System.Collections.IEnumerator _Attack1Animation(EnemyStatus enemy, int delay, Handler Finish)
    {
        bool bDone = false;
        enemy.Controller.StartActiveAnim(() =>
        {
            bDone = true;
        });
        // Waits 8 frames' worth of time, scaled by DesignationFrameMul and divided by
        // Application.targetFrameRate; with a multiplier of 1 at 60 fps that is about 0.133 s.
        yield return new WaitForSeconds(8f * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate);

        //攻撃演出
        EnemyFactory.AttackKind kind = EnemyFactory.AttackKind.HomingAnimS;
        int attr = -1;
        int damage = enemy.atk;

        //プレイヤー側攻撃アニメ再生後
        //敵の攻撃演出。Idel攻撃を使用しているため、サイズに応じて変更。モンスター毎用意しておく方がよい。
        kind = MonsterSizeDefine.AttackAnimation[(int)enemy.sStatus.Info.Size];
        // The attack animation comes from a per-size table, and enemy.atk is passed as its damage
        // argument. No HP is changed here; callers apply damage in Finish.
        enemy.Controller.StartAttackAnim(kind, attr, damage);
        //攻撃演出の時間だけ間隔を開けます
        yield return new WaitForSeconds(1.25f);
        // Stopped after a fixed 1.25 s wait.
        enemy.Controller.StopAttackAnim();

        Finish();
    }

    /// <summary>
    /// プレイヤーへダメージを与える
    /// </summary>
    /// <param name="enemy">ダメージを与えている敵</param>
    /// <param name="dmg">ダメージ量</param>
    /// <param name="eAttr">敵の属性</param>
    /// <param name="bEnableMinus">Hpが負になることを許可するか。</param>
    /// <returns>プレイヤーの味方の反撃演出を行う必要がある時にはtrueを返す。</returns>
    public bool DamageToPlayer(EnemyStatus enemy, int dmg, int eAttr, bool bEnableMinus = false, bool bPlayerCounterattackFlag = true)
    {
        // Reduces dmg by the passive and then the active damageReduceMul, truncates it, shows it
        // and subtracts it from the player's HP. It may then start a counterattack and returns
        // true if one started. For example, 200 with multipliers 0.8 and 0.5 gives 80.
        bool bStartPlayerCounterattackFinishWait = false;
        float dmg_f = dmg;
        int dmg_i;
        // Index of the player's current attack unit, or -1 when there is none, passed to both
        // skill queries.
        int pUnit = -1;

        //相性計算用パッシブスキルなどの実体はここに。
        StagePlayerMonsterManager.MonsterStatus pMonsStatus
            = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
        if (pMonsStatus != null)
        {
            pUnit = pMonsStatus.m_unitIdx;
        }
        int cpId = 0;
        //プレイヤーが受けるダメージ計算
        //対象がプレイヤーなので
        //(敵にダメージを与える計算は同じような処理が別にあります)
        //プレイヤーパッシブスキル
        SkillAffectResult.SkillResult pasr = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMulForEnemyAttack(
                    pUnit, cpId, enemy, () => { }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
        //ダメージ倍率
        dmg_f *= pasr.damageReduceMul;
        //プレイヤーアクティブスキル
        SkillAffectResult.SkillResult pasr2 = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMulForEnemyAttack(
                    pUnit, cpId, enemy, () => { });
        // A non-neutral active reduction uses up one trigger of the active skills tied to
        // Tr44_EnemyStartAction.
        if (pasr2.damageReduceMul != 1.0f)
        {
            //使用済みに
            AbstractManager<PlayerActiveSkillManager>.GetInstance().ProcessPlayerActiveSkillActionCount((int)PlayerActiveSkillDefinition.SkillTriggerId.Tr44_EnemyStartAction);
        }
        //ダメージ倍率
        dmg_f *= pasr2.damageReduceMul;

        //ダメージ値にスキルでのダメージ修正を実施する。
        dmg_i = (int)dmg_f;

        //プレイヤーダメージ演出
        AbstractManager<StageDamegeEffectManager>.GetInstance().CreatePlayerDamegeCount(dmg_i);

        //攻撃を受ける
        AbstractManager<StagePlayerManager>.GetInstance().AddHP(-dmg_i, pasr.bUndead, bEnableMinus);

        if (bPlayerCounterattackFlag)
        {
            // bPlayerCounterattackFlag is false for retaliation damage, so those hits never start
            // a counterattack.
            if (pasr2.peCounterattacksAtDamage.Count > 0)
            {
                //味方の反撃。暫定で味方の攻撃と同じエフェクト。
                bStartPlayerCounterattackFinishWait = true;
                //敵に行動してる暇を与えないために自動再生を一時停止する。
                AbstractManager<StagePlayerManager>.GetInstance().AutoPlayPause(true);
                // Auto-play is paused until the counterattack's finish, which also clears the
                // enemy flag that EnemyActionExec waits on.
                StartCoroutine(_PlayerCounterattack(enemy, pasr2,
                    () =>
                    {
                        //ここで反撃演出の終了。
                        AbstractManager<StagePlayerManager>.GetInstance().AutoPlayPause(false);
                        enemy.bPlayerCounterattacking = false;
                    }));
            }
        }

        return bStartPlayerCounterattackFinishWait;
    }

    /// <summary>
    /// 味方の反撃処理。
    /// </summary>
    private System.Collections.IEnumerator _PlayerCounterattack(EnemyStatus enemy, SkillAffectResult.SkillResult pasr, Handler Finish)
    {
        // Each listed counterattack computes its unit's attack with AffectPlayerAttackPowerSkills
        // times atkMul and launches an attack. nCnt counts the attacks still running, and Finish
        // runs once all callbacks have returned; for example, 300 with atkMul 1.5 attacks for 450.
        int nCnt = 0;
        for (int i = 0; i < pasr.peCounterattacksAtDamage.Count; i++)
        {
            SkillAffectResult.PlayerCounterattack pca = pasr.peCounterattacksAtDamage[i];
            int pUnitIdx = pca.unitIdx;
            int ms = 0;
            //ユニット
            StagePlayerMonsterManager.MonsterStatus pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(pUnitIdx);
            //通常攻撃力
            int atkPow = pUnit.mainParam.atk;
            //パッシブスキルを適用。
            float atkPow_f = AbstractManager<StagePlayerManager>.GetInstance().AffectPlayerAttackPowerSkills(atkPow, pUnitIdx, ms, false);
            // Truncated after the multiplier is applied.
            atkPow = (int)(atkPow_f * pca.atkMul);

            //相性値
            int attr = pca.atkAttr;
            string effName = null;//エフェクト未指定。
            nCnt += 1;
            bool bExec = AbstractManager<SkillExecutorManager>.GetInstance().PlayerUnitAttacksEnemy_SpendSkill(
                pUnitIdx, ms, atkPow, attr, false, enemy, effName, () =>
                {
                    //ここで完了のフラグをつける。
                    nCnt--;
                });
        }

        // Each attack's callback decrements nCnt, so this waits for every attack.
        while (nCnt > 0)
        {
            yield return 0;
        }

        Finish();
    }

    /// <summary>
    /// 演出開始
    /// </summary>
    /// <param name="EnemyID"></param>
    public void KegareBomberEffectOn(int EnemyID)
    {
        // The ID must name a live enemy, since the record is used without a null check.
        EnemyStatus enemy = GetEnemyStatus(EnemyID);
        enemy.Controller.KegareBumberOn();
    }
    /// <summary>
    /// 演出解除
    /// </summary>
    /// <param name="EnemyID"></param>
    public void KegareEffectOff(int EnemyID)
    {
        // Same precondition as KegareBomberEffectOn.
        EnemyStatus enemy = GetEnemyStatus(EnemyID);
        enemy.Controller.KegareOff();
    }

    /// <summary>
    /// 敵の色変え（効かなかった場合）
    /// </summary>
    /// <param name="EnemyID"></param>
    public void SetBaseColor(int EnemyID, Color color)
    {
        // Same precondition; the colour goes straight to the controller.
        EnemyStatus enemy = GetEnemyStatus(EnemyID);
        enemy.Controller.SetBaseColor(color);
    }

    /// <summary>
    /// 敵スキル発動
    /// </summary>
    /// <param name="enemy">敵ステータス</param>
    private void Skill1Start(EnemyStatus enemy, Handler Finish)
    {
        // Runs the skill coroutine and calls Finish when it ends.
        StartCoroutine(_Skill1Animation(enemy,
                () =>
                {
                    Finish();
                }));
    }

    /// <summary>
    /// Plays the lead-in animations, the cut-in and then the skill itself, waiting for each in
    /// turn, and finally stops the animation and calls Finish.
    /// </summary>
    private System.Collections.IEnumerator _Skill1Animation(EnemyStatus enemy, Handler Finish)
    {
        bool bDone = false;
        enemy.Controller.StartActiveAnim(() =>
        {
            bDone = true;
        });
        // Same frame-scaled lead-in wait as the normal attack.
        yield return new WaitForSeconds(8f * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate);

        //行動待ち
        enemy.Controller.StartActionAnim();
        yield return new WaitForSeconds(0.75f);

        AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0132");
        bool loop = true;
        StartSkillUsing(
            enemy,
            () =>
            {
                loop = false;
            });
        while (loop)
        {
            yield return 0;
        }
        // Waits only when ExecSkill returns true, until its Finish callback clears loop; a false
        // return skips the wait.
        loop = ExecSkill(
            enemy,
            () =>
            {
                loop = false;
            });
        while (loop)
        {
            yield return 0;
        }

        yield return new WaitForSeconds(0.5f);

        enemy.Controller.StopAttackAnim();

        Finish();
    }

    /// <summary>
    /// 敵のスキル呼び出し演出
    /// </summary>
    public void StartSkillUsing(EnemyStatus enemy, Handler Finish)
    {
        StartCoroutine(_SkillCutinAnimation(enemy, Finish));
    }
    private System.Collections.IEnumerator _SkillCutinAnimation(EnemyStatus enemy, Handler Finish)
    {
        // Creates the cut-in background and its name text, places them by the enemy's column, and
        // loads the monster's cut-in graphic into them. It then waits for the cut-in animation and
        // destroys everything it made before calling Finish.
        int skillId = enemy.m_ExecSkillId;
        EnemyActiveSkillData esd = AbstractManager<EnemyActiveSkillManager>.GetInstance().FindSkillData(skillId);

        GameObject cutin_go = AbstractManager<StagePlayerSkillUIFactory>.GetInstance().CreatePlayerSkillUIObj(
                StagePlayerSkillUIFactory.SkillUIId.CutinEnemy,
                () =>
                {
                });

        GameObject cutintext_go = AbstractManager<StagePlayerSkillUIFactory>.GetInstance().CreatePlayerSkillUIObj(
                StagePlayerSkillUIFactory.SkillUIId.CutinEnemySkillName,
                () =>
                {
                });

        int n;
        // 敵の場所によって出現位置を振り分け
        if (AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(enemy.Li) == 1)
        {
            if (enemy.La <= 1)
            {
                n = 0;
            }
            else if (enemy.La >= 3)
            {
                n = 2;
            }
            else
            {
                n = 1;
            }
        }
        else
        {
            if (enemy.La <= 1)
            {
                n = 0;
            }
            else if (enemy.La >= 4)
            {
                n = 2;
            }
            else
            {
                n = 1;
            }
        }
        cutin_go.transform.localPosition = m_CutinPosListt[n].transform.localPosition;

        MonsterSkillCutInModel model = cutintext_go.GetComponent<MonsterSkillCutInModel>();

        // スキル名変更
        GameObject SkillTextObj = model.SkillText;
        tk2dTextMesh SkillTextChange = SkillTextObj.GetComponent<tk2dTextMesh>();
        // The skill name goes to both text meshes, and Commit applies each change.
        SkillTextChange.text = esd.name;
        SkillTextChange.Commit();

        SkillTextObj = model.SkillText1;
        SkillTextChange = SkillTextObj.GetComponent<tk2dTextMesh>();
        SkillTextChange.text = esd.name;
        SkillTextChange.Commit();


        model = cutin_go.GetComponent<MonsterSkillCutInModel>();

        GameObject cutinGraphic = null;
        bool loop = true;

        // Either callback ends the wait. On failure cutinGraphic stays null and the sprite copy
        // below is skipped.
        AbstractManager<MonsterFactory>.GetInstance().CreateCutIn(enemy.sStatus.Info.MonsterGraphicID,
                (GameObject obj) =>
                {
                    cutinGraphic = obj;
                    loop = false;
                },
                () =>
                {
                    loop = false;
                });


        while (loop)
        {
            yield return 0;
        }

        if (cutinGraphic != null)
        {
            tk2dSprite cutinSrcSpr = cutinGraphic.GetComponent<tk2dSprite>();
            GameObject CutAnchorObj = model.CutinPlayerBase.transform.FindChild("CutAnchor").gameObject;
            GameObject CutObj = CutAnchorObj.transform.FindChild("CutSprite").gameObject;
            model.CutInSprite.SetSprite(cutinSrcSpr.Collection, cutinSrcSpr.spriteId);
            // Copies the source's shader as well as its sprite; the source object is then hidden
            // and later destroyed.
            CutObj.GetComponent<MeshRenderer>().materials[0].shader = cutinGraphic.GetComponent<MeshRenderer>().materials[0].shader;
			cutinGraphic.SetActive(false);
        }


        // The cut-in's EffectTrigger reports the end of its animation, which ends this wait.
        loop = true;
        EffectTrigger et = cutin_go.GetComponent<EffectTrigger>();
        et.AnimationFinish = () =>
        {
            loop = false;
        };
        while (loop)
        {
            yield return 0;
        }

        GameObject.Destroy(cutinGraphic);

        GameObject.Destroy(cutintext_go);
        GameObject.Destroy(cutin_go);
        Finish();
    }

    /// <summary>
    /// 敵のスキル発動処理
    /// </summary> 
    private bool ExecSkill(EnemyStatus enemy, Handler Finish)
    {
        // Hands the skill to the active-skill manager, which calls Finish when it is done.
        bool nRest = AbstractManager<EnemyActiveSkillManager>.GetInstance().ExecSkill(
            enemy.sStatus.EnemyID, enemy.m_ExecSkillId, Finish);
        return nRest;
    }


    /// <summary>
    /// 敵ターン終了処理
    /// </summary>
    public void StartEnemyTurnEndProcess(Handler finish)
    {
        StartCoroutine(_EnemyTurnEndProcess(finish));
    }

    private System.Collections.IEnumerator _EnemyTurnEndProcess(Handler finish)
    {

        //WavEnemyManager管理
        AbstractManager<WavEnemyManager>.GetInstance().HealthStatusProcessTurnForEveryTurn();
        //石の台座系状態変化演出
        AbstractManager<WavEnemyManager>.GetInstance().DropStatusProcessTurn();

        // Runs after the WorldTime status pass and the wall countdown, then the coroutine waits
        // one frame before finish.
        AbstractManager<EnemyActiveSkillManager>.GetInstance().ProcessEnemyActiveSkillTurnForEveryTurn();

        yield return 0;

        finish();
    }
    /// <summary>
    /// プレイヤースキルによるダメージ確定後の演出と処理
    /// </summary>
    public void StartAfterPlayerAttackSkills(Handler Finish)
    {
        StartCoroutine(_AfterPlayerAttackSkillsCoroutine(Finish));
    }

    private System.Collections.IEnumerator _AfterPlayerAttackSkillsCoroutine(Handler Finish)
    {
        // During fever the retaliation step is skipped entirely and Finish runs at once.
        if (AbstractManager<NewGameManager>.GetInstance().Fever)
        {
            //フィーバーの時は素通りです。
        }
        else
        {

            int nCnt = 0;

            for (int poi = 0; poi < GetEnemyCount(); poi++)
            {
                EnemyStatus enemy = GetEnemyStatusByIdx(poi);
                int dmg = 0;
                // Only enemies with queued damage can retaliate.
                dmg = enemy.CalcTotalDamage();
                if (dmg != 0)
                {
                    //ダメージ計算の前にスキルを取得。
                    SkillAffectResult.SkillResult easr = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(
                        enemy.sStatus.EnemyID,
                        () => { });
                    if (easr.epAtkMulAtDamage != 0f)
                    {
                        // Retaliation scaled by the damage received; for example, 500 queued with
                        // a multiplier of 0.2 attacks for 100.
                        float atk_f = dmg * easr.epAtkMulAtDamage;
                        nCnt += 1;
                        StartCoroutine(_AfterPlayerAttackSkillCoroutine(enemy, atk_f, () => { nCnt--; }));
                    }
                    if (easr.epAtkAtDamage != 0f)
                    {
                        // Retaliation scaled by the enemy's own attack, also multiplied by any
                        // atkMul; for example, atk 80 at 1.5 gives 120. Both kinds can fire for
                        // one enemy.
                        float atk_f = enemy.atk * easr.epAtkAtDamage;
                        if (easr.atkMul != 1.0f)
                        {
                            atk_f *= easr.atkMul;
                        }
                        nCnt += 1;
                        StartCoroutine(_AfterPlayerAttackSkillCoroutine(enemy, atk_f, () => { nCnt--; }));
                    }
                }
            }
            // Each started retaliation decrements nCnt when done, so this waits for all of them.
            while (nCnt > 0)
            {
                yield return 0;
            }
        }
        Finish();
    }

    public System.Collections.IEnumerator _AfterPlayerAttackSkillCoroutine(EnemyStatus enemy, float atk_f, Handler Finish)
    {
        bool bWait = true;
        // Plays the attack animation first, and damage is dealt only after it finishes.
        Attack1Start(enemy, 0,
                        () =>
                        {
                            bWait = false;
                        });
        while (bWait)
        {
            yield return 0;
        }
        // Truncated, then dealt with negative player HP allowed and no counterattack.
        int atk = (int)atk_f;
        //今回は発生元がエネミースキルとして行う。
        this.DamageToPlayer(enemy, atk, enemy.attr, true, false);

        Finish();
    }

    /// <summary>
    /// 敵のAIプログラムを生成する。
    /// </summary>
    /// <param name="aipa">AIプログラムの配列</param>
    /// <returns></returns>
    private EnemyAIProgram GenerateEnemyAI(int[] aipa, int aiId = 999999)
    {
        EnemyAIProgram ret;

        // The array is read as triples (command, arg1, arg2), and a trailing partial triple is
        // ignored; a length of 10 gives 3 commands.
        if (aipa != null)
        {
            //データ作成サーバーから受け取った配列を変換して生成する。
            ret = new EnemyAIProgram();

            int i;
            // The program holds at most 30 commands, so the array must not contain more than 30
            // triples.
            for (i = 0; i < (aipa.Length / 3); i++)
            {
                EnemyAIMnemonic aim = new EnemyAIMnemonic();
                // Commands are cast straight from the array, so the EnemyAI_Command numbering must
                // match the data.
                aim.ai_command = (EnemyAI_Command)aipa[i * 3];
                aim.ai_arg1 = aipa[(i * 3) + 1];
                aim.ai_arg2 = aipa[(i * 3) + 2];
                ret.ai_commands[i] = aim;
            }
            ret.ai_command_count = i;
        }
        else
        {
            //クライアント内に作成したデータを使用して生成する。
            ret = LoadEnemyAI(aiId);
        }

        return ret;
    }

    private EnemyAIProgram LoadEnemyAI(int aiId)
    {
        // Only ID 999999 is defined; any other ID yields a program with no commands.
        EnemyAIProgram ret = new EnemyAIProgram();

        switch (aiId)
        {
            case 999999:
                {
                    int ai_cnt = 0;
                    // Skill ID used by both the check and the use below.
                    int r90 = 990;

                    //配置AI
                    //ここから
                    EnemyAIMnemonic aim = new EnemyAIMnemonic();
                    aim.ai_command = EnemyAI_Command.Condition_CheckSkill;
                    aim.ai_arg1 = r90;
                    // Jump target 4 is the 1-based entry number of the move. When the skill is not
                    // usable, pc becomes 4 - 1 - 1 = 2 and the loop adds 1, landing on index 3;
                    // when it is usable, the run uses the skill and stops at the first ProgEnd.
                    aim.ai_arg2 = 4 + 0;
                    ret.ai_commands[ai_cnt] = aim;
                    ai_cnt += 1;
                    aim = new EnemyAIMnemonic();
                    aim.ai_command = EnemyAI_Command.Action_UseSkill;
                    aim.ai_arg1 = r90;
                    aim.ai_arg2 = 100;
                    ret.ai_commands[ai_cnt] = aim;
                    ai_cnt += 1;

                    aim = new EnemyAIMnemonic();
                    aim.ai_command = EnemyAI_Command.Condition_ProgEnd;
                    aim.ai_arg1 = 0;
                    aim.ai_arg2 = 0;
                    ret.ai_commands[ai_cnt] = aim;
                    ai_cnt += 1;
                    //ここまでの間は位置を変えた後で修正するために常に搭載しておく。

                    aim = new EnemyAIMnemonic();
                    // Reached only through the jump above: move and attack, each at a 100 percent
                    // chance, then end.
                    aim.ai_command = EnemyAI_Command.Action_Move;
                    aim.ai_arg1 = -2;//移動
                    aim.ai_arg2 = 100;
                    ret.ai_commands[ai_cnt] = aim;
                    ai_cnt += 1;

                    aim = new EnemyAIMnemonic();
                    aim.ai_command = EnemyAI_Command.Action_Attack;
                    aim.ai_arg1 = -1;//通常攻撃
                    aim.ai_arg2 = 100;
                    ret.ai_commands[ai_cnt] = aim;
                    ai_cnt += 1;

                    aim = new EnemyAIMnemonic();
                    aim.ai_command = EnemyAI_Command.Condition_ProgEnd;
                    aim.ai_arg1 = 0;
                    aim.ai_arg2 = 0;
                    ret.ai_commands[ai_cnt] = aim;
                    ai_cnt += 1;

                    // Six commands in total.
                    ret.ai_command_count = ai_cnt;
                }
                break;
            default:
                break;
        }
        return ret;
    }

    /// 壁状態の１ターンが経過時の石処理
    public void DropStatusProcessTurn()
    {
        //石状態変化ターン経過
        {
            DropFactory.StoneType sType = DropFactory.StoneType.Wall;
            // Wall stones come from ChangeDrop_PickupDropsByDisturb, with 5 passed as is.
            List<int> droplist = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupDropsByDisturb(sType, 5);
            for (int i = 0; i < droplist.Count; i++)
            {
                int dropId = droplist[i];
                StageDropsObject sd = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(dropId);
                // Stones whose count is already 0 are left as they are.
                if (sd.wallCount > 0)
                {
                    sd.wallCount--;
                    if (sd.wallCount <= 0)
                    {
                        // The stone is deleted on the turn its count reaches 0.
                        AbstractManager<StageDropManager>.GetInstance().DeleteStone(dropId);
                    }
                }
            }
        }
    }

    private int Random100()
    {
        // Returns 0 to 99, so a test of Random100() < p fires with p percent chance: 100 always, 0
        // never.
        return UnityEngine.Random.Range(0, 100);
    }

    /// <summary>
    /// 敵AIの実行処理。次に行動する敵のアクションを決定する。
    /// </summary>
    /// <param name="enemy">敵ステータス</param>
    /// <param name="bThinking">思考モード。</param>
    /// <returns>アクションの数。０以上なら実行する。</returns>
    public int EnemyAI_Process(EnemyStatus enemy, bool bThinking = false, bool bAtWaveStart = false)
    {
        // Runs the enemy's AI bytecode, where conditions jump and actions append to
        // m_ai_exec_list, until ProgEnd, ProgExit or the end of the program.
        int ret = 0;

        //AIプログラム
        EnemyAIProgram aip = enemy.m_ai_program;

        //アタリ判定用ワーク作業
        EnemyAIWork aiw;
        // ThinkAction passes true, so its runs use ai_work_s; each work object keeps its pc,
        // counters and exit flag between calls.
        if (bThinking) aiw = aip.ai_work_s; else aiw = aip.ai_work_e;

        bool bPCEnd = false;

        // An ordinary run bumps the action count and both counters before executing.
        if (!enemy.bAtWaveStart)
        {
            enemy.m_nActionCount += 1;
            aiw.ai_counter_a += 1;
            aiw.ai_counter_b += 1;
        }
        else
        {
            int isf = 0;
            for (; isf < aip.ai_command_count; isf++)
            {
                EnemyAIMnemonic aim = aip.ai_commands[isf];
                if (aim.ai_command == EnemyAI_Command.Condition_AtWaveStart)
                {
                    // Jumps to the wave-start entry: arg2 is a 1-based entry number, so arg2 - 1
                    // is the index, and setting the exit flag makes the branch below keep this pc.
                    aiw.ai_pc = aim.ai_arg2 - 1;
                    break;
                }
            }
            if (isf < aip.ai_command_count)
            {
                // No wave-start entry means nothing runs on the first think.
                aiw.ai_exit_flag = true;
            }
            else
            {
                //ウエーブ開始時の条件が入ってない場合に、処理を終了させてしまう。
                bPCEnd = true;
            }
        }

        // After a ProgExit the next run resumes at the entry following it; otherwise every run
        // starts at index 0.
        if (aiw.ai_exit_flag)
        {
            //前回ループ終了時に復帰できなかったものが残っている場合は、そこから始める。
            aiw.ai_exit_flag = false;
        }
        else
        {
            //最初から。
            aiw.ai_pc = 0;
        }

        while (!bPCEnd)
        {
            //アタリ判定
            EnemyAIMnemonic aim = aip.ai_commands[aiw.ai_pc];
            switch (aim.ai_command)
            {
                case EnemyAI_Command.Condition_MyHpOverPercent:
                    {
                        float ratio = enemy.GetHP() * 100.0f / enemy.MaxHP;
                        //以上で分岐
                        if (ratio >= aim.ai_arg1)
                        {
                            // Condition jumps use arg2 - 2 because the loop adds 1 afterwards, so
                            // arg2 is the 1-based target; arg2 5 runs index 4 next. The HP ratio
                            // is a percentage: 30 of 120 is 25.
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;
                case EnemyAI_Command.Condition_MyHpUnderPercent:
                    {
                        float ratio = enemy.GetHP() * 100.0f / enemy.MaxHP;
                        if (ratio <= aim.ai_arg1)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;

                case EnemyAI_Command.Condition_Once:
                    {
                        // Taken only the first time this condition is reached and true, for the
                        // life of the enemy.
                        if (enemy.bAtOnce)
                        {
                            enemy.bAtOnce = false;
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;

                case EnemyAI_Command.Condition_EnemyCountUnder:
                    {
                        // Compares against the number of enemies still in Enemies.
                        int ecount = GetEnemyCount();
                        if (ecount <= aim.ai_arg1)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;
                // True if any single enemy, including this one, is at or above the percentage.
                case EnemyAI_Command.Condition_AnyEnemyHpOverPercent:
                    {
                        bool bFound = false;
                        for (int ec = 0; ec < GetEnemyCount(); ec++)
                        {
                            EnemyStatus chkEnemy = GetEnemyStatusByIdx(ec);
                            float ratio = chkEnemy.GetHP() * 100.0f / chkEnemy.MaxHP;
                            if (ratio >= aim.ai_arg1)
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (bFound)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;
                case EnemyAI_Command.Condition_AnyEnemyHpUnderPercent:
                    {
                        bool bFound = false;
                        for (int ec = 0; ec < GetEnemyCount(); ec++)
                        {
                            EnemyStatus chkEnemy = GetEnemyStatusByIdx(ec);
                            float ratio = chkEnemy.GetHP() * 100.0f / chkEnemy.MaxHP;
                            if (ratio <= aim.ai_arg1)
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (bFound)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;
                case EnemyAI_Command.Condition_FeatureStoneExist:
                    {
                        DropFactory.StoneType[] types = {
                            DropFactory.StoneType.Normal,
                            DropFactory.StoneType.Bougai,
                            DropFactory.StoneType.Poison,
                            DropFactory.StoneType.Paralyze,
                            DropFactory.StoneType.Lock,
                            DropFactory.StoneType.Wall,
                        };
                        // arg1 picks a type from this list, 0 for Normal through 5 for Wall, and
                        // the live board is searched.
                        DropFactory.StoneType aimType = types[aim.ai_arg1];
                        List<int> aimList = PickupByStoneType(aimType);
                        if (aimList.Count > 0)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;

                case EnemyAI_Command.Condition_AttrAttackFromPlayer:
                    {
                        int eAttr = aim.ai_arg1;
                        // arg1 is an attribute index; the flag means this enemy took a hit of that
                        // attribute since its last think.
                        if (enemy.m_bDamageAttr[eAttr])
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;

                case EnemyAI_Command.Condition_PlayerUnitStatus:
                    {
                        bool bFound = false;
                        //プレイヤーユニットの状態を判定する
                        switch (aim.ai_arg1)
                        {
                            case 1://アタッチ 1M
                                break;
                            case 2://アタッチ 2M
                                break;
                            case 3://アタッチ 3M
                                break;

                        }
                        if (bFound)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;

                case EnemyAI_Command.Condition_EnemyUnitStatus:
                    {
                        bool bFound = false;
                        //敵ユニットの状態を判定する
                        switch (aim.ai_arg1)
                        {
                            case 1://戦＠２
                                break;
                            case 2://破＠３
                                break;
                            case 3://穴＠８
                                break;
                            case 4://接＠４
                                break;
                            case 5://石＠６
                                break;
                        }
                        if (bFound)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }

                    }
                    break;
                case EnemyAI_Command.Condition_ChangeMovePatternAndGo:
                    {
                        // Switching to a different pattern restarts it at step 0, and the jump is
                        // always taken.
                        if (enemy.emai.ptrn != aim.ai_arg1) enemy.emai2w.ResetPC();
                        enemy.emai.ptrn = aim.ai_arg1;
                        aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                    }
                    break;
                case EnemyAI_Command.Condition_InCountA:
                    {
                        // Counter A is never reset here, so once it reaches arg1 this stays true
                        // on every later run.
                        if (aiw.ai_counter_a >= aim.ai_arg1)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;
                case EnemyAI_Command.Condition_InCountB:
                    {
                        // Counter B resets when it fires, so with arg1 3 it fires on every third
                        // run.
                        if (aiw.ai_counter_b >= aim.ai_arg1)
                        {
                            aiw.ai_counter_b = 0;
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;

                case EnemyAI_Command.Condition_ComboOver:
                    {
                        // Reads the last combo count from StagePlayerManager.
                        int combo = AbstractManager<StagePlayerManager>.GetInstance().GetLastComboCount();
                        if (combo >= aim.ai_arg1)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;

                case EnemyAI_Command.Condition_ComboUnder:
                    {
                        int combo = AbstractManager<StagePlayerManager>.GetInstance().GetLastComboCount();
                        if (combo <= aim.ai_arg1)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }

                    }
                    break;
                case EnemyAI_Command.Condition_CheckSkill:
                    {
                        // Jumps when the skill is not usable and falls through to the next entry
                        // when it is.
                        int nSkillId = aim.ai_arg1;
                        //ここ当たり判定
                        if (!AbstractManager<EnemyActiveSkillManager>.GetInstance().CheckSkillEnable(
                            enemy.sStatus.EnemyID, nSkillId))
                        {
                            //false
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;
                case EnemyAI_Command.Condition_GoTo:
                    {
                        // Unconditional jump.
                        aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                    }
                    break;

                case EnemyAI_Command.Condition_ProgExit:
                    {
                        // Stops and remembers the position, so the next run resumes after this
                        // entry.
                        aiw.ai_exit_flag = true;
                        bPCEnd = true;
                    }
                    break;

                case EnemyAI_Command.Condition_ProgEnd:
                    {
                        // Stops, and the next run starts from index 0.
                        bPCEnd = true;
                    }
                    break;
                case EnemyAI_Command.Condition_AttrStoneExisting:
                    {
                        // arg1 is a 1-based attribute, so 1 asks for attribute index 0.
                        List<int> aimList = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupFromDrops(aim.ai_arg1 - 1);
                        if (aimList.Count > 0)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;
                case EnemyAI_Command.Condition_AttrPlayerUnitExisting:
                    {
                        // Same 1-based attribute convention, checked against the player's units.
                        List<StagePlayerMonsterManager.MonsterStatus> aimList = AbstractManager<StagePlayerManager>.GetInstance().GetUnitListByAttr(aim.ai_arg1 - 1);
                        if (aimList.Count > 0)
                        {
                            aiw.ai_pc = aim.ai_arg2 - 1 - 1;
                        }
                    }
                    break;

                case EnemyAI_Command.Action_UseSkill:
                    {
                        int skillId = aim.ai_arg1;
                        // The skill is simulated before the chance roll, whether or not the roll
                        // passes.
                        AbstractManager<EnemyActiveSkillManager>.GetInstance().SimulateSkill(
                            enemy.sStatus.EnemyID, skillId, () => { });
                        // Queues a copy with arg2 percent chance.
                        if (Random100() < aim.ai_arg2)
                        {
                            EnemyAIMnemonic aimne = new EnemyAIMnemonic();
                            aimne.ai_command = aim.ai_command;
                            aimne.ai_arg1 = aim.ai_arg1;
                            aimne.ai_arg2 = aim.ai_arg2;
                            enemy.m_ai_exec_list.Add(aimne);
                        }
                    }
                    break;
                // Same chance rule for a normal attack.
                case EnemyAI_Command.Action_Attack:
                    if (Random100() < aim.ai_arg2)
                    {
                        EnemyAIMnemonic aimne = new EnemyAIMnemonic();
                        aimne.ai_command = aim.ai_command;
                        aimne.ai_arg1 = aim.ai_arg1;
                        aimne.ai_arg2 = aim.ai_arg2;
                        enemy.m_ai_exec_list.Add(aimne);
                    }
                    break;

                // Same chance rule for a move.
                case EnemyAI_Command.Action_Move:
                    if (Random100() < aim.ai_arg2)
                    {
                        EnemyAIMnemonic aimne = new EnemyAIMnemonic();
                        aimne.ai_command = aim.ai_command;
                        aimne.ai_arg1 = aim.ai_arg1;
                        aimne.ai_arg2 = aim.ai_arg2;
                        enemy.m_ai_exec_list.Add(aimne);
                    }
                    break;

                case EnemyAI_Command.Action_ChangeMovePattern:
                    // A new pattern starts at its first step; the same one again keeps its place.
                    if (enemy.emai.ptrn != aim.ai_arg1) enemy.emai2w.ResetPC();
                    enemy.emai.ptrn = aim.ai_arg1;
                    break;

                case EnemyAI_Command.NOP:
                default:
                    break;
            }

            // Moves to the next entry; running past the last entry ends the run like ProgEnd.
            aiw.ai_pc += 1;
            if (aiw.ai_pc >= aip.ai_command_count)
            {
                bPCEnd = true;
            }
        }

        return ret;
    }

    /// <summary>
    /// 敵の行動全体を考える。
    /// 行動や属性攻撃受けたかなどのフラグを初期化して、EnemyAI_Processを呼ぶ。
    /// </summary>
    /// <param name="enemy">敵ステータス</param>
    /// <returns></returns>
    private int ThinkAction(EnemyStatus enemy, bool bAtWaveStart = false)
    {
        int ret = 0;

        //行動を毎回再生成
        enemy.m_ai_exec_list.Clear();

        // Clears the plan first, so each think builds a fresh list.
        EnemyAI_Process(enemy, true, bAtWaveStart);
        // A normal think that queues nothing still gets one attack; the wave-start think may stay
        // empty.
        if (enemy.m_ai_exec_list.Count == 0 && !enemy.bAtWaveStart)
        {
            //何も予約されていなかったら、せめて一回攻撃だけしろ。
            EnemyAIMnemonic aimne = new EnemyAIMnemonic();
            aimne.ai_command = EnemyAI_Command.Action_Attack;
            aimne.ai_arg1 = -1;
            // arg2 is set to 0 here because EnemyActionExec does not read it and the action is not
            // rolled again.
            aimne.ai_arg2 = 0;
            enemy.m_ai_exec_list.Add(aimne);
        }

        // Clears the wave-start state, so only the first think uses the wave-start entry.
        enemy.bAtWaveStart = false;
        //アタリ判定後はリセットする
        enemy.ClearDamageInfoForAIAfterEnemyTurn();

        ret = enemy.m_ai_exec_list.Count;

        return ret;
    }

    /// <summary>
    /// 指定された石を取得する。指定された石が存在しない場合は、空のリストを取得する。
    /// </summary>
    /// <param name="stoneType">石の種類。</param>
    /// <param name="bSimulation">シミュレーションの場合はtrue。</param>
    /// <returns></returns>
    public List<int> PickupByStoneType(DropFactory.StoneType stoneType, bool bSimulation = false)
    {
        List<int> stoneList = new List<int>();
        // Scans rows 0 to 6 and columns 0 to 5. On level-1 rows column 5 is skipped, since those
        // rows have one cell fewer.
        for (int ly = 0; ly < 6; ly++)
        {
            for (int lx = 0; lx < 7; lx++)
            {
                int li = lx;
                int eh = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(li);
                if (ly == 5 && eh == 1)
                {
                    //6列目の石は偶数行のみ有効なので、奇数行なら検査をスキップ。
                    continue;
                }

                int la = ly;
                int ret2 = -1;
                // bSimulation reads the copy that EnemyActionThink refreshed instead of the live
                // board.
                if (!bSimulation)
                {
                    ret2 = AbstractManager<StageDropManager>.GetInstance().FindStone(li, la);
                }
                else
                {
                    ret2 = AbstractManager<StageDropSimulationManager>.GetInstance().FindStone(li, la);
                }
                if (ret2 != -1)
                {
                    //石があったので、石の種類を調べる。
                    DropFactory.StoneType sType;
                    if (!bSimulation)
                    {
                        StageDropsObject csd = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(ret2);
                        sType = csd.crntType;
                    }
                    else
                    {
                        sType = AbstractManager<StageDropSimulationManager>.GetInstance().GetDropType(li, la);
                    }
                    if (sType == stoneType)
                    {
                        stoneList.Add(ret2);
                    }
                }
            }
        }
        return stoneList;
    }

    /// <summary>
    /// マップ内を検査する。
    /// </summary>
    /// <param name="cLoc">位置</param>
    /// <param name="eSize">範囲</param>
    /// <returns></returns>
    public bool CheckDestLocationInMap(MapLocation2 cLoc, MonsterSizeDefine.MonsterSize eSize)
    {
        bool ret = true;
        int li = cLoc.Li;
        int la = cLoc.La;
        // Bounds come from EnemyMovable per size. Medium sizes override them: rows 1 to 6 for
        // Medium2 and 0 to 5 for Medium1, and columns 0 to 4 on level-1 rows but 1 to 4 on other
        // rows.
        int minl = MonsterSizeDefine.EnemyMovable[(int)eSize].MinLine;
        int maxl = MonsterSizeDefine.EnemyMovable[(int)eSize].MaxLine;
        int minc = MonsterSizeDefine.EnemyMovable[(int)eSize].MinLane;
        int maxc = MonsterSizeDefine.EnemyMovable[(int)eSize].MaxLane;
        if (eSize == MonsterSizeDefine.MonsterSize.Medium1 || eSize == MonsterSizeDefine.MonsterSize.Medium2)
        {
            //中型は行の範囲をサイズごとに決める
            if (eSize == MonsterSizeDefine.MonsterSize.Medium2)
            {
                minl = 1;
                maxl = 6;
            }
            else
            {
                minl = 0;
                maxl = 5;
            }
            if (AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(li) == 1)
            {
                minc = 0;
                maxc = 4;
            }
            else
            {
                minc = 1;
                maxc = 4;
            }
        }
        else if (AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(li) == 1)
        {
            //奇数行は列がひとつ少ない
            maxc--;
        }
        // Other sizes lose their last column on level-1 rows; for example, a maximum column of 5
        // becomes 4 there.
        if (li < minl || li > maxl || la < minc || la > maxc)
        {
            ret = false;
        }
        else
        {
            ret = true;
        }
        return ret;
    }

    /// <summary>
    /// 他の敵が同じところにいないか調べる
    /// </summary>
    /// <param name="cLoc">敵位置</param>
    /// <param name="myEnemyId">敵ＩＤ</param>
    /// <param name="eSize">敵の範囲</param>
    /// <returns>他の敵と被っていたらtrueを返す。</returns>
    private bool CheckOthersAtDestLocation(MapLocation2 cLoc, int myEnemyId, MonsterSizeDefine.MonsterSize eSize)
    {
        // Checks against other enemies' planned positions, so targets chosen earlier in this turn
        // count as occupied.
        bool ret = false;

        int li = cLoc.Li;
        int la = cLoc.La;

        //他の敵が同じところにいないか
        if (CheckEnemyAtLocationOnMap(li, la, myEnemyId, eSize, true) != -1)
        {
            //誰かいた
            ret = true;
        }
        return ret;
    }


    private MapLocation2 GetDestMapLocation(MoveAI_Mnemonic moveAction, MapLocation2 cLoc, MonsterSizeDefine.MonsterSize eSize, int eId)
    {
        // Reads the step count from prm[0].
        return GetDestMapLocation(moveAction.cmd, moveAction.prm[0], cLoc, eSize, eId);
    }
    private MapLocation2 GetDestMapLocation(MoveAI_Command cmd, int step, MapLocation2 cLoc, MonsterSizeDefine.MonsterSize eSize, int eId)
    {
        // Steps one neighbour cell at a time and returns the original cell if that step is blocked
        // or off the map. For step greater than 1 it recurses from the new cell, so a blocked
        // later step ends on the last valid cell: step 3 with the third cell blocked returns the
        // second.
        MapLocation2 dest = new MapLocation2(cLoc.Li, cLoc.La);
        //セルの縦方向を見る
        int hexLineLevel = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(cLoc.Li);
        //計算用
        int tarpos = -1;
        switch (cmd)
        {
            case MoveAI_Command.ActionT_Left:
                tarpos = 3;
                break;
            case MoveAI_Command.ActionT_Right:
                tarpos = 4;
                break;
            case MoveAI_Command.ActionT_UpLeft:
                tarpos = 1;
                break;
            case MoveAI_Command.ActionT_UpRight:
                tarpos = 2;
                break;
            case MoveAI_Command.ActionT_DownLeft:
                tarpos = 5;
                break;
            case MoveAI_Command.ActionT_DownRight:
                tarpos = 6;
                break;
            default:
                break;
        }

        // Offsets come from HexAroundLPos for the current row's parity, which is recomputed on
        // every recursive step.
        dest.Li = cLoc.Li + HexAroundLPos[hexLineLevel, tarpos].dy;
        dest.La = cLoc.La + HexAroundLPos[hexLineLevel, tarpos].dx;

        //他の敵やマップ外を指定していないか調べる
        if (CheckOthersAtDestLocation(dest, eId, eSize))
        {
            //誰かいた
            dest = cLoc;
        }
        else if (!CheckDestLocationInMap(dest, eSize))
        {
            //マップ外を代入しているので戻す。
            dest = cLoc;
        }
        else if (step > 1)
        {
            // Each further step starts from the cell just reached.
            dest = GetDestMapLocation(cmd,
                                        step - 1,
                                        dest, eSize, eId);
        }

        return dest;
    }

    /// <summary>
    /// 移動
    /// </summary>
    /// <param name="enemy">敵ステータス</param>
    /// <returns>敵が移動する時にはtrue、移動しない時にfalse</returns>
    private bool CalcMoveAction(EnemyStatus enemy)
    {
        bool ret = false;
        bool bRet2 = false;

        //敵移動AI
        bRet2 = ThinkMoveAction(enemy);
        // When no move is planned, newLi and newLa keep the current cell that EnemyPhaseExec set,
        // so the check below returns false.
        if (bRet2)
        {
            MapLocation2 cLoc = new MapLocation2(enemy.Li, enemy.La);
            WavEnemyManager.MapLocation2 dest = GetDestMapLocation(enemy.emai.ai_action, cLoc, enemy.sStatus.Info.Size, enemy.sStatus.EnemyID);

            enemy.newLi = dest.Li;
            enemy.newLa = dest.La;
            ret = true;
        }

        //移動しない場合は終了
        if ((enemy.Li == enemy.newLi) && (enemy.La == enemy.newLa))
        {
            // A destination equal to the current cell counts as no move, even when a plan existed.
            ret = false;
            //移動なし
        }
        return ret;
    }

    /// <summary>
    /// 敵の移動を考えます。
    /// </summary>
    public bool ThinkMoveAction(EnemyStatus enemy)
    {
        bool ret = false;

        //敵移動AI
        EnemyMoveAI emai = enemy.emai;
        // Both program types run the same interpreter; MoveAI_Type.None never moves.
        switch (emai.ai_type)
        {
            case MoveAI_Type.InstalledProgram: //組み込みプログラム
                ret = ThinkMoveActionForProg(enemy);
                break;
            case MoveAI_Type.OutsideProgram: //組み込みでないプログラム
                ret = ThinkMoveActionForProg(enemy);
                break;
        }

        return ret;
    }
    public bool ThinkMoveActionForProg(EnemyStatus enemy)
    {
        bool ret = false;
        //敵移動AI
        EnemyMoveAI emai = enemy.emai;
        EnemyMoveWork emaic = enemy.emai2w;

        MapLocation2 cLoc = new MapLocation2(enemy.Li, enemy.La);
        MonsterSizeDefine.MonsterSize eSize = enemy.sStatus.Info.Size;
        int eId = enemy.sStatus.EnemyID;

        //移動できなかった場合はプログラムの変更候補を順に試し、全て駄目なら移動を行わない。
        if (emai.ptrn == -1)
        {
            //ランダム本体の初回実行
            emai.ptrn = UnityEngine.Random.Range(0, (int)MoveAI_Program.Random + 1);
            // A pattern of -1 is replaced by a random program ID from 0 to Random inclusive,
            // starting at step 0.
            emaic.ResetPC();
        }
        MoveAI_Mnemonic emme = new WavEnemyManager.MoveAI_Mnemonic();

        EnemyMoveProgram eprog;
        // Program IDs equal their MoveAI_Program values, since LoadEnemyMovePrograms adds programs
        // in enum order with id equal to the count so far.
        EnemyMoveProgram backup_eprog = FindEnemyMoveProgram(emai.ptrn);
        int np_chg_cnt = 0;
        eprog = backup_eprog;

        int m_ai_pc_apply = emaic.ai_pc;

        int np;
        int ptrn_apply = -1;
        bool bBreak = false;
        while (!bBreak)
        {
            // A program with no steps ends the search without moving.
            if (eprog.ai_prog_cnt > 0)
            {
                //分岐
                if (eprog.id == (int)MoveAI_Program.Random)
                {
                    // The Random program draws one of the six directions: Range with an integer
                    // upper bound excludes Action_MAX.
                    emme.cmd = (MoveAI_Command)UnityEngine.Random.Range(
                        (int)MoveAI_Command.ActionT_Left,
                        (int)MoveAI_Command.Action_MAX);

                    emme.prm[MoveAI_Mnemonic.Mnemonic_Prm_MoveStep] = eprog.ai_program[m_ai_pc_apply].step;
                }
                else
                {
                    emme.cmd = eprog.ai_program[m_ai_pc_apply].cmd;
                    emme.prm[MoveAI_Mnemonic.Mnemonic_Prm_MoveStep] = eprog.ai_program[m_ai_pc_apply].step;
                }

                ret = true; //一応実行モードへ

                MapLocation2 dest = GetDestMapLocation(
                                                    emme,
                                                    cLoc,
                                                    eSize, eId);
                // Blocked or off the map: tries the next fallback program, starting at its step 0.
                if (dest.Li == cLoc.Li && dest.La == cLoc.La)
                {
                    //移動できないので移動先変更。
                    if (np_chg_cnt < backup_eprog.change_ptrn_cnt)
                    {
                        np = np_chg_cnt;
                        // Fallbacks come from the program the enemy started with (backup_eprog),
                        // not from the fallback being tried.
                        ptrn_apply = backup_eprog.change_ptrn_ptrn[np];
                        eprog = FindEnemyMoveProgram(ptrn_apply);
                        m_ai_pc_apply = 0;
                        np_chg_cnt += 1;
                    }
                    else
                    {
                        //行動計算結果無しでページ終了
                        ret = false;

                        //ここでループを抜ける。
                        bBreak = true;
                    }
                }
                else
                {
                    //ここでループを抜ける。
                    bBreak = true;
                }
            }
            else
            {
                // Reached for an empty program, including a random pick of None.
                ret = false;

                //ここでループを抜ける。
                bBreak = true;
            }
        }
        if (ret)
        {
            // A fallback that worked becomes the enemy's pattern. ResetPC and the increment below
            // mean its next use starts at step 1, since step 0 was just used.
            if (ptrn_apply != -1)
            {
                emai.ptrn = ptrn_apply;
                emaic.ResetPC();
            }
            // Moves to the next step and wraps at the end, so a two-step program alternates 0, 1,
            // 0, 1.
            emaic.ai_pc += 1;
            if (emaic.ai_pc >= eprog.ai_prog_cnt)
            {
                emaic.ai_pc = 0;
            }
        }
        // The chosen command is stored even when no move was found; CalcMoveAction reads it only
        // when this returns true.
        emai.ai_action = emme;

        return ret;
    }


    //--------------------------------------------------------
    private Dictionary<int, EnemyMoveProgram> m_EnemyMovePrograms { get; set; }

    /// <summary>
    /// 敵の移動プログラムのリストを生成する。
    /// </summary>
    public void LoadEnemyMovePrograms()
    {
        //Li Laそれぞれの加算値で　HexAroundLPos[２][７]

        m_EnemyMovePrograms = new Dictionary<int, EnemyMoveProgram>();
        {
            int ai_cnt;

            // Builds one program per MoveAI_Program value from None to Random. Each program has up
            // to 10 steps in ai_program and up to 8 fallback program IDs in change_ptrn_ptrn.
            for (int ai1 = 0; ai1 <= (int)MoveAI_Program.Random; ai1++)
            {
                // The ID is the number of programs already added, which matches the enum value
                // only because the loop runs in enum order.
                int id = m_EnemyMovePrograms.Count;
                EnemyMoveProgram prgm = new EnemyMoveProgram();
                prgm.id = id;

                ai_cnt = 0;
                switch (prgm.id)
                {
                    // No steps, so an enemy with this pattern never moves.
                    case (int)MoveAI_Program.None:
                        ai_cnt = 0;
                        prgm.ai_prog_cnt = ai_cnt;
                        prgm.change_ptrn_cnt = 0;
                        break;

                    // よこ
                    case (int)MoveAI_Program.Left:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Left;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;
                        // Falls back to program 2 (Right), and Right falls back to 1 (Left), so a
                        // blocked horizontal mover turns around.
                        prgm.change_ptrn_ptrn[ai_cnt] = 2;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.Right:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Right;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;
                        prgm.change_ptrn_ptrn[ai_cnt] = 1;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.LeftUp:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Single diagonals fall back to the opposite diagonal: LeftUp (3) to
                        // RightDown (6), RightUp (4) to LeftDown (5), and so on.
                        prgm.change_ptrn_ptrn[ai_cnt] = 6;//第二移動候補
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.RightUp:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        prgm.change_ptrn_ptrn[ai_cnt] = 5;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.LeftDown:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        prgm.change_ptrn_ptrn[ai_cnt] = 4;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.RightDown:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        prgm.change_ptrn_ptrn[ai_cnt] = 3;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    // A zigzag upward, alternating up-left and up-right. Its fallbacks are the two
                    // downward zigzags, 10 and then 9.
                    case (int)MoveAI_Program.TLeftUp:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        prgm.change_ptrn_ptrn[ai_cnt] = 10;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 9;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.TRightUp:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Mirror of TLeftUp; tries 9 and then 10.
                        prgm.change_ptrn_ptrn[ai_cnt] = 9;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 10;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.TLeftDown:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // A zigzag downward; it falls back to the upward zigzags, 8 and then 7.
                        prgm.change_ptrn_ptrn[ai_cnt] = 8;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 7;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.TRightDown:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Mirror of TLeftDown; tries 7 and then 8.
                        prgm.change_ptrn_ptrn[ai_cnt] = 7;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 8;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;

                    // A zigzag leftward, alternating up-left and down-left. It falls back to the
                    // rightward ones, 14 and then 12.
                    case (int)MoveAI_Program.YLeftUp:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        prgm.change_ptrn_ptrn[ai_cnt] = 14;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 12;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.YRightUp:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Rightward zigzag; tries 13 and then 11.
                        prgm.change_ptrn_ptrn[ai_cnt] = 13;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 11;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.YLeftDown:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Leftward zigzag starting downward; tries 12 and then 14.
                        prgm.change_ptrn_ptrn[ai_cnt] = 12;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 14;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.YRightDown:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Rightward zigzag starting downward; tries 11 and then 13.
                        prgm.change_ptrn_ptrn[ai_cnt] = 11;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 13;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;

                    // A six-step loop around a hexagon; when blocked it falls back to 18, the loop
                    // in the other direction.
                    case (int)MoveAI_Program.RightRoundUp:
                        ai_cnt = 0;

                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Right;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Left;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        prgm.change_ptrn_ptrn[ai_cnt] = 18;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    // Six-step loop falling back to 17.
                    case (int)MoveAI_Program.LeftRoundUp:
                        ai_cnt = 0;

                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Left;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Right;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // LeftRoundUp's single fallback.
                        prgm.change_ptrn_ptrn[ai_cnt] = 17;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.RightRoundDown:
                        ai_cnt = 0;

                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Left;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Right;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // RightRoundDown's single fallback, LeftRoundUp.
                        prgm.change_ptrn_ptrn[ai_cnt] = 16;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.LeftRoundDown:
                        ai_cnt = 0;

                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Right;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Left;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // LeftRoundDown's single fallback, RightRoundUp.
                        prgm.change_ptrn_ptrn[ai_cnt] = 15;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;

                    //反射移動
                    case (int)MoveAI_Program.LeftUpReflection:
                        // One step up-left. When blocked it tries LeftDownReflection (21), then
                        // RightUpReflection (20), then RightDownReflection (22).
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Fallback order for LeftUpReflection.
                        prgm.change_ptrn_ptrn[ai_cnt] = 21;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 20;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 22;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.RightUpReflection:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_UpRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Fallbacks for RightUpReflection: 22, then 19, then 21.
                        prgm.change_ptrn_ptrn[ai_cnt] = 22;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 19;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 21;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.LeftDownReflection:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownLeft;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Fallbacks for LeftDownReflection: 19, then 22, then 20.
                        prgm.change_ptrn_ptrn[ai_cnt] = 19;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 22;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 20;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;
                    case (int)MoveAI_Program.RightDownReflection:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_DownRight;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        // Fallbacks for RightDownReflection: 20, then 21, then 19.
                        prgm.change_ptrn_ptrn[ai_cnt] = 20;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 21;
                        ai_cnt += 1;
                        prgm.change_ptrn_ptrn[ai_cnt] = 19;
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;

                    // A single random step. Its only fallback is itself, so a blocked random move
                    // is drawn once more.
                    case (int)MoveAI_Program.Random:
                        ai_cnt = 0;
                        prgm.ai_program[ai_cnt].cmd = MoveAI_Command.ActionT_Random;
                        prgm.ai_program[ai_cnt].step = 1;
                        ai_cnt += 1;
                        prgm.ai_prog_cnt = ai_cnt;
                        ai_cnt = 0;

                        //動けない場合もランダム
                        prgm.change_ptrn_ptrn[ai_cnt] = 23;
                        // One fallback entry: program 23 itself.
                        ai_cnt += 1;
                        prgm.change_ptrn_cnt = ai_cnt;
                        break;

                    default:
                        break;
                }

                // The dictionary key is the program ID that FindEnemyMoveProgram and the fallback
                // lists use.
                m_EnemyMovePrograms.Add(prgm.id, prgm);
            }
        }

    }

    public EnemyMoveProgram FindEnemyMoveProgram(int id)
    {
        EnemyMoveProgram ret = null;
        // Returns null for an ID with no program.
        if (m_EnemyMovePrograms.ContainsKey(id))
        {
            ret = m_EnemyMovePrograms[id];
        }

        return ret;
    }


    //--------------------[Enum]-------------------
    public enum HealthStatusKind
    {
        /// <summary>
        /// Each value is an index into healthStatusData.
        /// </summary>
        None = 0,
        DamageDown,
        Paralyze,
        Poison,
        AtkUp,
        WeakPoint,
        DamageDrain,
        BlockAbnormal,
        CounterAttack,
        TurnShort,
        DefDown,
        /// <summary>
        /// Not a status; it sets the length of healthStatusData in HealthStatusInitialize.
        /// </summary>
        Count,
    }

    public enum EnemyAI_Command
    {
        /// <summary>
        /// The numbers are the command codes read from the AI_Pattern arrays in GenerateEnemyAI, so
        /// their order has to match that data.
        /// </summary>
        NOP = 0,
        /// <summary>
        /// The action commands queue a copy of themselves with arg2 percent chance.
        /// </summary>
        Action_Move,
        Action_Attack,
        Action_UseSkill,
        Action_ChangeMovePattern,
        Condition_MyHpOverPercent,
        Condition_MyHpUnderPercent,
        Condition_Once,
        Condition_AtWaveStart,
        Condition_EnemyCountUnder,
        Condition_AnyEnemyHpOverPercent,
        Condition_AnyEnemyHpUnderPercent,
        Condition_FeatureStoneExist,
        Condition_AttrAttackFromPlayer,
        Condition_PlayerUnitStatus,
        Condition_EnemyUnitStatus,
        Condition_ChangeMovePatternAndGo,
        Condition_ComboOver,
        Condition_ComboUnder,
        /// <summary>
        /// Ends the run; the next run starts from index 0.
        /// </summary>
        Condition_ProgEnd,
        /// <summary>
        /// Ends the run; the next run resumes after this entry.
        /// </summary>
        Condition_ProgExit,
        Condition_AttrStoneExisting,
        Condition_AttrPlayerUnitExisting,
        Condition_InCountA,
        Condition_InCountB,
        Condition_CheckSkill,
        Condition_GoTo,
        Command_MAX,
    }

    public enum EnemyActionPhase
    {
        None,
        /// <summary>
        /// Set when the counter reaches 0, and again whenever actions remain after a move or
        /// attack.
        /// </summary>
        ThinkAboutAction,
        MoveStart,
        Moving,
        NormalAttackStart,
        NormalAttacking,
        /// <summary>
        /// Finished this turn; the final pass refills the counter and returns to None.
        /// </summary>
        OthersWaiting,
        SkillStart,
        SkillExecuting,
    }

    /// <summary>
    /// One AI instruction. For conditions arg2 is a 1-based jump target; for actions it is a
    /// percentage chance.
    /// </summary>
    public class EnemyAIMnemonic {
        private int _ai_command;

        private int _ai_arg1;

        private int _ai_arg2;

        public EnemyAIMnemonic() {
        }

        public EnemyAI_Command ai_command {
            get {
                return ((EnemyAI_Command)(HeapEncryptionMasnager.HeapMask(this._ai_command)));
            }
            set {
                this._ai_command = HeapEncryptionMasnager.HeapMask(((int)(value)));
            }
        }

        public int ai_arg1 {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ai_arg1);
            }
            set {
                this._ai_arg1 = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        public int ai_arg2 {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ai_arg2);
            }
            set {
                this._ai_arg2 = HeapEncryptionMasnager.HeapMask(value);
            }
        }
    }

    /// <summary>
    /// State of one run: pc, the exit flag that makes the next run resume, and counters A and B,
    /// which rise by one each non-wave-start run.
    /// </summary>
    public class EnemyAIWork {
        private int _ai_pc;

        private int _ai_exit_flag;

        private int _ai_counter_a;

        private int _ai_counter_b;

        public EnemyAIWork() {
            this.ai_pc = 0;
            this.ai_exit_flag = false;
            this.ai_counter_a = 0;
            this.ai_counter_b = 0;
        }

        public int ai_pc {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ai_pc);
            }
            set {
                this._ai_pc = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        public bool ai_exit_flag {
            get {
                return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(this._ai_exit_flag);
            }
            set {
                this._ai_exit_flag = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);
            }
        }

        public int ai_counter_a {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ai_counter_a);
            }
            set {
                this._ai_counter_a = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        public int ai_counter_b {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ai_counter_b);
            }
            set {
                this._ai_counter_b = HeapEncryptionMasnager.HeapMask(value);
            }
        }
    }

    public class EnemyAIProgram {
        /// <summary>
        /// Capacity of ai_commands.
        /// </summary>
        private const int ai_command_max = 30;

        private int _ai_command_count;

        /// <summary>
        /// Command slots start null and are filled up to ai_command_count.
        /// </summary>
        public EnemyAIProgram() {
            this.ai_commands = new WavEnemyManager.EnemyAIMnemonic[WavEnemyManager.EnemyAIProgram.ai_command_max];
            this.ai_work_s = new WavEnemyManager.EnemyAIWork();
            this.ai_work_e = new WavEnemyManager.EnemyAIWork();
        }

        public int ai_command_count {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ai_command_count);
            }
            set {
                this._ai_command_count = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        /// <summary>
        /// Entries past ai_command_count stay null.
        /// </summary>
        public WavEnemyManager.EnemyAIMnemonic[] ai_commands { get; set; }

        /// <summary>
        /// Run state used when EnemyAI_Process is called with bThinking true, as ThinkAction does.
        /// </summary>
        public WavEnemyManager.EnemyAIWork ai_work_s { get; set; }

        /// <summary>
        /// Run state used when bThinking is false.
        /// </summary>
        public WavEnemyManager.EnemyAIWork ai_work_e { get; set; }
    }

    /// <summary>
    /// Row and column pair for a board cell. GetDestMapLocation creates new instances but may also
    /// return the input instance itself.
    /// </summary>
    public class MapLocation2 {
        private int _Li;

        private int _La;

        /// <summary>
        /// 敵の場所（マスでいうと、縦の設置場所（行ではない））
        /// </summary>
        public int Li {
            get {
                return HeapEncryptionMasnager.HeapMask(this._Li);
            }
            set {
                this._Li = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        /// <summary>
        /// 敵の場所（マスでいうと、横の設置場所（列））
        /// </summary>
        public int La {
            get {
                return HeapEncryptionMasnager.HeapMask(this._La);
            }
            set {
                this._La = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        /// <summary>
        /// 敵の場所のコンストラクタ
        /// </summary>
        /// <param name="li">Li</param>
        /// <param name="la">La</param>
        public MapLocation2(int li, int la)
        {
            // Li is the row and La the column, in the same sense as EnemyStatus.
            this.Li = li;
            this.La = la;
        }
    }

    //--------------------[EnemyMoveAI]-------------------
    public enum MoveAI_Command
    {
        /// <summary>
        /// The six ActionT direction values map to HexAroundLPos indexes in GetDestMapLocation.
        /// </summary>
        NOP = 0,
        ActionT_Left,
        ActionT_Right,
        ActionT_UpLeft,
        ActionT_UpRight,
        ActionT_DownLeft,
        ActionT_DownRight,
        /// <summary>
        /// End marker for the random direction draw, which picks among the six values before it.
        /// </summary>
        Action_MAX,
        /// <summary>
        /// Program-level marker: the Random program replaces it with a drawn direction before any
        /// step is taken.
        /// </summary>
        ActionT_Random,
        Action_Counter_Reset,
        Action_Counter_Increment,
        Condition_DontMove,
        Condition_CounterCheck,
    }
    public enum MoveAI_Type
    {
        /// <summary>
        /// Never moves: ThinkMoveAction handles only the two program types.
        /// </summary>
        None = 0,
        InstalledProgram,
        OutsideProgram,
    }
    /// <summary>
    /// Values are the program IDs used by the fallback lists and by the stage's MovePattern.
    /// </summary>
    private enum MoveAI_Program
    {
        None = 0,

        Left,
        Right,
        LeftUp,
        RightUp,
        LeftDown,
        RightDown,

        TLeftUp,
        TRightUp,
        TLeftDown,
        TRightDown,

        YLeftUp,
        YRightUp,
        YLeftDown,
        YRightDown,

        RightRoundUp,
        LeftRoundUp,
        RightRoundDown,
        LeftRoundDown,

        LeftUpReflection,
        RightUpReflection,
        LeftDownReflection,
        RightDownReflection,

        /// <summary>
        /// Highest ID; LoadEnemyMovePrograms builds programs 0 to this value inclusive.
        /// </summary>
        Random,
    }
    /// <summary>
    /// One move command. prm[0] holds the number of cells to step.
    /// </summary>
    public class MoveAI_Mnemonic
    {
        /// <summary>
        /// Length of the prm array.
        /// </summary>
        private const int prm_max = 4;
        public const int Mnemonic_Prm1 = 0;
        public const int Mnemonic_Prm2 = 1;
        public const int Mnemonic_Prm3 = 2;
        public const int Mnemonic_Prm4 = 3;

        /// <summary>
        /// Index of the step count inside prm.
        /// </summary>
        public const int Mnemonic_Prm_MoveStep = Mnemonic_Prm1;

        private int _cmd;

        public MoveAI_Mnemonic()
        {
            this.cmd = MoveAI_Command.NOP;
            this.prm = new int[prm_max];
        }

        public MoveAI_Command cmd {
            get {
                return ((MoveAI_Command)(HeapEncryptionMasnager.HeapMask(this._cmd)));
            }
            set {
                this._cmd = HeapEncryptionMasnager.HeapMask(((int)(value)));
            }
        }

        //パラメータ
        public int[] prm { get; set; }
    }
    /// <summary>
    /// Move AI state of one enemy: program type, current pattern, and the last command chosen.
    /// </summary>
    public class EnemyMoveAI
    {
        private int _ai_type;

        private int _ptrn;

        public EnemyMoveAI()
        {
            // -1 until set from the stage data; a value of -1 is replaced by a random pattern on
            // the first move.
            ptrn = -1;
            Initialize();
        }

        public MoveAI_Type ai_type {
            get {
                return ((MoveAI_Type)(HeapEncryptionMasnager.HeapMask(this._ai_type)));
            }
            set {
                this._ai_type = HeapEncryptionMasnager.HeapMask(((int)(value)));
            }
        }

        public int ptrn {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ptrn);
            }
            set {
                this._ptrn = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        /// <summary>
        /// AIの指令情報
        /// </summary>
        public MoveAI_Mnemonic ai_action { get; set; }

        /// <summary>
        /// EnemyMoveAIの初期化メソッドを行う
        /// </summary>
        public void Initialize()
        {
            // Starts with a NOP command.
            ai_action = new MoveAI_Mnemonic();
        }
    }

    //--------------------------------------------------

    public class EnemyMoveElem
    {
        private int _cmd;

        private int _step;

        /// <summary>
        /// Direction of one program step.
        /// </summary>
        public MoveAI_Command cmd {
            get {
                return ((MoveAI_Command)(HeapEncryptionMasnager.HeapMask(this._cmd)));
            }
            set {
                this._cmd = HeapEncryptionMasnager.HeapMask(((int)(value)));
            }
        }

        /// <summary>
        /// Number of cells to move for this step.
        /// </summary>
        public int step {
            get {
                return HeapEncryptionMasnager.HeapMask(this._step);
            }
            set {
                this._step = HeapEncryptionMasnager.HeapMask(value);
            }
        }
    }

    /// <summary>
    /// One move program: steps run in order and wrap around, with fallback program IDs tried when
    /// the current step is blocked.
    /// </summary>
    public class EnemyMoveProgram
    {
        /// <summary>
        /// Capacity of ai_program; ai_prog_cnt says how many entries are used.
        /// </summary>
        private const int ai_program_max = 10;

        /// <summary>
        /// Capacity of change_ptrn_ptrn; change_ptrn_cnt says how many entries are used.
        /// </summary>
        private const int change_ptrn_max = 8;

        private int _id;

        private int _ai_prog_cnt;

        private int _change_ptrn_cnt;

        /// <summary>
        /// Every step slot is filled with an empty element, so LoadEnemyMovePrograms can write into
        /// it directly.
        /// </summary>
        public EnemyMoveProgram() {
            this.ai_program = new WavEnemyManager.EnemyMoveElem[WavEnemyManager.EnemyMoveProgram.ai_program_max];
            for (int i = 0; i < this.ai_program.Length; i++) {
                this.ai_program[i] = new WavEnemyManager.EnemyMoveElem();
            }
            this.ai_prog_cnt = 0;
            this.change_ptrn_ptrn = new int[WavEnemyManager.EnemyMoveProgram.change_ptrn_max];
            this.change_ptrn_cnt = 0;
        }

        public int id {
            get {
                return HeapEncryptionMasnager.HeapMask(this._id);
            }
            set {
                this._id = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        public int ai_prog_cnt {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ai_prog_cnt);
            }
            set {
                this._ai_prog_cnt = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        public WavEnemyManager.EnemyMoveElem[] ai_program { get; set; }

        public int change_ptrn_cnt {
            get {
                return HeapEncryptionMasnager.HeapMask(this._change_ptrn_cnt);
            }
            set {
                this._change_ptrn_cnt = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        public int[] change_ptrn_ptrn { get; set; }
    }
    /// <summary>
    /// Per-enemy position within the current move program.
    /// </summary>
    public class EnemyMoveWork {
        private int _ai_pc;

        private int _ai_check_count;

        public EnemyMoveWork() {
            this.Initialize();
        }

        public int ai_pc {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ai_pc);
            }
            set {
                this._ai_pc = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        public int ai_check_count {
            get {
                return HeapEncryptionMasnager.HeapMask(this._ai_check_count);
            }
            set {
                this._ai_check_count = HeapEncryptionMasnager.HeapMask(value);
            }
        }

        public void Initialize() {
            this.ResetPC();
        }

        /// <summary>
        /// Returns to step 0; it is called when the pattern changes.
        /// </summary>
        public void ResetPC() {
            this.ai_pc = 0;
        }
    }
}
