/*
 * Pools and plays stage hit feedback: combo and enemy damage counters, touch, attribute,
 * unique-skill, attack-type, rot and bomber effects, plus a single boss explosion, player damage
 * counter and animated future-damage counters. EffectLoad and AttackEffectLoad must run first;
 * their coroutines request each object from StageEffectFactory one at a time, parent it under
 * EffectAnchor, wrap it in a status object and then call Finish. The Create methods pick a pooled
 * entry, reusing one bound to the same enemy or cell where that applies, and coroutines wait on
 * the entry's end flag before releasing it. With a list pool fully busy, a request is dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from AbstractManager of itself, and every other manager it uses is reached through
/// AbstractManager&lt;T&gt;.GetInstance(). All pools are built by EffectLoad or AttackEffectLoad,
/// so a Create method called before those finish meets null lists or unset single objects.
/// </summary>
public class StageDamegeEffectManager : AbstractManager<StageDamegeEffectManager>
{

    /// <summary>
    /// Parent transform for every effect object created here; each object is placed at local
    /// position zero under it, so it must be assigned before EffectLoad runs.
    /// </summary>
    public GameObject EffectAnchor;

    /// <summary>
    /// Pool of comboMaxCount combo counters; CreateCombo reuses one already showing the same
    /// EnemyID before taking a free one.
    /// </summary>
    private List<ComboEffectStatus> ComboEffectList;
    /// <summary>
    /// Pool of damegeMaxCount enemy damage counters used by CreateDamegeCoroutine; an entry already
    /// bound to an enemy is reused, so repeated hits on one enemy update one counter.
    /// </summary>
    private List<DamegeCountEffect> DamegeCountList;
    /// <summary>
    /// Touch effect pool; CreateTouchEffect matches entries by their Line and Lane.
    /// </summary>
    private List<TouchEffectStatus> TouchEffectList;
    /// <summary>
    /// One element effect per EffectName in the fifteen-entry EffectType table of
    /// EffectLoadCoroutine, filled only when EffectEnabled is true; ElementEffect indexes it only
    /// after checking EffectEnabled.
    /// </summary>
    private Dictionary<StageEffectFactory.EffectName,ElementEffectStatus> ElementEffectDict;
    /// <summary>
    /// Unique-skill effects keyed by skill ID, loaded from asset bundles at the end of
    /// EffectLoadCoroutine; ElementEffect plays an entry here instead of the attribute effect when
    /// rare is 6 or more and kind is a key.
    /// </summary>
    private Dictionary<int, ElementEffectStatus> UniqueEffectDict;
    /// <summary>
    /// Filled by AttackEffectLoad from effect IDs 48–52; each entry carries an attribute 0–4
    /// derived from its ID, and SlashCoroutine only plays an entry whose attribute matches the
    /// request.
    /// </summary>
    private List<AttackTypeEffectStatus> SlashEffectList;
    /// <summary>
    /// Filled from effect IDs 58–62 and selected for AttackEffectType.Blow.
    /// </summary>
    private List<AttackTypeEffectStatus> DagekiEffectList;
    /// <summary>
    /// Filled from effect IDs 53–57 and selected for AttackEffectType.Assault.
    /// </summary>
    private List<AttackTypeEffectStatus> TotugekiEffectList;
    /// <summary>
    /// UncleanMaxCount rot effects created from EffectName.kEffect and played by UncleanCorotine.
    /// </summary>
    private List<RotEffectStatus> UncleanEffectList;
    /// <summary>
    /// BomberEffectMaxCount bomber effects; each is held for its own BombEffcetFrame by
    /// BombWaitCoroutine.
    /// </summary>
    private List<BomberEffectStatus> BomberEffectList;


    /// <summary>
    /// One shared boss explosion object: every CreateBossExplosionEffect call reuses it, so an
    /// explosion started before the previous one ends moves and restarts the same object.
    /// </summary>
    private GameObject BossExplosionObject;
    private HEXFrameEffectModel BossExplosionModel;
    private EffectTrigger BossExplosionTrigger;
    /// <summary>
    /// Set false when an explosion starts and true by the trigger's AnimationFinish;
    /// BossExplosionWaitCoroutine hides the object once it turns true.
    /// </summary>
    private bool BossExplosionEnd;

    /// <summary>
    /// Single player damage counter; hits arriving while it is showing add to the same number
    /// rather than opening a new display.
    /// </summary>
    private GameObject PlayerDamageCount;
    private Animator PlayerDamageAnima;
    private EffectTrigger PlayerDamageTrigger;
    private PlayerDamegeModel PlayerDamageCountModel;

    /// <summary>
    /// True while the player counter is idle: it starts true after load, goes false in
    /// CreatePlayerDamegeCount and returns to true through PlayerDamegeCountEnd when the animation
    /// finishes.
    /// </summary>
    private bool PlayerDamegeEnd;
    /// <summary>
    /// Running total shown on the player counter; reset to the new hit's damage when a display
    /// starts and to zero after it hides.
    /// </summary>
    private int PlayerDamageDisp;
    /// <summary>
    /// Screen position read only when a new player-counter display starts; changing it mid-display
    /// does not move the counter.
    /// </summary>
    private Vector2 PlayerDamagePosition;


    //--------

    private FutureComboEffectStatus PlayerFutureComboEffect;
    /// <summary>
    /// Handed to FutureComboEffectStatus when EffectLoadCoroutine creates it; being a Vector2 it is
    /// copied at that moment, so SetPlayerFutureComboAnchor only has effect if called before that
    /// step.
    /// </summary>
    private Vector2 PlayerFutureComboAnchor;

    public void SetPlayerFutureComboAnchor(Vector2 pos)
    {
        PlayerFutureComboAnchor = pos;
    }


    //--------

    private DamegeCountEffect FutureDamgeCount_Main;
    /// <summary>
    /// Six smaller counters indexed by supporter UnitID; SupportNowDameges and
    /// FutureSupportDamegeCoroutine are kept at the same length so all three share indices.
    /// </summary>
    private List<DamegeCountEffect> FutureDamgeCount_Support;

    /// <summary>
    /// Value the main future counter currently shows; each new animation starts from it, so an
    /// interrupted count continues from where it stopped.
    /// </summary>
    private int NowDamege;
    /// <summary>
    /// Handle of the running main future-damage animation, kept so a new request or
    /// DisableFutureDamege can stop it; null when none is running.
    /// </summary>
    private Coroutine FutureDamegeCoroutine;

    /// <summary>
    /// Per-supporter equivalent of NowDamege, one slot per support counter.
    /// </summary>
    private List<int> SupportNowDameges;
    private List<Coroutine> FutureSupportDamegeCoroutine;

    //-----

    private int SlashFrame = 12;
    private int KEffectFrame = 18+10;
    private int Fire_S_Frame = 60;
    private int Fire_M_Frame = 60;
    private int Fire_L_Frame = 60;


    /// <summary>
    /// Bounds in degrees of the random offset GetSlashRotRange adds; as public fields they can be
    /// set on the component.
    /// </summary>
    public float SlashEffectDegMin = -22.5f;
    public float SlashEffectDegMax = 22.5f;

    /// <summary>
    /// Pool sizes: EffectLoadCoroutine creates this many combo, damage-count and touch entries, and
    /// requests beyond them are dropped.
    /// </summary>
    private int comboMaxCount = 6;
    private int damegeMaxCount = 6;
    private int touchMaxCount = 6;

    /// <summary>
    /// Passed as the second argument to every ElementEffectStatus built here;
    /// SetDamegeElementEffect declares a local of the same name that hides this field.
    /// </summary>
    private int ElementCount = 4;

    /// <summary>
    /// Entries created per matching ID in AttackEffectLoadCoroutine, so two IDs of the same kind
    /// give that list twenty entries, ten for each attribute.
    /// </summary>
    private int SlashMaxCount = 10;
    private int DagekiMaxCount = 10;
    private int TotugekiMaxCount = 10;
    private int UncleanMaxCount = 10;

    private int BomberEffectMaxCount = 4;

    //-----

    public string UniqueSkillFirstName = "use";


    //-----

	public StageDamegeEffectManager () {}

    /// <summary>
    /// Allocates empty containers, then starts EffectLoadCoroutine, which fills them and calls
    /// Finish. Containers are replaced rather than cleared, so objects held by earlier lists are
    /// not destroyed here; EffectDestroy does that. The attack-type lists are set up separately by
    /// AttackEffectLoad.
    /// </summary>
    public void EffectLoad(int[] UniqueSkillIDs,Handler Finish)
    {
        ComboEffectList = new List<ComboEffectStatus>();
        DamegeCountList = new List<DamegeCountEffect>();
        TouchEffectList = new List<TouchEffectStatus>();
        ElementEffectDict = new Dictionary<StageEffectFactory.EffectName, ElementEffectStatus>();
        UniqueEffectDict = new Dictionary<int, ElementEffectStatus>();
        UncleanEffectList = new List<RotEffectStatus>();
        BomberEffectList = new List<BomberEffectStatus>();

        // The three support lists start empty and gain one entry each per support counter created,
        // which keeps their indices aligned.
        FutureDamgeCount_Support = new List<DamegeCountEffect>();
        SupportNowDameges = new List<int>();
        FutureSupportDamegeCoroutine = new List<Coroutine>();

        StartCoroutine(EffectLoadCoroutine(UniqueSkillIDs, Finish));
    }

    /// <summary>
    /// Builds the Slash, Dageki and Totugeki pools from effect IDs, independently of EffectLoad;
    /// SlashCoroutine finishes at once for any kind whose list is still null.
    /// </summary>
    public void AttackEffectLoad(int[] IDs, Handler Finish)
    {
        SlashEffectList = new List<AttackTypeEffectStatus>();
        DagekiEffectList = new List<AttackTypeEffectStatus>();
        TotugekiEffectList = new List<AttackTypeEffectStatus>();

        StartCoroutine(AttackEffectLoadCoroutine(IDs, Finish));
    }

    /// <summary>
    /// Destroys every pooled object through its status wrapper and empties the containers; each
    /// container is null-checked, so this can run before either load. The boss explosion, player
    /// damage counter, future combo and future damage counters are not among these containers and
    /// are left as they are.
    /// </summary>
    public void EffectDestroy()
    {
        if( ComboEffectList != null)
        {
            for (int i = 0; i < ComboEffectList.Count; i++)
            {
                ComboEffectList[i].ObjectDestroy();
            }
            ComboEffectList.Clear();
        }
        if( TouchEffectList != null)
        {
            for (int i = 0; i < TouchEffectList.Count; i++)
            {
                TouchEffectList[i].ObjectDestroy();
            }
            TouchEffectList.Clear();
        }

        if( DamegeCountList != null)
        {
            for (int i = 0; i < DamegeCountList.Count; i++)
            {
                DamegeCountList[i].ThisDestroy();
            }
            DamegeCountList.Clear();
        }

        if( ElementEffectDict != null)
        {
            foreach (StageEffectFactory.EffectName key in ElementEffectDict.Keys)
            {
                ElementEffectDict[key].ObjectDestroy();
            }
            ElementEffectDict.Clear();
        }
        
        if( UniqueEffectDict != null)
        {
            foreach( int uniqueID in UniqueEffectDict.Keys)
            {
                UniqueEffectDict[uniqueID].ObjectDestroy();
            }
            UniqueEffectDict.Clear();
        }
        
        if( SlashEffectList != null)
        {
            for (int i = 0; i < SlashEffectList.Count; i++)
            {
                SlashEffectList[i].ObjectDestroy();
            }
            SlashEffectList.Clear();
        }
        if( DagekiEffectList != null)
        {
            for (int i = 0; i < DagekiEffectList.Count; i++)
            {
                DagekiEffectList[i].ObjectDestroy();
            }
            DagekiEffectList.Clear();
        }
        if( TotugekiEffectList != null)
        {
            for (int i = 0; i < TotugekiEffectList.Count; i++)
            {
                TotugekiEffectList[i].ObjectDestroy();
            }
            TotugekiEffectList.Clear();
        }
        if( UncleanEffectList != null)
        {
            for (int i = 0; i < UncleanEffectList.Count; i++)
            {
                UncleanEffectList[i].ObjectDestroy();
            }
            UncleanEffectList.Clear();
        }
        if( BomberEffectList != null)
        {
            for (int i = 0; i < BomberEffectList.Count; i++)
            {
                BomberEffectList[i].ObjectDestroy();
            }
            BomberEffectList.Clear();
        }

    }

    /// <summary>
    /// Every creation step follows one pattern: set loop, request an object from StageEffectFactory
    /// with a callback that stores it and clears loop, then yield a frame at a time until the
    /// callback has run. Objects are therefore created strictly one after another, and each
    /// callback has finished before the next request.
    /// </summary>
    private IEnumerator EffectLoadCoroutine(int[] UniqueSkillIDs, Handler Finish)
    {

        //--------

        bool loop = true;

        // StageEffectLoad has to complete before any CreateEffect call, so the coroutine waits on
        // its handler first.
        AbstractManager<StageEffectFactory>.GetInstance().StageEffectLoad(UniqueSkillIDs,
            new Handler(() =>
            {
                loop = false;
            }));

        while(loop)
        {
            yield return 0;
        }

        //--------

        //--- AttackCombo
        for (int i = 0; i < comboMaxCount; i++)
        {
            loop = true;

            AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.AttackComboEffect,
                new HandlerObject((GameObject obj) =>
                {
                    obj.transform.parent = EffectAnchor.transform;
                    obj.transform.localPosition = Vector3.zero;
                    ComboEffectList.Add(new ComboEffectStatus(obj));
                    
                    loop = false; }));	 

            while(loop)
            {
                yield return 0;
            }
        }

        //--- Touch

        for (int i = 0; i < touchMaxCount; i++)
        {
            loop = true;

            AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.DropTouchEffect,
                new HandlerObject((GameObject obj) =>
                {
                    obj.transform.parent = EffectAnchor.transform;
                    obj.transform.localPosition = Vector3.zero;
                    TouchEffectList.Add(new TouchEffectStatus(obj));
                    
                    loop = false; }));	 

            while(loop)
            {
                yield return 0;
            }
        }

        //--- Dameges
        
        for (int i = 0; i < damegeMaxCount; i++)
        {
            loop = true;

            AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.EnemyDamegeCount,
                new HandlerObject((GameObject obj) =>
                {
                    obj.transform.parent = EffectAnchor.transform;
                    obj.transform.localPosition = Vector3.zero;

                    DamegeCountList.Add(new DamegeCountEffect(obj,this,false));

                    loop = false; }));	 

            while(loop)
            {
                yield return 0;
            }
        }

        //--- DropAttributeEffect
        StageEffectFactory.EffectName[] EffectType = new StageEffectFactory.EffectName[]
        { 
            StageEffectFactory.EffectName.AttackAttributeEffect_Fire_0,
            StageEffectFactory.EffectName.AttackAttributeEffect_Fire_5,

            StageEffectFactory.EffectName.AttackAttributeEffect_Water_0,
            StageEffectFactory.EffectName.AttackAttributeEffect_Water_5,

            StageEffectFactory.EffectName.AttackAttributeEffect_Leaf_0,
            StageEffectFactory.EffectName.AttackAttributeEffect_Leaf_5,

            StageEffectFactory.EffectName.AttackAttributeEffect_Shine_0,
            StageEffectFactory.EffectName.AttackAttributeEffect_Shine_5,

            StageEffectFactory.EffectName.AttackAttributeEffect_Dark_0,
            StageEffectFactory.EffectName.AttackAttributeEffect_Dark_5,

            StageEffectFactory.EffectName.AttackAttributeEffect_Fire_Sub,
            StageEffectFactory.EffectName.AttackAttributeEffect_Water_Sub,
            StageEffectFactory.EffectName.AttackAttributeEffect_Leaf_Sub,
            StageEffectFactory.EffectName.AttackAttributeEffect_Shine_Sub,
            StageEffectFactory.EffectName.AttackAttributeEffect_Dark_Sub

        };

        
        // The table holds five main attributes in _0 and _5 variants plus five _Sub variants, the
        // same names ElementEffect selects. They are created only with effects enabled; otherwise
        // ElementEffectDict stays empty.
        if(AbstractManager<NewGameManager>.GetInstance().EffectEnabled)
        {
            for (int i = 0; i < EffectType.Length; i++)
            {
                loop = true;

                AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(EffectType[i],
                    new HandlerObject((GameObject obj) =>
                    {
                        obj.transform.parent = EffectAnchor.transform;
                        obj.transform.localPosition = Vector3.zero;

                        // EffectType[i] is read inside the callback through the shared loop
                        // variable; it names the right entry because the while below holds the
                        // loop until the callback has run, so i has not advanced yet.
                        ElementEffectDict.Add(EffectType[i], new ElementEffectStatus(obj,ElementCount));
                        
                        loop = false; 
                    }));	 
                
                while(loop)
                {
                    yield return 0;
                }
            }
        }

        //--- DropAttributeEffect Unclean
        for (int i = 0; i < UncleanMaxCount; i++)
        {
            loop = true;

            AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.kEffect,
                new HandlerObject((GameObject obj) =>
                {
                    obj.transform.parent = EffectAnchor.transform;
                    obj.transform.localPosition = Vector3.zero;

                    UncleanEffectList.Add(new RotEffectStatus(obj));
                    
                    loop = false; 
                }));	 
            
            while(loop)
            {
                yield return 0;
            }
        }

        //---ボス

        loop = true;
        
        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.EnemyExplosion,
            new HandlerObject((GameObject obj) =>
            {
                obj.transform.parent = EffectAnchor.transform;
                obj.transform.localPosition = Vector3.zero;

                BossExplosionObject = obj;
                BossExplosionModel = obj.GetComponent<HEXFrameEffectModel>();
                BossExplosionTrigger = obj.GetComponent<EffectTrigger>();

                // Created hidden; only CreateBossExplosionEffect activates it.
                BossExplosionObject.SetActive(false);

                loop = false; 
            }));	 
        
        while(loop)
        {
            yield return 0;
        }

        //---自機のダメージ表記

        loop = true;
        
        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.PlayerDamegeCount,
            new HandlerObject((GameObject obj) =>
            {
                obj.transform.parent = EffectAnchor.transform;
                obj.transform.localPosition = Vector3.zero;

                PlayerDamageCount = obj;
                PlayerDamageAnima = obj.GetComponent<Animator>();
                PlayerDamageCountModel = obj.GetComponent<PlayerDamegeModel>();
                PlayerDamageTrigger = obj.GetComponent<EffectTrigger>();
                // Subscribed once here, so the end of every player-counter animation sets
                // PlayerDamegeEnd.
                PlayerDamageTrigger.AnimationFinish += PlayerDamegeCountEnd;

                PlayerDamageCount.SetActive(false);

                // Starting idle makes the first CreatePlayerDamegeCount open a fresh display.
                PlayerDamegeEnd = true;
                PlayerDamageDisp = 0;
                PlayerDamagePosition = Vector2.zero;

                loop = false; 
            }));	 
        
        while(loop)
        {
            yield return 0;
        }

        //------

        //プレイヤー
        loop = true;

        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.FutureComboEffect,
            new HandlerObject((GameObject obj) =>
            {
                obj.transform.parent = EffectAnchor.transform;
                obj.transform.localPosition = Vector3.zero;

                PlayerFutureComboEffect = new FutureComboEffectStatus(obj,PlayerFutureComboAnchor);

                loop = false; 
            }));

        while(loop)
        {
            yield return 0;
        }

        //---Kegare_Bomber
        for(int i= 0; i <BomberEffectMaxCount; i++)
        {
            loop = true;

            AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.Kegare_bomber,
                new HandlerObject((GameObject obj) =>
                {
                    obj.transform.parent = EffectAnchor.transform;
                    obj.transform.localPosition = Vector3.zero;

                    BomberEffectList.Add(new BomberEffectStatus(obj));
                    
                    loop = false; 
                }));	 

            while(loop)
            {
                yield return 0;
            }
        }


        //-----
        loop = true;

        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.EnemyDamegeCount,
            new HandlerObject((GameObject obj) =>
            {
                obj.transform.parent = EffectAnchor.transform;
                obj.transform.localPosition = Vector3.zero;

                FutureDamgeCount_Main = new DamegeCountEffect(obj, this, false);

                loop = false;
            }));

        while (loop)
        {
            yield return 0;
        }

        // Six support counters at 0.7 scale; for each, a zero start value and an empty coroutine
        // slot are added so the three support lists share indices 0 to 5.
        for(int i=0;i<6;i++)
        {
            loop = true;

            AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.EnemyDamegeCount,
                new HandlerObject((GameObject obj) =>
                {
                    obj.transform.parent = EffectAnchor.transform;
                    obj.transform.localPosition = Vector3.zero;                    

                    obj.transform.localScale = new Vector3(0.7f,0.7f,1);

                    FutureDamgeCount_Support.Add(new DamegeCountEffect(obj, this, false));
                    SupportNowDameges.Add(0);
                    FutureSupportDamegeCoroutine.Add(null);
                    loop = false;
                }));

            while (loop)
            {
                yield return 0;
            }
        }
        //-----

        //--- UniqueSkills
        if (AbstractManager<NewGameManager>.GetInstance().EffectEnabled)
        {
            List<DownloadAssetCollection> FileList = new List<DownloadAssetCollection>();

            for (int i = 0; i < UniqueSkillIDs.Length; i++)
            {
                // The name is the directory path, the prefix, the ID zero-padded to four digits
                // and ".unity3d"; with the default prefix, ID 12 ends in use0012.unity3d.
                string FileName = AbstractManager<DirectoryManager>.GetInstance().EffectUniqueDirectoryPath + 
                    UniqueSkillFirstName + string.Format("{0:0000}", UniqueSkillIDs[i])
                    + ".unity3d";

                FileList.Add(new DownloadAssetCollection(
                    (int)DirectoryManager.Directories.EffectUniqueGraphic, FileName));
            }

                
            loop = true;
            int[] outType;
            string[] outFileName;

            
            // CheckFileName turns the request list into parallel type and name arrays, which
            // AssetBundleLoad then fetches; its handler clears loop when it reports completion.
            AbstractManager <CacheLoadManager>.GetInstance().CheckFileName(FileList.ToArray(), out outType, out outFileName);
            AbstractManager<CacheLoadManager>.GetInstance().AssetBundleLoad(outType,outFileName,new Handler(()=>{ loop = false; }),null);

            while(loop)
            {
                yield return 0;
            }

            for (int i = 0; i < UniqueSkillIDs.Length; i++)
            {
                // A duplicate skill ID is loaded only once; without this check the second Add
                // would throw.
                if (!UniqueEffectDict.ContainsKey(UniqueSkillIDs[i]))
                {
                    // The bundle is read back from the local cache path, and the object name is
                    // the same prefix-plus-ID string without the extension.
                    string url = FileManager.GetCachePath() + FileList[i].FilePathName;

                    string objName = UniqueSkillFirstName + string.Format("{0:0000}", UniqueSkillIDs[i]);

                    GameObject Obj = null;;

                    loop = true;
                    AbstractManager<CacheLoadManager>.GetInstance().CacheLoad(
                        (int)DirectoryManager.Directories.EffectUniqueGraphic, 
                        url, 
                        objName, 
                        objName, 
                        new HandlerObject((o)=>
                        {

                            Obj = o;
                            
                            loop = false;
                        }));

                    while(loop)
                    {
                        yield return 0;
                    }

                    // When the cache load yields no object the skill gets no entry, and
                    // ElementEffect falls back to the attribute effect for it.
                    if(Obj != null)
                    {
                        UniqueSkillEffectModel um = Obj.GetComponent<UniqueSkillEffectModel>();

                        // The loaded model only supplies the prefab; the instantiated copy is what
                        // plays and what EffectDestroy later destroys.
                        GameObject Effect = (GameObject)Instantiate(um.Effect_Prefab);

                        Effect.transform.parent = EffectAnchor.transform;
                        Effect.transform.localPosition = Vector3.zero;

                        UniqueEffectDict.Add(UniqueSkillIDs[i],new ElementEffectStatus(Effect,ElementCount));

                    }
                }
            }
        }

        // Reached after all steps above, including when effects are disabled and the optional
        // element and unique steps were skipped.
        Finish();
    }

    /// <summary>
    /// Maps each ID to a pool by range and to an attribute by offset: 48–52 Slash, 53–57 Totugeki,
    /// 58–62 Dageki, attribute being the ID minus the range start, so ID 60 gives Dageki attribute
    /// 2. IDs outside these ranges are skipped, and the ID itself is cast to EffectName for the
    /// factory.
    /// </summary>
    private IEnumerator AttackEffectLoadCoroutine(int[] IDs, Handler Finish)
    {
        if (AbstractManager<NewGameManager>.GetInstance().EffectEnabled)
        {
            for (int i = 0; i < IDs.Length; i++)
            {
                List<AttackTypeEffectStatus> addList = null;
                int MaxCount = 0;
                int attr = -1;

                if (48 <= IDs[i] && IDs[i] <= 52)
                {
                    addList = SlashEffectList;
                    MaxCount = SlashMaxCount;
                    attr = IDs[i] - 48;
                }
                else if (58 <= IDs[i] && IDs[i] <= 62)
                {
                    addList = DagekiEffectList;
                    MaxCount = DagekiMaxCount;
                    attr = IDs[i] - 58;
                }
                else if (53 <= IDs[i] && IDs[i] <= 57)
                {
                    addList = TotugekiEffectList;
                    MaxCount = TotugekiMaxCount;
                    attr = IDs[i] - 53;
                }

                if (addList != null)
                {
                    for (int j = 0; j < MaxCount; j++)
                    {
                        // loop is declared inside the inner loop, so each callback captures its
                        // own flag; addList and attr are likewise fixed per ID.
                        bool loop = true;

                        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect((StageEffectFactory.EffectName)IDs[i],
                            new HandlerObject((GameObject obj) =>
                            {
                                obj.transform.parent = EffectAnchor.transform;
                                obj.transform.localPosition = Vector3.zero;
                                addList.Add(new AttackTypeEffectStatus(obj,attr));

                                loop = false;
                            }));

                        while (loop)
                        {
                            yield return 0;
                        }
                    }
                }
            }
        }
        // Called even when effects are disabled and nothing was created.
        Finish();
    }

    /// <summary>
    /// Whole-attack form: each item's damage plus sub_damage is applied through its doHP callback,
    /// and one counter is shown rising from 0 to the grand total. Example: items (100, 20) and (50,
    /// 0) apply 120 and 50 and show 0 to 170. Colour and advantage come from the first item. A null
    /// array only calls Finish with ID.
    /// </summary>
    public void CreateDamegeEffect(WavEnemyManager.DamageItem[] Dameges,int Line,int Lane,int ID,int EnemyID,HandlerINT Finish)
    {
        if(Dameges != null)
        {
            int totalDamege = 0;
            for(int i = 0; i < Dameges.Length; i++)
            {
                int totali = 0;
                
                // 二つのダメージの合計値
                totali += Dameges[i].damage;
                totali += Dameges[i].sub_damage;

                if(Dameges[i].doHP != null)
                {
                    Dameges[i].doHP(totali);
                }

                totalDamege += totali;

            }
            
            
            CreateDamegeCoroutine(0, totalDamege, Dameges[0].attribute, Dameges[0].advantage,
                Line, Lane, ID, EnemyID, Finish);
        }
        else
        {
            Finish(ID);
        }
    }

    /// <summary>
    /// Per-hit form: only the item at index NowConboCount is applied, and the counter animates from
    /// the sum of all earlier items to that sum plus this one. Example: totals 120, 50, 30 with
    /// NowConboCount 1 give doHP(50), min 120 and max 170. With NowConboCount past the end nothing
    /// is applied, min becomes the full sum and max stays 0.
    /// </summary>
    public void CreateDamegeEffect(WavEnemyManager.DamageItem[] Dameges, int NowConboCount,int Line, int Lane, int ID, int EnemyID, HandlerINT Finish)
    {
        if (Dameges != null && Dameges.Length > 0)
        {
            int minDamege = 0;
            int maxDamege = 0;

            for (int i = 0; i < Dameges.Length; i++)
            {
                int tempdam = 0;
                tempdam += Dameges[i].damage;
                tempdam += Dameges[i].sub_damage;
                
                if(i == NowConboCount)
                {
                    if (Dameges[i].doHP != null)
                    {
                        Dameges[i].doHP(tempdam);
                    }

                    maxDamege = minDamege + tempdam;
                    break;
                }


                minDamege += tempdam;
            }

            CreateDamegeCoroutine(minDamege,maxDamege, Dameges[0].attribute, Dameges[0].advantage,
                Line, Lane, ID, EnemyID, Finish);
        }
        else
        {
            Finish(ID);
        }
    }

    /// <summary>
    /// Runs synchronously. It prefers the counter already bound to EnemyID, so successive hits on
    /// one enemy update one number, and otherwise takes the first inactive counter. With every
    /// counter busy on other enemies nothing is shown, but Finish(ID) is still called so the caller
    /// is not left waiting.
    /// </summary>
    private void CreateDamegeCoroutine(int MinDamege,int MaxDamege, int Attribute, PlayerAttackDefinition.Advantage advantage, int Line, int Lane, int ID, int EnemyID, HandlerINT Finish)
    {
        int Pos = -1;

        for (int i = 0; i < DamegeCountList.Count; i++)
        {
            if (DamegeCountList[i].EnemyID == EnemyID)
            {
                Pos = i;
                break;
            }
        }

        if (Pos == -1)
        {
            for (int i = 0; i < DamegeCountList.Count; i++)
            {
                if (!DamegeCountList[i].ActiveCheck())
                {
                    Pos = i;
                    break;
                }
            }
        }

        if (Pos != -1)
        {
            DamegeCountList[Pos].Enable(EnemyID,MinDamege,MaxDamege, Attribute, Line, Lane,advantage);
        }
        Finish(ID);
    }

    /// <summary>
    /// Turns a radian direction into a degree rotation shifted by a quarter turn, then adds a
    /// random spread. Example: deg = π gives (π − π/2) / 2π × 360 = 90, plus a value between
    /// SlashEffectDegMin and SlashEffectDegMax, so 67.5 to 112.5 with the defaults.
    /// </summary>
    public float GetSlashRotRange(float deg)
    {
        float ret = (deg - Mathf.PI / 2.0f) / (Mathf.PI * 2) * (360.0f);

        ret += Random.Range(SlashEffectDegMin, SlashEffectDegMax);

        return ret;
    }


    /// <summary>
    /// Finish is called when the chosen effect ends, or at once if none could be played.
    /// </summary>
    public void CreateAttackEffect(AttackEffectType type,float deg,int attribute,int Line,int Lane,int ComboCount,Handler Finish)
    {
        StartCoroutine(SlashCoroutine(type,deg,attribute,Line,Lane,ComboCount,Finish));
    }


    /// <summary>
    /// Both branches start UncleanCorotine with the same arguments, so size does not change what
    /// plays.
    /// </summary>
    public void CreateUncleanEffect( float deg ,int Line, int Lane, MonsterSizeDefine.MonsterSize size ,Handler Finish )
    {
        if (size == MonsterSizeDefine.MonsterSize.Small ) 
        {
            StartCoroutine( UncleanCorotine(deg, Line, Lane, Finish ) ) ;
        }
        else
        {
            StartCoroutine( UncleanCorotine(deg, Line, Lane, Finish ) ) ;
        }
    }


    /// <summary>
    /// Finish runs only after ElementEffect has released both its main and sub effects.
    /// </summary>
    public void CreateElementEffect(int Line, int Lane, int Attribute, int Rare,int SubAttribute,int Kind, Handler Finish)
	{
		StartCoroutine(ElementCoroutine(Line,Lane,Attribute,Rare,SubAttribute, Kind, Finish));
	}
	
	private IEnumerator ElementCoroutine(int Line, int Lane, int Attribute, int Rare, int SubAttribute, int Kind, Handler Finish)
	{
		bool loop = true;

		StartCoroutine(ElementEffect(Line, Lane, Attribute, Rare, SubAttribute, Kind, 
            new Handler(()=>
            { 
                loop = false; 
			}
			)));

		while(loop)
		{
			yield return 0;
		}

        Finish();
    }

    /// <summary>
    /// Main effect from Attribute 0–4 and rarity: rare below 5 uses the _0 variant, otherwise _5,
    /// so Attribute 1 with rare 5 gives Water_5. An Attribute outside 0–4 keeps Fire_0.
    /// SubAttribute −1 means no sub effect, 0–4 select the matching _Sub entry, and any other value
    /// keeps Fire_Sub.
    /// </summary>
    private IEnumerator ElementEffect( int Line , int Lane , int Attribute , int rare , int SubAttribute , int kind, Handler Finish )
    {
        bool loop = true;
        GameObject obj = null;

        StageEffectFactory.EffectName Name = StageEffectFactory.EffectName.AttackAttributeEffect_Fire_0;
        StageEffectFactory.EffectName SubName = StageEffectFactory.EffectName.AttackAttributeEffect_Fire_Sub;

        bool SubNot = false;

        switch( Attribute )
        {
            case 0:
                if (rare < 5) Name = StageEffectFactory.EffectName.AttackAttributeEffect_Fire_0;
                else Name = StageEffectFactory.EffectName.AttackAttributeEffect_Fire_5;
                break;
            
            case 1:
                if (rare < 5) Name = StageEffectFactory.EffectName.AttackAttributeEffect_Water_0;
                else Name = StageEffectFactory.EffectName.AttackAttributeEffect_Water_5;
                break;
            
            case 2:
                if (rare < 5) Name = StageEffectFactory.EffectName.AttackAttributeEffect_Leaf_0;
                else Name = StageEffectFactory.EffectName.AttackAttributeEffect_Leaf_5;
                break;
            
            case 3:
                if (rare < 5) Name = StageEffectFactory.EffectName.AttackAttributeEffect_Shine_0;
                else Name = StageEffectFactory.EffectName.AttackAttributeEffect_Shine_5;
                break;
            
            case 4:
                if (rare < 5) Name = StageEffectFactory.EffectName.AttackAttributeEffect_Dark_0;
                else Name = StageEffectFactory.EffectName.AttackAttributeEffect_Dark_5;
                break;
        }
        
        switch( SubAttribute )
        {
            case -1:
                SubNot = true;
                break;
            
            case 0:
                SubName = StageEffectFactory.EffectName.AttackAttributeEffect_Fire_Sub;
                break;
            
            case 1:
                SubName = StageEffectFactory.EffectName.AttackAttributeEffect_Water_Sub;
                break;
            
            case 2:
                SubName = StageEffectFactory.EffectName.AttackAttributeEffect_Leaf_Sub;
                break;
            
            case 3:
                SubName = StageEffectFactory.EffectName.AttackAttributeEffect_Shine_Sub;
                break;
            
            case 4:
                SubName = StageEffectFactory.EffectName.AttackAttributeEffect_Dark_Sub;
                break;
        }


        int MainID = -1;
        int SubID = -1;

        bool Unique = false;

        // At rare 6 or more a loaded unique-skill effect keyed by kind takes the main slot; the
        // position is the drop cell's with the element depth.
        if(rare >= 6 && AbstractManager<NewGameManager>.GetInstance().EffectEnabled 
		&& UniqueEffectDict.ContainsKey(kind))
        {
            Vector3 dpos = AbstractManager<DropFactory>.GetInstance().GetPosition(Line, Lane);
            dpos.z = AbstractManager<DepthManager>.GetInstance().Effect_DamegeElementDepth;
            MainID = UniqueEffectDict[kind].Play(dpos);

            Unique = true;
        }
        // MainID still −1 means either no unique effect applied or its Play returned −1, so the
        // attribute effect is tried instead. EffectEnabled is tested before the dictionary is
        // indexed, which keeps an empty dictionary from being read.
        if (MainID == -1 && AbstractManager<NewGameManager>.GetInstance().EffectEnabled 
		&& !ElementEffectDict[Name].NullCheck())
        {
            Vector3 dpos = AbstractManager<DropFactory>.GetInstance().GetPosition(Line, Lane);
            dpos.z = AbstractManager<DepthManager>.GetInstance().Effect_DamegeElementDepth;
            MainID = ElementEffectDict[Name].Play(dpos);
        }
		
        // The sub effect plays alongside the main one at the same position and depth.
        if(!SubNot && AbstractManager<NewGameManager>.GetInstance().EffectEnabled 
		&& !ElementEffectDict[SubName].NullCheck())
        {
            Vector3 dpos = AbstractManager<DropFactory>.GetInstance().GetPosition(Line, Lane);
            dpos.z = AbstractManager<DepthManager>.GetInstance().Effect_DamegeElementDepth;
            SubID = ElementEffectDict[SubName].Play(dpos);
        }

        // The main effect is waited on and released before the sub effect, and both must report
        // their off trigger before Finish runs.
        if (MainID != -1 && AbstractManager<NewGameManager>.GetInstance().EffectEnabled)
        {
            if (Unique && rare >= 6)
            {
                while (!UniqueEffectDict[kind].GetOffTrigger(MainID))
                {
                    yield return 0;
                }

                UniqueEffectDict[kind].OffElement(MainID);
            }
            else
            {
                while (!ElementEffectDict[Name].GetOffTrigger(MainID))
                {
                    yield return 0;
                }

                ElementEffectDict[Name].OffElement(MainID);
            }
        }

        if (SubID != -1 && AbstractManager<NewGameManager>.GetInstance().EffectEnabled)
        {
            while (!ElementEffectDict[SubName].GetOffTrigger(SubID))
            {
                yield return 0;
            }

            ElementEffectDict[SubName].OffElement(SubID);
        }

        Finish();

    }

    /// <summary>
    /// Plays the first rot effect not already on, at the drop cell with the slash depth, and
    /// releases it once its OffTrigger is set. With all UncleanMaxCount entries busy, Finish is
    /// called at once and nothing plays.
    /// </summary>
    private IEnumerator UncleanCorotine( float deg , int Line , int Lane , Handler Finish )
    {
        Vector3 dpos = AbstractManager<DropFactory>.GetInstance().GetPosition( Line, Lane );

        dpos.z = AbstractManager<DepthManager>.GetInstance().Effect_DamegeSlashDepth;


        int PlayNum = -1;

        for (int i = 0; i < UncleanEffectList.Count; i++)
        {
            if( !UncleanEffectList[i].OnEffect )
            {
                UncleanEffectList[i].Play( dpos , deg );
                PlayNum = i;
                break;
            }
        }

        if (PlayNum == -1)
        {
            Finish();
        }
        else
        {
            while (!UncleanEffectList[PlayNum].OffTrigger)
            {
                yield return 0;
            }
            UncleanEffectList[PlayNum].OffElement();
            Finish();
        }
    }

    /// <summary>
    /// If any global AllAttackEffect setting is on it overrides type, checked Slash, then Blow,
    /// then Assault; otherwise type selects the list. The entry played must be free and carry the
    /// requested attribute, so a list loaded for other attributes, fully busy, or still null gives
    /// an immediate Finish. Disabled effects also finish at once.
    /// </summary>
    private IEnumerator SlashCoroutine(AttackEffectType type, float deg, int attribute, int Line, int Lane, int ComboCount, Handler Finish)
    {
        if (AbstractManager<NewGameManager>.GetInstance().EffectEnabled)
        {

            Vector3 dpos = AbstractManager<DropFactory>.GetInstance().GetPosition(Line, Lane);

            dpos.z = AbstractManager<DepthManager>.GetInstance().Effect_DamegeSlashDepth;

            

            int playNum = -1;

            int Attribute = attribute;

            List<AttackTypeEffectStatus> effectList = null;

            // Update for effect setting
            if (AbstractManager<NewGameManager>.GetInstance().AllAttackEffectSlash
                        || AbstractManager<NewGameManager>.GetInstance().AllAttackEffectBlow
                        || AbstractManager<NewGameManager>.GetInstance().AllAttackEffectAssult)
            {
				// 一つでもオンの場合
				if (AbstractManager<NewGameManager>.GetInstance().AllAttackEffectSlash)
				{
					effectList = SlashEffectList;
				}
                else if (AbstractManager<NewGameManager>.GetInstance().AllAttackEffectBlow)
                {
                    effectList = DagekiEffectList;
                }
                else if (AbstractManager<NewGameManager>.GetInstance().AllAttackEffectAssult)
                {
                    effectList = TotugekiEffectList;
                }
            }
            else
            {
                switch (type)
                {
                    case AttackEffectType.Slash:
                        effectList = SlashEffectList;
                        break;
                    case AttackEffectType.Blow:
                        effectList = DagekiEffectList;
                        break;
                    case AttackEffectType.Assault:
                        effectList = TotugekiEffectList;
                        break;
                } 
            }
            
            if (effectList != null )
            {
                for (int i = 0; i < effectList.Count; i++)
                {
                    if (!effectList[i].OnEffect && effectList[i].Attribute == Attribute)
                    {
                        effectList[i].Play(dpos, deg, ComboCount);
                        playNum = i;
                        break;
                    }
                }

                if (playNum == -1)
                {
                    Finish();
                }
                else
                {
                    // The entry is only released after its OffTrigger is set, and Finish follows
                    // the release.
                    while (!effectList[playNum].OffTrigger)
                    {
                        yield return 0;
                    }

                    effectList[playNum].OffElement();
                    Finish();
                }
            }
            else
            {
                Finish();
            }

        }
        else
        {
            Finish();
        }
    }

    /// <summary>
    /// Shows one counter per item, each started after a delay of DamegeCountPopGrame frames times
    /// DesignationFrameMul, divided by Application.targetFrameRate; 6 × 1 / 60 gives 0.1 s between
    /// items. Each item's doHP is called twice, with damage then sub_damage, when its counter's
    /// handler fires. Finish(ID) runs after the last delay, not after the counters end.
    /// </summary>
    private IEnumerator DamegeEffectCoroutine(WavEnemyManager.DamageItem[] Dameges, int Line, int Lane,int ID, HandlerINT Finish)
    {
        for (int i = 0; i < Dameges.Length; i++)
        {
            StartCoroutine(DamegeCreateCoroutine(Dameges[i], Line, Lane, i,
                new HandlerINT((int key) =>
                {
                    if (Dameges[key].doHP != null)
                    {
                        Dameges[key].doHP(Dameges[key].damage);
                        Dameges[key].doHP(Dameges[key].sub_damage);
                    }
                })));

            yield return new WaitForSeconds(AbstractManager<GameDefineManager>.GetInstance().DamegeCountPopGrame
                * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate);

        }
        Finish(ID);
    }

    /// <summary>
    /// Single-item variant: one counter, one delay, then Finish(ID).
    /// </summary>
    private IEnumerator DamegeEffectCoroutine(WavEnemyManager.DamageItem Damege, int Line, int Lane, int ID, HandlerINT Finish)
    {
        //メインエフェクト
        StartCoroutine(DamegeCreateCoroutine(Damege, Line, Lane, 0,
            new HandlerINT((int key) =>
            {
                if (Damege.doHP != null)
                {
                    Damege.doHP(Damege.damage);
                    Damege.doHP(Damege.sub_damage);
                }
            })));

        yield return new WaitForSeconds(AbstractManager<GameDefineManager>.GetInstance().DamegeCountPopGrame
                * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate);

        Finish(ID);
    }

    /// <summary>
    /// A null item falls back to damage 0, attribute 0 and AttrNormal.
    /// </summary>
    private IEnumerator DamegeCreateCoroutine(WavEnemyManager.DamageItem Damege, int Line, int Lane, int ID, HandlerINT Finish)
    {


        int damege = 0;

        if (Damege != null)
        {
            damege = Damege.damage;
        }

        int attribute = 0;

        if (Damege != null)
        {
            attribute = Damege.attribute;
        }


        PlayerAttackDefinition.Advantage advantage = PlayerAttackDefinition.Advantage.AttrNormal;

        if (Damege != null)
        {
            advantage = Damege.advantage;
        }


        //---

        bool loop = true;

        DamegeCountEffect DamegeObj = null;
        DamegeCountEffect SubDamegeObj = null;

        //---

        while(loop)
        {
            yield return 0;
        }

        if (SubDamegeObj != null)
        {
            loop = true;
            SubDamegeObj.DamegeCountEffectStart(Damege.sub_damage, attribute, Line, Lane, advantage,
                new Handler(() =>
                {
                    loop = false;
                })
                , () =>
                {
                });

            yield return 0;
        }


        //---
        while(loop)
        {
            yield return 0;
        }

        // The sub counter is attached to the main one at a fixed y offset of −0.34, so the two
        // numbers move together.
        if (DamegeObj != null)
        {
            Vector3 pos = new Vector3(0, -0.34f, 0);
            SubDamegeObj.SetParent(DamegeObj, pos);


            loop = true;
            bool death = false;
            DamegeObj.DamegeCountEffectStart(damege, attribute, Line, Lane, advantage,
                new Handler(() =>
                {
                    loop = false;
                })
                , () =>
                {
                    death = true;
                });

            while(loop)
            {
                yield return 0;
            }

            // Finish(ID) fires when the main counter's completion handler runs, before its death
            // handler; both counter objects are destroyed only after death.
            Finish(ID);

            while(!death)
            {
                yield return 0;
            }

            SubDamegeObj.ThisDestroy();
            SubDamegeObj = null;
            DamegeObj.ThisDestroy();
            DamegeObj = null;
        }
        else
        {
            // Without a main counter, Finish is called only for nonzero damage.
            if (damege != 0)
            {
                Finish(ID);
            }
        }
    }

    /// <summary>
    /// First pass over monsters: a Null counter of −1 means no member has that attribute, 0 means
    /// one does, and the main colour is the first monster's attribute plus 2 cast to DropColor.
    /// Second pass over touched drops: a drop not of the main colour raises its colour's counter if
    /// that attribute is present, rainbow drops are counted, and every drop from Fire to Dark, main
    /// colour included, adds to ElementCount.
    /// </summary>
    public void SetDamegeElementEffect( List<DamegeElementEffect> list , TouchColliderInfo[] Infos , StageMonsterInfo[] monsters  )
    {
        int NullFire = -1;
        int NullWater = -1;
        int NullWood= -1;
        int NullLight = -1;
        int NullDark = -1;

        int NullSubFire = -1;
        int NullSubWater = -1;
        int NullSubWood = -1;
        int NullSubLight = -1;
        int NullSubDark = -1;

        // Counts rainbow drops outside the main colour; starts at 0 because no team member is
        // needed for it.
        int NullRainbow = 0;

        DropFactory.DropColor MainColor = DropFactory.DropColor.Fire;

        for (int i = 0; i < monsters.Length; i++)
        {
            switch( monsters[i].MainInfo.baseStatus.Attribute )
            {
                case 0:
                    NullFire = 0;
                    break;
                case 1:
                    NullWater = 0;
                    break;
                case 2:
                    NullWood = 0;
                    break;
                case 3:
                    NullLight = 0;
                    break;
                case 4:
                    NullDark = 0;
                    break;
            }

            if( i == 0 )
            {
                // Example: attribute 0 gives DropColor value 2. With an empty monsters array,
                // MainColor stays Fire.
                MainColor = (DropFactory.DropColor)(monsters[i].MainInfo.baseStatus.Attribute + 2);
            }

            if (monsters[i].SubInfo != null)
            {
                switch (monsters[i].SubInfo.baseStatus.Attribute)
                {
                    
                    case 0:
                        NullSubFire = 0;
                        break;
                    case 1:
                        NullSubWater = 0;
                        break;
                    case 2:
                        NullSubWood = 0;
                        break;
                    case 3:
                        NullSubLight = 0;
                        break;
                    case 4:
                        NullSubDark = 0;
                        break;
                }
            }
        }
        
        //---

        int ElementCount = 0;

        for (int i = 0; i < Infos.Length;i++ )
        {
            if( MainColor != Infos[i].Color)
            {
                switch (Infos[i].Color)
                {
                   
                    case DropFactory.DropColor.Fire:
                        if (NullFire != -1)NullFire++;
                        if (NullSubFire != -1) NullSubFire++;

                        break;
                    case DropFactory.DropColor.Water:
                        if (NullWater != -1) NullWater++;
                        if(NullSubWater != -1) NullSubWater++;
                        break;
                    case DropFactory.DropColor.Wood:
                        if (NullWood != -1) NullWood++;
                        if(NullSubWood != -1) NullSubWood++;
                        break;
                    case DropFactory.DropColor.Light:
                        if (NullLight != -1) NullLight++;
                        if(NullSubLight != -1) NullSubLight++;
                        break;
                    case DropFactory.DropColor.Dark:
                        if (NullDark != -1) NullDark++;
                        if(NullSubDark != -1) NullSubDark++;
                        break;
                    case DropFactory.DropColor.RainBow:
                        NullRainbow++;
                        break;
                }
            }

            // Counts every colour whose enum value lies between Fire and Dark inclusive.
            if( DropFactory.DropColor.Fire <= Infos[i].Color && Infos[i].Color <= DropFactory.DropColor.Dark)
            {
                 ElementCount++;
            }
            
        }

        //---

        DamegeElementEffect newdamegeElement;

        // Any rainbow drop outside the main colour makes the rainbow effect the only entry, sized
        // by the rainbow count. Otherwise the main colour comes first, then one entry per
        // attribute with at least one matching drop, then one per sub attribute, all main entries
        // sized by ElementCount. Example: a water member plus three Water drops not of the main
        // colour raise NullWater from 0 to 3, adding a Water entry.
        if (NullRainbow > 0)
        {
            newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.RainBow, NullRainbow);
            if (newdamegeElement != null)
            {
                list.Add(newdamegeElement);
            }
        }
        else
        {
            newdamegeElement = CreateDamegeElementStatus(MainColor, ElementCount);
            if (newdamegeElement != null)
            {
                list.Add(newdamegeElement);
            }

            if (NullFire > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Fire, ElementCount);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }

            if (NullWater > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Water, ElementCount);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }

            if (NullWood > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Wood, ElementCount);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }

            if (NullLight > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Light, ElementCount);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }

            if (NullDark > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Dark, ElementCount);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }


            if (NullSubFire > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Fire, ElementCount, true);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }

            if (NullSubWater > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Water, ElementCount, true);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }

            if (NullSubWood > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Wood, ElementCount, true);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }

            if (NullSubLight > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Light, ElementCount, true);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }

            if (NullSubDark > 0)
            {
                newdamegeElement = CreateDamegeElementStatus(DropFactory.DropColor.Dark, ElementCount, true);
                if (newdamegeElement != null)
                {
                    list.Add(newdamegeElement);
                }
            }


        }
        
    }

    /// <summary>
    /// Sub entries always get count 0. Main entries get 0 when Element is 0 or less, 1 up to
    /// ChengeScaleComboNum and 2 above it; with a threshold of 5, Element 3 gives 1 and 7 gives 2.
    /// A new object is always returned.
    /// </summary>
    private DamegeElementEffect CreateDamegeElementStatus(DropFactory.DropColor Color, int Element, bool Sub = false)
    {
        DamegeElementEffect ret = null;

        if (!Sub)
        {
            int Count = 0;

            if (0 < Element)
            {
                if (Element <= AbstractManager<GameDefineManager>.GetInstance().ChengeScaleComboNum)
                {
                    Count = 1;
                }
                else
                {
                    Count = 2;
                }
            }

            ret = new DamegeElementEffect(Color, Count, Sub);
        }
        else
        {
            ret = new DamegeElementEffect(Color, 0, Sub);
        }

        return ret;
    }
    /// <summary>
    /// Prefers the enabled counter already showing EnemyID so its number updates in place;
    /// otherwise the first disabled counter is enabled. With all comboMaxCount counters in use for
    /// other enemies, the combo is not shown.
    /// </summary>
    public void CreateCombo(int line,int lane, int comboCount,int EnemyID)
    {
        bool chaing = false;

        for (int i = 0; i < ComboEffectList.Count; i++)
        {
            if(ComboEffectList[i].ComboEnable && ComboEffectList[i].EnemyID == EnemyID)
            {
                ComboEffectList[i].Enable(line, lane, comboCount, EnemyID);
                chaing = true;
                break;
            }
        }

        if( !chaing )
        {
            for (int i = 0; i < ComboEffectList.Count; i++)
            {
                if (!ComboEffectList[i].ComboEnable)
                {
                    ComboEffectList[i].Enable(line, lane, comboCount, EnemyID);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Takes the first bomber not enabled; with all BomberEffectMaxCount busy the request is
    /// dropped.
    /// </summary>
    public void CreateBomberEffect(Vector3 pos)
    {
        for (int i = 0; i < BomberEffectList.Count; i++)
        {
            if (!BomberEffectList[i].BombEnable)
            {
                StartCoroutine(BombWaitCoroutine(i, pos));
                break;
            }
        }
    }

    /// <summary>
    /// Counts frames in steps of GetWorldFrameRateScale, so the duration follows that scale; with
    /// 0.5 and a BombEffcetFrame of 30 it lasts 60 updates before Disable.
    /// </summary>
    private IEnumerator BombWaitCoroutine(int ID, Vector3 pos)
    {
        BomberEffectList[ID].Enable(pos);

        float frame = 0;
        while (frame < BomberEffectList[ID].BombEffcetFrame)
        {
            yield return 0;
            frame += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
        }

        BomberEffectList[ID].Disable();
    }

    /// <summary>
    /// A touch on a cell already held by an entry replays that entry; otherwise the first free
    /// entry is started.
    /// </summary>
    public void CreateTouchEffect(int line, int lane)
    {
        bool chaing = false;

        for (int i = 0; i < TouchEffectList.Count; i++)
        {
            if (line == TouchEffectList[i].Line && lane == TouchEffectList[i].Lane )
            {
                chaing = true;
                TouchEffectList[i].RePlay();
                break;
            }
        }

        if (!chaing)
        {
            for (int i = 0; i < TouchEffectList.Count; i++)
            {
                if (!TouchEffectList[i].TouchEnable)
                {
                    StartCoroutine(TouchWaitCoroutine(i, line, lane));
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same scaled frame counting as BombWaitCoroutine, using TouchEffcetFrame.
    /// </summary>
    private IEnumerator TouchWaitCoroutine(int ID, int Line, int Lane)
    {
        TouchEffectList[ID].Enable(Line, Lane);

        float frame = 0;
        while( frame < TouchEffectList[ID].TouchEffcetFrame )
        {
            yield return 0;
            frame += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
        }

        TouchEffectList[ID].Disable();
    }

    /// <summary>
    /// Colour 0–4 selects the frame sprite and any other value keeps the Fire sprite; Medium1 and
    /// Medium2 use the 3_1 and 3_2 triggers and every other size uses the 7 trigger. Only x and y
    /// come from pos; z is the explosion depth.
    /// </summary>
    public void CreateBossExplosionEffect( Vector2 pos , int color , MonsterSizeDefine.MonsterSize size ) 
    {
        string ColorSprite = BossExplosionModel.FireSpriteName;

        switch (color)
        {
            case 0:
                ColorSprite = BossExplosionModel.FireSpriteName;
                break;
            case 1:
                ColorSprite = BossExplosionModel.WaterSpriteName;
                break;
            case 2:
                ColorSprite = BossExplosionModel.WoodSpriteName;
                break;
            case 3:
                ColorSprite = BossExplosionModel.LightSpriteName;
                break;
            case 4:
                ColorSprite = BossExplosionModel.DarkSpriteName;
                break;
        }

        string SizeTrigger = string.Empty;

        switch (size)
        {
            case MonsterSizeDefine.MonsterSize.Medium1:
                SizeTrigger = BossExplosionModel.Explosion3_1_Trigger;
                break;
            case MonsterSizeDefine.MonsterSize.Medium2:
                SizeTrigger = BossExplosionModel.Explosion3_2_Trigger;
                break;
            default:
                SizeTrigger = BossExplosionModel.Explosion7_Trigger;
                break;
        }


        Vector3 p = BossExplosionObject.transform.position;
        p.x = pos.x;
        p.y = pos.y;
        p.z = AbstractManager<DepthManager>.GetInstance().Enemy_ExplosionPanelDepth;

        BossExplosionObject.SetActive(true);

        // The object is activated before the trigger is set so its Animator is running.
        BossExplosionObject.GetComponent<Animator>().SetTrigger(SizeTrigger);
        BossExplosionObject.transform.position = p;

        // Every frame sprite is recoloured each time, since the shared object may still hold the
        // colour of an earlier explosion.
        for(int i = 0;i < BossExplosionModel.HEXFrames.Length;i++)
        {
            BossExplosionModel.HEXFrames[i].GetComponent<tk2dSprite>().SetSprite(ColorSprite);
        }

        // Cleared before the wait coroutine starts so it does not see the flag left true by a
        // previous explosion.
        BossExplosionEnd = false;
        BossExplosionTrigger.AnimationFinish += ()=>
        { 
            BossExplosionEnd = true; 
        };

        StartCoroutine(BossExplosionWaitCoroutine());
    }

    private IEnumerator BossExplosionWaitCoroutine()
    {
        while(!BossExplosionEnd)
        {
            yield return 0;
        }

        BossExplosionObject.SetActive(false);
    }

    //自機攻撃表記
    public void SetPlayerDamageCountViewPoint( Vector2 pos )
    {
        PlayerDamagePosition = pos;
    }

    /// <summary>
    /// While a display is running the hit is added and the animation retriggered, so hits of 30 and
    /// 20 show 50. When idle, a new display starts with the total reset to this hit alone.
    /// </summary>
    public void CreatePlayerDamegeCount( int damage )
    {
        PlayerDamageDisp += damage;

        if (!PlayerDamegeEnd)
        {
            PlayerDamageAnima.SetTrigger(PlayerDamageCountModel.TriggerNames[PlayerDamageCountModel.HitAnimaNum]);
            PlayerDamageCountModel.DamageTextMesh.text = PlayerDamageDisp.ToString();
        }
        else
        {
            PlayerDamegeEnd = false;
            PlayerDamageDisp = damage;
            StartCoroutine(PlayerDamegeCountCoroutine(PlayerDamagePosition, damage));
        }
    }

    /// <summary>
    /// Activates and positions the counter, shows the current total, then waits for the animation's
    /// end flag.
    /// </summary>
    private IEnumerator PlayerDamegeCountCoroutine( Vector2 pos , int damage )
    {
        PlayerDamageCount.SetActive(true);
        PlayerDamageAnima.SetTrigger(PlayerDamageCountModel.TriggerNames[PlayerDamageCountModel.HitAnimaNum]);
        PlayerDamageCountModel.DamageTextMesh.text = PlayerDamageDisp.ToString();

        Vector3 p = PlayerDamageCount.transform.position;
        p.x = pos.x;
        p.y = pos.y;
        p.z = AbstractManager<DepthManager>.GetInstance().PlayerDamegeCountDepth;
        PlayerDamageCount.transform.position = p;

        while( !PlayerDamegeEnd )
        {
            yield return 0;
        }
        // One more frame is waited after the end flag before the counter is hidden and the total
        // is reset, unless a new display has started during that frame.
        yield return 0;

        if (!PlayerDamegeEnd)
        {
            yield break;
        }

        PlayerDamageCount.SetActive(false);
        PlayerDamageDisp = 0;
    }

    private void PlayerDamegeCountEnd()
    {
        PlayerDamegeEnd = true;
    }


    /// <summary>
    /// Passes straight to the single FutureComboEffectStatus created at load.
    /// </summary>
    public void CreateFutureCombo( int comboCount , Vector3 pos )
    {
        PlayerFutureComboEffect.Enable(comboCount, pos);
    }

    public void DisableFutureCombo()
    {
        if( PlayerFutureComboEffect.ComboEnable )
        {
            PlayerFutureComboEffect.Disable();
        }
    }



    /// <summary>
    /// Final value of the last main future-damage animation that ran to completion; stopped
    /// animations and DisableFutureDamege leave it unchanged.
    /// </summary>
    public int LastFutureDamege { get; private set; }

    /// <summary>
    /// Any running animation is stopped first, so the new one starts from whatever NowDamege had
    /// reached. The finish handler clears the stored handle.
    /// </summary>
    public void CreateFutureDamege(int Damege, Vector3 pos, int attri, float Frame = 20, float jumpY = 0.4f)
    {
        if(FutureDamegeCoroutine != null)
        {
            StopCoroutine(FutureDamegeCoroutine);
        }

        FutureDamegeCoroutine = StartCoroutine(CreateFutureDamegeCoroutine(Damege, pos, attri, Frame, jumpY,
            () =>
            {
                FutureDamegeCoroutine = null;

            }));
    }

    /// <summary>
    /// Interpolates linearly over Frame frames while the number jumps along half a sine wave.
    /// Example: NowDamege 100, LastDamege 300, Frame 20 give a step of 10; at i = 10 it shows 200
    /// raised by the full jumpY. i advances by the world frame-rate scale, so 0.5 takes 40 updates.
    /// The exact target is then shown at the starting height.
    /// </summary>
    private IEnumerator CreateFutureDamegeCoroutine(int LastDamege, Vector3 pos, int attri, float Frame, float jumpY,
        Handler Finish)
    {

        float Damege = NowDamege;
        // The int difference is divided by the float Frame, so the step is fractional, and the
        // shown value is truncated each frame.
        float AddDamege = (LastDamege - NowDamege) / Frame;
        float initPosY = pos.y;
        float rad = 0;
        float addrad = Mathf.PI / Frame;


        for ( float i = 0;i < Frame;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale() )
        {

            NowDamege = (int)( Damege + AddDamege * i );
            rad = addrad * i;
            pos.y = initPosY + jumpY * Mathf.Sin(rad);

            FutureDamgeCount_Main.EnableCount_Combo(NowDamege, pos, attri);


            
            yield return 0;

        }

        pos.y = initPosY;
        FutureDamgeCount_Main.EnableCount_Combo(LastDamege, pos, attri);
        
        NowDamege = LastDamege;
        LastFutureDamege = LastDamege;

        Finish();
    }



    /// <summary>
    /// 未来予知サポート用のダメージ処理
    /// </summary>
    public void CreateFutureSupportDamege(BufferDirectionSupporterInfo[] Infos ,float Frame = 8, float jumpY = 0.2f)
    {

        // Each UnitID indexes the six support lists directly, so it must lie in 0 to 5; a running
        // animation for that supporter is stopped and replaced, while other supporters' animations
        // keep running.
        for(int i = 0;i < Infos.Length;i++)
        {

            int num = Infos[i].UnitID;
            int LastDamege = Infos[i].RisingValue;

            if( FutureSupportDamegeCoroutine[num] != null)
            {
                StopCoroutine(FutureSupportDamegeCoroutine[num]);
            }

            // The handler receives the index back, so the slot cleared is the one this animation
            // owned.
            FutureSupportDamegeCoroutine[num] = StartCoroutine(CreateFutureSupportDamegeCoroutine(LastDamege, num, Frame, jumpY,
            (n) =>
            {
                FutureSupportDamegeCoroutine[n] = null;

            }));

        }
    }


    /// <summary>
    /// Same interpolation as CreateFutureDamegeCoroutine, per supporter; the counter uses the
    /// supporter monster's position read once at the start and its main attribute.
    /// </summary>
    private IEnumerator CreateFutureSupportDamegeCoroutine(int LastDamege, int num, float Frame, float jumpY,
        HandlerINT Finish)
    {

        StagePlayerMonsterManager.MonsterStatus status = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonsterByUnitID(num);

        Vector3 pos = status.Object.transform.position;

        float Damege = SupportNowDameges[num];
        float AddDamege = (LastDamege - SupportNowDameges[num]) / Frame;
        float initPosY = pos.y;
        float rad = 0;
        float addrad = Mathf.PI / Frame;
        int Attri = status.mainParam.attr;


        for (float i = 0; i < Frame; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale())
        {

            SupportNowDameges[num] = (int)(Damege + AddDamege * i);
            rad = addrad * i;
            pos.y = initPosY + jumpY * Mathf.Sin(rad);

            FutureDamgeCount_Support[num].EnableCount_Combo(SupportNowDameges[num], pos, Attri);
            yield return 0;
        }

        pos.y = initPosY;
        FutureDamgeCount_Support[num].EnableCount_Combo(LastDamege, pos, Attri);

        SupportNowDameges[num] = LastDamege;


        Finish(num);
    }

    /// <summary>
    /// Stops the main animation, resets NowDamege so the next count starts from 0, and hides the
    /// counter.
    /// </summary>
    public void DisableFutureDamege()
    {
        if( FutureDamegeCoroutine != null)
        {
            StopCoroutine(FutureDamegeCoroutine);
        }

        FutureDamegeCoroutine = null;
        NowDamege= 0;

        FutureDamgeCount_Main.DisableCount();
    }

    /// <summary>
    /// Does the same for every support counter, walking the aligned lists by index.
    /// </summary>
    public void DisableFutureSupportDamege()
    {

        for(int i = 0;i < FutureDamgeCount_Support.Count;i++)
        {

            if (FutureSupportDamegeCoroutine[i] != null)
            {
                StopCoroutine(FutureSupportDamegeCoroutine[i]);
            }
            
            FutureSupportDamegeCoroutine[i] = null;
            SupportNowDameges[i] = 0;

            FutureDamgeCount_Support[i].DisableCount();

        }
    }


    //---

    public enum AttackEffectType
    {
        /// <summary>
        /// Values of CreateAttackEffect's type argument; in SlashCoroutine Blow selects the Dageki
        /// list and Assault the Totugeki list.
        /// </summary>
        Slash = 0,
        Assault = 1,
        Blow = 2,
    }
}
