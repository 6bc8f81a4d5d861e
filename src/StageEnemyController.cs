/*
 * Keeps the stage's enemy objects for every wave. SetEnemy loads each enemy's graphic
 * asynchronously and adds it to the shared Enemys list once its frames load. BornEnemy starts a
 * wave: that wave's enemies are shown, registered with WavEnemyManager and played through a
 * slide-in effect. Its Finish handler runs only after every registration and every effect has
 * reported back. ExportEnemys and ImportEnemy turn per-enemy battle state into
 * ExportEnemyStatusInfo records and back, with NowWave deciding which enemies count as current.
 * Taps on an enemy's hit points become ButtonManager button types and go out through
 * EnemyDownEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageEnemyController : MonoBehaviour {

    public GameObject MonsterAnchor;
    public GameObject JumpLayerObject;

    /// <summary>
    /// Highest wave number among loaded enemies; it stays 0 until SetLastWave runs.
    /// </summary>
    public int LastWave {
        get { return lastWave; }
    }

    private Camera viewCamera;
    private int lastWave = 0;
    /// <summary>
    /// Loaded enemies in the order their frames finished loading; the methods below search it
    /// linearly and filter it by Info.Wave.
    /// </summary>
    private List<StageEnemyStatus> Enemys;
    private List<int> StoneBreakList;
    /// <summary>
    /// Raised with a ButtonManager button type cast to int first and the tapped enemy's ID second.
    /// </summary>
    public HandlerINTINT EnemyDownEvent;
    /// <summary>
    /// Wave treated as current by export, liveness and color checks; BornCoroutine and ImportEnemy
    /// set it, and it is 0 before either runs.
    /// </summary>
    private int NowWave;

    void Awake(){
        // Runs in Awake so the lists and the ButtonManager subscription exist before any SetEnemy
        // call made after Awake.
        Initialize ();
    }

    public void SetViewCamera(Camera camera){
        viewCamera = camera;
    }

    private void Initialize(){
        Enemys = new List<StageEnemyStatus> ();
        StoneBreakList = new List<int> ();
        // The ButtonManager instance must already be obtainable when this object wakes, because
        // its handler receives every enemy tap.
        EnemyDownEvent += AbstractManager<ButtonManager>.GetInstance ().ButtonHandler;
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Calls SetDisableAddColor on each current-wave enemy that WavEnemyManager does not report as
    /// dead.
    /// </summary>
    public void AllDisableAddColor(){
        for(int i=0;i<Enemys.Count;i++){
            if (Enemys [i].Info.Wave == NowWave && !AbstractManager<WavEnemyManager>.GetInstance ().IsEnemyDead (Enemys [i].EnemyID)) {
                Enemys [i].SetDisableAddColor ();
            }
        }
    }

    /// <summary>
    /// The enemy joins Enemys only after both the asset load and the FrameLoad callback finish, so
    /// SetLastWave, BornEnemy and the export methods see it only from then on.
    /// </summary>
    public void SetEnemy(EnemyInfo status){
        AbstractManager<AssetsLoadManager>.GetInstance ().AddLoad (status.MonsterGraphicID,
            (GameObject a) => {
                // The third argument is the number of enemies already listed when the asset
                // arrives.
                StageEnemyStatus Enemy_s = new StageEnemyStatus (a, status,Enemys.Count);
                Enemy_s.FrameLoad (viewCamera,()=>{
                    // The tap handler is attached before the enemy is listed, so its taps route
                    // through ButtonDownEvent.
                    Enemy_s.ButtonDownHandler += ButtonDownEvent;
                    Enemys.Add (Enemy_s);
                });

                // Anchoring and initial placement run after FrameLoad is called, whether or not
                // its callback has fired yet.
                Enemy_s.SetAnchor(MonsterAnchor,JumpLayerObject);
                Enemy_s.SetInitPosition();
        });
    }

    /// <summary>
    /// Takes the highest Info.Wave across loaded enemies, e.g. waves 1, 3, 2 give 3; with no
    /// enemies loaded the result is 0, so call it after all SetEnemy loads have completed.
    /// </summary>
    public void SetLastWave(){
        int Wave = 0;
        for(int i=0;i<Enemys.Count;i++){
            if(Enemys[i].Info.Wave > Wave){
                Wave = Enemys [i].Info.Wave;
            }
        }
        lastWave = Wave;
    }

    /// <summary>
    /// Point selects the hit collider: 0 to 6 map to Stage_Enemy_Collider1 to 7, and any other
    /// value keeps the Collider1 default.
    /// </summary>
    private void ButtonDownEvent(int ID,int Point){
        if(EnemyDownEvent != null){
            ButtonManager.ButtonType buttonType = ButtonManager.ButtonType.Stage_Enemy_Collider1;
            switch(Point){
                case 0:
                    buttonType = ButtonManager.ButtonType.Stage_Enemy_Collider1;
                    break;
                case 1:
                    buttonType = ButtonManager.ButtonType.Stage_Enemy_Collider2;
                    break;
                case 2:
                    buttonType = ButtonManager.ButtonType.Stage_Enemy_Collider3;
                    break;
                case 3:
                    buttonType = ButtonManager.ButtonType.Stage_Enemy_Collider4;
                    break;
                case 4:
                    buttonType = ButtonManager.ButtonType.Stage_Enemy_Collider5;
                    break;
                case 5:
                    buttonType = ButtonManager.ButtonType.Stage_Enemy_Collider6;
                    break;
                case 6:
                    buttonType = ButtonManager.ButtonType.Stage_Enemy_Collider7;
                    break;
            }
            // For example, Point 2 on enemy 5 sends (Stage_Enemy_Collider3, 5).
            EnemyDownEvent(((int)buttonType),ID);
        }
    }

    /// <summary>
    /// Returns false and starts nothing when no loaded enemy belongs to Wave, so Finish is never
    /// called in that case; otherwise Finish runs when BornCoroutine completes.
    /// </summary>
    public bool BornEnemy(int Wave,Handler Finish){
        bool firstwork = false;
        for(int i=0;i<Enemys.Count;i++){
            if(Enemys [i].Info.Wave == Wave){
                firstwork = true;
                break;
            }
        }
        if (firstwork) {
            StartCoroutine (BornCoroutine (Wave,Finish));
        }
        return firstwork;
    }

    /// <summary>
    /// Snapshots every loaded enemy in list order; enemies outside NowWave keep their stored lane
    /// and line, with Turn and HP 0 and DieFlg false.
    /// </summary>
    public ExportEnemyStatusInfo[] ExportEnemys(){
        List<ExportEnemyStatusInfo> retList = new List<ExportEnemyStatusInfo> ();
        for(int i=0;i< Enemys.Count;i++){
            ExportEnemyStatusInfo eattr = new ExportEnemyStatusInfo ();
            eattr.EnemyID = Enemys [i].EnemyID;
            eattr.Lane = Enemys [i].NowLane;
            eattr.Line = Enemys [i].NowLine;
            eattr.Turn = 0;
            eattr.HP = 0;
            eattr.DieFlg = false;

            // Only current-wave enemies carry live state taken from WavEnemyManager.
            if (Enemys [i].Info.Wave == NowWave) {
                WavEnemyManager.EnemyStatus metat = AbstractManager<WavEnemyManager>.GetInstance ().GetEnemyStatus(eattr.EnemyID);
                if (metat != null) {
                    // Remaining HP is NowHP minus the total pending damage: 100 - 30 exports HP
                    // 70, while 100 - 120 marks the enemy dead and leaves HP at 0.
                    if (Enemys [i].NowHP - metat.CalcTotalDamage () <= 0) {
                        eattr.DieFlg = true;
                    } else {
                        // A turn counter of 0 or less is exported as the enemy's full action turn
                        // count instead.
                        if (metat.actionTurnLeft > 0) {
                            eattr.Turn = metat.actionTurnLeft;
                        } else {
                            eattr.Turn = metat.GetActionTurnMax ();
                        }
                        eattr.HP = Enemys [i].NowHP - metat.CalcTotalDamage ();
                        // The WavEnemyManager lane and line replace the stored values set above.
                        eattr.Lane = metat.La;
                        eattr.Line = metat.Li;
                        // Weak points and health statuses are copied element by element into new
                        // arrays for the record.
                        List<MonsterDefineManager.WeakPointPos> wplist = new List<MonsterDefineManager.WeakPointPos> ();
                        for (int l = 0; l < metat.weakPoints.Count; l++) {
                            wplist.Add (metat.weakPoints [l]);
                        }
                        eattr.weakPointList = wplist.ToArray ();
                        eattr.AtWaveStart = metat.bAtWaveStart;
                        eattr.AtOnce = metat.bAtOnce;
                        // The AI program counter, exit flag and both counters are copied so
                        // ImportEnemy can write them back into the enemy's AI state.
                        eattr.ai_pc = metat.m_ai_program.ai_work_e.ai_pc;
                        eattr.ai_exit_flag = metat.m_ai_program.ai_work_e.ai_exit_flag;
                        eattr.ai_counter_a = metat.m_ai_program.ai_work_e.ai_counter_a;
                        eattr.ai_counter_b = metat.m_ai_program.ai_work_e.ai_counter_b;
						eattr.emai_ptrn = metat.emai.ptrn;

                        List<ExportEnemyHealthStatusInfo> retHealthList = new List<ExportEnemyHealthStatusInfo> ();
                        int healthCnt = metat.healthStatusData.Length;
                        for (int h = 0; h < healthCnt; ++h) {
                            WavEnemyManager.HealthStatusInfo healthStatus = metat.healthStatusData [h];
                            ExportEnemyHealthStatusInfo exportEnemyHealthStatus = new ExportEnemyHealthStatusInfo ();
                            exportEnemyHealthStatus.m_kind = healthStatus.m_kind;
                            exportEnemyHealthStatus.m_iVal = healthStatus.m_iVal;
                            exportEnemyHealthStatus.m_fVal = healthStatus.m_fVal;
                            exportEnemyHealthStatus.m_turnCount = healthStatus.m_turnCount;
                            exportEnemyHealthStatus.m_iconAttr = healthStatus.m_iconAttr;
                            exportEnemyHealthStatus.m_ttKind = healthStatus.m_turnTimeKind;
                            retHealthList.Add (exportEnemyHealthStatus);
                        }
                        eattr.healthStatusData = retHealthList.ToArray ();
                    }
                } else {
                    // A current-wave enemy without a WavEnemyManager status is exported as dead.
                    eattr.DieFlg = true;
                }
            }

            retList.Add (eattr);
        }

        return retList.ToArray ();
    }

    /// <summary>
    /// Every enemy whose ID appears in the export gets its HP and line and lane back; enemies
    /// absent from ExEnemyInfos are left as they are.
    /// </summary>
    public void ImportEnemy(int Wave,ExportEnemyStatusInfo[] ExEnemyInfos,bool LastAttack){
        NowWave = Wave;

        Dictionary<int,bool> loop1 = new Dictionary<int, bool> ();
        Dictionary<int,ExportEnemyStatusInfo> ExEnemyMap = new Dictionary<int, ExportEnemyStatusInfo> ();
        for(int i=0;i<ExEnemyInfos.Length;i++){
            // Dictionary.Add throws ArgumentException if two records share an EnemyID.
            ExEnemyMap.Add (ExEnemyInfos [i].EnemyID, ExEnemyInfos [i]);
        }

        for(int i=0;i<Enemys.Count;i++){
            int enemyID = Enemys [i].EnemyID;
            if (ExEnemyMap.ContainsKey (enemyID)) {
                Enemys [i].SetHP (ExEnemyMap [enemyID].HP);
                Enemys [i].SetLineLanePosition (ExEnemyMap[enemyID].Line,ExEnemyMap[enemyID].Lane);
                // Only current-wave enemies that are alive, have nonzero HP and are not in a
                // LastAttack import are re-registered; the rest keep their present active state.
                if (Enemys [i].Info.Wave == Wave && !ExEnemyMap [enemyID].DieFlg && !LastAttack && ExEnemyMap[enemyID].HP != 0){
                    Enemys [i].SetActive (true);
                    loop1.Add (i, true);
                    SetEnemyMap (Enemys[i].Info);
                    // Registered with true here, where BornCoroutine passes false, and no born
                    // effect is played.
                    AbstractManager<WavEnemyManager>.GetInstance().SetWavEnemy(true,Enemys [i], i,(int id)=>{ loop1[id] = false;});
                    AbstractManager<WavEnemyManager>.GetInstance().SetEnemyOnMap(enemyID,ExEnemyMap[enemyID].Line , ExEnemyMap[enemyID].Lane);

                    // Looked up after SetWavEnemy and SetEnemyOnMap, whose registration this
                    // status relies on.
                    WavEnemyManager.EnemyStatus me = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(ExEnemyMap[enemyID].EnemyID);
                    // The turn count is written to both the status and its controller so the two
                    // agree.
                    me.actionTurnLeft = ExEnemyMap[enemyID].Turn;
                    me.Controller.SetTurnLeft(ExEnemyMap[enemyID].Turn);
                    me.AddHP(0);
                    // Weak points are appended to the status's existing list, and each one is also
                    // passed to its controller.
                    for(int l=0;l<ExEnemyMap[enemyID].weakPointList.Length;l++){
                        me.weakPoints.Add(ExEnemyMap[enemyID].weakPointList[l]);
                        me.Controller.SetWeakPoint (ExEnemyMap [enemyID].weakPointList [l]);
                    }
                    me.bAtWaveStart = ExEnemyMap [enemyID].AtWaveStart;
                    me.bAtOnce = ExEnemyMap [enemyID].AtOnce;
                    me.m_ai_program.ai_work_e.ai_pc = ExEnemyMap [enemyID].ai_pc;
                    me.m_ai_program.ai_work_e.ai_exit_flag = ExEnemyMap [enemyID].ai_exit_flag;
                    me.m_ai_program.ai_work_e.ai_counter_a = ExEnemyMap [enemyID].ai_counter_a;
                    me.m_ai_program.ai_work_e.ai_counter_b = ExEnemyMap [enemyID].ai_counter_b;
					me.emai.ptrn = ExEnemyMap [enemyID].emai_ptrn;

                    List<WavEnemyManager.HealthStatusInfo> retHealthList = new List<WavEnemyManager.HealthStatusInfo> ();

                    int healthCnt = ExEnemyMap[enemyID].healthStatusData.Length;
                    for (int h = 0; h < healthCnt; ++h) {
                        ExportEnemyHealthStatusInfo healthStatus = ExEnemyMap[enemyID].healthStatusData [h];
                        WavEnemyManager.HealthStatusInfo exportEnemyHealthStatus = new WavEnemyManager.HealthStatusInfo ();
                        exportEnemyHealthStatus.m_kind = healthStatus.m_kind;
                        exportEnemyHealthStatus.m_iVal = healthStatus.m_iVal;
                        exportEnemyHealthStatus.m_fVal = healthStatus.m_fVal;
                        exportEnemyHealthStatus.m_turnCount = healthStatus.m_turnCount;
                        exportEnemyHealthStatus.m_iconAttr = healthStatus.m_iconAttr;
                        exportEnemyHealthStatus.m_turnTimeKind = healthStatus.m_ttKind;
                        retHealthList.Add (exportEnemyHealthStatus);
                    }
                    me.healthStatusData = retHealthList.ToArray ();
                    // Icons are shown only for statuses with a nonzero turn count; a status with
                    // m_turnCount 0 is restored but not displayed.
                    for(int h=0;h<healthCnt;++h){
                        WavEnemyManager.HealthStatusInfo healchStatus = me.healthStatusData [h];
                        if (healchStatus.m_turnCount != 0) {
                            me.HealthStatusViewIcon (healchStatus.m_kind, true, healchStatus.m_iconAttr);
                        }
                    }
                }
            }
        }
    }

    IEnumerator BornCoroutine(int Wave,Handler Finish){
        NowWave = Wave;

        // loop1 and loop2 are keyed by list index and start true; each callback clears the entry
        // for the id it receives.
        Dictionary<int,bool> loop1 = new Dictionary<int, bool> ();
        for (int i = 0; i < Enemys.Count; i++) {
            if (Enemys [i].Info.Wave == Wave) {
                Enemys [i].SetActive (true);
                loop1.Add (i, true);
                SetEnemyMap (Enemys[i].Info);
                // false marks a fresh wave registration, as opposed to the true that ImportEnemy
                // passes.
                AbstractManager<WavEnemyManager>.GetInstance().SetWavEnemy(false,Enemys [i], i,(int id)=>{ loop1[id] = false;});
            }
        }

        Dictionary<int,bool> loop2 = new Dictionary<int, bool> ();
        // The second pass starts the born effect for each wave enemy and hides every enemy of
        // other waves.
        for(int i=0;i<Enemys.Count;i++){
            if(Enemys [i].Info.Wave == Wave){
                Enemys [i].SetActive (true);
                loop2.Add (i, true);
                StartCoroutine (BornStartUpEnemy (0, i, Enemys [i], (int id)=>{ loop2[id] = false;}));
            }else{
                Enemys [i].SetActive (false);
            }
        }

        // Waits one frame before the first poll.
        yield return 0;

        // Polls once per frame until every SetWavEnemy callback has cleared its flag; BornEnemy
        // never starts this coroutine for an empty wave.
        while(true){
            bool allloop = false;
            var keys = loop1.Keys;
            foreach(int key in keys){
                if(loop1[key]){
                    allloop = true;
                    break;
                }
            }

            if(!allloop){
                break;
            }
            yield return 0;
        }

        // Then waits the same way for every born effect, so Finish runs only after both loops
        // exit.
        while(true){
            bool allloop = false;
            var keys = loop2.Keys;
            foreach(int key in keys){
                if(loop2[key]){
                    allloop = true;
                    break;
                }
            }

            if(!allloop){
                break;
            }
            yield return 0;
        }

        Finish ();
    }

    /// <summary>
    /// Type 0 plays the slide-in over 80 frames scaled by DesignationFrameMul; any other type
    /// reports done at once. Finish always receives id back, which BornCoroutine uses as its loop2
    /// key.
    /// </summary>
    IEnumerator BornStartUpEnemy(int type,int id,StageEnemyStatus enemy,HandlerINT Finish){
        bool loop = true;
        switch(type){
            case 0:
                StartCoroutine (BornStartUpEnemyEffectOne (80.0f*AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(), enemy, () => {
                    loop = false;
                }));
                break;
            default:
                loop = false;
                break;
        }

        while(loop){
            yield return 0;
        }

        Finish (id);
    }

    /// <summary>
    /// Slides the enemy in two phases: shrunk to two thirds on x and y, it moves +16 on x, from 8
    /// left of its position to 8 right. Then, at full size, it moves 8 back to where it started.
    /// </summary>
    IEnumerator BornStartUpEnemyEffectOne(float AllFrameRate,StageEnemyStatus enemy,Handler Finish){
        Vector3 EndPos = enemy.Position;

        Vector3 NowPos = enemy.Position;
        Vector3 Length = new Vector3 (16, 0, 0);
        Vector3 NowPosLength = new Vector3 (8, 0, 0);
        // Subtracting (-8,0,0) gives the point 8 to the right of the start, where phase one ends.
        Vector3 FirstEndPos = NowPos - new Vector3 (-8, 0, 0);

        // Phase one takes two thirds of the frames, e.g. 80 gives about 53.3 for phase one and
        // 26.7 for phase two.
        float BornFrame1 = AllFrameRate / 1.5f;
        float BornFrame2 = AllFrameRate - BornFrame1;

        Vector3 InitSize;
        Vector3 NowSize;

        InitSize = enemy.AllScale;

        NowSize = InitSize;
        NowSize.x /= 1.5f;
        NowSize.y /= 1.5f;

        enemy.SetAllScale (NowSize);

        BornFrame1 = (BornFrame1 / Application.targetFrameRate) * Application.targetFrameRate;
        BornFrame2 = (BornFrame2 / Application.targetFrameRate) * Application.targetFrameRate;

        // Step per frame, e.g. 16 / 53.3 is about 0.3 units.
        Vector3 Speed = Length / BornFrame1;
        NowPos = NowPos - NowPosLength;
        // The counter and the step both advance by the world frame-rate scale, so the distance
        // covered is the same while a scale of 2 finishes in about half as many frames.
        for(float i=0f;i<BornFrame1;i+=AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
            NowPos += Speed*AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
            enemy.SetPosition (NowPos,false);
            yield return 0;
        }

        // Phase one ends pinned at 8 right of the start, with the original scale restored.
        enemy.SetPosition (FirstEndPos,false);
        enemy.SetAllScale (InitSize);
        Length = new Vector3 (-8, 0, 0);
        Speed = Length / BornFrame2;
        for(float i=0f;i<BornFrame2;i+=AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
            NowPos += Speed*AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
            enemy.SetPosition (NowPos,false);
            yield return 0;
        }

        // The final set pins the enemy to its starting position regardless of rounding in the
        // stepped movement.
        enemy.SetPosition (EndPos,false);
        Finish ();
    }

    public void SetAllEnemyDisable(){
        for(int i=0;i<Enemys.Count;i++){
            Enemys[i].SetActive (false);
        }
    }

    /// <summary>
    /// Marks the enemy's line, lane and size on the drop grid with the Enemy color.
    /// </summary>
    public void SetEnemyMap(EnemyInfo info){
        AbstractManager<StageDropManager>.GetInstance ().SetEnemyMap(info.Line, info.Lane, info.Size, DropFactory.DropColor.Enemy);
    }

    /// <summary>
    /// Linear search returning the first enemy with the ID, or null when none matches.
    /// </summary>
    public StageEnemyStatus GetEnemyStatus(int ID){
        StageEnemyStatus e = null;
        for(int i=0;i<Enemys.Count;i++){
            if(Enemys[i].EnemyID == ID){
                e = Enemys [i];
                break;
            }
        }

        return e;
    }

    public void AllEnemyAnimationStop(){
        for(int i=0;i<Enemys.Count;i++){
            Enemys [i].AnimationStop ();
        }
    }

    public void AllEnemyAnimationStopClear(){
        for(int i=0;i<Enemys.Count;i++){
            Enemys [i].AnimationStopClear ();
        }
    }

    /// <summary>
    /// Uses the same filter as AllDisableAddColor: current wave and not dead according to
    /// WavEnemyManager.
    /// </summary>
    public int[] GetLiveEnemyID(){
        List<int> enemyIDs = new List<int> ();
        for (int i = 0; i < Enemys.Count; i++) {
            if (Enemys [i].Info.Wave == NowWave && !AbstractManager<WavEnemyManager>.GetInstance ().IsEnemyDead(Enemys[i].EnemyID)) {
                enemyIDs.Add(Enemys [i].EnemyID);
            }
        }
        return enemyIDs.ToArray();
    }
}
