/*
 * Manages the player side of a stage: HP, AP, coins, ranking points, enemy drops, the fishing-rod
 * gauge and fever mode, and pushes all of them to the screen through a PlayerController. Setup
 * runs as SetPlayerController, then InitStagePlayer (fresh lists, rod binding, model loading),
 * then SetupPlayerStatus, which totals party HP and resets counters through StartupPlayer. During
 * play, CalcDropActionResult turns a touch sequence into enemy damage and a stored recovery amount
 * that _PlayerPhaseEndCoroutine later applies as one HP change. AddGpp fills the rod gauge; a full
 * gauge grants AP, and a tap-and-swipe on the player then starts fever, which Update times out
 * frame by frame. Every Update also slides the shown HP and coin numbers toward their real values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StagePlayerManager : AbstractManager<StagePlayerManager> {
    /// <summary>
    /// Number of Update frames the HP readout takes to slide from its old to its new value; also,
    /// multiplied by DesignationFrameMul and divided by the captured frame rate, the fallback wait
    /// for effects that have no EffectTrigger.
    /// </summary>
    private const int DispFrameTime = 30;       // ダメージ/回復表記をパラパラさせる時間.

    /// <summary>
    /// Always read and write these through the rankingPoint and coinTotal properties: each getter
    /// and setter passes the value through HeapEncryptionMasnager.HeapMask, so the raw field need
    /// not equal the real value. Every underscore field in this class that has a matching property
    /// follows the same pattern through a HeapEncryptionMasnager call.
    /// </summary>
    private int _rankingPoint;
    private int _coinTotal;

    private int rankingPoint
    {
        get{return HeapEncryptionMasnager.HeapMask(_rankingPoint);}
        set{_rankingPoint = HeapEncryptionMasnager.HeapMask(value);}
    }

    private int coinTotal
    {
        get{return HeapEncryptionMasnager.HeapMask(_coinTotal);}
        set{_coinTotal = HeapEncryptionMasnager.HeapMask(value);}
    }


    /// <summary>
    /// Drops collected this stage in pickup order; Initialize replaces the list, StartupPlayer
    /// clears it, and GetEnemyDropCount counts it.
    /// </summary>
    private List<EnemyDrop>   m_enemyDrops { get; set; }

    /// <summary>
    /// HP value currently drawn on the bar, kept through the double conversion helpers so it can
    /// carry fractions mid-slide. The value -1 means nothing has been shown yet, so the next
    /// SetHPToController snaps it to the real HP.
    /// </summary>
    private long   _dispHP = 0;
    private float  dispHP
{
    get{return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_dispHP);}
    set{_dispHP = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value);}
}
    /// <summary>
    /// Starting point of the running HP slide, set by SetNowHP to either the mid-slide shown value
    /// or the previous real HP.
    /// </summary>
    private long   _oldHP = 0;
    private float  oldHP
{
    get{return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_oldHP);}
    set{_oldHP = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value);}
}
    /// <summary>
    /// Frames left in the HP slide; 0 means no slide is running.
    /// </summary>
    private int    _dispTime = 0;
    private int    dispTime
{
    get{return HeapEncryptionMasnager.HeapMask(_dispTime);}
    set{_dispTime = HeapEncryptionMasnager.HeapMask(value);}
}
    /// <summary>
    /// Recovery gathered by CalcDropActionResult and applied as a single AddHP at phase end, after
    /// which it returns to 0. It can drop below 0 when a damage-based recovery ratio meets a hit
    /// that an enemy skill turned negative.
    /// </summary>
    private int    _recStock = 0;
    private int    recStock
{
    get{return HeapEncryptionMasnager.HeapMask(_recStock);}
    set{_recStock = HeapEncryptionMasnager.HeapMask(value);}
}
    /// <summary>
    /// Coin value currently shown; -1 plays the same not-yet-shown role as dispHP. coinLast is the
    /// start of the coin slide and coinDispTime its remaining frames, mirroring the HP fields.
    /// </summary>
    private int    _coinDisp = 0;
    private int    coinDisp
{
    get{return HeapEncryptionMasnager.HeapMask(_coinDisp);}
    set{_coinDisp = HeapEncryptionMasnager.HeapMask(value);}
}
    private int    _coinLast = 0;
    private int    coinLast
{
    get{return HeapEncryptionMasnager.HeapMask(_coinLast);}
    set{_coinLast = HeapEncryptionMasnager.HeapMask(value);}
}
    private int    _coinDispTime = 0;
    private int    coinDispTime
{
    get{return HeapEncryptionMasnager.HeapMask(_coinDispTime);}
    set{_coinDispTime = HeapEncryptionMasnager.HeapMask(value);}
}
    /// <summary>
    /// Coin slide length in frames, equal to DispFrameTime.
    /// </summary>
    private const int coinDispFrameTime = 30;
    private const int coinDispMax = 999999;

    // TSUIGEKIMode（各キャラの必殺～絶対の必殺の発動条件。本内部だと記号で使うのでボルケーノ：TSUIGEKIをリネーム）
    private float mTargetFramerate;
    /// <summary>
    /// Set when the rod gauge first reaches its cap so the AP grant and full-gauge effect happen
    /// once; cleared when fever actually starts in _FeverProcedure.
    /// </summary>
    private int   _m_TSUIGEKIEnable = 0;
    private bool  m_TSUIGEKIEnable
{
    get{return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_m_TSUIGEKIEnable);}
    set{_m_TSUIGEKIEnable = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);}
}
    private int   _m_TSUIGEKIFrameCount = 0;        // TSUIGEKIModeのフレーム計測.
    private int   m_TSUIGEKIFrameCount
{
    get{return HeapEncryptionMasnager.HeapMask(_m_TSUIGEKIFrameCount);}
    set{_m_TSUIGEKIFrameCount = HeapEncryptionMasnager.HeapMask(value);}
}
    /// <summary>
    /// Fever length in frames: 10 seconds at the captured frame rate from Awake, e.g. 600 at 60, or
    /// what SetFeverTime sets. Update ends fever once m_TSUIGEKIFrameCount goes past it.
    /// </summary>
    private int   m_TSUIGEKIFrameMax;              // TSUIGEKIModeの最大フレーム.
    /// <summary>
    /// True from the end of _FeverProcedure until FeverStartSecondPart; while set, Update will not
    /// open the fever UI again.
    /// </summary>
    private int   _m_bFeverSecondPartWait = 0;
    public  bool  m_bFeverSecondPartWait
{
    get{return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_m_bFeverSecondPartWait);}
    set{_m_bFeverSecondPartWait = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);}
}
    /// <summary>
    /// While true, Update stops advancing the fever frame count; set by PauseFeverCounter and
    /// cleared by RestartFeverCounter.
    /// </summary>
    private int   _m_bFeverCounterPause = 0;
    public  bool  m_bFeverCounterPause
{
    get{return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_m_bFeverCounterPause);}
    set{_m_bFeverCounterPause = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);}
}
    /// <summary>
    /// Playback position of the fever timer animation, saved by PauseFeverCounter so
    /// RestartFeverCounter resumes from the same point.
    /// </summary>
    private long _m_bFeverAnimTime = 0;
    private float m_bFeverAnimTime
{
    get{return (float)HeapEncryptionMasnager.HeapMask_IntConvertToDouble(_m_bFeverAnimTime);}
    set{_m_bFeverAnimTime = HeapEncryptionMasnager.HeapMask_DoubleConvertToInt(value);}
}

    /// <summary>
    /// Non-enemy drop count from the latest CalcDropActionResult, returned by GetLastComboCount.
    /// </summary>
    private int _m_nLastComboCount = 0;
    private int m_nLastComboCount
{
    get{return HeapEncryptionMasnager.HeapMask(_m_nLastComboCount);}
    set{_m_nLastComboCount = HeapEncryptionMasnager.HeapMask(value);}
}

    /// <summary>
    /// Fever board built in _FeverProcedure; its FeverTimeRoot child holds the timer animation.
    /// _TSUIGEKIFinishAnimation destroys it and sets this back to null.
    /// </summary>
    private GameObject m_FeverEffectAnimationBoard;
    /// <summary>
    /// True while the time-bonus multiplier is on screen, so UpdatePlayerTouch hides it just once
    /// when the time runs out.
    /// </summary>
    private bool       m_bTimeBonusMulDisp;


    // 釣竿
    public class FishingRodStatus
    {
        /// <summary>
        /// Rod state for the stage: rodId selects the RodStatus, mgp and gpp are copied from it,
        /// and NowGPPoint is the gauge fill, kept within 0 to mgp * gpp by AddGodPowerPoint.
        /// </summary>
        private int _rodUId;
        private int _NeedleID;
        private int _rodId;
        private int _mgp;
        private int _gpp;
        private int _NowGPPoint;

        public FishingRodStatus()
        {}

        public GameObject go { get; set; }
        public int rodUId
        {
            get{ return HeapEncryptionMasnager.HeapMask( _rodUId ); }
            set{ _rodUId = HeapEncryptionMasnager.HeapMask( value ); }
        }
        public int NeedleID
        {
            get{ return HeapEncryptionMasnager.HeapMask( _NeedleID ); }
            set{ _NeedleID = HeapEncryptionMasnager.HeapMask( value ); }
        }
        public int rodId
        {
            get{ return HeapEncryptionMasnager.HeapMask( _rodId ); }
            set{ _rodId = HeapEncryptionMasnager.HeapMask( value ); }
        }
        public int mgp
        {
            get{ return HeapEncryptionMasnager.HeapMask( _mgp ); }
            set{ _mgp = HeapEncryptionMasnager.HeapMask( value ); }
        }
        public int gpp
        {
            get{ return HeapEncryptionMasnager.HeapMask( _gpp ); }
            set{ _gpp = HeapEncryptionMasnager.HeapMask( value ); }
        }
        public int NowGPPoint
        {
            get{ return HeapEncryptionMasnager.HeapMask( _NowGPPoint ); }
            set{ _NowGPPoint = HeapEncryptionMasnager.HeapMask( value ); }
        }

        /// <summary>
        /// Copies mgp and gpp from the rod definition for rodId; when no definition is found the
        /// previous values stay.
        /// </summary>
        public void CalcPlayerRodStatus()
        {
            RodStatus RS = AbstractManager<RodDefineManager>.GetInstance ().GetRodStatus (rodId);
            if (RS != null) {
                mgp = RS.mgp;
                gpp = RS.gpp;
            }
        }

        public void ClearPlayerRodStatus()
        {
            NowGPPoint = 0;
        }

        /// <summary>
        /// Adds and clamps into 0 to mgp*gpp. With mgp 8 and gpp 100: from 700, adding 250 gives
        /// 950, clamped to 800; from 500, adding -900 gives -400, clamped to 0.
        /// </summary>
        public void AddGodPowerPoint(int point)
        {
            NowGPPoint += point;
            if(NowGPPoint > mgp * gpp){
                NowGPPoint = mgp * gpp;
            }
            if(NowGPPoint < 0){
                NowGPPoint = 0;
            }
        }

        /// <summary>
        /// True only at exactly mgp*gpp, which the clamp in AddGodPowerPoint reaches on any
        /// overflow; SetNowGpp writes NowGPPoint without that clamp, so a value above the cap
        /// reports false.
        /// </summary>
        public bool IsPointMax(){
            bool ret = false;
            if(NowGPPoint == mgp * gpp){
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Whole gpp-sized blocks filled, by integer division: 800/100 gives 8, 799/100 gives 7.
        /// gpp must be non-zero.
        /// </summary>
        public int GetGPCount(){
            int cnt = 0;
            cnt = NowGPPoint / gpp;
            return cnt;
        }
    }

    private FishingRodStatus MyFishingRod{ get; set; }

    /// <summary>
    /// Needle graphic id copied from the rod definition by SetupFishingRod.
    /// </summary>
    public int GetMyFishingRodNeedleID()
    {
        return MyFishingRod.NeedleID;
    }

    // プレイヤーステータス
    // ユニットの数はユニット管理マネージャが行なう
    public class PlayerStatus
    {
        /// <summary>
        /// HP and AP for the whole party, not per unit; all four start at 0 and are set through
        /// SetMaxHP, SetMaxAP, SetNowHP and SetAPCount.
        /// </summary>
        private int _MaxHP;
        private int _MaxAP;
        private int _NowHP;
        private int _NowAP;

        public PlayerStatus()
        {
            MaxHP = 0;
            MaxAP = 0;
            NowHP = 0;
            NowAP = 0;
        }
        public int MaxHP
        {
            get{ return HeapEncryptionMasnager.HeapMask( _MaxHP ); }
            set{ _MaxHP = HeapEncryptionMasnager.HeapMask( value ); }
        }
        public int MaxAP
        {
            get{ return HeapEncryptionMasnager.HeapMask( _MaxAP ); }
            set{ _MaxAP = HeapEncryptionMasnager.HeapMask( value ); }
        }
        public int NowHP
        {
            get{ return HeapEncryptionMasnager.HeapMask( _NowHP ); }
            set{ _NowHP = HeapEncryptionMasnager.HeapMask( value ); }
        }
        public int NowAP
        {
            get{ return HeapEncryptionMasnager.HeapMask( _NowAP ); }
            set{ _NowAP = HeapEncryptionMasnager.HeapMask( value ); }
        }
    }

    public PlayerStatus    pstat { get; set; }

    /// <summary>
    /// All is a query value for GetEnemyDropCount meaning every kind; AddUnit and AddItem record
    /// Unit and Item.
    /// </summary>
    public enum EEnemyDropKind { None, Unit, Item, All };

    /// <summary>
    /// One recorded drop: its kind and rarity, both held through the masked properties.
    /// </summary>
    public class EnemyDrop
    {
        private int _m_kind;
        private int _m_rarity;

        public EnemyDrop(EEnemyDropKind kind, int rarity) { m_kind=kind;  m_rarity=rarity; }

        public EEnemyDropKind m_kind
        {
            get{ return (EEnemyDropKind)HeapEncryptionMasnager.HeapMask( _m_kind ); }
            set{ _m_kind = HeapEncryptionMasnager.HeapMask( (int)value ); }
        }
        public int m_rarity
        {
            get{ return HeapEncryptionMasnager.HeapMask( _m_rarity ); }
            set{ _m_rarity = HeapEncryptionMasnager.HeapMask( value ); }
        }
    }

    /// <summary>
    /// Controller that draws HP, coins, gauges and icons. Most methods here dereference it without
    /// a null check, so SetPlayerController must run before setup calls or Update use it.
    /// </summary>
    [HideInInspector]
    public PlayerController    plyrcon { get; set; }

    /// <summary>
    /// Ends fever from outside the Update timer. Clearing Fever first keeps Update from timing out
    /// the same fever again; unlike the timeout path, the callback resets only the frame count and
    /// leaves AP and the gauge untouched.
    /// </summary>
    public void EndFeverEffect()
    {
        if(AbstractManager<NewGameManager>.GetInstance ().Fever == true){
            AbstractManager<NewGameManager>.GetInstance ().Fever = false;
            FinishTSUIGEKIMode(() => {
                m_TSUIGEKIFrameCount = 0;
            });
        }
    }

    void Awake()
    {
        // The frame rate is captured once; every frame-based wait in this class divides by
        // mTargetFramerate. The default fever length is 10 seconds of frames, e.g. 600 at 60.
        mTargetFramerate = Application.targetFrameRate;
        m_TSUIGEKIFrameMax = 10 * Application.targetFrameRate;
        Initialize();
    }

    /** Use this for initialization */
    void Start()
    {
        // The -1 values for dispHP and coinDisp make the first Update show the real HP and coin
        // totals at once instead of sliding from zero.
        dispTime = 0;
        dispHP = -1f;
        coinDispTime = 0;
        coinTotal = 0;
        coinDisp = -1;
        recStock = 0;
        m_TSUIGEKIEnable = false;
        inFeverUI = false;
        m_TSUIGEKIFrameCount = 0;       // トリプルボルケーノモードのフレーム計測.
        m_bFeverSecondPartWait = false;
        m_bFeverCounterPause = false;
        m_bFeverAnimTime = 0f;
    }

    /** Update is called once per frame */
    void Update()
    {
        // In fever, frames are counted unless paused, and fever ends once past m_TSUIGEKIFrameMax
        // but only when no attack line or attack effect is running. Clearing Fever before
        // FinishTSUIGEKIMode keeps this branch from firing again while the finish animation plays;
        // its callback then zeroes AP, the gauge and the counter.
        if(AbstractManager<NewGameManager>.GetInstance ().Fever == true){
            if(false == m_bFeverCounterPause){
                m_TSUIGEKIFrameCount++;
            }
            if( m_TSUIGEKIFrameCount > m_TSUIGEKIFrameMax && 
                AbstractManager<NewGameManager>.GetInstance().AttackLineUpdate == false &&
                AbstractManager<NewGameManager>.GetInstance().AttackEffectFlg == false){
                AbstractManager<NewGameManager>.GetInstance ().Fever = false;
                FinishTSUIGEKIMode(() => {
                    AbstractManager<StagePlayerManager>.GetInstance ().SetAPCount (0);
                    AbstractManager<StagePlayerManager>.GetInstance ().ClearGpp ();
                    m_TSUIGEKIFrameCount = 0;       // トリプルボルケーノモードのフレーム計測.
                });
            }
            DispFeverGPP();
        } else{
            // Outside fever, a fresh tap on the player collider opens the fever UI, but only in
            // the player turn with no attack running, no autoplay, no skill UI, no open fever UI,
            // no pending fever second part and no in-game menu. AP is checked later inside the
            // fever UI, so it still opens with empty AP.
            if( AbstractManager<NewGameManager>.GetInstance ().PlayerTurnPhase == true && 
                AbstractManager<NewGameManager>.GetInstance().AttackLineUpdate == false &&
                AbstractManager<NewGameManager>.GetInstance().AttackEffectFlg == false &&
                AbstractManager<StagePlayerManager>.GetInstance ().IsInAutoPlay() == false &&
                AbstractManager<NewGameManager>.GetInstance ().OnSkillUI == false &&
                AbstractManager<StagePlayerManager>.GetInstance ().IsInFeverUI() == false &&
                AbstractManager<StagePlayerManager>.GetInstance().m_bFeverSecondPartWait == false &&
                transform.parent.GetComponent<StageGameController>().IsInIngameMenu() == false &&
                YORIHIMEColliderJudge() == true){
                StartFeverUI();
            }
        }
        // hp
        SetHPToController();
        // coin
        SetCoinToController();
    }

    public void Initialize()
    {
        // Every call makes fresh drop and icon lists but keeps an existing PlayerStatus and
        // FishingRodStatus, so values already set on those survive a re-init; the shared Fever
        // flag is forced off.
        m_enemyDrops = new List<EnemyDrop>();

        if (pstat == null) {
            pstat = new PlayerStatus ();
        }

        if (MyFishingRod == null) {
            MyFishingRod = new FishingRodStatus ();
        }

        m_playerStatusIconList = new List<PlayerStatusIcon>();
        m_playerStatusIconWait = new List<PlayerStatusIcon>();

        m_playerStatusIconRemoving = false;
        m_playerStatusIconRemovingCount = 0;
        m_bTimeBonusMulDisp = false;
        AbstractManager<NewGameManager>.GetInstance ().Fever = false;
    }

    public void SetPlayerController( PlayerController pcon )
    {
        // Must run before InitStagePlayer, since SetupFishingRod, StartupPlayer and each Update
        // call into plyrcon.
        plyrcon = pcon;
        plyrcon.SetYORIHIMRCollider( null, null );
    }

    // 廃棄
    public void OnDestroy()
    {
        // Drops references held by this manager; m_enemyDrops.Clear relies on Initialize having
        // run, which Awake does.
        plyrcon = null;

        if(pstat != null){
            pstat = null;
        }

        if(MyFishingRod != null)
        {
            MyFishingRod = null;
        }

        m_playerStatusIconList = null;
        m_enemyDrops.Clear();
        m_enemyDrops = null;
    }

    public void StartupPlayer()
    {
        // Resets per-stage counters: AP to 0, ranking and coin totals, the drop list and the shown
        // drop counts. SetupPlayerStatus calls it after setting max HP and AP, so AP starts empty
        // under the new maximum.
        SetAPCount(0);
        rankingPoint = 0;
        coinTotal = 0;

        m_enemyDrops.Clear ();

        plyrcon.SetPlayerDropUnitCount(0);
        plyrcon.SetPlayerDropItemCount(0);

        plyrcon.startupActiveOrderAllows(AbstractManager<StagePlayerMonsterManager>.GetInstance ().GetPlayerMonstersCount());
    }

    // プレイヤーステータスの取得
    public PlayerStatus GetPlayerStatusData()
    {
        return pstat;
    }

    // プレイヤー設定を行い各パラメーターを設定
    private void SetupPlayer(int rodId, Handler Finish)
    {
        // Rod binding runs synchronously first; model loading is asynchronous and Finish fires
        // only after all three models report done.
        SetupFishingRod (rodId);

        StartCoroutine (LoadModel(Finish));
    }

    private IEnumerator LoadModel(Handler Finish)
    {
        // One flag per model load; each callback clears its own flag, and the loop yields one
        // frame at a time until all three are false, in whatever order the loads finish.
        bool   loop1 = true;
        bool   loop2 = true;
        bool   loop3 = true;

        plyrcon.LoadYORIHIMEModel( () => { loop1 = false; } );

        plyrcon.LoadBIKUModel( () => { loop2 = false; } );

        plyrcon.LoadShipModel( () => { loop3 = false; } );

        while( loop1 || loop2 || loop3 ){ yield return 0; }
        Finish();
        yield break;
    }

	/*==========================*/
	public void InitStagePlayer(int rodId, Handler Finsih)
    {
        // Initialize first so the lists exist before SetupPlayer registers rod skills and starts
        // loading.
        Initialize ();

		SetupPlayer(rodId, Finsih);
    }

    /// <summary>
    /// Sets max HP from the party and max AP from the rod, resets counters, then applies
    /// start-of-stage skill turns. Max HP sums mhp for the main and any sub of each existing unit,
    /// each times its passive mhpMul: main 1000 at 1.2 plus sub 500 at 1.0 gives 1700, truncated to
    /// int. Max AP is the rod's mgp, so SetupFishingRod must already have run.
    /// </summary>
    public void SetupPlayerStatus()
    {
        int  mHP;
        int  mAP;

        AbstractManager<BomSkillManager>.GetInstance().StartupForStage(null);

        float mHPf = 0;

        for(int i = 0; i < AbstractManager<StagePlayerMonsterManager>.GetInstance ().GetPlayerMonstersCount (); i++){
            StagePlayerMonsterManager.MonsterStatus unit = AbstractManager<StagePlayerMonsterManager>.GetInstance ().GetPlayerMonster (i);

			if( unit.existing == true ){
				SkillAffectResult.SkillResult spMul;

                //main
                {
                    spMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(i, 0, () => {
                        /* 初期化時なので呼ばれない */;
                    }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
                    mHPf += unit.mainParam.mhp * spMul.mhpMul;
                }
                //sub
                if ( unit.subParam != null )
                {
                    spMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(i, 1, () => {
                        /* 初期化時なので呼ばれない */;
                    }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
                    mHPf += unit.subParam.mhp * spMul.mhpMul;
                }
			}
		}
        mHP = (int)mHPf;
        mAP = GetFishingRodMaxGPCount ();

        // A party total of 0 falls back to 12345 and an mgp of 0 falls back to 8, so neither
        // maximum is left at 0.
        if(mHP == 0){
            mHP = 12345;
        }
        // Refreshing sets NowHP to the new max with a slide from the previous HP.
        SetMaxHP (mHP, true /* refresh HP */ );

        if(mAP == 0){
            mAP = 8;
        }
        SetMaxAP (mAP);

        // StartupPlayer comes after SetMaxAP so its SetAPCount(0) clamps against the new maximum.
        StartupPlayer ();

        // Second pass, after the reset: each passive's startSkillTurn is added as skill points for
        // the unit's main and sub.
        for(int i = 0; i < AbstractManager<StagePlayerMonsterManager>.GetInstance ().GetPlayerMonstersCount (); i++){
            StagePlayerMonsterManager.MonsterStatus unit = AbstractManager<StagePlayerMonsterManager>.GetInstance ().GetPlayerMonster (i);
            if (unit.existing == true)
            {
                SkillAffectResult.SkillResult spMul;
                //main
                {
                    spMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(i, 0, () => {
                        /* 初期化時なので呼ばれない */;
                    }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
                    if (spMul.startSkillTurn != 0)
                    {
                        AbstractManager<StagePlayerMonsterManager>.GetInstance().AddSkillPoint(i, spMul.startSkillTurn, false);
                    }
                }
                //sub
                if (unit.subParam != null)
                {
                    spMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(i, 1, () => {
                        /* 初期化時なので呼ばれない */;
                    }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
                    if (spMul.startSkillTurn != 0)
                    {
                        AbstractManager<StagePlayerMonsterManager>.GetInstance().AddSkillPoint(i, spMul.startSkillTurn, false);
                    }
                }
            }
        }
    }

    public void FinalStagePlayer(Handler Finsih)
    {
        // Shuts down the stage-scoped skill managers; BomSkillManager marks are cleared before its
        // own shutdown.
        AbstractManager<EnemyActiveSkillManager>.GetInstance().ShutdownForStageEnd();
        AbstractManager<PlayerActiveSkillManager>.GetInstance().ShutdownForStageEnd();
        AbstractManager<PlayerPassiveSkillManager>.GetInstance().ShutdownForStageEnd();
        AbstractManager<PlayerFeverSkillManager>.GetInstance().ShutdownForStageEnd();
        AbstractManager<PlayerBonusSkillManager>.GetInstance().ShutdownForStageEnd();
        AbstractManager<BomSkillManager>.GetInstance().ClearAllMarks();
        AbstractManager<BomSkillManager>.GetInstance().ShutdownForStageEnd();
    }

    /*==========================*/

    /* プレイヤーHP周り */
    private void SetHPToController()
    {
        // Each frame advances the HP slide linearly: shown = oldHP + (NowHP - oldHP) * elapsed /
        // DispFrameTime. From oldHP 100 to NowHP 40, the first frame (dispTime 29) shows 98,
        // dispTime 15 shows 70, and dispTime 0 snaps to 40.
        if (dispTime > 0) {
            dispTime--;
            if (dispTime == 0) {
                dispHP = pstat.NowHP;
            }
            else {
                dispHP = ((float)(pstat.NowHP - oldHP) * (DispFrameTime - dispTime) / DispFrameTime) + oldHP;
            }
        }
        else if (dispHP == -1f) {
            dispHP = pstat.NowHP;
            dispTime = 0;
        }

        plyrcon.SetPlayerHP(dispHP, pstat.MaxHP);
    }

    public void SetHPBarAlpha(float alpha)
    {
        plyrcon.SetHPBarAlpha(alpha);
    }


    private void SetNowHP(int newHP, bool bChanging = true)
    {
        // With bChanging the slide starts from what the bar shows now: the mid-slide dispHP if a
        // slide is running, otherwise the old real HP, so back-to-back hits chain without a jump.
        // Without it the countdown is simply cleared. No clamping happens here; AddHP does that.
        if( bChanging == true ){
            if (dispTime > 0) {
                oldHP = dispHP;
            }
            else {
                oldHP = pstat.NowHP;
            }
            dispTime = DispFrameTime;
        }
        else {
            dispTime = 0;
        }
        pstat.NowHP = newHP;
    }

    public void SetMaxHP(int mhp, bool bRefresh = false )
    {
        // Current HP is not lowered to a smaller max unless bRefresh refills it.
        pstat.MaxHP = mhp;
        if(bRefresh){
            RefreshHP();
        }
    }
    public void RefreshHP()
    {
        SetNowHP(pstat.MaxHP, true);
    }
    /** ダメージ、回復処理.
     * @param  addHP  加算するHP.
     * @param  bUndead  減算するHPが0未満になった時、HPを全快のままにしておく(アンデットのように不死)にする.
     * @param  bEnableMinus  HPが0以下になっても、それを残す.
     * @return  最終的なHP.
     */
    public int AddHP(int addHP, bool bUndead = false, bool bEnableMinus = false )
    {
        // Clamps to MaxHP, then resolves zero or below. With NowHP 30 and addHP -50 the sum is
        // -20: bEnableMinus keeps -20, otherwise bUndead gives 1, otherwise 0; bEnableMinus takes
        // precedence over bUndead. The result goes through SetNowHP, so the bar slides.
        int        chkHP = pstat.NowHP + addHP;

        if(chkHP > pstat.MaxHP){
            chkHP = pstat.MaxHP;
        }
        if(chkHP <= 0){
            if( bEnableMinus == true ) {
                // 0以下でOK.
            }
            else {
                if(bUndead == true){
                    chkHP = 1;
                }
                else {
                    chkHP = 0;
                }
            }
        }

        SetNowHP(chkHP);

        return(GetHP());
    }

    public int GetHP()
    {
        return(pstat.NowHP);
    }

    public int GetMaxHP()
    {
        return(pstat.MaxHP);
    }

    /* 体力が満タンならTRUE。 */
    public bool IsHpFull()
    {
        return(pstat.NowHP >= pstat.MaxHP);
    }

    /* ポイズンによるHP減少 */
    public int PoisonDamage(int dmg)
    {
        // Poison cannot take HP below 1: damage goes through AddHP with undead on, so 25 poison at
        // 10 HP leaves 1. The effect coroutine gets a null name, which it swaps for its default,
        // and runs alongside the HP change.
        string effName = null;
        StartCoroutine(_PoisonDamageEffectCoroutine(effName, () => { }));

        return(AddHP(-dmg, true /* undead */, false /* minus */));
    }
    //毒効果処理。
    private IEnumerator _PoisonDamageEffectCoroutine(string effName, Handler finish)
    {
        // A null or empty name selects the default effect; after this the name is always set, so
        // the following check always passes.
        if(effName == null || effName.Length == 0){
            effName = "eff026";
        }
        GameObject template_go = null;

        if(effName != null && effName.Length > 0){
            GameObject go = null;

            AbstractManager<SkillExecutorManager>.GetInstance ().SkillEffectLoad (effName, 
             (GameObject obj) => { 
                go = obj; 
             }, 
             SkillExecutorManager.SkillEffectAttachKind.OldType, true);
            // Waits frame by frame until SkillEffectLoad hands back the object, then hides it
            // until playback.
            while (go == null)
            {
                yield return 0;
            }
            template_go = go;
            template_go.SetActive(false);
        }


        if(template_go != null){
            GameObject go = null;

            go = template_go;
            go.SetActive(true);
            go.name = effName + "_";

            bool             wait = true;
            EffectTrigger    et = go.GetComponent<EffectTrigger>();
            // Waits for the effect's own finish event when it has an EffectTrigger, otherwise for
            // DispFrameTime scaled frames, e.g. 30 frames at 60 fps with a multiplier of 1 is 0.5
            // s.
            if(et != null){
                et.AnimationFinish += () => {
                    wait = false;
                };

            } else {
                yield return new WaitForSeconds((DispFrameTime * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul()) / mTargetFramerate);
                wait = false;

            }
            while(wait){
                yield return 0;
            }

            // The loaded object itself is played and destroyed, so every poison hit loads its own
            // effect.
            Destroy(go);
            go = null;
        }
        finish();
    }

    /** APの最大値を設定する */
    public void SetMaxAP(int map)
    {
        pstat.MaxAP = map;
    }

    /** 現在のAPを取得する */
    public int GetAPCount()
    {
        return(pstat.NowAP);
    }

    /** 現在のAPを設定する */
    public void SetAPCount( int count )
    {
        // Stores the value, then clamps it to MaxAP through APViewUpdate; values below 0 are not
        // clamped.
        pstat.NowAP = count;
        APViewUpdate();
    }

    private void APViewUpdate()
    {
        if(pstat.NowAP > pstat.MaxAP){
            pstat.NowAP = pstat.MaxAP;
        }
    }

    /* プレイヤーコイン数周り */
    private void SetCoinToController()
    {
        // Same slide as HP but in integer math, multiplying before dividing: from coinLast 0 to
        // coinTotal 100, dispTime 29 shows 100*1/30 = 3, dispTime 15 shows 50, and dispTime 0
        // shows 100.
        if (coinDispTime > 0) {
            coinDispTime--;

            if (coinDispTime == 0) {
                coinDisp = coinTotal;
            }
            else {
                coinDisp = (coinTotal - coinLast) * (coinDispFrameTime - coinDispTime) / coinDispFrameTime + coinLast;
            }
        }
        else if (coinDisp == -1) {
            coinDisp = coinTotal;
            coinDispTime = 0;
        }


        plyrcon.SetPlayerCoin(coinDisp);
    }

    private void SetCoin(int newCoin, bool bChanging = true)
    {
        // Mirrors SetNowHP: a new slide starts from the currently shown coin value if one is
        // running, otherwise from the old total.
        if( bChanging == true ){
            if (coinDispTime > 0) {
                coinLast = coinDisp;
            }
            else {
                coinLast = coinTotal;
            }
            coinDispTime = coinDispFrameTime;
        }
        else {
            coinDispTime = 0;
        }
        coinTotal = newCoin;
    }

    private void AddEnemyDroped( EEnemyDropKind kind, int rarity )
    {
        EnemyDrop  ed = new EnemyDrop( kind, rarity );

        m_enemyDrops.Add( ed );
    }

    public int GetEnemyDropCount(EEnemyDropKind kind = EEnemyDropKind.All)
    {
        // Counts drops of one kind, or all of them for All: drops [Unit, Item, Unit] give 2 for
        // Unit, 1 for Item, 3 for All and 0 for None.
        int    cnt = 0;

        for(int i = 0; i < m_enemyDrops.Count; i++){
            EnemyDrop    ed = m_enemyDrops[i];

            if( kind == EEnemyDropKind.All ){
                cnt++;
            }
            else if( ed.m_kind == kind ){
                cnt++;
            }
        }

        return(cnt);
    }

    public EnemyDrop GetEnemyDropByIdx( int idx )
    {
        // No bounds check here; idx must be below GetEnemyDropCount().
        return(m_enemyDrops[idx]);
    }

    public int AddRankingPoint(int gottenPoint)
    {
        // rankingMode is fixed at 1 here, so each call adds to the total: 120 then 80 gives 200,
        // returned as the new total.
        int rankingMode = 1;

        if (rankingMode == 1){
            rankingPoint = rankingPoint + gottenPoint;
        } else {
            if (rankingPoint < gottenPoint) {
                rankingPoint = gottenPoint;
            }
        }
        return (GetRankingPoint ());
    }

    public int GetRankingPoint()
    {
        return (rankingPoint);
    }

    public int AddCoin( int addCoin )
    {
        // Floors at 0 with no upper cap: 50 coins plus -80 stores 0. The shown number slides to
        // the new total.
        int    chkCoin = coinTotal + addCoin;

        if(chkCoin < 0){
            chkCoin = 0;
        }

        SetCoin(chkCoin);

        return(GetCoin());
    }

    public int GetCoin()
    {
        return(coinTotal);
    }

    public int AddUnit( int unitRarity )
    {
        // Records the drop, pushes the updated unit count to the controller and returns that
        // count; AddItem does the same for items.
        AddEnemyDroped( EEnemyDropKind.Unit, unitRarity );

        int    unitCnt = GetEnemyDropCount(EEnemyDropKind.Unit);
        plyrcon.SetPlayerDropUnitCount(unitCnt);

        return(unitCnt);
    }

    public int AddItem( int itemRarity )
    {
        AddEnemyDroped( EEnemyDropKind.Item, itemRarity );

        int itemCnt = GetEnemyDropCount(EEnemyDropKind.Item);
        plyrcon.SetPlayerDropItemCount(itemCnt);

        return(itemCnt);
    }

    public void SetupFishingRod( int rodId )
    {
        // Binds the rod: needle graphic, then the rod's leader skill (registered only when found
        // with kind_id above 0), fever skill (when found) and time-bonus skill (when its id is
        // above 0 and found). The rod definition must exist, because NeedleGraphicID is read
        // without a check. Last, mgp and gpp are loaded, the gauge emptied and its maximum shown.
        FishingRodStatus rod = MyFishingRod;

        rod.rodId = rodId;

        RodStatus        rodStatus = AbstractManager<RodDefineManager>.GetInstance().GetRodStatus(rodId);

        rod.NeedleID      = rodStatus.NeedleGraphicID;
        PlayerPassiveSkillParam    leaderSkill = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(rodStatus.LeaderSkillID);
        if (leaderSkill != null && leaderSkill.kind_id > 0 )
        {
            AbstractManager<PlayerPassiveSkillManager>.GetInstance().RegisterRodLeaderSkill(leaderSkill);
        }
        PlayerFeverSkillParam    feverSkill  = AbstractManager<PlayerFeverSkillManager>.GetInstance().FindSkillData(rodStatus.FeverSkillID);
        if (feverSkill != null)
        {
            AbstractManager<PlayerFeverSkillManager>.GetInstance().RegistFeverSkill(feverSkill);
        }
        if (rodStatus.TimeBonusSkillID > 0)
        {
            PlayerTimeBonusSkillParam timeBonusSkill = AbstractManager<PlayerBonusSkillManager>.GetInstance().FindSkillData(rodStatus.TimeBonusSkillID);
            if (timeBonusSkill != null)
            {
                AbstractManager<PlayerBonusSkillManager>.GetInstance().RegistBonusSkill(timeBonusSkill);
            }
        }

        rod.CalcPlayerRodStatus();
        rod.ClearPlayerRodStatus();

        // The gauge maximum is sent in blocks (mgp), while DispPlayerGPP sends the raw cap mgp *
        // gpp.
        plyrcon.SetPlayerGPGaugeMax(rod.mgp);
        DispPlayerGPP();
    }

    /* プレイヤーユニット複数体のシャットダウン.
     * YORIHIMEから呼ばれる。
     */
    public void ShutdownPlayerMonsters()
    {
    }
    private void DispPlayerGPP()
    {
        // Sends the fill and the cap: with mgp 8 and gpp 100, a fill of 400 goes out as 400 of
        // 800.
        FishingRodStatus rod = MyFishingRod;

        plyrcon.SetPlayerGPP(rod.NowGPPoint, rod.mgp * rod.gpp);
    }

    public int GetFishingRodMaxGPCount()
    {
    	FishingRodStatus rod = MyFishingRod;
    	return(rod.mgp);
    }
    public void ClearGpp()
    {
        FishingRodStatus    rod = MyFishingRod;
        rod.ClearPlayerRodStatus();
        DispPlayerGPP();
    }
    public void SetGppToMax()
    {
        // Adds the full cap, which the rod clamps; it still passes through AddGpp's fever,
        // enemy-skill and gppMul checks, so during fever or a charge-blocking enemy skill nothing
        // is added.
        FishingRodStatus    rod = MyFishingRod;
        AddGpp(rod.mgp * rod.gpp);
    }
    public void AddGpp( int point )
    {
        // The gauge does not fill during fever.
        if (AbstractManager<NewGameManager>.GetInstance ().Fever == true) {
            return;
        }
        SkillAffectResult.SkillResult spMul = new SkillAffectResult.SkillResult();
        spMul = AbstractManager<EnemyActiveSkillManager>.GetInstance ().GetEnemyActiveSkillMul(-1, 
          () => {
            // 発動時。
          });
        //ゲージ加算無効スキル発動中は処理しない。
        if (spMul.epFeverSkillChargeDisable == true)
        {
            return;
        }
        //丸目計算。SkillAffectResult.SkillResult型を使いまわしているので紛らわしい。
        float p_point = point;
        // Points scale by the attack unit's active-skill gppMul and truncate to int: 33 points at
        // 1.5 is 49.5, added as 49.
        StagePlayerMonsterManager.MonsterStatus attackUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
        spMul = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMul(attackUnit.m_unitIdx, 0, () => {
            /* 取得処理だけなので何もしない。 */
        });
        if (spMul.gppMul != 1)
        {
            p_point *= spMul.gppMul;
        }

        FishingRodStatus rod = MyFishingRod;

        rod.AddGodPowerPoint((int)(p_point));
        DispPlayerGPP();
        // On first reaching the cap, AP becomes the number of filled blocks (800/100 = 8) and the
        // full-gauge effect plays; m_TSUIGEKIEnable keeps this from repeating until fever starts.
        if (rod.IsPointMax() && m_TSUIGEKIEnable == false) {
            m_TSUIGEKIEnable = true;
            SetAPCount (rod.GetGPCount ());
            StartTSUIGEKIMax ( () => {
            });
        }
    }

    private void DispFeverGPP()
    {
        // Remaining fever fraction: with max 600 and count 150 it sends (600-150)/600 = 0.75; it
        // can go below 0 while Update waits for an attack to finish before ending fever.
        plyrcon.SetFeverGPP((m_TSUIGEKIFrameMax - m_TSUIGEKIFrameCount) / (float)m_TSUIGEKIFrameMax);
    }

    public bool IsGppMax(){
        FishingRodStatus rod = MyFishingRod;
        return(rod.IsPointMax());
    }
    /** パーツ入替時のGP引継ぎ。 */
    public void SetNowGpp(int gpp)
    {
        // Writes the fill directly, without the clamp in AddGodPowerPoint or the fever check, then
        // acts like AddGpp when the value is exactly the cap.
        FishingRodStatus rod = MyFishingRod;
        rod.NowGPPoint = gpp;
        DispPlayerGPP();
        if (rod.IsPointMax() && m_TSUIGEKIEnable == false)
        {
            m_TSUIGEKIEnable = true;
            SetAPCount(rod.GetGPCount());
            StartTSUIGEKIMax(() => {
            });
        }
    }

    /** パーツ入替時のGP引継ぎ。 */
    public int GetNowGpp()
    {
        FishingRodStatus rod = MyFishingRod;
        return(rod.NowGPPoint);
    }

	public Vector3 GetEnemyAttackDestPos()
	{
		// Picks one of plyrcon.EnemyAttackDests at random; the int Random.Range upper bound is
		// exclusive, so with 3 anchors the index is 0, 1 or 2. The array must not be empty.
		Vector3           ret;
		int               anchorCnt =  plyrcon.EnemyAttackDests.Length;
		int               anchor = UnityEngine.Random.Range(0, anchorCnt);

		ret = plyrcon.EnemyAttackDests [anchor].transform.position;

		return(ret);
	}


	public void StartPlayerDamage()
	{
		plyrcon.StartFlash();
	}


    /* スキル処理。 */

    public void PauseFeverCounter()
    {
        // Stops both the frame counter and the timer animation, saving its clip time; a present
        // board must have a FeverTimeRoot child with an Animation and a clip.
        m_bFeverCounterPause = true;
        if(m_FeverEffectAnimationBoard != null){
            GameObject      go;
            go = m_FeverEffectAnimationBoard;
            go = go.transform.FindChild("FeverTimeRoot").gameObject;
            Animation   anim = go.GetComponent<Animation>();
            m_bFeverAnimTime = anim[anim.clip.name].time;
            anim.Stop();
        }
    }

    public void RestartFeverCounter()
    {
        // Restores the saved clip time before playing so the visual timer resumes where it
        // stopped.
        m_bFeverCounterPause = false;
        if(m_FeverEffectAnimationBoard != null){
            GameObject      go;
            go = m_FeverEffectAnimationBoard;
            go = go.transform.FindChild("FeverTimeRoot").gameObject;
            Animation   anim = go.GetComponent<Animation>();
            anim[anim.clip.name].time = m_bFeverAnimTime;
            anim.Play();
        }
    }

    /// <summary>
    /// Converts seconds to frames with the rate captured in Awake: 15 s at 60 fps gives 900. Update
    /// uses the new value from its next frame, including for a fever already running.
    /// </summary>
    public void SetFeverTime(int secTime)
    {
        //スキルのフィーバー時間を設定する。
        m_TSUIGEKIFrameMax = (int)(secTime * mTargetFramerate);
    }
    /// <summary>
    /// inFeverUI stops the fever UI from opening twice; feverTouchStart and feverTouchEnd are the
    /// touch snapshots whose y difference decides the swipe.
    /// </summary>
    private bool inFeverUI { get; set; }
    private InputManager.TouchStatus feverTouchStart { get; set; }
    private InputManager.TouchStatus feverTouchEnd { get; set; }

    /// <summary>
    /// True only for a new touch (Touched and not Hold) that lands on the player collider.
    /// </summary>
    public bool YORIHIMEColliderJudge(){
        bool	  ret = false;
        if(AbstractManager<InputManager>.GetInstance().TouchInfo.Touched &&
            AbstractManager<InputManager>.GetInstance().TouchInfo.Hold == false){
            ret = plyrcon.ColliderJudge(AbstractManager<InputManager>.GetInstance().TouchInfo.TouchPoint);
        }
        return(ret);
    }

    public bool IsInFeverUI()
    {
        return(inFeverUI);
    }

    public void StartFeverUI()
    {
        // Drop touches are blocked and autoplay paused for the whole fever UI; _FeverWindowsUpdate
        // undoes both and clears inFeverUI at its end, whether or not fever fired.
        if (inFeverUI == true) {
            return;
        }
        inFeverUI = true;
        AbstractManager<StageDropManager>.GetInstance().SetDropTouchFlg(false);
        AutoPlayPause (true);

        feverTouchStart = AbstractManager<InputManager>.GetInstance().TouchInfo;
        StartCoroutine (_FeverWindowsUpdate());
    }

    private IEnumerator _FeverWindowsUpdate()
    {
        // 使える画像
        GameObject    useguide_go = null;
        useguide_go = AbstractManager<StagePlayerSkillUIFactory>.GetInstance ().CreatePlayerSkillUIObj (
                        StagePlayerSkillUIFactory.SkillUIId.FeverUse,
                        () => { }
                    );
        // With no AP the guide shows its gray sprites, and the AP check after release keeps fever
        // from firing.
        if (AbstractManager<StagePlayerManager>.GetInstance().GetAPCount () <= 0) {
            GameObject    go;
            tk2dSprite    spr;

            go = useguide_go.transform.FindChild ("SkillUse").GetChild (0).gameObject;
            spr = go.GetComponent<tk2dSprite>();
            spr.SetSprite(spr.Collection.GetSpriteIdByName ("Main_FeverUse1_glay"));

            go = useguide_go.transform.FindChild ("SkillUseArrow").GetChild (0).gameObject;
            spr = go.GetComponent<tk2dSprite>();
            spr.SetSprite(spr.Collection.GetSpriteIdByName ("Main_FeverUse2_glay"));
        }
        // Places the guide at this object's local x, a y of 4 and the guide's own z.
        Vector3 pos = transform.localPosition;
        pos.y = 4;
        pos.z = useguide_go.transform.localPosition.z;
        useguide_go.transform.localPosition = pos;

        bool   loop = true;
        // Waits for the finger to lift, keeps that touch as the end point, then waits 8 scaled
        // frames before removing the guide.
        while(loop){
            if(AbstractManager<InputManager>.GetInstance().TouchInfo.Released){
                // leave fever
                feverTouchEnd = AbstractManager<InputManager>.GetInstance().TouchInfo;
                loop = false;
            }
            yield return 0;
        }
        yield return new WaitForSeconds((8 * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul()) / mTargetFramerate);
        if(useguide_go != null){
            Destroy (useguide_go);
            useguide_go = null;
        }
        bool   bExecFever = false;
        // Fever fires only with AP above 0 and a swipe whose end y minus start y is below -100:
        // start 500 and end 380 give -120 and fire; end 420 gives -80 and does not.
        if (AbstractManager<StagePlayerManager>.GetInstance().GetAPCount () > 0) {
            float    dy = feverTouchEnd.TouchPoint.y - feverTouchStart.TouchPoint.y;
            if (dy < -100){
                bExecFever = true;
            }
        }
        if(bExecFever == true){
            // 発動処理。
            StageGameController sgc = transform.parent.GetComponent<StageGameController>();
            // Hides the in-game menu button before the fever sequence begins.
            sgc.IngameMenuHideButton();
            bool   bWait = true;
            StartCoroutine(_FeverProcedure( () => { bWait = false; } ));
            while(bWait == true){ yield return 0; }
        }
        AutoPlayPause (false);
        AbstractManager<StageDropManager>.GetInstance().SetDropTouchFlg(true);
        inFeverUI = false;
    }

    private IEnumerator _FeverProcedure(Handler Finish )
    {
        // Spends AP, plays the rod cut-in and builds the fever board, then waits at least 128
        // scaled frames and until the cut-in reports done. Next it runs the rod's fever skill, if
        // any, as a player active skill with unit index -1, and sets m_bFeverSecondPartWait. The
        // fever timer does not start here; FeverStartSecondPart starts it.
        AbstractManager<StageDirectiveManager>.GetInstance ().AddRodSkillCount();
        AbstractManager<StagePlayerManager>.GetInstance().SetAPCount(0);
        m_TSUIGEKIEnable = false;       // Fever起動中はゲージを溜めない.

        plyrcon.StopFeverEnable(() => { });

        PlayerFeverSkillParam    fsd = AbstractManager<PlayerFeverSkillManager>.GetInstance().GetCurrentFeverSkillInfo();

        // ここで釣竿のカットインを挟む。
        AbstractManager<SoundManager>.GetInstance ().PlaySound ("SE_ZIP_0130");

        bool                loop = true;

        AbstractManager<Stage3DCutInManager>.GetInstance ().CutInStart (Stage3DCutController.CutAnimationType.Fiver,
            () => { loop = false; },
            null);
        // フィーバーボード
        GameObject    go = null;
        // Board creation is asynchronous; the loop waits frame by frame for the callback, then the
        // board is kept for the pause, restart and finish methods.
        AbstractManager<StageBoardFactory>.GetInstance().CreateBoard(StageBoardFactory.BoardId.FeverMode, (GameObject obj) => {
            go = obj;
        });
        while(go == null){ yield return 0; }
        go.AddComponent<StageFeverEffectController>();
        m_FeverEffectAnimationBoard = go;
        // The timer part of the board stays hidden until FeverStartSecondPart.
        go = go.transform.FindChild("FeverTimeRoot").gameObject;
        go.SetActive(false);

        yield return new WaitForSeconds((128 * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul()) / mTargetFramerate);

        while(loop == true){
            yield return 0;
        }
        AbstractManager<Stage3DCutInManager>.GetInstance ().CutInDestroy ();

        if(fsd.f_kind_id != 0){
            PlayerActiveSkillData    asd = new PlayerActiveSkillData();
            // The fever skill's arguments are copied into fresh active-skill data; for kind 31 the
            // effect name is cleared.
            for(int i = 0; i < fsd.f_args.Length; i++){
                asd.args[i] = fsd.f_args[i];
            }
            int           kind = fsd.f_kind_id;
            asd.kind_id = fsd.f_kind_id;        // selfID == skillData.kind_id.

            switch(asd.kind_id){
                case 31:
                    asd.effName = null;
                    break;
                default:
                    break;
            }

            bool  bWait = true;
            // ExecSkill's return value says whether to wait for its callback; false skips the
            // wait.
            bWait = AbstractManager<PlayerActiveSkillManager>.GetInstance().ExecSkill(-1, asd, () => { bWait = false; });
            while(bWait == true){
                yield return 0;
            }
            yield return 0;
        }

        m_bFeverSecondPartWait = true;

        Finish();
    }

    public void FeverStartSecondPart()
    {
        // Shows the timer, sets Fever and restarts the frame count, so Update begins timing the
        // fever; needs the board built by _FeverProcedure.
        m_bFeverSecondPartWait = false;

        GameObject      go;
        go = m_FeverEffectAnimationBoard;
        go = go.transform.FindChild("FeverTimeRoot").gameObject;
        go.SetActive(true);

        AbstractManager<NewGameManager>.GetInstance ().Fever = true;

        m_TSUIGEKIFrameCount = 0;
    }

    public bool IsFeverMode()
    {
        return( AbstractManager<NewGameManager>.GetInstance ().Fever == true);
    }
    private StageAttackController GetStageAttackController(){
        StageAttackController   sac = transform.parent.GetComponent<StageAttackController>();
        return(sac);
    }

    public bool IsInAutoPlay()
    {
        int      ctime;
        // Asks the StageAttackController on the parent object; GetStageAttackController assumes
        // one is there.
        StageAttackController   sac = GetStageAttackController();
        ctime = sac.GetTimeBonusElapsedTimeMilliSec();
        return( sac.IsAutoplay() );
    }
    public void AutoPlayPause(bool pauseOn)
    {
        StageAttackController   sac = GetStageAttackController();
        sac.AutoplayPause(pauseOn);
    }

    private int GetTimeBonusElapsedTime()
    {
        // Elapsed time in milliseconds from the StageAttackController; CulcTimeBonusMul treats a
        // negative value as no bonus.
        int      ret = -1;
        StageAttackController   sac = GetStageAttackController();
        ret = sac.GetTimeBonusElapsedTimeMilliSec();
        return(ret);
    }
    private float CulcTimeBonusMul()
    {
        // For a kind 1 time-bonus skill, returns the mulf of the first time_table row whose
        // sec_time in ms is at or above the elapsed time; the first match wins, so rows are read
        // in ascending time. With rows 3 s at 2.0 and 6 s at 1.5, 2500 ms gives 2.0, 4500 ms gives
        // 1.5 and 7000 ms gives 1.
        float    ret = 1f;
        PlayerTimeBonusSkillParam    tbsd = AbstractManager<PlayerBonusSkillManager>.GetInstance().GetCurrentBonusSkillInfo();
        if(tbsd != null){
            if(tbsd.kind_id == 1){
                int   ctime = GetTimeBonusElapsedTime();
                if(ctime >= 0){
                    for(int i = 0; i < tbsd.time_table.Length; i++){
                        if(ctime <= tbsd.time_table[i].sec_time * 1000f){
                            ret = tbsd.time_table[i].mulf;
                            break;
                        }
                    }
                }
            }
        }
        return(ret);
    }
    public void StartPlayerTouch()
    {
        plyrcon.TimeBonusBarFingerOn();
    }

    public void StartTimeBonusTouch()
    {
        // Shows the time-bonus bar and multiplier only for kind 1 time-bonus skills;
        // EndTimeBonusTouch hides them under the same check.
        PlayerTimeBonusSkillParam    tbsd = AbstractManager<PlayerBonusSkillManager>.GetInstance().GetCurrentBonusSkillInfo();
        if(tbsd != null){
            if(tbsd.kind_id == 1){
                plyrcon.TimeBonusBarOn();
                plyrcon.TimeBonusBarMulOn();
                m_bTimeBonusMulDisp = true;
            }
        }
    }
    public void EndTimeBonusTouch()
    {
        PlayerTimeBonusSkillParam    tbsd = AbstractManager<PlayerBonusSkillManager>.GetInstance().GetCurrentBonusSkillInfo();
        if(tbsd != null){
            if(tbsd.kind_id == 1){
                plyrcon.TimeBonusBarOff();
                plyrcon.TimeBonusBarMulOff();
                m_bTimeBonusMulDisp = false;
            }
        }
    }
    public void EndPlayerTouch(int touchCount)
    {
        // With fewer than 2 touches the bar is just hidden; otherwise a multiplier above 1 is
        // applied through TimeBonusBarAffectMul before hiding. Either way the finger marker goes
        // off.
        PlayerTimeBonusSkillParam    tbsd = AbstractManager<PlayerBonusSkillManager>.GetInstance().GetCurrentBonusSkillInfo();
        if(tbsd != null){
            if(tbsd.kind_id == 1){
                if(touchCount < 2){
                    plyrcon.TimeBonusBarOff();
                    plyrcon.TimeBonusBarMulOff();
                    m_bTimeBonusMulDisp = false;
                }
                else {
                    if( CulcTimeBonusMul() > 1.0f ){
                        plyrcon.TimeBonusBarOff();
                        plyrcon.TimeBonusBarAffectMul();
                        m_bTimeBonusMulDisp = false;
                    }
                    else {
                        plyrcon.TimeBonusBarOff();
                        plyrcon.TimeBonusBarMulOff();
                        m_bTimeBonusMulDisp = false;
                    }
                }
            }
        }
        plyrcon.TimeBonusBarFingerOff();
    }

    /// <summary>
    /// Moves the finger marker to the given first point, or to the live touch while it is held,
    /// then updates the time-bonus gauge as time left against the last row: last row 6 s and 1500
    /// ms elapsed gives 0.75. Once past that time, the bar and multiplier are hidden a single time,
    /// tracked by m_bTimeBonusMulDisp.
    /// </summary>
    public void UpdatePlayerTouch(Vector3[] tposa1)
    {
        // フィンガージャスト
        if(tposa1 == null){
            InputManager.TouchStatus    ts = AbstractManager<InputManager>.GetInstance().TouchInfo;
            if(ts.Hold == true){
                plyrcon.TimeBonusBarSetPos(ts.TouchPoint);
            }
        } else {
            plyrcon.TimeBonusBarSetPos(tposa1[0]);
        }

        // タイムボーナス
        PlayerTimeBonusSkillParam    tbsd = AbstractManager<PlayerBonusSkillManager>.GetInstance().GetCurrentBonusSkillInfo();
        if(tbsd != null){
            if(tbsd.kind_id == 1){
                int     last = tbsd.time_table.Length - 1;
                float     last_ms = tbsd.time_table[last].sec_time * 1000;
                float     ctime = GetTimeBonusElapsedTime();
                float     ratio = (last_ms - ctime) / last_ms;
                float     mul = CulcTimeBonusMul();
                if(ratio < 0 && m_bTimeBonusMulDisp == true){
                    ratio = 0;
                    plyrcon.TimeBonusBarOff();
                    plyrcon.TimeBonusBarMulOff();
                    m_bTimeBonusMulDisp = false;
                }
                else {
                    plyrcon.TimeBonusBarGaugeSet(ratio);
                    plyrcon.TimeBonusBarSetMul(mul);
                }
            }
        }
    }

    public void PlayerPhaseStart()
    {
        // Overload without a callback; it only clears the units' attack skill points.
        AbstractManager<StagePlayerMonsterManager>.GetInstance().ClearPlayerUnitAttackSkillPoint();
    }

    // ※ex TSUIGEKI
    public void StartTSUIGEKIMax(Handler Finish)
    {
        StartCoroutine(_TSUIGEKIMaxAnimation(Finish));
    }

    private IEnumerator _TSUIGEKIMaxAnimation(Handler Finish)
    {
        // Starts the full-gauge effect and sound, then calls Finish one frame later.
        plyrcon.StartFeverEnable( () => { });
        AbstractManager<SoundManager>.GetInstance ().PlaySound ("SE_ZIP_0129");
        yield return 0;
        Finish();
    }

    // ※ex TSUIGEKIFinish
    private void FinishTSUIGEKIMode(Handler Finish)
    {
        StartCoroutine(_TSUIGEKIFinishAnimation(() => {
            Finish();
        }));
    }

    private IEnumerator _TSUIGEKIFinishAnimation(Handler Finish)
    {
        // Triggers FeverEnd on the board's Animator, waits 0.5 s plus one frame, then destroys the
        // board and calls Finish; the board must still exist when this starts.
        GameObject     go             = m_FeverEffectAnimationBoard;
        Animator       animator       = go.GetComponent<Animator>();
        animator.SetTrigger("FeverEnd");
        yield return new WaitForSeconds(0.5f);

        bool         EndFlg = false;
        while (EndFlg == false)
        {
            EndFlg = true;
            yield return 0;
        }
        if(m_FeverEffectAnimationBoard != null){
            Destroy (m_FeverEffectAnimationBoard);
            m_FeverEffectAnimationBoard = null;
        }
        Finish();
    }

    ///////
    public List<StagePlayerMonsterManager.MonsterStatus> GetUnitListByAttr(int attr)
    {
        // Collects units whose main or sub attribute equals attr; a unit matching on both is added
        // twice.
        List<StagePlayerMonsterManager.MonsterStatus>
                     ret = new List<StagePlayerMonsterManager.MonsterStatus>();
        for (int i = 0; i <  AbstractManager<StagePlayerMonsterManager>.GetInstance ().GetPlayerMonstersCount (); i++) {
            StagePlayerMonsterManager.MonsterStatus
            unit = AbstractManager<StagePlayerMonsterManager>.GetInstance ().GetPlayerMonster (i);

            //main
            StagePlayerMonsterManager.MonsterStatus.UnitParam
            inparam = unit.mainParam;
            if (inparam != null) {
                if (inparam.attr == attr) {
                    ret.Add(unit);
                }
            }
            //sub
            inparam = unit.subParam;
            if (inparam != null) {
                if (inparam.attr == attr) {
                    ret.Add(unit);
                }
            }
        }

        return (ret);
    }

    private void SelectAttackUnits(TouchColliderInfo[] TouchListArray)
    {
        // Clears earlier flags, gathers the distinct drop colors and marks units of each color's
        // attribute as attending, skipping Enemy and RainBow. The attack unit then attends with
        // both main and sub whatever the colors.
        AbstractManager<StagePlayerMonsterManager>.GetInstance ().ClearAttackAttending ();
        Dictionary<DropFactory.DropColor, int> dic_clrs = new Dictionary<DropFactory.DropColor, int>();
        for (int i = 0; i < TouchListArray.Length; i++) {
            TouchColliderInfo touchColi = TouchListArray [i];
            dic_clrs[touchColi.Color] = 1;
        }
        List<DropFactory.DropColor> clrs = new List<DropFactory.DropColor>(dic_clrs.Keys);

        for(int i = 0; i < clrs.Count; i++){
            if ((clrs[i]) != DropFactory.DropColor.Enemy && clrs[i] != DropFactory.DropColor.RainBow) {
                bool bRet = AbstractManager<StagePlayerMonsterManager>.GetInstance().SetAttackAttendingByAttr(ConvertDropColorToAttribute(clrs[i]));
            }
        }

        StagePlayerMonsterManager.MonsterStatus unit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();

        unit.SetMainAttackAttending();
        if(unit.subParam != null){
            unit.SetSubAttackAttending();
        }
    }

    public List<StagePlayerMonsterManager.MonsterStatus> GenerateAttackUnitList(TouchColliderInfo[] TouchListArray)
    {
        /* touchされているDropの色に応じて 攻撃参加することになるパーティメンバを決定する.*/
        SelectAttackUnits(TouchListArray);

        // The attack unit is always first, and CalcBaseAttack relies on index 0 being it. Other
        // units join once each if not paralyzed and attending with main or sub; the attack unit is
        // skipped by its m_unitIdx.
        List<StagePlayerMonsterManager.MonsterStatus>
        ret_list = new List<StagePlayerMonsterManager.MonsterStatus>();

        StagePlayerMonsterManager.MonsterStatus     playerUnit;
        playerUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
        int             mainUnitIndex = playerUnit.m_unitIdx;

        ret_list.Add(playerUnit);

        for (int i = 0; i < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount (); i++) {
            if (i != mainUnitIndex) {
                playerUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster(i);
                if(playerUnit.IsHealthStatusParalyzed() == false){
                    if (playerUnit.bMainAttackAttending == true) {
                        if(ret_list.Exists(x => x == playerUnit) == false){
                            ret_list.Add(playerUnit);
                        }
                    } else if( playerUnit.bSubAttackAttending == true){
                        if(ret_list.Exists(x => x == playerUnit) == false){
                            ret_list.Add(playerUnit);
                        }
                    }
                }
            }
        }

        return(ret_list);
    }

    /** Monster の状態参照IDのリストを返す. */
    public StageMonsterInfo[] GetAttackMonsters(TouchColliderInfo[] TouchListArray)
    {
        List<StagePlayerMonsterManager.MonsterStatus>   attackUnitList = GenerateAttackUnitList(TouchListArray);
        List<StageMonsterInfo>  ret_list = new List<StageMonsterInfo>();

        for (int i = 0; i < attackUnitList.Count; i++) {
            ret_list.Add(attackUnitList[i].m_statusInfo);
        }

        return(ret_list.ToArray());
    }

    public float AffectPlayerAttackPowerSkills(float atkPow_f, int pUnitIdx, int ms, bool bStoreBuffInfo = false)
    {
        // Multiplies the base attack by unit passive, unit leader, rod leader, active skill and
        // enemy-field multipliers for one unit half (ms 0 main, 1 sub). With 1.5 from a passive
        // and 2.0 from a leader, 100 becomes 300.
        float              cntMul = 1.0f;
        SkillAffectResult.SkillResult bmMul = new SkillAffectResult.SkillResult();
        bmMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(pUnitIdx, ms, () => {
            // 使われない。
        }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.UnitPassive);
        if (bmMul.atkMul != 1.0f){
            cntMul *= bmMul.atkMul;
        }

        bmMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(pUnitIdx, ms, () => {
            // 使われない。
        }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.UnitLeader);
        if (bmMul.atkMul != 1.0f)
        {
            cntMul *= bmMul.atkMul;
        }

        bmMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(pUnitIdx, ms, () => {
            // 使われない。
        }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.RodLeader);
        if (bmMul.atkMul != 1.0f)
        {
            cntMul *= bmMul.atkMul;
        }

        SkillAffectResult.SkillResult spMul = new SkillAffectResult.SkillResult();
        spMul = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMul(pUnitIdx, ms, () => {
            // 発動時。
        });
        if (spMul.atkMul != 1.0f)
        {
            cntMul *= spMul.atkMul;
        }

        SkillAffectResult.SkillResult efMul = new SkillAffectResult.SkillResult();
        efMul = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(-1, () => {
            // 使われない。
        });
        if (efMul.epAtkMul != 1.0f)
        {
            cntMul *= efMul.epAtkMul;
        }

        return(atkPow_f * cntMul);
    }
    private void CalcBaseAttack(TouchColliderInfo attackingStone, out float mnAtk_f, out float sbAtk_f, int nStoreBuffInfo)
    {
        // Base damage for one drop, split into main and sub totals. The attack unit at index 0
        // counts both halves at full attack; other attending halves count at half: attack unit
        // main 200 and sub 80, plus another unit's main 120, give main 260 and sub 80 before
        // skills. Each half then passes through AffectPlayerAttackPowerSkills. Both callers here
        // pass 0 for nStoreBuffInfo, so psFrag is false.
        mnAtk_f = 0.0f;
        sbAtk_f = 0.0f;
        TouchColliderInfo[]     oneStone = new TouchColliderInfo[]{attackingStone};
        List<StagePlayerMonsterManager.MonsterStatus>
        players = GenerateAttackUnitList(oneStone);
        for(int i = 0; i < players.Count; i++){
            StagePlayerMonsterManager.MonsterStatus   p = players[i];

            float     attacker_total = 0;
            for(int j = 0; j < 2; j++){
                bool    bAttending = false;
                if(j == 0){
                    if(i == 0){
                        bAttending = true;
                    } else {
                        bAttending = p.bMainAttackAttending;
                    }
                }
                else {
                    if(i == 0){
                        bAttending = true;
                    } else {
                        bAttending = p.bSubAttackAttending;
                    }
                }
                if(bAttending == false){
                    continue;
                }
                float                                     gp;
                StagePlayerMonsterManager.MonsterStatus.UnitParam monsterParam;
                if(j == 0){
                    monsterParam = p.mainParam;
                    if (i == 0) {
                        // メインかつメインのとき、ケミカル無し.
                        gp = 1;
                    } else {
                        // サブで巻き込まれ.
                        gp = 0.5f;
                    }
                }
                else {
                    monsterParam = p.subParam;
                    if (i == 0) {
                        gp = 1;
                    } else {
                        gp = 0.5f;
                    }
                }
                if(monsterParam == null){
                    continue;
                }
                float     singleAtack = monsterParam.atk * gp;
                if(nStoreBuffInfo == 1){
                    attacker_total = attacker_total + singleAtack;
                }
                bool  psFrag;
                if ((nStoreBuffInfo == 2)) {
                    if ((nStoreBuffInfo > 0) && (i == 0)) {
                        //純粋計算(UI表示など)の場合はバフを複数回噛まないチェックを働かせる。
                        psFrag = true;  /* メインのばあいはtrueにする */
                    } else {
                        //バフを複数回噛むことを許す。
                        psFrag = true;
                    }
                }
                else {
                    psFrag = false;
                }
                singleAtack = AffectPlayerAttackPowerSkills(singleAtack, p.m_unitIdx, j, psFrag);
                if((nStoreBuffInfo == 2)){
                    attacker_total = attacker_total + singleAtack;
                }
                if (j == 0) {
                    mnAtk_f += singleAtack;
                } else {
                    sbAtk_f += singleAtack;
                }
            }
        }
    }

    /* 予想ダメージ計算（UI用） */
    public void CalcExpectedAttack(TouchColliderInfo[] TouchListArray, out int Main, out int Sub)
    {
        // Preview for the UI: sums CalcBaseAttack over touched drops, skipping Enemy and NoColor,
        // and rounds each total once at the end; combo, defense and affinity are not applied.
        float   mainDmg = 0.0f;
        float   subDmg = 0.0f;
        for(int i = 0; i < TouchListArray.Length; i++){
            TouchColliderInfo    m = TouchListArray[i];
            if (m.Color == DropFactory.DropColor.Enemy || m.Color == DropFactory.DropColor.NoColor){
                continue;
            }
            float mainBase, subBase;
            CalcBaseAttack(m, out mainBase, out subBase, 0);

            mainDmg = mainDmg + mainBase;
            subDmg = subDmg + subBase;
        }

        Main = (int)Math.Round(mainDmg);
        Sub = (int)Math.Round(subDmg);
    }

    /** ダメージ計算. */
    public void CalcDropActionResult(TouchColliderInfo[] TouchListArray)
    {
        // Turns one touch sequence into enemy damage and stored recovery. Enemy touches are the
        // targets; every other drop hits each living target with main and sub damage. ComboCnt
        // counts non-enemy drops: 5 touches including 2 enemies give 3. With only enemies touched,
        // the attack loop does no work and each living target still takes the 1-point minimum
        // below.
        List<TouchColliderInfo>        enemyArray = new List<TouchColliderInfo> ();
        AbstractManager<WavEnemyManager>.GetInstance ().ClearAllEnemyDamage ();

        for (int i = 0; i < TouchListArray.Length; i++) {
            TouchColliderInfo    m = TouchListArray[i];
            if (m.Color == DropFactory.DropColor.Enemy){
                enemyArray.Add(m);
            }
        }

        int    ComboCnt = TouchListArray.Length - enemyArray.Count;

        //combo count ( - my 1 attack) 
        int    getResultComboCount = TouchListArray.Length - enemyArray.Count;

        m_nLastComboCount = getResultComboCount;

        // Comboに与える敵モンスター一体ずつへの攻撃を原則1行に集約する。
        int[]    combo_ene = new int[enemyArray.Count];
        for(int i = 0; i < enemyArray.Count; i++){
            combo_ene[i] = -1;
        }

        StagePlayerMonsterManager.MonsterStatus    attackUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
        bool   bAffectRecRatio = false;

        for (int i = 0; i < TouchListArray.Length; i++) {
            TouchColliderInfo    m = TouchListArray[i];

            switch(m.Color){
                case DropFactory.DropColor.Enemy:
                    continue;
                case DropFactory.DropColor.NoColor:
                    //ダメージはないが、一応スキルに通知する。
                break;
                default:
                    break;
            }

            float dmg_main, dmg_sub;

            CalcBaseAttack(m, out dmg_main, out dmg_sub, 0);

            for(int ms = 0; ms < 2; ms++){
                float    dmg;
                if( ms == 0 ){
                    dmg = dmg_main;
                }
                else {
                    dmg = dmg_sub;
                }
                float    finalMul;
                finalMul = 0f;
                // Sub damage gets multipliers only when CalcBaseAttack produced some; otherwise
                // finalMul stays 0. The multiplier is ComboMag(ComboCnt) times the after-touch
                // passive, unit leader and rod leader multipliers and, for a kind 1 time-bonus
                // skill, CulcTimeBonusMul.
                if(ms == 0 || (ms == 1 && dmg_sub > 0)){
                    finalMul = 1f;
                    finalMul *= 1.0f;// mod;
                    float    combo_mag = PlayerAttackDefinition.ComboMag(ComboCnt);
                    finalMul = finalMul * combo_mag;

                    SkillAffectResult.SkillResult   spMul = new SkillAffectResult.SkillResult();
                    spMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillsAfter(attackUnit.m_unitIdx, ms, TouchListArray, () => {
                        // 使われない。
                    }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.UnitPassive);
                    if (spMul.atkMul != 1.0f){
                        finalMul *= spMul.atkMul;
                    }

                    spMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillsAfter(attackUnit.m_unitIdx, ms, TouchListArray, () => {
                        // 使われない。
                    }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.UnitLeader);
                    if (spMul.atkMul != 1.0f)
                    {
                        finalMul *= spMul.atkMul;
                    }

                    spMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillsAfter(attackUnit.m_unitIdx, ms, TouchListArray, () => {
                        // 使われない。
                    }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.RodLeader);
                    if (spMul.atkMul != 1.0f)
                    {
                        finalMul *= spMul.atkMul;
                    }

                    {
                        PlayerTimeBonusSkillParam    tbsd = AbstractManager<PlayerBonusSkillManager>.GetInstance().GetCurrentBonusSkillInfo();
                        if(tbsd != null){
                            if(tbsd.kind_id == 1){
                                float    ratio = CulcTimeBonusMul();
                                if(ratio != 1){
                                    finalMul *= ratio;
                                }
                            }
                        }

                    }
                }
                dmg = dmg * finalMul;
                if(dmg != 0){
                    // NoColor drops and a paralyzed attack unit still go through the target loop,
                    // but with 0 damage; only damage already 0 here skips the targets.
                    if( m.Color == DropFactory.DropColor.NoColor ){
                        dmg = 0;
                    }
                    if( attackUnit.IsHealthStatusParalyzed() == true ){
                        dmg = 0;
                    }
                    // The damage attribute is the main's, the sub's for ms 1 when present, or an
                    // active skill's pAtkAttr when that is not -1.
                    int    attr = attackUnit.mainParam.attr;
                    if( ms == 1 && attackUnit.subParam != null ){
                        attr = attackUnit.subParam.attr;
                    }
                    if( (ms == 0) || (ms == 1 && attackUnit.subParam != null) ){
                        SkillAffectResult.SkillResult   apMul = new SkillAffectResult.SkillResult();
                        apMul = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMul(attackUnit.m_unitIdx, ms, () => {
            // 発動時。
                        });
                        if( apMul.pAtkAttr != -1 ){
                            attr = apMul.pAtkAttr;
                        }
                    }
                    for (int j = 0; j < enemyArray.Count; j++) {
                        int    thp_id = enemyArray[j].TouchID;

                        WavEnemyManager.EnemyStatus  targetInfo = AbstractManager<WavEnemyManager>.GetInstance ().GetEnemyStatus(thp_id);
                        if(targetInfo.IsDead() == true){
                            continue;
                        }
                        int    low_dmg = 0;

                        // 属性相性
                        float    fdmg = dmg;
                        // Attribute affinity multiplies first, then the enemy's damage reduction,
                        // then the weak-point ratio once for each weak point matching the touched
                        // collider.
                        float    eAttrMag = PlayerAttackDefinition.EnemyAttackMag((PlayerAttackDefinition.Attribute)attr, (PlayerAttackDefinition.Attribute)AbstractManager<WavEnemyManager>.GetInstance().GetAttribute(thp_id));
                        fdmg = fdmg * eAttrMag;

                        // Enemyの状態異常
                        SkillAffectResult.SkillResult    cpMul = new SkillAffectResult.SkillResult();
                        cpMul = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMulForPlayerAttack(thp_id, attr, () => {
            // 発動時。
                        });
                        if (cpMul.damageReduceMul != 1.0f){
                            fdmg *= cpMul.damageReduceMul;
                        }

                        // 弱点。
                        if(targetInfo.weakPoints.Count > 0){
                            MonsterDefineManager.WeakPointPos
                            pos = AbstractManager<WavEnemyManager>.GetInstance().ConvertStageEnemyColliderToWeakPointPos((ButtonManager.ButtonType)enemyArray [j].TouchType);
                            for(int k = 0; k < targetInfo.weakPoints.Count; k++){
                                if(targetInfo.weakPoints[k] == pos){
                                    fdmg *= targetInfo.weakpoint_ratio;
                                }
                            }
                        }

                        // 防御力でダメージ.
                        float                       attacked = targetInfo.def;
                        // Defense, times the DefDown ratio, is spread over the combo: each drop
                        // loses def / combo count. With def 90 and 3 combo drops, 100 damage
                        // becomes 70. The result is rounded and floored at 0.
                        attacked *= targetInfo.HealthStatusGetRatio(WavEnemyManager.HealthStatusKind.DefDown);
                        fdmg = fdmg - (attacked / getResultComboCount);
                        low_dmg = (int)Math.Round(fdmg);

                        if (low_dmg < 0){
                            low_dmg = 0;
                        }

                        // 回復キャラ
                        if (low_dmg > 0) {
                            cpMul = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMulForPlayerAttack(thp_id, attr, () => {
            // 発動時。
                            });
                            if (cpMul.bRecAtAttack){
                                low_dmg = -low_dmg;
                            }
                        }

                        if(low_dmg > 0){
                            cpMul = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMulForPlayerAttackAfter(thp_id, TouchListArray, () => {
            // 発動時。
                            });
                            if (cpMul.bRecAtAttack){
                                low_dmg = -low_dmg;
                            }
                        }

                        // 有利不利の取得.
                        PlayerAttackDefinition.Advantage ad = PlayerAttackDefinition.EnemyAdvantage((PlayerAttackDefinition.Attribute)attr, (PlayerAttackDefinition.Attribute)AbstractManager<WavEnemyManager>.GetInstance().GetAttribute(thp_id));

                        /* BulletGuageの取得. */
                        int          dropColor8 = 6 + ms;

                        // Main damage goes in the first amount slot and sub in the second; the
                        // color argument is 6 for main and 7 for sub, and i is the drop index.
                        if( ms == 0 ){
                            AbstractManager<WavEnemyManager>.GetInstance().AddEnemyDamage(thp_id, low_dmg, 0, attr, ad, dropColor8, i);
                        } else {
                            AbstractManager<WavEnemyManager>.GetInstance().AddEnemyDamage(thp_id, 0, low_dmg, attr, ad, dropColor8, i);
                        }
                        // コンボ対象はメインでもサブでも1個になるように努める
                        combo_ene[j] = i;

                        // 与ダメージによる回復
                        if( (ms == 0) || (ms == 1 && attackUnit.subParam != null) ){
                            SkillAffectResult.SkillResult   rdMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(attackUnit.m_unitIdx, ms, () => {
                                // 使われない。
                            }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
                            if (rdMul.recRatioByDamage != 0){
                                recStock += (int)Math.Round(low_dmg * rdMul.recRatioByDamage);
                            }
                        }
                        if( (ms == 0) || (ms == 1 && attackUnit.subParam != null) ){
                            SkillAffectResult.SkillResult   rdMul = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMul(attackUnit.m_unitIdx, ms, () => {
                                // 発動時。
                            });
                            if (rdMul.recRatioByDamage != 0){
                                recStock += (int)Math.Round(low_dmg * rdMul.recRatioByDamage);
                                bAffectRecRatio = true;
                            }
                        }
                    }
                }
            }

            // Per-drop recovery: each half's rec times passive, after-touch passive and active
            // recMul, summed, then scaled by ComboMag. Main rec 50 at 1.2 plus sub rec 30 gives
            // 90; if ComboMag(3) returned 1.5, 135 goes into recStock. Skipped for NoColor drops
            // and a paralyzed attack unit.
            attackUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
            if(m.Color == DropFactory.DropColor.NoColor){
                // リカバー計算しない。
            }else {
                if( attackUnit.IsHealthStatusParalyzed() == false ){
                    float         recFrac = 0;
                    int           addRec = 0;
                    float         finalMul;
                    for( int ms = 0; ms < 2; ms++ ){
                        StagePlayerMonsterManager.MonsterStatus.UnitParam
                        param;
                        if(ms == 0){
                            param = attackUnit.mainParam;
                            finalMul = 1f;
                        }else{
                            param = attackUnit.subParam;
                            finalMul = 1f;
                        }
                        SkillAffectResult.SkillResult   recMul = new SkillAffectResult.SkillResult();
                        if(param != null){
                            recMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(attackUnit.m_unitIdx, ms, () => {/* ダミー */}, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
                            if (recMul.recMul != 1.0f){
                                finalMul *= recMul.recMul;
                            }
                            recMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillsAfter(attackUnit.m_unitIdx, ms, TouchListArray, () => {
            // 発動時。
                            }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
                            if (recMul.recMul != 1.0f){
                                finalMul *= recMul.recMul;
                            }
                            SkillAffectResult.SkillResult   apMul = new SkillAffectResult.SkillResult();
                            apMul = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMul(attackUnit.m_unitIdx, ms, () => {
            // 発動時。
                            });
                            if (apMul.recMul != 1.0f){
                                finalMul *= apMul.recMul;
                            }
                            recFrac += param.rec * finalMul;
                        }
                    }
                    if(recFrac != 0){
                        finalMul = 1f;
                        finalMul *= 1f;
                        finalMul *= PlayerAttackDefinition.ComboMag(ComboCnt);
                        addRec = (int)Math.Round(recFrac * finalMul);
                        recStock += addRec;
                    }
                }
            }
        }

        if(bAffectRecRatio == true){
            AbstractManager<PlayerActiveSkillManager>.GetInstance().ProcessPlayerActiveSkillActionCount((int)PlayerActiveSkillManager.CountType.Attack);
        }

        // Any living touched enemy whose total damage ended at 0 takes 1, using the attack unit's
        // main attribute.
        for(int j = 0; j < enemyArray.Count; j++){
            int                 thp_id = enemyArray[j].TouchID;
            WavEnemyManager.EnemyStatus  targetInfo = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(thp_id);
            if( targetInfo.IsDead() == false ){
                if( targetInfo.CalcTotalDamage() == 0 ){
                    // メインでもサブでも属性込みで0だったらメインのを使うことにしか、理不尽にならない。
                    int          dmg = 1;
                    StagePlayerMonsterManager.MonsterStatus.UnitParam
                    mainParam = attackUnit.mainParam;

                    // 有利不利の取得.
                    PlayerAttackDefinition.Advantage
                    ad = PlayerAttackDefinition.EnemyAdvantage((PlayerAttackDefinition.Attribute)mainParam.attr, (PlayerAttackDefinition.Attribute)AbstractManager<WavEnemyManager>.GetInstance().GetAttribute(thp_id));

                    /* BulletGuageの取得. */
                    int          dropColor8 = 6;

                    AbstractManager<WavEnemyManager>.GetInstance ().AddEnemyDamage (thp_id, dmg, 0, mainParam.attr, ad, dropColor8, combo_ene[j]);
                }
            }
        }

        // Last, every party half with a recRatio skill adds rec * recMul * recRatio, once per call
        // rather than once per drop.
        float    recTotal = 0;
            
        for(int i = 0; i < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); i++){
            StagePlayerMonsterManager.MonsterStatus   p = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster (i);
            StagePlayerMonsterManager.MonsterStatus.UnitParam
            param;
            for(int ms = 0; ms < 2; ms++){
                float         recGain;
                if(ms == 0){
                    param = p.mainParam;
                    recGain = 1;
                }else{
                    param = p.subParam;
                    recGain = 1;
                }

                if(param == null){
                    continue;
                }
                SkillAffectResult.SkillResult   cpMul = new SkillAffectResult.SkillResult();
                cpMul = AbstractManager<PlayerPassiveSkillManager>.GetInstance().GetPlayerPassiveSkillMul(p.m_unitIdx, ms, () => {
            // 発動時。
                }, PlayerPassiveSkillManager.PlayerPassiveSkillInfo.PassiveSkillCategory.All);
                if (cpMul.recRatio != 0)
                {
                    float    rec = param.rec * cpMul.recMul * recGain;
                    recTotal += rec * cpMul.recRatio;
                }

            SkillAffectResult.SkillResult    apMul = new SkillAffectResult.SkillResult();
            apMul = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMul(p.m_unitIdx, ms, () => {
            // 発動時。
            });
            if (apMul.recRatio != 0)
            {
            float    rec = param.rec * apMul.recMul * recGain;
            recTotal += rec * apMul.recRatio;
            }

            }
        }
        recStock += (int)Math.Round(recTotal);
    }
        
    public void AutoplayOn()
    {
        plyrcon.AutoplayButtonOn();
    }
    public void AutoplayOff()
    {
        plyrcon.AutoplayButtonOff();
    }
    public void PlayerAnimationPlay(PlayerController.PlayerAnimationName name, float frame = 0, Handler Finish = null )
    {
        // Finish, when given, runs after frame scaled frames rather than at the end of the
        // animation; with frame 0 it runs at once inside StartCoroutine.
        plyrcon.PlayAnimation(name);

        if(Finish != null){
            StartCoroutine(AnimationWait(name, frame, Finish));
        }
    }
    public void AnimationReset()
    {
        plyrcon.PlayAnimationReset();
    }
    private IEnumerator AnimationWait(PlayerController.PlayerAnimationName name, float frame, Handler Finish)
    {
        if(frame > 0){
            yield return new WaitForSeconds((frame * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul()) / mTargetFramerate);
        }

        Finish();
    }
    public void BIKUAnimation(PlayerController.EBikuAnimationKind animKind)
    {
        plyrcon.BikuINAnimation(animKind);
    }

    /* タイミング発動スキル用 */
    public void PlayerPhaseStart( Handler Finish )
    {
        // Start-of-turn healing from the attack unit's active skill: MaxHP times recRatioAtPre
        // plus recValAtPre, e.g. 2000*0.1+50 = 250. Finish is handed only to the recovery effect,
        // so it runs only when that sum is above 0; timing B turns are processed either way.
        float                 addHP = 0;

        StagePlayerMonsterManager.MonsterStatus    attackUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
        SkillAffectResult.SkillResult   apMul = new SkillAffectResult.SkillResult();
        apMul = AbstractManager<PlayerActiveSkillManager>.GetInstance().GetPlayerActiveSkillMul(attackUnit.m_unitIdx, 0, () => {
            // 発動時。
        });
        if (apMul.recRatioAtPre != 0){
            addHP += AbstractManager<StagePlayerManager>.GetInstance().GetMaxHP() * apMul.recRatioAtPre;
        }
        if (apMul.recValAtPre != 0){
            addHP += apMul.recValAtPre;
        }

        if (addHP > 0){
            AbstractManager<StagePlayerManager>.GetInstance().AddHP((int)addHP);
            AbstractManager<StagePlayerManager>.GetInstance().StartPlayerRecoverEffect(Finish);
        }

        AbstractManager<PlayerActiveSkillManager>.GetInstance().ProcessPlayerActiveSkillTurn(PlayerActiveSkillManager.CountTiming.B);
    }
    public void PlayerPhaseEnd( Handler finish )
    {
        // The coroutine runs on StagePlayerMonsterManager, so it lives as long as that object
        // rather than this one.
        AbstractManager<StagePlayerMonsterManager>.GetInstance().StartCoroutine(_PlayerPhaseEndCoroutine(finish));
    }
    private IEnumerator _PlayerPhaseEndCoroutine(Handler finish)
    {
        // Health-status turn effects run first, then end-of-turn active skills, then the stored
        // recovery is applied and reset while enemy pre-turn processing runs; finish waits for
        // both the recovery effect and the enemies.
        bool       bWait1 = false;
        bool       bWait2 = false;
        // ポイズンなどターン経過でダメージを受けるステアリング
        AbstractManager<StagePlayerMonsterManager>.GetInstance().HealthStatusProcessTurn();
        //条件：ターン終了時。
        AbstractManager<PlayerActiveSkillManager>.GetInstance().ProcessPlayerActiveSkillTurn(PlayerActiveSkillManager.CountTiming.A);
        if (recStock != 0){
            AbstractManager<StagePlayerManager>.GetInstance().AddHP(recStock);
            bWait1 = true;
            AbstractManager<StagePlayerManager>.GetInstance().StartPlayerRecoverEffect(() => { bWait1 = false; });

            recStock = 0;
        }
        // エネミーによるダメージ収集。
        bWait2 = true;
        AbstractManager<WavEnemyManager>.GetInstance ().ProcessEnemiesPreTurn( () => { bWait2 = false; } );

        while (bWait1 || bWait2){
            yield return 0;
        }
        finish();
    }

    public void StartPlayerRecoverEffect( Handler Finish )
    {
        StartCoroutine(_PlayerRecoveEffectCoroutine(Finish));
    }

    private IEnumerator _PlayerRecoveEffectCoroutine(Handler Finish)
    {
        // Waits for the effect's finish event or, with no EffectTrigger, DispFrameTime scaled
        // frames, then destroys it before calling Finish.
        GameObject     go = null;
        AbstractManager<StageEffectFactory>.GetInstance ().CreateEffect (StageEffectFactory.EffectName.PlayerRecover, (GameObject obj) => { go = obj; });
        while(go == null){ yield return 0; }
        EffectTrigger  et = go.GetComponent<EffectTrigger>();
        if(et != null){
            bool           bWait = true;
            et.AnimationFinish += () => { bWait = false; };
            while(bWait == true){ yield return 0; }
        }
        else {
        yield return new WaitForSeconds((DispFrameTime * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul()) / mTargetFramerate);
        }
        Destroy (go);

        Finish();
    }

    public void StartShipDamageAnimation()
    {
        // The ship's Animator sits on the parent of plyrcon.ShipAnchor; the death and continue
        // animations use the same lookup.
        GameObject   shipObj = plyrcon.ShipAnchor.transform.parent.gameObject;
        Animator    shpAnimator = shipObj.GetComponent<Animator>();
        shpAnimator.SetTrigger( "Damage" );
        plyrcon.PlayAnimation(PlayerController.PlayerAnimationName.damage);
        AbstractManager<SoundManager>.GetInstance ().PlaySound ("SE_ZIP_0125");
    }

    public void StartYORIHIMEDeathAnimation()
    {
        plyrcon.PlayAnimation(PlayerController.PlayerAnimationName.death);
        GameObject   shipObj = plyrcon.ShipAnchor.transform.parent.gameObject;
        Animator    shpAnimator = shipObj.GetComponent<Animator>();
        shpAnimator.SetTrigger( "Gameover" );
    }
    public void StartYORIHIMEContinueAnimation()
    {
        plyrcon.PlayAnimation(PlayerController.PlayerAnimationName.Continue);
        GameObject   shipObj = plyrcon.ShipAnchor.transform.parent.gameObject;
        Animator    shpAnimator = shipObj.GetComponent<Animator>();
        shpAnimator.SetTrigger( "Continue" );
    }

    public void ExecActiveSkill(int idx, Handler Finish)
    {
        int          _idx = idx;
        StartCoroutine(_ExecActiveSkillCoroutine(_idx, Finish));
    }
    private IEnumerator _ExecActiveSkillCoroutine(int idx, Handler Finish)
    {
        // Counts the skill use and plays its sound, then waits for StartSkillUsing before
        // ExecSkill, whose return value says whether to wait for its callback.
        int             i = idx;
        AbstractManager<StageDirectiveManager>.GetInstance ().AddActiveSkillCount();
        // ここでSEを流し込む。
        AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0132");

        bool          loop = true;
        AbstractManager<StagePlayerMonsterManager>.GetInstance ().StartSkillUsing (i, () => { loop = false; });
        while(loop){ yield return 0; }

        loop = AbstractManager<StagePlayerMonsterManager>.GetInstance().ExecSkill(i, () => { loop = false; });
        while(loop){ yield return 0; }

        Finish();
    }
    public int GetLastComboCount()
    {
        return(m_nLastComboCount);
    }

    /// <summary>
    /// Icons on screen in slot order, icons queued while removals run, a flag held by the one
    /// removal currently shifting slots, and the number of removals pending or running.
    /// </summary>
    private List<PlayerStatusIcon> m_playerStatusIconList { get; set; }
    private List<PlayerStatusIcon> m_playerStatusIconWait { get; set; }
    private int  _m_playerStatusIconRemoving = 0;
    private bool m_playerStatusIconRemoving
{
    get{return HeapEncryptionMasnager.HeapMask_IntCovertToBoolean(_m_playerStatusIconRemoving);}
    set{_m_playerStatusIconRemoving = HeapEncryptionMasnager.HeapMask_BooleanCovertToInt(value);}
}
    private int  _m_playerStatusIconRemovingCount = 0;
    private int  m_playerStatusIconRemovingCount
{
    get{return HeapEncryptionMasnager.HeapMask(_m_playerStatusIconRemovingCount);}
    set{_m_playerStatusIconRemovingCount = HeapEncryptionMasnager.HeapMask(value);}
}

    /// <summary>
    /// Status icon handle; m_slotId is the controller slot, -2 marks an icon waiting in the queue
    /// and -1 is treated as holding no slot.
    /// </summary>
    public class PlayerStatusIcon
    {
        private int _m_slotId = 0;
        private int _m_iconKind = 0;
        private int _m_count = 0;
        public          PlayerStatusIcon(           int     slotId, StageHealthStatusIconFactory.IconKind iconKind, int count ){
            m_slotId = slotId;
            m_iconKind = iconKind;
            m_count = count;
        }
        public int                                  m_slotId
{
    get{return HeapEncryptionMasnager.HeapMask(_m_slotId);}
    set{_m_slotId = HeapEncryptionMasnager.HeapMask(value);}
}
        public StageHealthStatusIconFactory.IconKind m_iconKind
{
    get{return (StageHealthStatusIconFactory.IconKind)HeapEncryptionMasnager.HeapMask(_m_iconKind);}
    set{_m_iconKind = HeapEncryptionMasnager.HeapMask((int)value);}
}
        public int                                  m_count
{
    get{return HeapEncryptionMasnager.HeapMask(_m_count);}
    set{_m_count = HeapEncryptionMasnager.HeapMask(value);}
}
    }

    public PlayerStatusIcon       RegistStatusIcon(
        StageHealthStatusIconFactory    .IconKind iconKind,     int cnt ){
        // While any removal is pending, new icons are queued with slot -2 instead of taking a
        // slot, so the running slot shift is not disturbed; otherwise the controller assigns the
        // slot.
        PlayerStatusIcon    ret = null;
        int                 slotId = -1;
        if( m_playerStatusIconRemovingCount > 0 ){
            slotId = -2;
            ret = new PlayerStatusIcon( slotId, iconKind, cnt );
            m_playerStatusIconWait.Add(ret);
            return(ret);
        }

        slotId = plyrcon.AddSkillIcon( iconKind, cnt );
        ret = new PlayerStatusIcon( slotId, iconKind, cnt );

        m_playerStatusIconList.Add(ret);

        return(ret);
    }
    public void                         RemoveStatusIcon(PlayerStatusIcon icon){
        // Queued icons just leave the wait list and slotless ones the main list; icons with a slot
        // go through the serialized removal coroutine.
        int    slotId = icon.m_slotId;
        if( slotId == -2 ){
            m_playerStatusIconWait.Remove(icon);
            return;
        }
        if( slotId == -1 ){
            m_playerStatusIconList.Remove(icon);
            return;
        }
        StartCoroutine(_RemoveStatusIconWaitCoroutine(icon, () => {}));
    }

    private IEnumerator     _RemoveStatusIconWaitCoroutine(PlayerStatusIcon icon, Handler Finish )
    {
        // Raises the pending count, waits its turn on the shared flag, runs the shift, then lowers
        // the count. When the last pending removal ends, queued icons get slots in queue order and
        // join the main list.
        int     slotId = icon.m_slotId;

        m_playerStatusIconRemovingCount++;
        while(m_playerStatusIconRemoving){
            yield return 0;
        }
        m_playerStatusIconRemoving = true;

        StartCoroutine(_RemoveStatusIconCoroutine(icon, () => { m_playerStatusIconRemoving = false; }));
        while(m_playerStatusIconRemoving){
            yield return 0;
        }

        m_playerStatusIconRemovingCount--;
        if(m_playerStatusIconRemovingCount == 0){
            for(int i = 0; i < m_playerStatusIconWait.Count; i++){
                PlayerStatusIcon    icon_wait = m_playerStatusIconWait[i];
                slotId = plyrcon.AddSkillIcon( icon_wait.m_iconKind, icon_wait.m_count );
                icon_wait.m_slotId = slotId;
                m_playerStatusIconList.Add(icon_wait);
            }
            m_playerStatusIconWait.Clear();
        }

        Finish();
        yield break;
    }
    private IEnumerator     _RemoveStatusIconCoroutine(PlayerStatusIcon icon, Handler Finish ){
        // Clears the icon's slot, then shifts each later icon one step: re-adds it through
        // AddSkillIcon and removes its old slot, waiting 4 scaled frames each time. Removing A
        // from [A, B, C] re-adds B and drops B's old slot, then does the same for C. A slotless
        // follower is given a slot and ends the shift; only then does A leave the list.
        int    targetSlotId = icon.m_slotId;
        plyrcon.RemoveSkillIcon(targetSlotId);
        yield return new WaitForSeconds((4 * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul()) / mTargetFramerate);

        int    idx;
        idx = m_playerStatusIconList.IndexOf(icon);
        while( idx <= m_playerStatusIconList.Count - 2){
            if(m_playerStatusIconList[idx + 1].m_slotId == -1){
                // 登録待ちのリストなら、繰り上げてから懐疑処理を終了。
                PlayerStatusIcon    icon_renewal = m_playerStatusIconList[idx + 1];
                icon_renewal.m_slotId = plyrcon.AddSkillIcon(icon_renewal.m_iconKind, icon_renewal.m_count);
                break;
            }
            {
                PlayerStatusIcon    icon_renewal = m_playerStatusIconList[idx + 1];
                targetSlotId = icon_renewal.m_slotId;
                icon_renewal.m_slotId = plyrcon.AddSkillIcon(icon_renewal.m_iconKind, icon_renewal.m_count);
            }
            plyrcon.RemoveSkillIcon(targetSlotId);
            idx++;

            yield return new WaitForSeconds((4 * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul()) / mTargetFramerate);
        }
        m_playerStatusIconList.Remove(icon);

        Finish();
        yield break;
    }

    public void                           UpdateStatusIcon(PlayerStatusIcon  icon, int cnt){
        // Only icons holding a slot are redrawn; queued ones keep the new count and show it once
        // they get a slot.
        icon.m_count = cnt;
        int    slotId = icon.m_slotId;
        if(slotId >= 0){
            plyrcon.UpdateSkillIcon(slotId, icon.m_count);
        }
    }

    /**　Frame.DropFrameColor -> AttributeDefinition.Attr */
    public int                          ConvertDropColorToAttribute(DropFactory.DropColor color, int rainbowAttr = -1){
        // Colors without a case, such as Enemy, give -1; RainBow gives the caller's rainbowAttr,
        // -1 by default.
        int    ret = -1;
        switch(color){
            case DropFactory.DropColor.RainBow:
                ret = rainbowAttr;
                break;
            case DropFactory.DropColor.Fire:
                ret = 0;    // 炎.
                break;
            case DropFactory.DropColor.Water:
                ret = 1;    // 氷.
                break;
            case DropFactory.DropColor.Wood:
                ret = 2;    // 雷.
                break;
            case DropFactory.DropColor.Light:
                ret = 3;    // 光.
                break;
            case DropFactory.DropColor.Dark:
                ret = 4;    // 闇.
                break;
            case DropFactory.DropColor.NoColor:
                ret = 5;    // スキル.
                break;
        }
        return(ret);
    }

    /**　AttributeDefinition.Attr -> Frame.DropFrameColor  */
    public DropFactory.DropColor      ConvertAttributeToDropColor(int attr){
        // Inverse for 0 to 5; anything else, including -1, maps to RainBow, so Enemy turned into
        // -1 comes back as RainBow.
        DropFactory.DropColor   ret = DropFactory.DropColor.RainBow;
        switch(attr){
            default:
                ret = DropFactory.DropColor.RainBow;
                break;
            case 0:
                ret = DropFactory.DropColor.Fire;
                break;
            case 1:
                ret = DropFactory.DropColor.Water;
                break;
            case 2:
                ret = DropFactory.DropColor.Wood;
                break;
            case 3:
                ret = DropFactory.DropColor.Light;
                break;
            case 4:
                ret = DropFactory.DropColor.Dark;
                break;
            case 5:
                ret = DropFactory.DropColor.NoColor;
                break;
        }
        return(ret);
    }

////////////////////////
////デバッグボタン用途
    /**スキルポイントのデバッグ増加。*/
    public void debug_skill_point_max(){
        // Adds 100 skill points to every party unit.
        for(int i = 0; i < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount(); i++){
            AbstractManager<StagePlayerMonsterManager>.GetInstance().AddSkillPoint(i, 100, false);
        }
    }
    /**フィーバーポイントのデバッグ増加。*/
    public void debug_fever_point_max(){
        // Goes through AddGpp, so it adds nothing during fever.
        SetGppToMax();
    }
    /**HP全快。*/
    public void debug_hp_max(){
        // Sets HP directly, bypassing the clamping in AddHP, with a slide.
        AbstractManager<StagePlayerManager>.GetInstance().SetNowHP(AbstractManager<StagePlayerManager>.GetInstance().GetMaxHP(), true /*HPを変化させます*/);
    }
    /**死んだ。*/
    public void debug_hp_0(){
        AbstractManager<StagePlayerManager>.GetInstance().SetNowHP(0, true /*HPを変化させます*/);
    }
    /**HP1。*/
    public void debug_hp_1(){
        AbstractManager<StagePlayerManager>.GetInstance().SetNowHP(1, true /*HPを変化させます*/);
    }
}
