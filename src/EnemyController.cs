/*
 * Drives the on-screen state of one enemy unit on a hex board: the frame, decoration and HP bar
 * sprites chosen by attribute, a two-digit turn counter, weak-point markers, cycling status icons,
 * and frame-stepped coroutines for the aura, move smoke, appear, attack flash and poison squash
 * animations. Effect objects are requested from StageEffectFactory through a callback; each
 * coroutine polls every frame until the callback has stored the object, then parents it under this
 * transform. Awake prepares the weak-point dictionary and the icon list and starts the
 * icon-cycling loop. StartupEnemyMonster must run before SetHP and before the color-based
 * animations, because it captures the full HP bar width and assigns sprite. Methods that take a
 * Handler call it when their animation ends, so callers can chain steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyController : MonoBehaviour {
    public int ThisID { get; private set; }
    /// <summary>
    /// Board cell of the unit. It is cast to int with y as the first index and x as the second in
    /// ErasePos and GenerateWeakPointCoroutine. MovePos changes it without touching the transform.
    /// </summary>
    public Vector2 ThisPos { get; private set; }

    /// <summary>
    /// Assigned from UnitMonster on first use by StartupEnemyMonster or ChengeEnemyGraphic.
    /// SetColor and the attack start point read it, so one of those two must have run first.
    /// </summary>
    private tk2dSprite sprite;
    int ThisName;
	public BoxCollider thisCollider1, thisCollider2;	// 消滅判定
	public BoxCollider[] ColliderEx;

    /// <summary>
    /// Its x scale at startup is taken as the full-HP width, and SetHP scales from that.
    /// </summary>
    public tk2dSprite HPDot;
    public GameObject HPBarRoot;

    // 残りターン数
    public tk2dSprite ALCount10, ALCount01;

	// 絵
	public tk2dSprite UnitMonster;
	/// <summary>
	/// SetAttribute gives every element the same attribute frame sprite.
	/// </summary>
	public tk2dSprite[] UnitFrame;
	public tk2dSprite UnitDeco;

    /// <summary>
    /// Provides per-attribute sprite name tables indexed by attr. Disabling its GameObject hides
    /// the monster picture.
    /// </summary>
    public FrameModel Model;	// 絵
    GameObject m_AlwaysEffect;	// 常時赤いオーラのアレ
    GameObject m_BrowUpEffect;	// 召喚時の緑枠エフェクト
    GameObject m_MoveEffect1;	// 移動エフェクト
    GameObject m_MoveEffect2;	// 移動エフェクト
    /// <summary>
    /// Paused and resumed by AnimationStop and AnimationStopClear. It is assigned only when the
    /// aura is created, so it stays null while effects are disabled.
    /// </summary>
    ParticleSystem m_MoveParticle;	// アニメーションストップ用

    /// <summary>
    /// Indexed by a single decimal digit 0–9. SetTurnLeft looks up each digit of the remaining turn
    /// count here.
    /// </summary>
    string[] ALNumSpriteNames = { 
        "Main_Enemy_ac0", "Main_Enemy_ac1", "Main_Enemy_ac2", "Main_Enemy_ac3", "Main_Enemy_ac4",
        "Main_Enemy_ac5", "Main_Enemy_ac6", "Main_Enemy_ac7", "Main_Enemy_ac8", "Main_Enemy_ac9"
    };
	
	/// <summary>
	/// Used by SetPoisonCount, which clamps its index to at most 9 so it stays inside these ten
	/// entries.
	/// </summary>
	string[] EnemyUnitParalyzeNumSpriteNames = new string[]
	{
		"Main_0",
		"Main_1",
		"Main_2",
		"Main_3",
		"Main_4",
		"Main_5",
		"Main_6",
		"Main_7",
		"Main_8",
		"Main_9",
	};

    /// <summary>
    /// Holds one marker object per weak-point position. A position must be cleared before it is set
    /// again, because Dictionary.Add throws on a key that is already present.
    /// </summary>
    Dictionary<MonsterDefineManager.WeakPointPos, GameObject> m_WeakPointMarks;

    // TurnLeft分
    int ALCountN;


    /// <summary>
    /// Runs before Start and before any outside call, so the dictionary and the icon list exist by
    /// the time other methods use them. The icon-cycling coroutine starts here and idles until two
    /// or more icons exist.
    /// </summary>
    void Awake() {
        m_WeakPointMarks = new Dictionary<MonsterDefineManager.WeakPointPos, GameObject>();

        SkillIconsInit();
    }

    /// <summary>
    /// Starts the per-frame recoloring of the turn digits, which reads ALCountN for as long as the
    /// object lives.
    /// </summary>
    void Start() {
        StartTurnLeftAnim();
    }

    void Update() {

    }

    /// <summary>
    /// Destroys any remaining icon objects first. Setting the icon list to null also meets the exit
    /// condition of _DisplaySkillIconsCoroutine's loop.
    /// </summary>
    void OnDestroy() {

        SkillIconsFinal();

        m_WeakPointMarks = null;
        sprite = null;
    }

    float HPMaxScale;
    MonsterSizeDefine.MonsterSize ThisSize;

    /// <summary>
    /// Finish is not called directly. It is handed to the aura coroutine, which calls it only after
    /// both the aura and the summon frame exist, possibly several frames later.
    /// </summary>
    public void StartupEnemyMonster(int attr, MonsterSizeDefine.MonsterSize size, int ID, Handler Finish) {
        if (sprite == null) {
            sprite = this.UnitMonster;
        }
        // This must be read while the bar is still at full width, which means before any SetHP
        // call, because later ratios multiply this value.
        HPMaxScale = HPDot.scale.x;
        
        SetAttribute(attr);
        SetAlwaysEffect(size, attr, Finish);
    }

    public void SetDisableMonsterSprite() {
        this.Model.gameObject.SetActive(false);
    }

    /// <summary>
    /// Name is passed straight to SetSprite as a sprite id.
    /// </summary>
    void ChengeEnemyGraphic(int Name) {
        if (sprite == null) {
            sprite = this.UnitMonster;
        }
        sprite.SetSprite(Name);
    }

    /// <summary>
    /// attr indexes three parallel tables on Model, so each table needs an entry at that index.
    /// </summary>
    public void SetAttribute(int attr) {
        for (int i = 0; i < this.UnitFrame.Length; ++i) {
            this.UnitFrame[i].SetSprite(Model.FrameGraphicName[attr]);
        }
        this.UnitDeco.SetSprite(Model.UnitElementName[attr]);
        this.HPDot.SetSprite(Model.HPBarGraphicName[attr]);
    }

    public void SetAlwaysEffect(MonsterSizeDefine.MonsterSize eSize, int attr, Handler Finish) {
        StartCoroutine(AlwaysEffectCoroutine(eSize, attr, Finish));

    }

    /// <summary>
    /// Has two phases, and each is skipped when its object already exists, so a repeated call
    /// reuses the effects and only calls Finish. The aura is created only when effects are enabled.
    /// The summon frame is created either way.
    /// </summary>
    IEnumerator AlwaysEffectCoroutine(MonsterSizeDefine.MonsterSize eSize, int attr, Handler Finish) {

        // 常時オーラ
        if (this.m_AlwaysEffect == null && NewGameManager.GetInstance().EffectEnabled) {
            GameObject go = null;

            // 指定したオーラを生成
            StageEffectFactory.GetInstance().CreateEffect(
                MonsterSizeDefine.KegareTypes[(int)eSize],
                (obj) => {
                    go = obj;
                }
            );
            // CreateEffect hands the object over through the callback, possibly on a later frame,
            // so this loop polls once per frame. If the callback never delivers an object, the
            // coroutine does not continue and Finish is not called.
            while (go == null) { yield return 0; }

            // For the normal aura type the ParticleSystem sits on the first child; for the other
            // types it sits on the root.
            if (MonsterSizeDefine.KegareTypes[(int)eSize] == StageEffectFactory.EffectName.EnemyNormalKegare)
            {
                m_MoveParticle = go.transform.GetChild(0).GetComponent<ParticleSystem>();
            }
            else
            {
                m_MoveParticle = go.GetComponent<ParticleSystem>();
            }
            // The aura takes this unit's layer so it renders with it. SetParent with false keeps
            // the prefab's local offset relative to the unit.
            go.ChangeLayer(this.gameObject.layer);
            go.transform.SetParent(this.transform, false);

            m_AlwaysEffect = go;
        }

        // 召喚時の枠
        if (this.m_BrowUpEffect == null) {
            GameObject go = null;

            // 最初にダミーを生成して、その後コールバックで生成する
            StageEffectFactory.GetInstance().CreateEffect(
                MonsterSizeDefine.BrowUpKegareTypes[(int)eSize],
                (obj) => {
                    go = obj;
                }
            );
            while (go == null) { yield return 0; }

            // Unlike the aura, the frame is put on the fixed layer 10 rather than on the unit's
            // layer.
            go.ChangeLayer(10);
            go.transform.SetParent(this.transform, false);

            // The frame is stored hidden, and KegareBumberOn shows it later.
            this.m_BrowUpEffect = go;
            // 非表示にしておく
            this.m_BrowUpEffect.SetActive(false);
        }

        Finish();
    }

    /// <summary>
    /// Does nothing until AlwaysEffectCoroutine has created the frame.
    /// </summary>
    public void KegareBumberOn() {
        if (this.m_BrowUpEffect != null) {
            this.m_BrowUpEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Checks EffectEnabled as well, because the aura is never created while effects are disabled.
    /// </summary>
    public void KegareOff() {
        if (NewGameManager.GetInstance().EffectEnabled && this.m_AlwaysEffect != null) {
            this.m_AlwaysEffect.SetActive(false);
        }
    }

    // 二階調
    public void SetBaseColor(Color color) {
        GameObject togo = this.gameObject;
        // Depends on a child at exactly this path under the unit. If the path is absent, the
        // .gameObject access throws.
        GameObject child = togo.transform.FindChild("UnitAnchor/New Game Object").gameObject;
        child.GetComponent<tk2dSprite>().color = color;
    }

	/// <summary>
	/// Writes DropColor.None over this unit's footprint, sized by ThisSize, at ThisPos in the drop
	/// manager's enemy map. It is skipped when no StageDropManager instance exists.
	/// </summary>
	private void ErasePos(){
        if (AbstractManager<StageDropManager>.GetInstance() != null) {
            AbstractManager<StageDropManager>.GetInstance().SetEnemyMap((int)ThisPos.y, (int)ThisPos.x, ThisSize, DropFactory.DropColor.None);
        }
	}

    /// <summary>
    /// The transform is not moved, so the visuals need a separate SetPosition call. Weak-point
    /// placement and ErasePos read the new cell.
    /// </summary>
    public void MovePos(Vector2 pos) {
        // 情報データ参照位置だけ移動させる
        ThisPos = pos;
    }

	/// <summary>
	/// Keeps x and y from the given position but replaces z with the enemy panel depth, so the
	/// unit's depth sorting does not depend on the incoming z.
	/// </summary>
	public void SetPosition(MonsterSizeDefine.MonsterSize size, Vector3 position) {
        float HexUnitPanelLevel = AbstractManager<DepthManager>.GetInstance().Enemy_PanelDepth;
        transform.position = new Vector3(position.x, position.y, HexUnitPanelLevel);
	}

    //dimを黒くしたときにHPバーの位置は初期化されてしまっていたので対策しました
    public void SetDimOn() {
        Vector3 pos = transform.position;
        float HexUnitPanelLevel = AbstractManager<DepthManager>.GetInstance().Enemy_PanelDepth_Dim;
        if (this.m_AlwaysEffect != null) {
            this.m_AlwaysEffect.SetActive(false);
        }
		this.HPBarRoot.ChangeLayer(21);
        transform.position = new Vector3(pos.x, pos.y, HexUnitPanelLevel);
    }
    //元々の階層に戻してあげます
    public void SetDimOff() {
        Vector3 pos = transform.position;
        float HexUnitPanelLevel = AbstractManager<DepthManager>.GetInstance().Enemy_PanelDepth;
        if (this.m_AlwaysEffect != null) {
            this.m_AlwaysEffect.SetActive(true);
        }
		this.HPBarRoot.ChangeLayer(27);
        transform.position = new Vector3(pos.x, pos.y, HexUnitPanelLevel);
    }

    /// <summary>
    /// Works asynchronously: the marker is added to m_WeakPointMarks only after the effect arrives.
    /// A ClearWeakPoint made in the same frame does not find it yet.
    /// </summary>
    public void SetWeakPoint(MonsterDefineManager.WeakPointPos wpp) {
        StartCoroutine(GenerateWeakPointCoroutine(wpp));
    }

    IEnumerator GenerateWeakPointCoroutine(MonsterDefineManager.WeakPointPos wpp) {
        GameObject go = null;
        StageEffectFactory.GetInstance().CreateEffect(
            StageEffectFactory.EffectName.EnemyWeakPoint,
            (obj) => {
                go = obj;
            }
        );

        while (go == null) {
            yield return 0;
        }

        // 生成位置指定
        int eLi = (int)this.ThisPos.y;
        int eLa = (int)this.ThisPos.x;
        // The neighbour offset depends on a level that is derived from the row. HexAroundLPos is
        // indexed by that level and by the weak-point position, and the dx and dy it returns are
        // added to the unit's cell.
        int ll = DropFactory.GetInstance().CheckHEXLineLevel(eLi);
        int li = eLi + WavEnemyManager.GetInstance().HexAroundLPos[ll, (int)wpp].dy;
        int la = eLa + WavEnemyManager.GetInstance().HexAroundLPos[ll, (int)wpp].dx;

        Vector3 pos = DropFactory.GetInstance().GetPosition(li, la);
        // z of -17 is set together with the board position while go is still under whatever parent
        // the factory gave it. SetParent with true then keeps that world placement once the marker
        // is under the unit.
        go.transform.localPosition = new Vector3(pos.x, pos.y, -17f);

        go.transform.SetParent(this.transform, true);

        // 管理
        m_WeakPointMarks.Add(wpp, go);
    }

    /// <summary>
    /// Removes the entry at once, so the same position can be set again while the end animation
    /// still plays. A position with no marker is ignored.
    /// </summary>
    public void ClearWeakPoint(MonsterDefineManager.WeakPointPos wpp) {
        if (m_WeakPointMarks.ContainsKey(wpp)) {
            GameObject go = m_WeakPointMarks[wpp];
            m_WeakPointMarks.Remove(wpp);
            StartCoroutine(ClearWeakPointCoroutine(go));
        }
    }

    /// <summary>
    /// Fires the end trigger and then waits for EffectTrigger.AnimationFinish before destroying the
    /// marker. If that event never fires, the object is not destroyed.
    /// </summary>
    IEnumerator ClearWeakPointCoroutine(GameObject go) {
        // アニメーション開始
        var ani = go.GetComponent<Animator>();
        ani.SetTrigger("EnemyWeakPointEnd");

        // 終了通知
        var et = go.GetComponent<EffectTrigger>();
        bool bLoop = true;
        et.AnimationFinish += () => {
            bLoop = false;
        };

        while (bLoop) {
            yield return 0;
        }

        Destroy(go);
    }

    public void ClearWeakPoints() {
        // ClearWeakPoint removes each entry from the dictionary, so a copy of the keys is
        // iterated here. The dictionary is then cleared in a single Clear.
        foreach (var val in new List<MonsterDefineManager.WeakPointPos>(m_WeakPointMarks.Keys)) {
            ClearWeakPoint(val);
        }

        m_WeakPointMarks.Clear();
    }

    public void SetHP(int nowHp, int maxHp) {
        // Worked example: nowHp 30, maxHp 120 and HPMaxScale 2 give rate 0.25 and an x scale of
        // 0.5. y is kept and z is forced to 1.
        float rate = nowHp / (float)maxHp;
        
        HPDot.scale = new Vector3(HPMaxScale * rate, HPDot.scale.y, 1f);
    }

    // 敵ユニット残りターン数色変更
    void SetTurnLeftColor(Color color) {
        this.ALCount10.color = color;
        this.ALCount01.color = color;
    }

    // 敵ユニット残りターン数カウントダウン
    IEnumerator TurnLeftAnimCoroutine() {
        int fcm = 30;
        int fc = 0;

        while (true) {

            Color color;
            {
                // A count of 0 or 1 is shown red, 2 is shown yellow, and anything else white. The
                // color is worked out again every frame, so a new SetTurnLeft shows its color on
                // the next frame without another call.
                switch (ALCountN) {
                    case 0:
                    case 1:
                        color = new Color(1f, 0f, 0f);
                        break;
                    case 2:
                        color = new Color(1f, 1f, 0f);
                        break;
                    default:
                        color = new Color(1f, 1f, 1f);
                        break;
                }
            }
            SetTurnLeftColor(color);
            yield return 0;
        }
    }


    public void StartTurnLeftAnim() {
        StartCoroutine(TurnLeftAnimCoroutine());
    }

    /// <summary>
    /// Below 10, ALCount10 shows the single digit and ALCount01 is hidden; for example, 7 shows
    /// index 7 on ALCount10. From 10 up, both digits are shown: 23 puts index 2 on ALCount10 and
    /// index 3 on ALCount01.
    /// </summary>
    public void SetTurnLeft(int tl) {
        ALCountN = tl;
        if (ALCountN < 10) {
            this.ALCount01.gameObject.SetActive(false);
            this.ALCount10.SetSprite(ALCount10.Collection.GetSpriteIdByName(ALNumSpriteNames[ALCountN]));
        }
        else {
            this.ALCount01.gameObject.SetActive(true);
            this.ALCount01.SetSprite(ALCount01.Collection.GetSpriteIdByName(ALNumSpriteNames[ALCountN % 10]));
            this.ALCount10.SetSprite(ALCount10.Collection.GetSpriteIdByName(ALNumSpriteNames[ALCountN / 10]));
        }
    }

    public void StartTurnLeftCountDown(int tl, Handler Finish) {
        StartCoroutine(TurnLeftCountDownCoroutine(tl, Finish));
    }

    /// <summary>
    /// Scales the digits from 1 to 2 over four frames along a sine ease (about 1.38, 1.71, 1.92 and
    /// 2.0). It then swaps in the new count and shrinks them back to 1 the same way. Each loop
    /// yields one extra frame after its last step, so Finish comes about ten frames after the
    /// start.
    /// </summary>
    IEnumerator TurnLeftCountDownCoroutine(int tl, Handler Finish) {
        float sv = 1f;
        float ev = 2f;
        int fcm = 4;
        int fc = 0;

        bool done = false;
        while (!done) {
            if (fc < fcm) {
                fc++;
                float ratio = (float)fc / fcm;
                float th = ratio * Mathf.PI / 2f;
                float fy = Mathf.Sin(th);

                float scale = fy * (ev - sv) + sv;
                SetCountScale(scale);
            }
            else {
                done = true;
            }
            yield return 0;
        }

        // The digits change at full size, which places the switch in the middle of the pulse.
        SetTurnLeft(tl);

        sv = 2f;
        ev = 1f;
        fcm = 4;
        fc = 0;
        done = false;
        while (!done) {
            if (fc < fcm) {
                fc++;
                float ratio = (float)fc / fcm;
                float th = ratio * Mathf.PI / 2f;
                float fy = Mathf.Sin(th);

                float scale = fy * (ev - sv) + sv;
                SetCountScale(scale);
            }
            else {
                done = true;
            }
            yield return 0;
        }

        Finish();
    }

    /// <summary>
    /// Sets a uniform scale on both digits, including a hidden ones digit, so both are at the right
    /// size when it is shown again.
    /// </summary>
    public void SetCountScale(float scale) {
        this.ALCount01.gameObject.transform.localScale = new Vector3(scale, scale, scale);
        this.ALCount10.gameObject.transform.localScale = new Vector3(scale, scale, scale);
    }
	
	// スキルイベントアイコン
	public void SetOnUnit(GameObject go){
		// Passing false keeps the object's local offset, which is then taken relative to this
		// unit.
		go.transform.SetParent(transform, false);
	}

	/// <summary>
	/// Expects the object's first child to hold a child named "count"; when it has none, nothing
	/// changes. When it does, the count sprite is activated even if its sprite Collection is null
	/// and its sprite is left as it was.
	/// </summary>
	public void SetPoisonCount(GameObject parentGo, int count){
		var child = parentGo.transform.GetChild(0).gameObject;

		if (child.transform.FindChild("count") != null) {
			child = child.transform.FindChild("count").gameObject;
            
			child.SetActive(true);
			
			int dispCount = count;
			// Only ten digit names exist, so any count above 9 is shown as 9.
			if (dispCount > 9) {
				dispCount = 9;
			}
			
			int dispIdx = dispCount;
			tk2dSprite sprite = child.GetComponent<tk2dSprite>();
			if (sprite.Collection != null) {
				sprite.SetSprite(sprite.Collection.GetSpriteIdByName(EnemyUnitParalyzeNumSpriteNames[dispIdx]));
			}
		}
	}

    // --- スキルアイコン ---

    [SerializeField]
    string skill_icons_root_name = "SkillIconRoot/SkillIconAnchor00";   // アイコンアンカー名
    /// <summary>
    /// SetSkillIconCount and SetIconAlpha look up children by these names, so they must match the
    /// names AddSkillIcon gives its clones.
    /// </summary>
    [SerializeField]
    string skill_icons_template_name = "SkillIcon00";                   // インスタンス化するテンプレート
    [SerializeField]
    string skill_icons_icon_name = "icon";                              // スキルアイコン名
    [SerializeField]
    string skill_icons_count_01_name = "c";                             // 効果カウント１の位
    [SerializeField]
    string skill_icons_count_10_name = "c_second";                      // 効果カウント１０の位

    List<GameObject> m_SkillIconList;                                   // 表示中のアイコンリスト
    int m_DispIconIdx;                                                  // 表示中のアイコンインデックス
    int m_DispTimeCrnt;                                                 // 表示時間
    const int m_DispTimeOpen = 10;                                      // 開き時間
    const int m_DispTimeDisp = 40;                                      // 表示時間
    const int m_DispTimeClose = 10;                                     // 表示時間
    /// <summary>
    /// This total is not computed from the other three durations. It must be kept equal to open
    /// plus display plus close (10 + 40 + 10) when any of them changes.
    /// </summary>
    const int m_DispTimeTotal = 60;                                     // あわせた時間

    /// <summary>
    /// Awake calls this. The cycling coroutine it starts runs for as long as m_SkillIconList is not
    /// null.
    /// </summary>
    public void SkillIconsInit() {
        m_SkillIconList = new List<GameObject>();
        m_DispIconIdx = 0;

        StartCoroutine(_DisplaySkillIconsCoroutine());
    }

    void SkillIconsFinal() {
        // Iterates backwards because RemoveSkillIcon removes each entry from the list while the
        // loop runs.
        for (int i = m_SkillIconList.Count - 1; i >= 0; i--) {
            RemoveSkillIcon(m_SkillIconList[i]);
        }

        m_SkillIconList = null;
    }

    /// <summary>
    /// Negative counts hide both digits, and counts above 99 show 99. For example, 7 shows a 7 on
    /// the ones digit with the tens hidden, and 42 shows 4 and 2.
    /// </summary>
    public void SetSkillIconCount(GameObject iconGo, int cnt) {
        var go = iconGo;

        var cntGo01 = go.transform.FindChild(skill_icons_count_01_name).gameObject;
        var cntTk01 = cntGo01.GetComponent<tk2dSprite>();
        var cntGo10 = go.transform.FindChild(skill_icons_count_10_name).gameObject;
        var cntTk10 = cntGo10.GetComponent<tk2dSprite>();

        if (cnt > 99) {
            cnt = 99;
        }

        if (cnt < 0) {
            cntGo01.SetActive(false);
            cntGo10.SetActive(false);

        } else {
            cntGo01.SetActive(true);
            int cntNum = cnt % 10;
            cntTk01.spriteId = cntTk01.Collection.GetSpriteIdByName(StageHealthStatusIconFactory.GetInstance().IconCountSpriteName[cntNum]);

            cntNum = cnt / 10;
            if (cntNum > 0) {
                cntGo10.SetActive(true);
                cntTk10.spriteId = cntTk10.Collection.GetSpriteIdByName(StageHealthStatusIconFactory.GetInstance().IconCountSpriteName[cntNum]);
            } else {
                cntGo10.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds an empty container under the icon anchor and fills it with three clones of the
    /// template: the icon and the ones and tens count digits. The container is appended to the
    /// cycling list and returned, and callers pass it back to SetSkillIconCount and
    /// RemoveSkillIcon.
    /// </summary>
    public GameObject AddSkillIcon(StageHealthStatusIconFactory.IconKind iconKind, int cnt) {
        GameObject addGo = null;

		GameObject skillIconRootGo = gameObject.transform.FindChild(skill_icons_root_name).gameObject;
		// Activates the anchor's parent so that the icons can become visible.
		skillIconRootGo.transform.parent.gameObject.SetActive(true);
		
		var templateGo = skillIconRootGo.transform.FindChild(skill_icons_template_name).gameObject;
		// The template is deactivated before cloning, so the count clones start inactive until
		// SetSkillIconCount turns them on. Only the icon clone is activated explicitly.
		templateGo.SetActive(false);

        var addTopGo = new GameObject();
        addTopGo.layer = templateGo.layer;
        addTopGo.transform.SetParent(skillIconRootGo.transform, false);
        addGo = addTopGo;

        var go = addTopGo;
        
        GameObject iconGo = GameObject.Instantiate(templateGo);
        iconGo.name = skill_icons_icon_name;
        tk2dSprite tk2 = iconGo.GetComponent<tk2dSprite>();
        tk2.spriteId = tk2.Collection.GetSpriteIdByName(
            StageHealthStatusIconFactory.GetInstance().GetIconSpriteNameTable()[(int)iconKind]
            );

        iconGo.transform.SetParent(go.transform, false);
        iconGo.SetActive(true);

		GameObject cntGo = GameObject.Instantiate(templateGo);
		cntGo.name = skill_icons_count_01_name;
		cntGo.transform.SetParent(go.transform, false);
		// The ones digit sits to the right of the tens digit at -0.05, and slightly further
		// forward in z.
		cntGo.transform.localPosition = new Vector3(0.1f, -0.1f, -0.11f);

        cntGo = GameObject.Instantiate(templateGo);
        cntGo.name = skill_icons_count_10_name;
        cntGo.transform.SetParent(go.transform, false);
        cntGo.transform.localPosition = new Vector3(-0.05f, -0.1f, -0.1f);


        m_SkillIconList.Add(addGo);

        // When a second or later icon arrives, the current icon goes transparent and the new one
        // is shown at once at full alpha. The timer starts at the end of the fade-in, so the
        // fade-in is skipped. A lone icon keeps the template's alpha.
        if (m_SkillIconList.Count > 1) {
            float alpha = 1f;

            var fadeGo = m_SkillIconList[m_DispIconIdx];

            SetIconAlpha(fadeGo, 0f);

            m_DispIconIdx = m_SkillIconList.Count - 1;
            m_DispTimeCrnt = m_DispTimeOpen;

            var dispGo = m_SkillIconList[m_DispIconIdx];

            SetIconAlpha(dispGo, 1f);

        }

        return addGo;
    }

    /// <summary>
    /// The cycling loop only runs while two or more icons exist. So when exactly one icon remains,
    /// it is made the current one and forced opaque here. The object is destroyed after it leaves
    /// the list.
    /// </summary>
    public void RemoveSkillIcon(GameObject iconGo) {
        var go = iconGo;

        m_SkillIconList.Remove(iconGo);

        if(m_SkillIconList.Count == 1) {
            float alpha = 1f;

            m_DispIconIdx = 0;
            var dispGo = m_SkillIconList[m_DispIconIdx];

            SetIconAlpha(dispGo, 1f);
        }

        GameObject.Destroy(go);

    }

    /// <summary>
    /// Each icon gets 60 frames: it fades in over frames 1 to 9, holds at full alpha until frame
    /// 50, and fades out toward 0 at frame 60. The loop then moves to the next icon and wraps at
    /// the end. For example, frame 5 gives 1 - (10 - 5) * 0.1 = 0.5, and frame 55 gives (60 - 55) *
    /// 0.1 = 0.5.
    /// </summary>
    IEnumerator _DisplaySkillIconsCoroutine() {

        while (m_SkillIconList != null) {

            if (m_SkillIconList.Count > 1) {

                if (m_DispIconIdx == -1) {
                    m_DispIconIdx = 0;
                    m_DispTimeCrnt = 0;
                }

                // A removal can leave the index past the end of the list, so the loop restarts
                // from the first icon with a fresh timer.
                if (m_DispIconIdx > m_SkillIconList.Count - 1) {
                    m_DispIconIdx = 0;
                    m_DispTimeCrnt = 0;
                }

                m_DispTimeCrnt++;

                if (m_DispTimeCrnt <= m_DispTimeTotal) {

                    float alpha = 1f;

                    var dispIconGo = m_SkillIconList[m_DispIconIdx];

                    if (m_DispTimeCrnt < m_DispTimeOpen) {
                        alpha = 1f - (m_DispTimeOpen - m_DispTimeCrnt) * (1f / m_DispTimeOpen);

                    } else if (m_DispTimeCrnt < (m_DispTimeTotal - m_DispTimeClose)) {
                        alpha = 1f;
                    } else {
                        alpha = (m_DispTimeTotal - m_DispTimeCrnt) * (1f / m_DispTimeOpen);
                    }

                    SetIconAlpha(dispIconGo, alpha);

                } else {
                    // The outgoing icon reached alpha 0 on frame 60, so advancing here leaves no
                    // visible icon behind.
                    m_DispIconIdx++;
                    if (m_DispIconIdx > m_SkillIconList.Count - 1) {
                        m_DispIconIdx = 0;
                    }
                    m_DispTimeCrnt = 0;
                }
            }
            yield return 0;
        }
    }

    /// <summary>
    /// Changes only the alpha of the icon and both count digits; their RGB stays as it was.
    /// </summary>
    void SetIconAlpha(GameObject iconGo, float alpha) {

        var go = iconGo;

        var iconKindGo = go.transform.FindChild(skill_icons_icon_name).gameObject;
        var iconKindTk = iconKindGo.GetComponent<tk2dSprite>();
        var allCol = iconKindTk.color;
        allCol.a = alpha;
        iconKindTk.color = allCol;


        var cntGo01 = go.transform.FindChild(skill_icons_count_01_name).gameObject;
        var cntTk01 = cntGo01.GetComponent<tk2dSprite>();
        allCol = cntTk01.color;
        allCol.a = alpha;
        cntTk01.color = allCol;

        var cntGo10 = go.transform.FindChild(skill_icons_count_10_name).gameObject;
        var cntTk10 = cntGo10.GetComponent<tk2dSprite>();
        allCol = cntTk10.color;
        allCol.a = alpha;
        cntTk10.color = allCol;

    }

    // --- エフェクト ---

	public void StartMoveEffect(MonsterSizeDefine.MonsterSize eSize, Handler Finish){
		StartCoroutine(MoveEffectCoroutine(eSize, ()=>{
			Finish();
		}));
	}
	/// <summary>
	/// The smoke is created once and then reused. Finish runs in the same frame when the smoke
	/// already exists, and only after the factory delivers it the first time.
	/// </summary>
	IEnumerator MoveEffectCoroutine(MonsterSizeDefine.MonsterSize eSize, Handler Finish){
		// まだエフェクトがなかったら新しくスポーンさせる
		if (this.m_MoveEffect1 == null) {
			GameObject go = null;
			
			// 最初にダミーを生成して、その後コールバックで生成する
			StageEffectFactory.GetInstance().CreateEffect(
				MonsterSizeDefine.SmokeTypes[(int)eSize],
				(obj)=>{
					go = obj;
				}
			);
			while(go == null) { yield return 0; }
			
			go.layer = 10;
			go.transform.SetParent(this.transform, false);
			
			this.m_MoveEffect1 = go;
		}

		// 既にオブジェクト生成が終了している場合は可視化だけ行う
		this.m_MoveEffect1.SetActive(true);

		if (this.m_MoveEffect2 != null) {
			this.m_MoveEffect2.SetActive(true);
		}

		Finish();
	}

    /// <summary>
    /// Affects only the aura's ParticleSystem. It does nothing when effects were disabled and no
    /// aura was created.
    /// </summary>
    public void AnimationStop()
    {
        if (m_MoveParticle != null)
        {
            m_MoveParticle.Pause();
        }
    }

    public void AnimationStopClear()
    {
        if (m_MoveParticle != null)
        {
            m_MoveParticle.Play();
        }
    }

    /// <summary>
    /// Hides the smoke without destroying it, so MoveEffectCoroutine can show it again. Finish is
    /// called right away.
    /// </summary>
    public void StopMoveEffect(Handler Finish)
    {
		// 一時的に非表示にします
		if (this.m_MoveEffect1 != null) {
			this.m_MoveEffect1.SetActive(false);
		}
		
		// 一時的に非表示にします
		if (this.m_MoveEffect2 != null) {
			this.m_MoveEffect2.SetActive(false);
		}

        // 終了通知用
        Finish();
    }

    // --- 敵ユニットの「出る時」のアニメ為のやつ ---

    void SetScale(Vector3 scale3) {
        // Scales the monster picture's GameObject, not the unit root, so the frame and the HP bar
        // keep their size.
        GameObject toGo = UnitMonster.gameObject;
        toGo.transform.localScale = scale3;
    }

    void SetColor(Color color) {
        sprite.color = color;
    }

    public void StartActiveAnim(Handler Finish){
		StartCoroutine(ActiveScaleCoroutine(Finish));
    }

	/// <summary>
	/// Grows the picture to twice its size over five eased frames, waits, and then shrinks it back
	/// over five frames. The wait is 28 frames' worth of seconds, scaled by DesignationFrameMul: at
	/// a target frame rate of 60 and a multiplier of 1 it lasts 28 / 60, about 0.47 s.
	/// </summary>
	IEnumerator ActiveScaleCoroutine(Handler Finish) {
        float sv = 1f;
        float ev = 2f;
        int fcm = 5;
        int fc = 0;

        bool done = false;
        while (!done) {
            if (fc < fcm) {
                fc++;
                float ratio = (float)fc / fcm;
                float th = ratio * Mathf.PI / 2f;
                float fy = Mathf.Sin(th);

                float scale = fy * (ev - sv) + sv;
                SetScale(new Vector3(scale, scale, 1f));
            }
            else {
                done = true;
            }
            yield return 0;
        }

        yield return new WaitForSeconds((28f * NewGameManager.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

        sv = 2f;
        ev = 1f;
        fcm = 5;
        fc = 0;
        done = false;
        while (!done) {
            if (fc < fcm) {
                fc++;
                float ratio = (float)fc / fcm;
                float th = ratio * Mathf.PI / 2f;
                float fy = Mathf.Sin(th);

                float scale = fy * (ev - sv) + sv;
                SetScale(new Vector3(scale, scale, 1f));
            }
            else {
                done = true;
            }
            yield return 0;
        }

        Finish();
    }

    // --- 敵ユニットの攻撃アニメ為のやつ ---

    public void StartAttackAnim(EnemyFactory.AttackKind kind, int attr, int  damage) {
        // The projectile effect and the flash start together. The flash keeps running until
        // StopAttackAnim.
        StartCoroutine(_StartAttackEffectAnim(kind, attr));
        StartActionAnim();
    }

    public void StartActionAnim() {
        // Keeps the enumerator so that StopAttackAnim can stop this same running instance.
        m_FlashCoroutine = FlashCoroutine();
        StartCoroutine(m_FlashCoroutine);
    }

    public void StopAttackAnim() {
        if (m_FlashCoroutine != null) {
            StopCoroutine(m_FlashCoroutine);
            m_FlashCoroutine = null;
        }
        // Restores the monster's color to opaque white, undoing whatever shade the flash left.
        Color color = new Color(1f, 1f, 1f, 1f);
        SetColor(color);
    }

    IEnumerator m_FlashCoroutine;
    /// <summary>
    /// Cycles the brightness every 8 frames between 0.5 and 1: step 0 gives 0.5, step 2 gives about
    /// 0.85, and step 4 gives 1.0.
    /// </summary>
    IEnumerator FlashCoroutine() {
        int fc = 0;

        while (true) {
            fc = (fc + 1) % 8;
            float ratio = fc / 8f;
            float th = ratio * Mathf.PI;
            float fy = Mathf.Sin(th);

            Color color = new Color(fy * 0.5f + 0.5f, fy * 0.5f + 0.5f, fy * 0.5f + 0.5f, 1f);
            SetColor(color);
            yield return 0;
        }
    }

    IEnumerator _StartAttackEffectAnim(EnemyFactory.AttackKind kind, int attr) {
        // A zero-second wait still suspends the coroutine once. Only the two homing kinds spawn
        // anything; other kinds produce no effect.
        yield return new WaitForSeconds(0f);
        switch (kind) {

            case EnemyFactory.AttackKind.HomingAnimS:
            case EnemyFactory.AttackKind.HomingAnimM:
                GenerateAttackAnim3(kind, attr);
                break;
        }
    }

    void GenerateAttackAnim3(EnemyFactory.AttackKind kind, int attr) {
        StartCoroutine(_AttackAnim3Coroutine(kind));
    }

    IEnumerator _AttackAnim3Coroutine(EnemyFactory.AttackKind kind) {
        GameObject go = null;
        // HomingAnimM picks the second effect. HomingAnimS and any other kind fall through to the
        // default effect.
        switch(kind){
            case EnemyFactory.AttackKind.HomingAnimM:
                StageEffectFactory.GetInstance().CreateEffect(
                    StageEffectFactory.EffectName.EnemyAttackAnd_2,
                    (obj) => {
                        go = obj;
                    }
                );
                break;
            case EnemyFactory.AttackKind.HomingAnimS:
            default:
                StageEffectFactory.GetInstance().CreateEffect(
                    StageEffectFactory.EffectName.EnemyAttackAnd,
                    (obj) => {
                        go = obj;
                    }
                );
                break;
        }
        while (go == null) {
            yield return 0;
        }

        // 自分への着弾アニメーションも登録
        go.GetComponent<StageEnemyImpactController>().StartShipDamageAnimation = StartShipDamageAnimationEvent;

        // EffectA
        GameObject sGo;
        GameObject dGo1, dGo2;
        switch (kind) {
            case EnemyFactory.AttackKind.HomingAnimM:
                // The child names differ between the two prefabs, so each kind looks up its own
                // start point, hit point and impact objects.
                sGo = go.transform.Find("Enemy_Attack_PointM").gameObject;
                dGo1 = go.transform.Find("Enemy_Hit_PointM").gameObject;
                dGo2 = go.transform.Find("Impact").gameObject;
                break;
            case EnemyFactory.AttackKind.HomingAnimS:
            default:
                sGo = go.transform.Find("Enemy_Attack_Point").gameObject;
                dGo1 = go.transform.Find("Hit_Point").gameObject;
                dGo2 = go.transform.Find("Fire2").gameObject;
                break;
            }

        // 始点
        Vector3 sPos = sprite.transform.position;
        // The sprite's world position is written as a local position. It lands on the sprite only
        // while the effect root sits at the origin with no rotation or scale.
        sGo.transform.localPosition = sPos;

        // 終点
        Vector3 dPos = StagePlayerManager.GetInstance().GetEnemyAttackDestPos();
        // ユニットヒット時にカウンターのみ演出
        StageDamegeEffectManager.GetInstance().SetPlayerDamageCountViewPoint(dPos);
        // The player's attack target position also receives the damage counter, and it is written
        // to the hit point and the impact object the same way as the start point.
        dGo1.transform.localPosition = dPos;
        if (dGo2 != null) {
            dGo2.transform.localPosition = dPos;
        }


        EnemyAttackController eacon = go.AddComponent<EnemyAttackController>();

        // The effect stays hidden for startDelay, then is shown and moved by StartMove3 with an
        // empty completion callback. Nothing here destroys it afterwards.
        go.SetActive(false);

        // 移動開始
        float startDelay = 0.5f;
        float lastDelay = 1f;
        yield return new WaitForSeconds(startDelay);

        go.SetActive(true);

        eacon.StartMove3(lastDelay, startDelay, () => {
        });
    }

    /// <summary>
    /// Registered on the impact controller so that the projectile's hit starts the player's ship
    /// damage animation.
    /// </summary>
    void StartShipDamageAnimationEvent() { 
        StagePlayerManager.GetInstance().StartShipDamageAnimation();
    }


    public void StartPoisonDamageAnimation(Handler finish) {
        StartCoroutine(_PoisonDamageAnimationCoroutine(finish));
    }

    /// <summary>
    /// Runs four phases of 8 steps each, and each phase yields one extra frame, so finish comes
    /// after about 36 frames. The picture first widens to 2 with a sine ease, returns linearly,
    /// grows tall linearly, and returns with a sine ease. One axis is always the inverse of the
    /// other, so their product stays 1; for example, 1.5 wide pairs with about 0.67 tall.
    /// </summary>
    IEnumerator _PoisonDamageAnimationCoroutine(Handler finish)
    {
        // ◇
        float sv = 1f;
        float ev = 2f;
        int fcm = 8;
        int fc = 0;

        bool done = false;
        while (!done) {
            if (fc < fcm) {
                fc++;
                float ratio = (float)fc / fcm;
                float th = ratio * Mathf.PI / 2f;
                float fy = Mathf.Sin(th);

                float scale = fy * (ev - sv) + sv;
                SetScale(new Vector3(scale, 1f / scale, 1f));
            } else {
                done = true;
            }
            yield return 0;
        }
        
        sv = 2f;
        ev = 1f;
        fcm = 8;
        fc = 0;
        done = false;
        while (!done) {
            if (fc < fcm) {
                fc++;
                float ratio = (float)fc / fcm;
                float fy = ratio;

                float scale = fy * (ev - sv) + sv;
                SetScale(new Vector3(scale, 1f / scale, 1f));
            } else {
                done = true;
            }
            yield return 0;
        }

        sv = 1f;
        ev = 2f;
        fcm = 8;
        fc = 0;
        done = false;
        while (!done) {
            if (fc < fcm) {
                fc++;
                float ratio = (float)fc / fcm;
                float fy = ratio;

                float scale = fy * (ev - sv) + sv;
                SetScale(new Vector3(1f / scale, scale, 1f));
            } else {
                done = true;
            }
            yield return 0;
        }

        sv = 2f;
        ev = 1f;
        fcm = 8;
        fc = 0;
        done = false;
        while (!done) {
            if (fc < fcm) {
                fc++;
                float ratio = (float)fc / fcm;
                float th = ratio * Mathf.PI / 2f;
                float fy = Mathf.Sin(th);

                float scale = fy * (ev - sv) + sv;
                SetScale(new Vector3(1f / scale, scale, 1f));
            } else {
                done = true;
            }
            yield return 0;
        }

        finish(); // 自分に毒付着から再開したい
    }
}
