/*
 * Runs the on-screen side of player and enemy skills during a stage. Each public entry point
 * either does a quick simulation step or starts a Unity coroutine. That coroutine loads an effect
 * prefab, places copies over drops, enemies or player units, waits for them to end, applies the
 * change through the other stage managers and then calls the caller's Finish handler. Completion
 * is tracked with local flags or counters captured by lambdas: callbacks lower them, and
 * while-loops poll them once per frame. A separate pair of coroutines dims, and later restores,
 * units, drops and the HP and GP gauges around an active skill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reached from other code, and from several coroutines here, as a singleton through
/// AbstractManager&lt;SkillExecutorManager&gt;.GetInstance() rather than through this.
/// </summary>
public class SkillExecutorManager : AbstractManager<SkillExecutorManager> {

	/// <summary>
	/// Number of frames each grey-down or restore tween runs. With 15, a unit colour moves one
	/// fifteenth of the way from white to half grey on every frame.
	/// </summary>
	private const int GrayDownFrameTime = 15;
	/// <summary>
	/// Board width scanned by the drop pickup methods. On rows whose hex level is 1 the last
	/// column, index 5, is skipped, so such rows give five cells.
	/// </summary>
	private const int nDropXMax = 6;
	/// <summary>
	/// Board height scanned by the drop pickup methods: rows 0 through 6, so at most 7 × 6 = 42
	/// cells before the hex-level skip.
	/// </summary>
	private const int nDropYMax = 7;

	/// <summary>
	/// Cleared by InitializeGrayDown and again at the end of the restore coroutine; nothing in this
	/// class sets it to a non-null value.
	/// </summary>
	private ActiveSkillGrayDownInfo m_sgd;

	/// <summary>
	/// Picks which prefab field of a SkillEffectModelEx the loader instantiates. OldType matches no
	/// case in the loader's switch, so with an Ex model it yields no object. Models carrying a
	/// plain SkillEffectModel ignore this value.
	/// </summary>
	public enum SkillEffectAttachKind
	{
		OldType


		,Player
		,Enemy
		,PlayerUnit
		,Stone
		,Overall

	};

	/// <summary>
	/// Holds which player units, enemies, stone colours and stone types the grey-down applies to.
	/// The constructor reads the current player and enemy counts, so it must be built after those
	/// managers hold the stage's units.
	/// </summary>
	public class ActiveSkillGrayDownInfo
		{
		public int m_PlayerSkillUserIdx;
		public int m_EnemySkillUserId;

		public bool[] m_PlayerUnitIdxs;
		public Dictionary<int, bool> m_EnemyUnitIds;
		public bool[] m_StoneColors;
		public bool[] m_StoneTypes;
		public bool m_HpBar;
		public bool m_GpBar;

		public ActiveSkillGrayDownInfo()
			{
			this.m_PlayerSkillUserIdx = -1;
			this.m_EnemySkillUserId = -1;

			// Player flags are indexed by unit position; the grey-down loop reads entries 0 to
			// count-1 of this array.
			int nMax = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount();
			this.m_PlayerUnitIdxs = new bool[nMax];
			for( int i = 0 ; i < nMax ; i++ ) {
				this.m_PlayerUnitIdxs[i] = true;
			}

			nMax = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount();
			// Keyed by EnemyID. Dictionary.Add throws on a repeated key, so every enemy in the
			// wave needs a distinct ID when this object is built.
			this.m_EnemyUnitIds = new Dictionary<int,bool>();
			for( int i = 0 ; i < nMax ; i++ ) {
				WavEnemyManager.EnemyStatus crntEnemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i);
				this.m_EnemyUnitIds.Add(crntEnemy.sStatus.EnemyID, true);
			}

			// Seven colour flags and six type flags all start true, while the HP and GP bar flags
			// start false.
			nMax = 7;
			this.m_StoneColors = new bool[nMax];
			for( int i = 0 ; i < nMax ; i++ ) {
				this.m_StoneColors[i] = true;
			}
			nMax = 6;
			this.m_StoneTypes = new bool[nMax];
			for( int i = 0 ; i < nMax ; i++ ) {
				this.m_StoneTypes[i] = true;
			}

			this.m_HpBar = false;

			this.m_GpBar = false;
			}
		};
	public SkillExecutorManager()
		{
		}

	/// <summary>
	/// Called from every per-stone effect finish handler just before the counter is lowered; its
	/// body is empty.
	/// </summary>
	private void EffectFinish()
		{
		}

	////////////////////////////////////////////////////////////////////////////////

	// 「アクティブスキップ」
	// 指定したエフェクトを出す
	public bool ChangeActiveUnit_ExecSkill(string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		// スキルの実行

		if( bSimulation ) {
			// Both branches start the same coroutine. In simulation the coroutine reaches Finish
			// without yielding, so Finish runs synchronously inside this StartCoroutine call,
			// before the method returns.
			StartCoroutine(ChangeActiveUnit_ExecSkillCoroutine(effName, Finish, bSimulation));
		}
		else {
			StartCoroutine(ChangeActiveUnit_ExecSkillCoroutine(effName, Finish, bSimulation));
		}

		// Always true, so the return value carries no failure signal.
		return bRet;
		}
	/// <summary>
	/// Outside simulation it waits one frame, then shifts the attack unit without changing the
	/// active one. It then plays an effect on that attack unit, and only after the effect reports
	/// done does it add one ActiveSkip count to the unit's health status.
	/// </summary>
	private IEnumerator ChangeActiveUnit_ExecSkillCoroutine(string effName, Handler Finish, bool bSimulation = false)
		{
		 if( bSimulation ) {
		 }
		 else {
		 	// １フレカクつき

		
			yield return 0;
			// Runs before GetAttackUnit, so the effect and the ActiveSkip count land on whichever
			// unit is the attack unit after the shift.
			AbstractManager<StagePlayerMonsterManager>.GetInstance().ShiftAttackUnitPWithoutChangingActive();
		
			StagePlayerMonsterManager.MonsterStatus pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();

			if(effName == null || effName.Length <= 0) {
				// A null or empty name falls back to a fixed effect name, so this path always
				// shows an effect.
				effName = "eff079";
			}

			bool bWait = true;
			AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit(
				pUnit,
				effName,
				new Handler(()=>
					{
					bWait = false;
					}
				)
			);
			// Polled once per frame. The handler passed to SkillEffectAtPlayerUnit clears the flag
			// when the effect's view coroutine finishes.
			while(bWait) {
				yield return 0;
			}

			pUnit.HealthStatusAddCount(StagePlayerMonsterManager.HealthStatusKind.ActiveSkip, 1);
		 }

		 Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	
	private void SetupEventTriggers(GameObject go)
		{
		
		// Called by the loader on each loaded object and again on every copy made from a template,
		// so each instance put on screen has been through it once.
		AbstractManager<SoundManager>.GetInstance().StartupSoundTriggers(go);

		// 本当はエネミーアタック受けペイロードを作るたびにイベントを作ってやるのがいいんだろうけど
		// あんまりいいやり方が見つからなかったから石エフェクトオーノーチェックって事で
		StageEnemyImpactController eic = go.GetComponent<StageEnemyImpactController>();
		if(eic != null) {
			// Effects that carry an enemy impact controller get the player ship's damage animation
			// as their start handler.
			eic.StartShipDamageAnimation = new Handler(AbstractManager<StagePlayerManager>.GetInstance().StartShipDamageAnimation);
		}
		}

	////////////////////////////////////////////////////////////////////////////////
	private IEnumerator _SkillEffectLoadAndView_Coroutine(string effName, int suffixId, Vector3 vPos, Handler finish, SkillEffectAttachKind attachKind)
		{
		// Loads the effect and then views it. With a null or empty name both steps are skipped and
		// finish is called at once, synchronously inside the caller's StartCoroutine, because no
		// yield is reached.
		if(effName != null && effName.Length > 0) {
			GameObject go = null;
			StartCoroutine(_SkillEffectLoad_Coroutine(
				effName, 
				new HandlerObject((obj)=>
					{
					go = obj;
					}), 
				attachKind
			));
			// The loader reports through a callback, so this polls once per frame until the object
			// arrives. The view coroutine then owns the object and destroys it when done.
			while(go == null) {
				yield return 0;
			}

			StartCoroutine(_SkillEffectView_Coroutine(
				effName,
				suffixId,
				vPos,
				go,
				finish
			));
			}
		else {
			finish();
			}
		}
	/// <summary>
	/// Public wrapper that makes the loaded object active by default, unlike the private coroutine,
	/// whose bActive defaults to false.
	/// </summary>
	public void SkillEffectLoad(string effName, HandlerObject finish, SkillEffectAttachKind attachKind = SkillEffectAttachKind.OldType, bool bActive = true)
		{
		StartCoroutine(_SkillEffectLoad_Coroutine(effName, finish, attachKind, bActive));
		}
	private IEnumerator _SkillEffectLoad_Coroutine(string effName, HandlerObject finish, SkillEffectAttachKind attachKind, bool bActive = false)
		{
		GameObject go = null;
		// With a null or empty name nothing is created and finish receives null.
		if(effName != null && effName.Length > 0) {
			GameObject model = null;
			AbstractManager<StageEffectFactory>.GetInstance().CreateSkillEffect(
				effName, 
				new HandlerObject((obj) =>
					{
					model = obj;
					})
				);
			// CreateSkillEffect hands back the model through a callback, possibly on a later
			// frame, so this waits frame by frame.
			while(model == null) {
				yield return 0;
			}

			// A plain SkillEffectModel has a single prefab and ignores attachKind. Otherwise the
			// SkillEffectModelEx prefab matching attachKind is used, and OldType leaves go null.
			if(model.GetComponent<SkillEffectModel>() != null) {
				go = (GameObject)GameObject.Instantiate(model.GetComponent<SkillEffectModel>().Effect_Prefab);
				}
			else {
				SkillEffectModelEx effModel = model.GetComponent<SkillEffectModelEx>();
				switch(attachKind)
					{
					case SkillEffectAttachKind.Player: go = (GameObject)GameObject.Instantiate(effModel.Nami_Effect_Prefab); break;
					case SkillEffectAttachKind.Enemy: go = (GameObject)GameObject.Instantiate(effModel.Enemy_Effect_Prefab); break;
					case SkillEffectAttachKind.PlayerUnit: go = (GameObject)GameObject.Instantiate(effModel.PlayerUnit_Effect_Prefab); break;
					case SkillEffectAttachKind.Stone: go = (GameObject)GameObject.Instantiate(effModel.Drop_Effect_Prefab); break;
					case SkillEffectAttachKind.Overall: go = (GameObject)GameObject.Instantiate(effModel.Overall_Effect_Prefab); break;
					}
				}

			if(go != null) {
				// 石エフェクトオーノーチェック
				SetupEventTriggers(go);

				// Callers inside this class pass false or use the default false, so the object
				// stays hidden until a view step or a copy activates it.
				go.SetActive(bActive);
				}
			}
		// Reached on every path, with null when there is no name or no matching prefab.
		finish(go);
		}
	/// <summary>
	/// Shows one effect at vPos until it ends, then destroys it. With bCopy the template is cloned
	/// and only the clone is destroyed, so the template stays usable. Without bCopy the passed
	/// object itself is shown and destroyed.
	/// </summary>
	private IEnumerator _SkillEffectView_Coroutine(string effName, int suffixId, Vector3 vPos, GameObject template_go, Handler finish, bool bCopy = false)
		{
		if(template_go != null) {
			GameObject go = null;
			bool bWait = true;
			if(bCopy) {
				go = (GameObject)GameObject.Instantiate(template_go);
				// 石エフェクトオーノーチェック
				SetupEventTriggers(go);
				}
			else {
				go = template_go;
				}


			go.SetActive(true);
			// With suffixId 7 the name ends in _007. Ids of four digits or more print in full.
			go.name = effName + "_" + suffixId.ToString("000");

			Vector3 pos = vPos;
			// Only x and y come from the target position; the prefab's own z is kept.
			pos.z = go.transform.position.z;
			go.transform.position = pos;

			EffectTrigger et = go.GetComponent<EffectTrigger>();
			// Effects with an EffectTrigger end when its AnimationFinish event fires. Effects
			// without one get a fixed wait instead.
			if(et != null) {
				et.AnimationFinish += new Handler(()=>
					{
					bWait = false;
					});
				}
			else
				{
				// Fixed fallback of 30 design frames, turned into seconds. With a multiplier of 2
				// and a target frame rate of 60 this is 60 / 60 = 1 second. WaitForSeconds runs on
				// scaled time, so a Time.timeScale of 0 stretches it.
				yield return new WaitForSeconds((30 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);
				bWait = false;
				}

			while(bWait) {
				yield return 0;
				}

			// Destroys the shown object, whether it is a copy or the passed object itself.
			Destroy(go);
			go = null;
			}

		// Also reached with a null template, so finish is still delivered.
		finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// スキルエフェクト

	// 指定の石があるマスに指定のエフェクトを出す
	public void SkillEffectAtStone(int stoneId, string effName, GameObject template_go, Handler Finish)
		{
		// The stone id doubles as the effect name suffix.
		int suffixId = stoneId;
		Vector2 loc = AbstractManager<StageDropManager>.GetInstance().GetDropPosition(stoneId);
		// GetPosition is called with the y component first and x second, the same order as the Li,
		// La pair used for enemies.
		Vector3 vPos = AbstractManager<DropFactory>.GetInstance().GetPosition((int)loc.y, (int)loc.x);

		// Passes bCopy as true, so the caller's template survives for the next stone. The caller
		// stays responsible for destroying that template.
		StartCoroutine(_SkillEffectView_Coroutine(
			effName,
			suffixId,
			vPos,
			template_go,
			Finish,
			true
		));
		}

	// 指定のエネミーに指定のエフェクトを出す
	public void SkillEffectAtEnemy(WavEnemyManager.EnemyStatus enemy, string effName, Handler Finish)
		{
		int suffixId = enemy.sStatus.EnemyID;

		// Starts from the enemy's grid cell. Medium sizes then add the local offset of their
		// EffectHitAnchor child.
		Vector3 vPos = AbstractManager<DropFactory>.GetInstance().GetPosition(enemy.Li, enemy.La);

		switch(enemy.GetMapSize()) {

			case MonsterSizeDefine.MonsterSize.Medium1:
			case MonsterSizeDefine.MonsterSize.Medium2:
				// Medium1 and Medium2 enemies must have a child named EffectHitAnchor, or this
				// lookup fails. Other sizes use the cell position unchanged.
				GameObject anchorGo = enemy.Controller.gameObject.transform.FindChild("EffectHitAnchor").gameObject;
				vPos += anchorGo.transform.localPosition;
				break;
			}

		StartCoroutine(_SkillEffectLoadAndView_Coroutine(
			effName,
			suffixId,
			vPos,
			Finish,
			SkillEffectAttachKind.Enemy
		));
		}

	// 指定のプレイヤーユニットに指定のエフェクトを出す
	public void SkillEffectAtPlayerUnit(StagePlayerMonsterManager.MonsterStatus pUnit, string effName, Handler Finish)
		{
		// The player unit index is the name suffix, and the position comes from the unit itself
		// rather than from the board.
		int suffixId = pUnit.m_unitIdx;

		Vector3 vPos = pUnit.GetUnitPos();

		StartCoroutine(_SkillEffectLoadAndView_Coroutine(
			effName,
			suffixId,
			vPos,
			Finish,
			SkillEffectAttachKind.PlayerUnit
		));
		}

	// 指定のNamiに指定のエフェクトを出す
	public void SkillEffectAtPlayer(string effName, Handler Finish)
		{
		// Effects aimed at the player use a fixed suffix of 99 and a fixed world point of (0, 4,
		// 0).
		int suffixId = 99;

		Vector3 vPos = new Vector3(0f, 4f, 0f);

		StartCoroutine(_SkillEffectLoadAndView_Coroutine(
			effName,
			suffixId,
			vPos,
			Finish,
			SkillEffectAttachKind.Player
		));
		}

	////////////////////////////////////////////////////////////////////////////////

	private IEnumerator _PlayerUnitChangeColorCoroutine(int idx, Color sColor, Color dColor, int frameTime)
		{
		int cnt = 0;
		while(cnt < frameTime) {
			cnt++;
			Color crntColor = ((dColor - sColor) * cnt / frameTime) + sColor; 
			AbstractManager<StagePlayerMonsterManager>.GetInstance().SetBaseColor(idx, crntColor);
			yield return 0;
			}
		}

	/// <summary>
	/// Same tween as the player version, addressed by EnemyID instead of unit index.
	/// </summary>
	private IEnumerator _EnemyUnitChangeColorCoroutine(int enemyId, Color sColor, Color dColor, int frameTime)
		{
		int cnt = 0;
		while(cnt < frameTime) {
			cnt++;
			Color crntColor = ((dColor - sColor) * cnt / frameTime) + sColor; 
			AbstractManager<WavEnemyManager>.GetInstance().SetBaseColor(enemyId, crntColor);
			yield return 0;
			}
		}

	/// <summary>
	/// Writes the interpolated colour straight to the sprite each frame, so the sprite must stay
	/// alive for frameTime frames.
	/// </summary>
	private IEnumerator _SpriteChangeColorCoroutine(tk2dSprite spr, Color sColor, Color dColor, int frameTime)
		{
		int cnt = 0;
		while(cnt < frameTime) {
			cnt++;
			Color crntColor = ((dColor - sColor) * cnt / frameTime) + sColor; 

			spr.color = crntColor;

			yield return 0;
			}
		}

	/// <summary>
	/// Alpha tween for the whole HP bar. Going from 1.0 to 0.25 over 15 frames, the first frame
	/// sets 1.0 - 0.75 / 15 = 0.95 and the fifteenth sets exactly 0.25.
	/// </summary>
	private IEnumerator _HpBarChangeAlphaCoroutine(float sAlpha, float dAlpha, int frameTime)
		{
		int cnt = 0;
		while(cnt < frameTime) {
			cnt++;
			float crntAlpha = ((dAlpha - sAlpha) * cnt / frameTime) + sAlpha;

			AbstractManager<StagePlayerManager>.GetInstance().SetHPBarAlpha(crntAlpha);

			yield return 0;
			}

		}

	////////////////////////

	public void InitializeGrayDown()
		{
		this.m_sgd = null;
		}

	/// <summary>
	/// Starts the dimming pass. Finish fires one frame after the tweens are launched, so the
	/// 15-frame colour changes are still in progress when it runs.
	/// </summary>
	public void StartActiveSkillGrayDown(ActiveSkillGrayDownInfo sgd, Handler finish)
		{
		StartCoroutine(_StartActiveSkillGrayDownCoroutine(sgd, finish));
		}
	private IEnumerator _StartActiveSkillGrayDownCoroutine(ActiveSkillGrayDownInfo sgd, Handler finish)
		{
		// 現時点では石関連は問答無用に薄くする
		bool bAllStones = true;
		int[] IDs = null;
		if(bAllStones) {
			}
		// The block above takes the all-stones case and leaves IDs null for SetLightDownDrop. The
		// info's stone colour and type flags are not consulted.
		AbstractManager<StageDropManager>.GetInstance().SetLightDownDrop(IDs);


		// Half grey with full alpha is the shared target for units and gauge sprites alike.
		Color dColor = new Color(0.5f, 0.5f, 0.5f, 1f);


		// プレイヤー
		 {
		Color sColor = new Color(1f, 1f, 1f);
		for(int i = 0 ; i < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount() ; i++) {
			// Only player units flagged in the info are dimmed. The array must be at least as long
			// as the current unit count, or the indexing throws.
			if(sgd.m_PlayerUnitIdxs[i]) {
				// 実施
				StartCoroutine(_PlayerUnitChangeColorCoroutine(i, sColor, dColor, GrayDownFrameTime));
				}
			}
		 }


		// 敵
		 {
		Color sColor = new Color(1f, 1f, 1f);
		for(int i = 0 ; i < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() ; i++) {
			WavEnemyManager.EnemyStatus crntEnemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i);
			int enemyId = crntEnemy.sStatus.EnemyID;

			// Every enemy is dimmed, whatever m_EnemyUnitIds holds.
			StartCoroutine(_EnemyUnitChangeColorCoroutine(enemyId, sColor, dColor, GrayDownFrameTime));
			}
		 }


		// ゲーム画面
		GameObject sceneGo = this.gameObject.transform.Find("/stagescreenroot(Clone)/StageUIScreenHexLeft(Clone)").gameObject;

		// HP
		GameObject hpGo = sceneGo.transform.FindChild("ViewCamera2/Anchor/HPBar").gameObject;


		// 全体薄く
		StartCoroutine(_HpBarChangeAlphaCoroutine(1.0f, 0.25f, GrayDownFrameTime));


		// Ｈ…
		GameObject go = hpGo.transform.FindChild("HP").gameObject;
		// The gauge sprite tweens from its current colour rather than from white.
		tk2dSprite spr = go.GetComponent<tk2dSprite>();
		 {
		Color sColor = spr.color;
		StartCoroutine(_SpriteChangeColorCoroutine(spr, sColor, dColor, GrayDownFrameTime));
		 }


		// 緑の気‥
		GameObject gObj = sceneGo.transform.FindChild("ViewCamera2/Anchor/ShinRyokuGauge").gameObject;

		// The normal and the full GP bar sprites are each dimmed by their own tween.
		go = gObj.transform.FindChild("GPBarNomal").gameObject;
		spr = go.GetComponent<tk2dSprite>();
		 {
		Color sColor = spr.color;
		StartCoroutine(_SpriteChangeColorCoroutine(spr, sColor, dColor, GrayDownFrameTime));
		 }
		go = gObj.transform.FindChild("GPBarMax").gameObject;
		spr = go.GetComponent<tk2dSprite>();
		 {
		Color sColor = spr.color;
		StartCoroutine(_SpriteChangeColorCoroutine(spr, sColor, dColor, GrayDownFrameTime));
		 }


		// まって
		yield return 0;

		// 終了処理
		finish();
		}
	/// <summary>
	/// Restores what the grey-down dimmed, with the same tween length and the same one-frame
	/// finish.
	/// </summary>
	public void ReinstateActiveSkillGrayDown(Handler finish)
		{
		StartCoroutine(_ReinstateActiveSkillGrayDownCoroutine(finish));
		}
	private IEnumerator _ReinstateActiveSkillGrayDownCoroutine(Handler finish)
		{
		// 色を戻しておく
		Color dColor = new Color(1f, 1f, 1f, 1f);
		// A fresh info has every player flag set, so all current player units are restored,
		// whatever the dimming pass used.
		ActiveSkillGrayDownInfo sgd = new ActiveSkillGrayDownInfo();


		 {
		// This fixed start matches the dimming target. A unit that was never dimmed is therefore
		// set near grey on the first step and then brightens back to white.
		Color sColor = new Color(0.5f, 0.5f, 0.5f);
		for(int i = 0 ; i < AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonstersCount() ; i++) {
			if(sgd.m_PlayerUnitIdxs[i]) {
				// 実施
				StartCoroutine(_PlayerUnitChangeColorCoroutine(i, sColor, dColor, GrayDownFrameTime));
				}
			}
		 }


		// 敵
		 {
		Color sColor = new Color(0.5f, 0.5f, 0.5f);
		for(int i = 0 ; i < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() ; i++) {
			WavEnemyManager.EnemyStatus crntEnemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i);
			int enemyId = crntEnemy.sStatus.EnemyID;

			StartCoroutine(_EnemyUnitChangeColorCoroutine(enemyId, sColor, dColor, GrayDownFrameTime));
			}
		 }


		// ゲーム画面
		GameObject sceneGo = this.gameObject.transform.Find("/stagescreenroot(Clone)/StageUIScreenHexLeft(Clone)").gameObject;

		// HP
		GameObject hpGo = sceneGo.transform.FindChild("ViewCamera2/Anchor/HPBar").gameObject;


		// 全体薄く
		StartCoroutine(_HpBarChangeAlphaCoroutine(0.25f, 1.0f, GrayDownFrameTime));


		// Ｈ…
		GameObject go = hpGo.transform.FindChild("HP").gameObject;
		tk2dSprite spr = go.GetComponent<tk2dSprite>();
		 {
		Color sColor = spr.color;
		// Each gauge sprite returns to white from whatever colour it has now.
		StartCoroutine(_SpriteChangeColorCoroutine(spr, sColor, dColor, GrayDownFrameTime));
		 }


		// 緑の気‥
		GameObject gObj = sceneGo.transform.FindChild("ViewCamera2/Anchor/ShinRyokuGauge").gameObject;

		go = gObj.transform.FindChild("GPBarNomal").gameObject;
		spr = go.GetComponent<tk2dSprite>();
		 {
		Color sColor = spr.color;
		StartCoroutine(_SpriteChangeColorCoroutine(spr, sColor, dColor, GrayDownFrameTime));
		 }
		go = gObj.transform.FindChild("GPBarMax").gameObject;
		spr = go.GetComponent<tk2dSprite>();
		 {
		Color sColor = spr.color;
		StartCoroutine(_SpriteChangeColorCoroutine(spr, sColor, dColor, GrayDownFrameTime));
		 }

		// Drops are lit again only after the unit and gauge tweens have been started.
		AbstractManager<StageDropManager>.GetInstance().SetLightUpDropUpdate();


		// まって
		yield return 0;

		// 終了処理
		this.m_sgd = null;

		// Runs one frame after the tweens start, with m_sgd already cleared.
		finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// ドロップ操作

	// 「もっといろいろ（Ｖｅｒ１．５）」
	// スキルの実行
	public bool ChangeDropAttr_ExecSkill(List<int> changeDropsList, int toAttr, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		// スキルの実行

		if( bSimulation ) {
			// Simulation writes the new colour into the simulation board at once, with 0 as the
			// frames argument, and calls Finish synchronously.
			ChangeDropAttr_SimulationSkill(changeDropsList, toAttr, Finish);
		}
		else {
			StartCoroutine(_ChangeDropAttr_ExecSkillCoroutine(changeDropsList, toAttr, effName, Finish));
		}

		// Always true, in both modes.
		return bRet;
		}

	// 「のりかえポイント」
	// スキルの実行
	public bool ChangeDropRandom_ExecSkill(string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		// Every drop on the board is collected, because -1 means no colour filter. Passing toAttr
		// -1 below then gives each stone its own random attribute.
		List<int> changeDropsList = ChangeDrop_PickupFromDrops(-1);

		// スキルの実行

		if( bSimulation ) {
			// Simulation leaves the board unchanged and only calls Finish.
			Finish();
		}
		else {
			StartCoroutine(_ChangeDropAttr_ExecSkillCoroutine(changeDropsList, -1, effName, Finish));
		}

		return bRet;
		}

	/// <summary>
	/// Live drop recolour, run in stages that each wait for the previous one. It shows an effect
	/// per stone, then a delete animation on every stone, a short pause, the colour change, a born
	/// animation, and finally cleanup and Finish. An empty list skips everything and calls Finish
	/// synchronously.
	/// </summary>
	private IEnumerator _ChangeDropAttr_ExecSkillCoroutine(List<int> changeDropsList, int toAttr, string effName, Handler Finish)
		{
		// エフェクトの実行
		if(changeDropsList.Count > 0) {
			List<GameObject> effects = new List<GameObject>();

			// 効果音挿入テスト
			yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

			if(effName == null || effName.Length <= 0) {
				// The default effect is chosen from the target attribute. A value matching none of
				// these cases leaves the name empty, and the effect stage is skipped.
				switch(toAttr) {

					case (int)AttrDefine.StoneAttr.Fire: effName = "eff007"; break;
					case (int)AttrDefine.StoneAttr.Water: effName = "eff008"; break;
					case (int)AttrDefine.StoneAttr.Wind: effName = "eff009"; break;
					case (int)AttrDefine.StoneAttr.Dark: effName = "eff010"; break;
					case (int)AttrDefine.StoneAttr.Light: effName = "eff011"; break;

					case (int)AttrDefine.StoneAttr.NonKind: effName = "eff012"; break;
					}
				}

			GameObject template_go = null;
			if(effName != null && effName.Length > 0)
			{
			GameObject go = null;
			// The template is loaded hidden, as a Stone effect, and only its copies are ever
			// shown.
			StartCoroutine(_SkillEffectLoad_Coroutine(
				effName, 
				new HandlerObject((obj)=>
					{
					go = obj;
					}),
				SkillEffectAttachKind.Stone,
				false
			));
			while(go == null) {
				yield return 0;
			}
			template_go = go;
			}

			int sCount = 0;

			if(template_go != null)
			{
			sCount = 0;

			// 各位置を計算して置いて行く
			for(int s = 0 ; s < changeDropsList.Count ; s++) {

				int stoneId = changeDropsList[s];

				GameObject di = null;
				
				di = (GameObject)GameObject.Instantiate(template_go);
				// 石エフェクトオーノーチェック
				SetupEventTriggers(di);

				di.SetActive(true);
				// Copies are suffixed with their position in the list, not with the stone id.
				di.name = effName + "_" + s.ToString("000");

				Vector2 loc = AbstractManager<StageDropManager>.GetInstance().GetDropPosition(stoneId);
				Vector3 pos = AbstractManager<DropFactory>.GetInstance().GetPosition((int)loc.y, (int)loc.x);
				pos.z = di.transform.position.z;
				di.transform.position = pos;

				effects.Add(di);

				sCount++;

				
				EffectTrigger et = di.GetComponent<EffectTrigger>();
				// With an EffectTrigger, the counter drops when the animation ends, so these
				// effects overlap. Without one, the loop waits the fixed fallback before placing
				// the next stone, so such effects play one after another.
				if(et != null) {
					et.AnimationFinish += new Handler(()=>
						{
						EffectFinish();
						sCount--;
						});
					}
				else
					{
					yield return new WaitForSeconds((30 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);
					sCount--;
					}
				}

			// 終了待ち
			while(sCount > 0) {
				yield return 0;
				}
			}

			//// 破壊アニメーションは全てのエフェクトが落ち着いてから

			sCount = 0;

			for(int s = 0 ; s < changeDropsList.Count ; s++) {
				int stoneId = changeDropsList[s];

				StageDropsObject stone = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(stoneId);

				sCount++;

				// Each stone runs a 12-frame delete animation. The counter, raised once per stone,
				// reaches zero only after every stone's callback has run.
				stone.StartDeleteAnimation(12, ()=>{ sCount--; });
				}

			while(sCount > 0) {
				yield return 0;
				}

			// A short pause of 5 design frames separates the delete stage from the recolour.
			yield return new WaitForSeconds((5 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

			for(int s = 0 ; s < changeDropsList.Count ; s++) {
				int stoneId = changeDropsList[s];

				int _toAttr;
				if(toAttr == -1) {
					// A random attribute from 0 to 4 is drawn per stone, so stones in one random
					// change can end up different colours.
					_toAttr = GetRandomDropAttr();
					}
				else {
					_toAttr = toAttr;
					}

				DropFactory.DropColor toColor = AbstractManager<StagePlayerManager>.GetInstance().ConvertAttributeToDropColor(_toAttr);
				// Recolours the stone and resets it to the Normal type, with 5 as the frames
				// argument.
				AbstractManager<StageDropManager>.GetInstance().DropChangeColor(stoneId, toColor, DropFactory.StoneType.Normal, 5);
				}

			//// 回転再生アニメーションは全てのアニメーションが落ち着いてから

			sCount = 0;

			for(int s = 0 ; s < changeDropsList.Count ; s++) {
				int stoneId = changeDropsList[s];

				StageDropsObject stone = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(stoneId);

				sCount++;

				// Born animations run for every stone in parallel and are counted down like the
				// delete stage.
				stone.StartBornAnimation(12, ()=>{ sCount--; });
				}

			while(sCount > 0) {
				yield return 0;
				}

			// Effect copies stay in the scene until this point, even after their animations have
			// ended. They and the hidden template are destroyed together here.
			if(template_go != null) {
				for(int e = 0 ; e < effects.Count ; e++) {
					Destroy(effects[e]);
					}
				effects.Clear();
				effects = null;

				Destroy(template_go);
				template_go = null;
				}
			}

		// 終了処理
		Finish();
		}



	/// <summary>
	/// Simulation recolour. The attribute is used as given, with no random pick for -1, and written
	/// to StageDropSimulationManager with 0 frames; the Normal type is forced.
	/// </summary>
	private void ChangeDropAttr_SimulationSkill(List<int> changeDropsList, int toAttr, Handler Finish)
		{
		if(changeDropsList.Count > 0) {
			for(int s = 0 ; s < changeDropsList.Count ; s++) {
				int stoneId = changeDropsList[s];
				int _toAttr = toAttr;
				DropFactory.DropColor toColor = AbstractManager<StagePlayerManager>.GetInstance().ConvertAttributeToDropColor(_toAttr);
				AbstractManager<StageDropSimulationManager>.GetInstance().DropChangeColor(stoneId, toColor, DropFactory.StoneType.Normal, 0);
				}
			}

		// 終了処理
		Finish();
		}


	// 「もっといろいろ（Ｖｅｒ１．５）」
	// スキルの実行
	public bool ChangeDropType_ExecSkill(List<int> changeDropsList, int toAttr, int disturb, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		// スキルの実行

		if( bSimulation ) {
			// Simulation applies both type and colour at once on the simulation board.
			ChangeDropType_SimulationSkill(changeDropsList, toAttr, disturb, Finish);
		}
		else {
			StartCoroutine(_ChangeDropType_ExecSkillCoroutine(changeDropsList, toAttr, disturb, effName, Finish));
		}

		return bRet;
		}

	/// <summary>
	/// Same staged flow as the colour change, but each stone also gets the stone type given by
	/// disturb.
	/// </summary>
	private IEnumerator _ChangeDropType_ExecSkillCoroutine(List<int> changeDropsList, int toAttr, int disturb, string effName, Handler Finish)
		{
		// エフェクトの実行
		if(changeDropsList.Count > 0) {
			List<GameObject> effects = new List<GameObject>();

			// 効果音挿入テスト
			yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

			if(effName == null || effName.Length <= 0) {
				// The default effect depends on the target stone type. Unlisted types fall back to
				// the same name as Bougai, so this path always has an effect name.
				switch(disturb) {
					case (int)DropFactory.StoneType.Bougai: effName = "eff012"; break;
					case (int)DropFactory.StoneType.Poison: effName = "eff025"; break;
					case (int)DropFactory.StoneType.Wall: effName = "eff024"; break;
					default: effName = "eff012"; break;
					}
				}

			GameObject template_go = null;
			if(effName != null && effName.Length > 0)
			{
			GameObject go = null;
			StartCoroutine(_SkillEffectLoad_Coroutine(
				effName, 
				new HandlerObject((obj)=>
					{
					go = obj;
					}),
				SkillEffectAttachKind.Stone,
				false
			));
			while(go == null) {
				yield return 0;
			}
			template_go = go;
			}

			int sCount = 0;

			if(template_go != null)
			{
			sCount = 0;

			// 各位置を計算して置いて行く
			for(int s = 0 ; s < changeDropsList.Count ; s++) {
				int stoneId = changeDropsList[s];

				GameObject di = null;
				
				di = (GameObject)GameObject.Instantiate(template_go);
				// 石エフェクトオーノーチェック
				SetupEventTriggers(di);

				di.SetActive(true);
				di.name = effName + "_" + s.ToString("000");

				Vector2 loc = AbstractManager<StageDropManager>.GetInstance().GetDropPosition(stoneId);
				Vector3 pos = AbstractManager<DropFactory>.GetInstance().GetPosition((int)loc.y, (int)loc.x);
				Vector3 tpos = di.transform.position;
				pos.z = tpos.z; // トランスフォームからのロード結果のデータは内部データなので取り直しの必要有り
				di.transform.position = pos;

				effects.Add(di);

				sCount++;

				
				EffectTrigger et = di.GetComponent<EffectTrigger>();
				if(et != null) {
					et.AnimationFinish += new Handler(()=>
						{
						EffectFinish();
						sCount--;
						});
					}
				else
					{
					yield return new WaitForSeconds((30 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);
					sCount--;
					}
				}

			// 終了待ち
			while(sCount > 0) {
				yield return 0;
				}
			}

			//// 破壊アニメーションは全てのエフェクトが落ち着いてから

			sCount = 0;

			for(int s = 0 ; s < changeDropsList.Count ; s++) {
				int stoneId = changeDropsList[s];

				StageDropsObject stone = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(stoneId);

				sCount++;

				stone.StartDeleteAnimation(12, ()=>{ sCount--; });
				}

			while(sCount > 0) {
				yield return 0;
				}

			yield return new WaitForSeconds((5 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);


			{
			// disturb is an int cast directly to DropFactory.StoneType, so callers pass the enum's
			// numeric value.
			DropFactory.StoneType toType = (DropFactory.StoneType)disturb;

			for(int s = 0 ; s < changeDropsList.Count ; s++) {
				int stoneId = changeDropsList[s];
				
				int _toAttr;
				if(toAttr == -1) {
					_toAttr = GetRandomDropAttr();
					}
				else {
					_toAttr = toAttr;
					}
				DropFactory.DropColor toColor = AbstractManager<StagePlayerManager>.GetInstance().ConvertAttributeToDropColor(_toAttr);

				// Wall and every other type make the same DropChangeColor call with toType.
				switch(toType)
					{
					case DropFactory.StoneType.Wall:
					AbstractManager<StageDropManager>.GetInstance().DropChangeColor(stoneId, toColor, toType, 5);
					break;
					default:
					AbstractManager<StageDropManager>.GetInstance().DropChangeColor(stoneId, toColor, toType, 5);
					break;
					}
				}
			}

			//// 回転再生アニメーションは全てのアニメーションが落ち着いてから

			sCount = 0;

			for(int s = 0 ; s < changeDropsList.Count ; s++) {
				int stoneId = changeDropsList[s];

				StageDropsObject stone = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(stoneId);

				sCount++;

				stone.StartBornAnimation(12, ()=>{ sCount--; });
				}

			while(sCount > 0) {
				yield return 0;
				}

			if(template_go != null) {
				for(int e = 0 ; e < effects.Count ; e++) {
					Destroy(effects[e]);
					}
				effects.Clear();
				effects = null;

				Destroy(template_go);
				template_go = null;
				}
			}

		// 終了処理
		Finish();
		}

	/// <summary>
	/// Simulation type change: the attribute is used as given and applied to the simulation board
	/// with 0 frames.
	/// </summary>
	private void ChangeDropType_SimulationSkill(List<int> changeDropsList, int toAttr, int disturb, Handler Finish)
		{
		if(changeDropsList.Count > 0) {
			DropFactory.StoneType toType = (DropFactory.StoneType)disturb;
			for(int s = 0 ; s < changeDropsList.Count ; s++) {
				int stoneId = changeDropsList[s];
				int _toAttr = toAttr;
				DropFactory.DropColor toColor = AbstractManager<StagePlayerManager>.GetInstance().ConvertAttributeToDropColor(_toAttr);
				AbstractManager<StageDropSimulationManager>.GetInstance().DropChangeColor(stoneId, toColor, toType, 0);
				}
			}

		// 終了処理
		Finish();
		}

	/// <summary>
	/// UnityEngine.Random.Range with int arguments excludes the upper bound, so the result is 0
	/// through 4.
	/// </summary>
	private int GetRandomDropAttr()
		{
		int toAttr = -1;

		toAttr = UnityEngine.Random.Range(0, 5);

		return toAttr;
		}

	// 色指定無し(-1)なら全ドロップ、指定したらその色のドロップを集める
	public List<int> ChangeDrop_PickupFromDrops(int fromAttr, bool bSimulation = false)
		{
		// Walks rows 0 to 6 and columns 0 to 5 in order, so ids come out row by row. Cells where
		// FindStone returns -1 are skipped.
		List<int> changeDropsList = new List<int>();

		int Li;
		int La;
		for(Li = 0 ; Li < nDropYMax ; Li++) {
			for(La = 0 ; La < nDropXMax ; La++) {

				// On rows where CheckHEXLineLevel gives 1, the last column is passed over; such a
				// row yields columns 0 to 4 only.
				if(AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(Li) == 1) {
					if(La == (nDropXMax - 1)) {
						continue;
						}
					}

				int La2 = La;

				int stoneId = -1;
				if(bSimulation) {
					stoneId = AbstractManager<StageDropSimulationManager>.GetInstance().FindStone(Li, La2);
					}
				else {
					stoneId = AbstractManager<StageDropManager>.GetInstance().FindStone(Li, La2);
					}
				if(stoneId != -1) {
					if(fromAttr == -1) {
						changeDropsList.Add(stoneId);
						}
					else {
						DropFactory.DropColor dropColor;
						if(bSimulation) {
							// Simulation reads the colour from the simulation board by cell; the
							// live path reads it from the stone object.
							dropColor = AbstractManager<StageDropSimulationManager>.GetInstance().GetDropColor(Li, La2);
							}
						else {
							StageDropsObject stone = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(stoneId);
							dropColor = stone.thisColor;
							}

						// The colour is turned into an attribute, with NonKind passed as the
						// converter's second argument, and then compared with fromAttr.
						if(AbstractManager<StagePlayerManager>.GetInstance().ConvertDropColorToAttribute(dropColor, (int)AttrDefine.StoneAttr.NonKind)
								== fromAttr)
						{
							changeDropsList.Add(stoneId);
							}
						}
					}
				}
			}

		return changeDropsList;
		}

	/// <summary>
	/// Counterpart of the colour pickup: it collects every stone whose attribute differs from
	/// exceptAttr, using the same cell walk and hex-level skip.
	/// </summary>
	public List<int> ChangeDrop_PickupExceptDrops(int exceptAttr, bool bSimulation = false)
		{
		List<int> changeDropsList = new List<int>();

		int Li;
		int La;
		for(Li = 0 ; Li < nDropYMax ; Li++) {
			for(La = 0 ; La < nDropXMax ; La++) {

				if(AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(Li) == 1) {
					if(La == (nDropXMax - 1)) {
						continue;
						}
					}

				int La2 = La;

				int stoneId = -1;
				if(bSimulation) {
					stoneId = AbstractManager<StageDropSimulationManager>.GetInstance().FindStone(Li, La2);
					}
				else {
					stoneId = AbstractManager<StageDropManager>.GetInstance().FindStone(Li, La2);
					}
				if(stoneId != -1) {
					// 属性を取ってきて　判定して　積む
					DropFactory.DropColor dropColor;
					if(bSimulation) {
						dropColor = AbstractManager<StageDropSimulationManager>.GetInstance().GetDropColor(Li, La2);
						}
					else {
						StageDropsObject stone = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(stoneId);
						dropColor = stone.thisColor;
						}

					if(AbstractManager<StagePlayerManager>.GetInstance().ConvertDropColorToAttribute(dropColor, (int)AttrDefine.StoneAttr.NonKind)
							!= exceptAttr)
					{
						changeDropsList.Add(stoneId);
						}
					}
				}
			}

		return changeDropsList;
		}

	/// <summary>
	/// Collects the stones whose current type equals disturb; the switch maps every value to
	/// itself.
	/// </summary>
	public List<int> ChangeDrop_PickupDropsByDisturb(DropFactory.StoneType disturb, int trgtAttr = (int)AttrDefine.StoneAttr.Heal, bool bSimulation = false)
		{
		List<int> changeDropsList = new List<int>();

		DropFactory.StoneType fromType;
		switch(disturb)
			{
			default: fromType = disturb; break;
			}
		
		int Li;
		int La;
		for(Li = 0 ; Li < nDropYMax ; Li++) {
			for(La = 0 ; La < nDropXMax ; La++) {

				if(AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(Li) == 1) {
					if(La == (nDropXMax - 1)) {
						continue;
						}
					}

				int La2 = La;

				int stoneId = -1;
				if(bSimulation) {
					stoneId = AbstractManager<StageDropSimulationManager>.GetInstance().FindStone(Li, La2);
					}
				else {
					stoneId = AbstractManager<StageDropManager>.GetInstance().FindStone(Li, La2);
					}
				if(stoneId != -1) {
					// 種類を取ってきて　判定して　積む

					DropFactory.StoneType dropType;
					if(bSimulation) {
						dropType = AbstractManager<StageDropSimulationManager>.GetInstance().GetDropType(Li, La2);
						}
					else {
						StageDropsObject stone = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(stoneId);
						// The live type comes from crntType on the stone object.
						dropType = stone.crntType;
						}

					if(dropType == fromType) {
						changeDropsList.Add(stoneId);
						}
					}
				}
			}

		return changeDropsList;
		}

	/// <summary>
	/// Shrinks the list in place to one randomly chosen element by removing Count-1 random entries;
	/// a list of 4 has three removals and keeps one. Lists of 0 or 1 come back unchanged. The
	/// returned list is the same object the caller passed.
	/// </summary>
	public List<int> RandomSelect1(List<int> dropsList)
		{
		if(dropsList.Count > 1) {
			for(int i = dropsList.Count - 1; i > 0 ; i--) {
				int s = UnityEngine.Random.Range(0, dropsList.Count);
				dropsList.RemoveAt(s);
				}
			}

		return dropsList;
		}


	////////////////////////////////////////////////////////////////////////////////
	// ドロップ爆発操作
	public List<int> ChangeDrop_PickupDropsAroundTheLocation(int Li, int La, bool bSimulation = false)
		{
		List<int> changeDropsList = new List<int>();

		int Liaround;
		int Laaround;

		// 現在地は含まない形なので、中心から除外する
		int hexLevel = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(Li);
		for(int i = 1 ; i < 7 ; i++) {
			Liaround = Li + AbstractManager<WavEnemyManager>.GetInstance().HexAroundLPos[hexLevel, i].dy;
			Laaround = La + AbstractManager<WavEnemyManager>.GetInstance().HexAroundLPos[hexLevel, i].dx;

			WavEnemyManager.MapLocation2 mapAround = new WavEnemyManager.MapLocation2(Liaround, Laaround);

			// Neighbours outside the map for a Normal-size unit are dropped, and empty cells are
			// dropped by the -1 check below.
			if(AbstractManager<WavEnemyManager>.GetInstance().CheckDestLocationInMap(mapAround, MonsterSizeDefine.MonsterSize.Normal)) {

				int stoneId = -1;
				if(bSimulation) {
					stoneId = AbstractManager<StageDropSimulationManager>.GetInstance().FindStone(Liaround, Laaround);
					}
				else {
					stoneId = AbstractManager<StageDropManager>.GetInstance().FindStone(Liaround, Laaround);
					}
				if(stoneId != -1) {
					// データ列に登録
					changeDropsList.Add(stoneId);
					}
				}
			}

		return changeDropsList;
		}
	public List<int> ChangeDrop_PickupDropsAroundTheEnemy(int enemyId, bool bSimulation = false)
		{
		List<int> changeDropsList = new List<int>();

		WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

		// The enemy's size sets how many cover points from MonsterSizeDefine.CheckPoints are
		// visited. Maximum starts at point 1 instead of 0.
		MonsterSizeDefine.MonsterSize size = enemy.sStatus.Info.Size;

		int locStart;
		int locEnd;
		switch(size)
			{
			case MonsterSizeDefine.MonsterSize.Normal: locStart = 0; locEnd = MonsterSizeDefine.CheckPoints[ (int)size ]; break;
			case MonsterSizeDefine.MonsterSize.Medium1: locStart = 0; locEnd = MonsterSizeDefine.CheckPoints[ (int)size ]; break;
			case MonsterSizeDefine.MonsterSize.Medium2: locStart = 0; locEnd = MonsterSizeDefine.CheckPoints[ (int)size ]; break;
			case MonsterSizeDefine.MonsterSize.Maximum: locStart = 1; locEnd = MonsterSizeDefine.CheckPoints[ (int)size ]; break;
			default: locStart = 0; locEnd = MonsterSizeDefine.CheckPoints[ (int)size ]; break;
			}

		int hexLevel = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(enemy.Li);
		for(int i = locStart ; i < locEnd ; i++) {
			// 左上x, 左上y, オフセットx, オフセットy
			WavEnemyManager.HexPos hexOffsetMap = AbstractManager<WavEnemyManager>.GetInstance().GetHexEnemyLPos(size, hexLevel, i);
			
			// Each cover point is turned into a board cell, and the stones around that cell are
			// gathered.
			int Liaround = enemy.Li + hexOffsetMap.dy;
			int Laaround = enemy.La + hexOffsetMap.dx;

			List<int> stones = ChangeDrop_PickupDropsAroundTheLocation(Liaround, Laaround, bSimulation);
			foreach(int stoneId in stones) {
				// Neighbour sets of adjacent cover points overlap, so ids already collected are
				// skipped and the result has no duplicates.
				if(!changeDropsList.Contains(stoneId)) {
					changeDropsList.Add(stoneId);
					}
				}
			}

		return changeDropsList;
		}

	////////////////////////////////////////////////////////////////////////////////
	// 「ドロップ破壊」の実行

	public bool DestroyDropAttr_ExecSkill(List<int> destroyDropsList, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		// スキルの実行

		if( bSimulation ) {
			// Simulation leaves the board unchanged and calls Finish synchronously.
			DestroyDropAttr_SimulationSkill(destroyDropsList, Finish);
		}
		else {
			StartCoroutine(_DestroyDropAttr_ExecSkillCoroutine(destroyDropsList, effName, Finish));
		}

		return bRet;
		}

	/// <summary>
	/// Places one effect copy per stone and waits for all of them. It then deletes each stone
	/// through StageDropManager and destroys the copies and the template.
	/// </summary>
	private IEnumerator _DestroyDropAttr_ExecSkillCoroutine(List<int> destroyDropsList, string effName, Handler Finish)
		{
		// エフェクトの実行
		if(destroyDropsList.Count > 0) {
			List<GameObject> effects = new List<GameObject>();

			// 効果音挿入テスト
			yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

			if(effName == null || effName.Length <= 0) {
				// A null or empty name falls back to a fixed effect name, so the effect stage
				// runs.
				effName = "eff014";
				}

			GameObject template_go = null;
			if(effName != null && effName.Length > 0)
			{
			GameObject go = null;
			StartCoroutine(_SkillEffectLoad_Coroutine(
				effName, 
				new HandlerObject((obj)=>
					{
					go = obj;
					}),
				SkillEffectAttachKind.Stone,
				false
			));
			while(go == null) {
				yield return 0;
			}
			template_go = go;
			}
			if(template_go != null)
			{
			// 石のロケーションからドロップファクトリーで位置を決めてエフェクトを置く
			int sCount = 0;

			for(int s = 0; s < destroyDropsList.Count ; s++) {
				int stoneId = destroyDropsList[s];

				GameObject di = null;
				
				di = (GameObject)GameObject.Instantiate(template_go);
				// 石エフェクトオーノーチェック
				SetupEventTriggers(di);

				di.SetActive(true);
				di.name = effName + "_" + s.ToString("000");

				Vector2 loc = AbstractManager<StageDropManager>.GetInstance().GetDropPosition(stoneId);
				Vector3 pos = AbstractManager<DropFactory>.GetInstance().GetPosition((int)loc.y, (int)loc.x);
				pos.z = di.transform.position.z; // トランスフォームからのロード結果のデータは内部データなので取り直しの必要有り
				di.transform.position = pos;

				effects.Add(di);

				sCount++;

				
				EffectTrigger et = di.GetComponent<EffectTrigger>();
				if(et != null) {
					et.AnimationFinish += new Handler(()=>
						{
						EffectFinish();
						sCount--;
						});
					}
				else
					{
					yield return new WaitForSeconds((30 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);
					sCount--;
					}
				}

			// 終了待ち
			while(sCount > 0) {
				yield return 0;
				}
			}

			//// 消えるのは全てのエフェクトが落ち着いてから

			for(int s = 0 ; s < destroyDropsList.Count ; s++) {
				int stoneId = destroyDropsList[s];

				// Stones are deleted only after every effect has ended. Deletion also runs when no
				// template was loaded.
				AbstractManager<StageDropManager>.GetInstance().DeleteStone(stoneId);
				}

			if(template_go != null) {
				for(int e = 0 ; e < effects.Count ; e++) {
					Destroy(effects[e]);
					}
				effects.Clear();
				effects = null;

				Destroy(template_go);
				template_go = null;
				}
			}

		// 終了処理
		Finish();
		}
	private void DestroyDropAttr_SimulationSkill(List<int> destroyDropsList, Handler Finish)
		{
		for(int s = 0 ; s < destroyDropsList.Count ; s++) {
			int stoneId = destroyDropsList[s];
			}

		// 終了処理
		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// エネミースキルエフェクト

	// 「プレイヤー通常攻撃」
	public bool EnemyUnitAttacksPlayer_CalcSkill(int enemyId, int atkPow, int attr, int count, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);
		if(!enemy.IsDead()) {

			// スキルの実行

			if( bSimulation ) {
				// The count is always sent as 1, whatever the count argument says. For a dead
				// enemy Finish is called straight away.
				EnemyUnitAttacksPlayer_SimulationSkill(enemy, atkPow, attr, 1, Finish);
			}
			else {
				StartCoroutine(EnemyUnitAttacksPlayer_ExecSkillCoroutine(enemy, atkPow, attr, 1, effName, Finish));
			}
		}
		else {
			Finish();
		}

		// True for dead and living enemies alike, so the return does not tell the caller whether
		// an attack happened.
		return bRet;
		}

	/// <summary>
	/// Plays the attack effect at the player and applies the damage only after it ends. The result
	/// of DamageToPlayer is stored on the enemy as bPlayerCounterattacking.
	/// </summary>
	private IEnumerator EnemyUnitAttacksPlayer_ExecSkillCoroutine(WavEnemyManager.EnemyStatus enemy, int atkPow, int attr, int count, string effName, Handler Finish)
		{
		// 効果音挿入テスト
		yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

		if(effName == null || effName.Length <= 0) {
			// An attribute outside these five leaves the name empty. The view coroutine then calls
			// back at once, and the damage is applied with no effect shown.
			switch(attr) {
				case (int)AttrDefine.StoneAttr.Fire: effName = "eff002"; break;
				case (int)AttrDefine.StoneAttr.Water: effName = "eff003"; break;
				case (int)AttrDefine.StoneAttr.Wind: effName = "eff004"; break;
				case (int)AttrDefine.StoneAttr.Dark: effName = "eff005"; break;
				case (int)AttrDefine.StoneAttr.Light: effName = "eff006"; break;
				}
			}

		// ちゃんとコルーチンの終了を待つ処理が必要
		bool bWait = true;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayer(
			effName,
			new Handler(()=>
				{
				bWait = false;
				})
			);
		while(bWait) {
			yield return 0;
			}

		enemy.bPlayerCounterattacking = AbstractManager<WavEnemyManager>.GetInstance().DamageToPlayer(enemy, atkPow, attr, false, true);

		// 終了処理
		Finish();
		}

	private void EnemyUnitAttacksPlayer_SimulationSkill(WavEnemyManager.EnemyStatus enemy, int atkPow, int attr, int count, Handler Finish)
		{
		// 何もない

		// 終了処理
		Finish();
		}

	// 「デバフ」
	public bool EnemyUnitSetsHealthStatusToPlayerUnits_CalcSkill(int enemyId, List<int> pUnitIdxList, StagePlayerMonsterManager.HealthStatusKind kind, int turnCnt, float ratio, int damage, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		// スキルの実行

		if(bRet) {
			// Starts regardless of bSimulation; the coroutine itself decides whether to wait.
			StartCoroutine(EnemyUnitSetsHealthStatusToPlayerUnits_ExecSkillCoroutine(
				pUnitIdxList,
				kind, turnCnt, ratio, damage,
				effName,
				Finish,
				bSimulation));
			}

		return bRet;
		}

	/// <summary>
	/// Applies a health status to each listed player unit and waits until every unit's callback has
	/// run. In simulation nothing is applied, and Finish follows the one-frame yield.
	/// </summary>
	private IEnumerator EnemyUnitSetsHealthStatusToPlayerUnits_ExecSkillCoroutine(List<int> pUnitIdxList, StagePlayerMonsterManager.HealthStatusKind kind, int turnCnt, float ratio, int damage, string effName, Handler Finish, bool bSimulation = false)
		{
		// 隔離する
		yield return 0;

		int pCount = 0;
		for(int p = 0 ; p < pUnitIdxList.Count ; p++) {

			int pUnitIdx = pUnitIdxList[p];

			// Every index in the list must refer to an existing player unit.
			StagePlayerMonsterManager.MonsterStatus punit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonster(pUnitIdx);

			pCount++;

			if(bSimulation) {
				// シミュレーション時は絶対に待たない。
				pCount--;
				}
			else	{
				// HealthStatusAffect plays effName and lowers the counter through the handler when
				// done, so the units are affected in parallel.
				punit.HealthStatusAffect(kind, turnCnt, ratio, damage, effName,
					new Handler(()=>
						{
						pCount--;
						})
					);
				}
			}
		// 待つ
		while(pCount > 0) {
			yield return 0;
			}

		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// ポイント回復
	// 「パフェ攻撃」
	public bool EnemyUnitRecovers_CalcSkill(int enemyId, float recRatio, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		List<int> enemies = new List<int>();
		// A one-element list lets the single-enemy and all-enemies versions share one coroutine.
		enemies.Add(enemyId);

		if(bRet) {
			StartCoroutine(EnemyUnitRecovers_ExecSkill(
				enemies,
				recRatio,
				effName,
				Finish,
				bSimulation));
			}

		return bRet;
		}
	public bool EnemyUnitRecoversAll_CalcSkill(int enemyId, float recRatio, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		List<int> enemies = new List<int>();
		// Every enemy in the wave is listed, dead or alive, since no IsDead check is made here.
		for(int i = 0 ; i < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() ; i++) {
			enemies.Add( AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i).sStatus.EnemyID );
			}

		if(bRet) {
			StartCoroutine(EnemyUnitRecovers_ExecSkill(
				enemies,
				recRatio,
				effName,
				Finish,
				bSimulation));
			}

		return bRet;
		}

	/// <summary>
	/// Starts one recovery coroutine per enemy and waits until each has called back. The simulation
	/// branch lowers the counter without raising it. The count therefore ends at or below zero, and
	/// Finish follows without waiting.
	/// </summary>
	private IEnumerator EnemyUnitRecovers_ExecSkill(List<int> enemyIdList, float recRatio, string effName, Handler Finish, bool bSimulation = false)
		{
		int eCount = 0;
		for(int e = 0 ; e < enemyIdList.Count ; e++) {

			int enemyId = enemyIdList[e];

			WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(enemyId);

			// The amount is a fraction of max HP, truncated: MaxHP 999 with a ratio of 0.25 gives
			// 249.75, which casts to 249.
			int rec = (int)(enemy.MaxHP * recRatio);

			if(bSimulation) {
				EnemyUnitRecovers_SimulationSkill(enemy, rec, () => { eCount--; });
				}
			else	{
				eCount++;

				StartCoroutine(EnemyUnitRecovers_ExecSkillCoroutine(enemy, rec, effName,
					new Handler(()=>
						{
						eCount--;
						})
					));
				}
			}

		while(eCount > 0) {
			yield return 0;
			}

		// 終了処理
		Finish();
		}

	/// <summary>
	/// Shows the recovery effect on the enemy and adds the HP only after the effect has ended.
	/// </summary>
	private IEnumerator EnemyUnitRecovers_ExecSkillCoroutine(WavEnemyManager.EnemyStatus enemy, int rec, string effName, Handler Finish)
		{
		// 効果音挿入テスト
		yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

		if(effName == null || effName.Length <= 0) {
			effName = "eff022";
			}

		// ちゃんとコルーチンの終了を待つ処理が必要
		bool bWait = true;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtEnemy(
			enemy,
			effName,
			new Handler(()=>
				{
				bWait = false;
				})
			);
		while(bWait) {
			yield return 0;
			}

		enemy.AddHP(rec);

		// 終了処理
		Finish();
		}

	private void EnemyUnitRecovers_SimulationSkill(WavEnemyManager.EnemyStatus enemy, int rec, Handler Finish)
		{
		// 何もない

		// 終了処理
		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// プレイヤースキルエフェクト

	// 「プレイヤー　全体攻撃」
	public bool PlayerUnitAttacksEnemies_SpendSkill(
		int pUnitIdx, int ms,
		int atkPow, int attr, bool bIgnoreDefence,
		int count, string effName, Handler Finish,
		int dEffAttr = -1, // スキルの途中で石周りの持続効果が発動しては困るので…
		bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = false;

		// 攻撃対象チェック
		for(int i = 0 ; i < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() ; i++) {
			// Damage is computed and queued on each living enemy up front. The result turns true
			// when at least one enemy is alive, since the per-enemy calculation returns true on
			// every path.
			WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i);
			if(!enemy.IsDead()) {
				bRet |= PlayerUnitAttacksEnemy_CalcSkill(
					enemy,
					pUnitIdx,
					ms,
					atkPow, attr, bIgnoreDefence, count,
					dEffAttr, bSimulation);
				}
			else {
				}
			}

		// スキルの実行
		if(bRet) {
			// When every enemy is dead nothing starts and Finish is not called, so callers must
			// act on the false return.
			StartCoroutine(PlayerUnitAttacksEnemies_ExecSkillCoroutine(pUnitIdx, effName, Finish, bSimulation));
			}

		return bRet;
		}

	/// <summary>
	/// Plays the queued damage on every living enemy in parallel and waits for all of them. It then
	/// waits for the enemies' dying animation before calling Finish.
	/// </summary>
	private IEnumerator PlayerUnitAttacksEnemies_ExecSkillCoroutine(int pUnitIdx, string effName, Handler Finish, bool bSimulation)
		{
		// 隔離する
		yield return 0;

		// エネミー全員に実行

			// スキルエフェクトの実行
		int eCount = 0;
		for(int e = 0 ; e < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() ; e++) {
			WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(e);

			if(!enemy.IsDead()) {

				eCount++;
				if(bSimulation) {
					// In simulation each enemy's queued damage list is simply cleared.
					PlayerUnitAttacksEnemies_SimulationSkill(enemy, new Handler(()=>
						{
						eCount--;
						})
						);
					}
				else {
					// Passing true enables the counterattack check after each enemy's hits.
					StartCoroutine(PlayerUnitAttacksEnemy_ExecSkillCoroutine(enemy, effName, new Handler(()=>
						{
						eCount--;
						}), true));
					}
				}
			}

		// マテ
		while(eCount > 0) {
			yield return 0;
			}


		// エネミーたちが死ぬアニメーションがあるので、全員終わるまで待つ
		bool bWait = true;
		// The dying animation runs once for all enemies, after every hit has been shown.
		StartEnemiesDying(new Handler(()=>
			{
			bWait = false;
			})
			);
		while(bWait) {
			yield return 0;
			}

		// 終了処理
		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// プレイヤーランスロット　無作為攻撃
	// 「プレイヤー　無作為攻撃」
	public bool PlayerUnitAttacksAnyEnemies_SpendSkill(
		int pUnitIdx, int ms,
		int atkPow, int attr, bool bIgnoreDefence,
		int atkCount, string effName, Handler Finish,
		int dEffAttr = -1,
		bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		StartCoroutine(PlayerUnitAttacksAnyEnemies_SpendSkillCoroutine(
			pUnitIdx, ms,
			atkPow, attr, bIgnoreDefence,
			atkCount, effName, Finish,
			dEffAttr, bSimulation));

		return bRet;
		}

	/// <summary>
	/// Performs atkCount separate single hits one after another. Each hit picks an enemy index at
	/// random and waits for that hit's effect before the next pick.
	/// </summary>
	private IEnumerator PlayerUnitAttacksAnyEnemies_SpendSkillCoroutine(
		int pUnitIdx, int ms,
		int atkPow, int attr, bool bIgnoreDefence,
		int atkCount, string effName, Handler Finish,
		int dEffAttr,
		bool bSimulation)
		{
		bool bExec = false;

		// 隔離する
		yield return 0;

		for(int atkCnt = 0 ; atkCnt < atkCount ; atkCnt++) {

			bExec = false;

			// The index is drawn from all enemies, dead ones included. Landing on a dead enemy
			// spends that attack without a hit, and no new pick is made.
			int eIdx = UnityEngine.Random.Range(0, AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount());

			WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(eIdx);
			
			// ダメージ入力
			if(!enemy.IsDead()) {
				bExec = PlayerUnitAttacksEnemy_CalcSkill(
					enemy,
					pUnitIdx,
					ms,
					atkPow, attr, bIgnoreDefence,
					1,
					dEffAttr, bSimulation);
				}

			// スキルエフェクトの実行
			if(bExec) {
				bool bLoop = true;
				// Each hit runs with the counterattack check enabled.
				StartCoroutine(PlayerUnitAttacksEnemy_ExecSkillCoroutine(enemy, effName, new Handler(()=>
					{
					bLoop = false;
					}), true));
			
				// ダメージ確定
				while(bLoop) {
					yield return 0;
					}
				}
			}

		// エネミーたちが死ぬアニメーションがあるので、全員終わるまで待つ
		bool bWait = true;
		StartEnemiesDying(new Handler(()=>
			{
			bWait = false;
			})
			);
		while(bWait) {
			yield return 0;
			}

		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// プレイヤー単体打ち
	// 「プレイヤー　単体攻撃」
	public bool PlayerUnitAttacksEnemy_SpendSkill(
		int pUnitIdx, int ms,
		int atkPow, int attr, bool bIgnoreDefence,
		WavEnemyManager.EnemyStatus enemy,
		string effName, Handler Finish,
		int dEffAttr = -1,
		bool bSimulation = false,
		bool bFishingEnemies = false)
		{
		// 起動チェック

		bool bRet = true;


		// スキルの実行
		StartCoroutine(PlayerUnitAttacksEnemy_SpendSkillCoroutine(
			pUnitIdx, ms,
			atkPow, attr, bIgnoreDefence,
			enemy,
			effName, Finish,
			dEffAttr, bSimulation, bFishingEnemies));

		return bRet;
		}

	/// <summary>
	/// Single-target version: it yields one frame, queues one hit if the enemy lives and shows it
	/// without the counterattack check. The dying animation plays only when bFishingEnemies is set.
	/// </summary>
	private IEnumerator PlayerUnitAttacksEnemy_SpendSkillCoroutine(
		int pUnitIdx, int ms,
		int atkPow, int attr, bool bIgnoreDefence,
		WavEnemyManager.EnemyStatus enemy,
		string effName, Handler Finish,
		int dEffAttr,
		bool bSimulation, bool bFishingEnemies)
		{
		bool bExec = false;

		// 隔離する
		yield return 0;

		// ダメージ入力
		if(!enemy.IsDead()) {
			bExec = PlayerUnitAttacksEnemy_CalcSkill(
				enemy,
				pUnitIdx,
				ms,
				atkPow, attr, bIgnoreDefence,
				1,
				dEffAttr, bSimulation);
			}
		
		// スキルエフェクトの実行
		if(bExec) {
			bool bLoop = true;
			StartCoroutine(PlayerUnitAttacksEnemy_ExecSkillCoroutine(enemy, effName, new Handler(()=>
				{
				bLoop = false;
				}), false)); // このスキルが当たったかどうかでひるむ敵やダメージ確定やらも絡むのでそこに待ちを入れる前提でエネミーカウンターは無し
		
			// ダメージ確定

			while(bLoop) {
				yield return 0;
				}
			}

		//	死ぬアニメーションを再生する
		if(bFishingEnemies) {
			bool bWait = true;
			StartEnemiesDying(new Handler(()=>
				{
				bWait = false;
				}));
			while(bWait) {
				yield return 0;
				}
			}

		// 終了処理
		Finish();
		}

	/// <summary>
	/// Computes one hit and queues it count times on the enemy, after clearing any damage queued
	/// earlier. Returns true on every path.
	/// </summary>
	private bool PlayerUnitAttacksEnemy_CalcSkill(
		WavEnemyManager.EnemyStatus enemy,
		int pUnitIdx, int ms,
		int atkPow, int attr, bool bIgnoreDefence,
		int count,
		int dEffAttr,
		bool bSimulation)
		{
		// 起動チェック

		bool bRet = true;

		if(dEffAttr == -1) {
			// A dEffAttr of -1 means the displayed attribute follows the attack attribute.
			dEffAttr = attr;
			}

		// スキルの実行

		enemy.ClearDamageList();

		int enemyId = enemy.sStatus.EnemyID;

		// 攻撃

		// 攻撃ダメージの決定
		int dam = 0;
		{
		float atk_f = atkPow;

		// 相性による増減の計算
		float ratio;

		// 無属性はここで切る
		if(attr < 0) {
			// A negative attack attribute skips the affinity table and uses a ratio of 1.
			ratio = 1.0f;
			}
		else {
			ratio = PlayerAttackDefinition.EnemyAttackMag(
				(PlayerAttackDefinition.Attribute)attr,
				(PlayerAttackDefinition.Attribute)AbstractManager<WavEnemyManager>.GetInstance().GetAttribute(enemyId));
			}
		atk_f = atk_f * ratio;

		if(bIgnoreDefence) {
			}
		else	{
			float def_f = enemy.def;

			// デバフチェック
			def_f *= enemy.HealthStatusGetRatio(WavEnemyManager.HealthStatusKind.DefDown);

			// Worked example: atkPow 100, ratio 1.5 and def 40 under a DefDown ratio of 0.5 give
			// 150 - 20 = 130. With bIgnoreDefence the defence step is skipped.
			atk_f = atk_f - (float)def_f;
			}

		// System.Math.Round rounds halves to the even neighbour by default, so 2.5 becomes 2 and
		// 3.5 becomes 4. Any result below 1 is then raised to 1.
		dam = (int)System.Math.Round(atk_f);

		if(dam < 1) {
			dam = 1;
			}
		}

		PlayerAttackDefinition.Advantage advPw = PlayerAttackDefinition.Advantage.AttrNormal;
		if(attr < 0) {
			advPw = PlayerAttackDefinition.Advantage.AttrNormal;
			}
		else {
			advPw = PlayerAttackDefinition.EnemyAdvantage(
				(PlayerAttackDefinition.Attribute)attr,
				(PlayerAttackDefinition.Attribute)AbstractManager<WavEnemyManager>.GetInstance().GetAttribute(enemyId)
			);
			}

		for(int i = 0 ; i < count ; i++) {
			// Every queued entry carries the same damage and is tagged with dEffAttr, while the
			// affinity above used attr.
			AbstractManager<WavEnemyManager>.GetInstance().AddEnemyDamage(enemyId, dam, 0/*DEF属性*/, dEffAttr, advPw, pUnitIdx, -1);
			}

		// return //////////
		return bRet;
		}

	/// <summary>
	/// Shows each queued damage entry on the enemy in turn: an effect copy, a pause, a camera shake
	/// with a brief freeze, the damage number, and a wait for that copy to end. If the enemy still
	/// lives and the flag allows, enemy skill multipliers can then launch counter coroutines, which
	/// are awaited before cleanup.
	/// </summary>
	private IEnumerator PlayerUnitAttacksEnemy_ExecSkillCoroutine(WavEnemyManager.EnemyStatus enemy, string effName, Handler Finish, bool bEnemyCounterattackFlag = true)
		{
		List<GameObject> effects = new List<GameObject>();

		// 効果音挿入テスト
		yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);
		
		if(effName == null || effName.Length <= 0) {
			int attr = 0;
			// With no name given, the first queued damage entry picks the effect, so damageList
			// must not be empty on this path.
			attr = enemy.damageList[0].attribute;
			switch(attr) {
				case (int)AttrDefine.StoneAttr.Fire: effName = "eff002"; break;
				case (int)AttrDefine.StoneAttr.Water: effName = "eff003"; break;
				case (int)AttrDefine.StoneAttr.Wind: effName = "eff004"; break;
				case (int)AttrDefine.StoneAttr.Dark: effName = "eff005"; break;
				case (int)AttrDefine.StoneAttr.Light: effName = "eff006"; break;
				}
			}

		GameObject template_go = null;

		if(effName != null && effName.Length > 0)
		{
		GameObject go = null;
		StartCoroutine(_SkillEffectLoad_Coroutine(
			effName, 
			new HandlerObject((obj)=>
				{
				go = obj;
				}),
			SkillEffectAttachKind.Enemy,
			false
		));
		while(go == null) {
			yield return 0;
		}
		template_go = go;
		}

		int enemyId = enemy.sStatus.EnemyID;
		// Damages is read with the same index d as damageList, so the manager's array needs at
		// least as many entries.
		WavEnemyManager.DamageItem[] Damages = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyDamages(enemy.sStatus.EnemyID);

		int sCount = 0;
		for(int d = 0 ; d < enemy.damageList.Count ; d++) {

			// エフェクトごとに
			if(template_go != null) {
				GameObject di = null;
				
				di = (GameObject)GameObject.Instantiate(template_go);
				// 石エフェクトオーノーチェック
				SetupEventTriggers(di);

				di.SetActive(true);
				di.name = effName + "_" + enemyId.ToString("000") + "_" + d.ToString("000");

				Vector3 pos = AbstractManager<DropFactory>.GetInstance().GetPosition(enemy.Li, enemy.La);
				pos.z = di.transform.position.z;
				switch(enemy.GetMapSize())
					{
					case MonsterSizeDefine.MonsterSize.Medium1:
					case MonsterSizeDefine.MonsterSize.Medium2:
						GameObject anchorGo = enemy.Controller.gameObject.transform.FindChild("EffectHitAnchor").gameObject;
						pos += anchorGo.transform.localPosition;
						break;					
					}
				di.transform.position = pos;

				effects.Add(di);
				

				sCount++;

				EffectTrigger et = di.GetComponent<EffectTrigger>();
				if(et != null) {
					et.AnimationFinish += new Handler(()=>
						{
						sCount--;
						});
					}
				else
					{
					yield return new WaitForSeconds((30 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);
					sCount--;
					}

				////////////////////////////////
				yield return new WaitForSeconds((30 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

				// 画面振動
				AbstractManager<CameraManager>.GetInstance().ShakeCamera();

				// 停止演出
				Time.timeScale = 0.0f;
				// A Time.timeScale of 0 halts scaled time, and a WaitForSeconds would not advance.
				// WaitFrame counts plain frame yields, which keep running at scale 0, and sets the
				// scale back to 1 after four frame units.
				StartCoroutine(WaitFrame(4, ()=>
					{
					Time.timeScale = 1.0f;
					}));

				// Each popup gets a one-element array, so it shows only entry d.
				WavEnemyManager.DamageItem[] Damage = new WavEnemyManager.DamageItem[1];
				Damage[0] = Damages[d];
				// 表示にダメージが行くので
				AbstractManager<StageDamegeEffectManager>.GetInstance().CreateDamegeEffect(
					Damage,
					enemy.sStatus.NowLine,
					enemy.sStatus.NowLane,
					enemy.sStatus.EnemyID,
					enemy.sStatus.EnemyID,
					new HandlerINT((a)=>{})
				);

				// エフェクト終了待ち
				while(sCount > 0) {
					yield return 0;
					}
				}
			}

		yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

		if(!enemy.IsDead()) {
			if(bEnemyCounterattackFlag) {
				// 反撃対応
				int nCnt = 0;

				// A counter is considered only when the hits add up to a nonzero total.
				int dmg = enemy.CalcTotalDamage();
				if(dmg != 0) {

						SkillAffectResult.SkillResult easr = AbstractManager<EnemyActiveSkillManager>.GetInstance().GetEnemyActiveSkillMul(enemy.sStatus.EnemyID, ()=>{});

						if(easr.epAtkMulAtDamage != 0) {
							// Counter scaled from the damage taken: a total of 200 with an
							// epAtkMulAtDamage of 0.5 gives 100.
							float atk_f = dmg * easr.epAtkMulAtDamage;
							nCnt++;
							StartCoroutine(AbstractManager<WavEnemyManager>.GetInstance()._AfterPlayerAttackSkillCoroutine(
								enemy,
								atk_f, () =>
								{
								nCnt--;
								}
							));
							}
						if(easr.epAtkAtDamage != 0) {
							// Counter based on the enemy's own attack: atk 80 with an
							// epAtkAtDamage of 1.5 gives 120, and an atkMul of 2 doubles that to
							// 240. Both counters can launch and are awaited together.
							float atk_f = enemy.atk * easr.epAtkAtDamage;
								
							if(easr.atkMul != 1) {
								atk_f *= easr.atkMul;
								}
							nCnt++;
							StartCoroutine(AbstractManager<WavEnemyManager>.GetInstance()._AfterPlayerAttackSkillCoroutine(
								enemy,
								atk_f, () =>
								{
								nCnt--;
								}
							));
							}

				while(nCnt > 0) {
					yield return 0;
					}
					}
				}
			}

		if(template_go != null) {
			for(int e = 0 ; e < effects.Count ; e++) {
				Destroy(effects[e]);
				}
			effects.Clear();
			effects = null;

			Destroy(template_go);
			template_go = null;
			}

		// Clearing here means the next calculation on this enemy starts from an empty list.
		enemy.ClearDamageList();

		// 終了処理
		Finish();
		}

	/// <summary>
	/// Adds the world frame rate value once per rendered frame until the sum reaches Frame. If that
	/// value is 0.5, a Frame of 4 takes eight frames.
	/// </summary>
	private IEnumerator WaitFrame(int Frame, Handler Finish)
		{
		float wf = 0;
		while(wf < Frame) {
			yield return 0;
			wf += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRate();
			}

		Finish();
		}

	private void PlayerUnitAttacksEnemies_SimulationSkill(WavEnemyManager.EnemyStatus enemy, Handler Finish)
		{
		enemy.ClearDamageList();

		// 終了処理
		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// とっても普遍的なサービス演出

	public void StartEnemiesDying(Handler Finish)
		{
		// The parent of this object must carry a StageAttackController, which runs the enemies'
		// dying animation and then calls Finish.
		StageAttackController attackController = this.gameObject.transform.parent.GetComponent<StageAttackController>();

		attackController.StartFishingEnemiesAnimation(Finish);
		}

	////////////////////////////////////////////////////////////////////////////////
	// ＨＰステータス機構実験場

	// 「かなしばり」
	public bool PlayerUnitSetsHealthStatusToEnemies_CalcSkill(int pUnitIdx, int ms, WavEnemyManager.HealthStatusKind kind, int turnCnt, float ratio, int damage, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		// 攻撃対象チェック
		bool bExec = false;
		// bExec ends true only when some enemy is alive. It is also the return value, and with no
		// enemy alive Finish is not called.
		for(int i = 0 ; i < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() ; i++) {
			WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i);
			if(!enemy.IsDead()) {
				bExec |= bRet;
				}
			else {
				}
			}

		// スキルの実行

		if(bExec) {
			StartCoroutine(_PlayerUnitSetsHealthStatusToEnemies_ExecSkillCoroutine(
				kind, turnCnt,
				ratio, damage,
				effName,
				Finish, bSimulation));
			}

		return bExec;
		}

	private IEnumerator _PlayerUnitSetsHealthStatusToEnemies_ExecSkillCoroutine(WavEnemyManager.HealthStatusKind kind, int turnCnt, float ratio, int damage, string effName, Handler Finish, bool bSimulation = false)
		{
		// 隔離する
		yield return 0;

		// エネミー全員に実行

		// スキルエフェクトの実行
		int eCount = 0;
		// One coroutine is started per living enemy. In simulation the counter is raised and
		// lowered at once, so nothing is applied and Finish follows without waiting.
		for(int e = 0 ; e < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() ; e++) {
			WavEnemyManager.EnemyStatus enemy = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(e);

			if(!enemy.IsDead()) {

				eCount++;

				if(bSimulation) {
					// シミュレーション時は待たない
					eCount--;
					continue;
					}
				else	{
					StartCoroutine(_PlayerUnitSetsHealthStatusToEnemy_ExecSkillCoroutine(
						enemy,
						kind, turnCnt,
						ratio, damage,
						effName,
						new Handler(()=>
							{
							eCount--;
							})
						));
					}
				}
			}

		// マテ
		while(eCount > 0) {
			yield return 0;
			}

		// 終了処理
		Finish();
		}

	private IEnumerator _PlayerUnitSetsHealthStatusToEnemy_ExecSkillCoroutine(WavEnemyManager.EnemyStatus enemy, WavEnemyManager.HealthStatusKind kind, int turnCnt, float ratio, int damage, string effName, Handler Finish)
		{
		// 効果音挿入テスト
		yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

		if(effName == null || effName.Length <= 0) {
			switch(kind)
				{
				// Default effects exist only for DefDown and Poison; other kinds keep an empty
				// name, and no effect is shown.
				case WavEnemyManager.HealthStatusKind.DefDown: effName = "eff015"; break;
				case WavEnemyManager.HealthStatusKind.Poison: effName = "eff025"; break;
				}
			}

		// ちゃんとコルーチンの終了を待つ処理が必要
		bool bWait = true;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtEnemy(
			enemy,
			effName,
			new Handler(()=>
				{
				bWait = false;
				})
			);
		while(bWait) {
			yield return 0;
			}

		// DefDown stores ratio and Poison stores damage as the status value, each counted in world
		// time over turnCnt. Other kinds set no status.
		switch(kind)
			{
			case WavEnemyManager.HealthStatusKind.DefDown:
				enemy.HealthStatusSet(
					kind,
					ratio,
					turnCnt, WavEnemyManager.TurnTimeKind.WorldTime);
				break;

			case WavEnemyManager.HealthStatusKind.Poison:
				enemy.HealthStatusSet(
					kind,
					damage,
					turnCnt, WavEnemyManager.TurnTimeKind.WorldTime);
				break;
			}

		// A further pause of 30 design frames comes before Finish.
		yield return new WaitForSeconds((30 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

		// 終了処理
		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// プレイヤーｈｐ回復
	// 「パフェ回復」
	public bool PlayerUnitRecovers_CalcSkill(int pUnitIdx, int ms, int recPow, int count, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		// With the HP bar full nothing starts and Finish is not called; the false return is the
		// only signal.
		bRet = !AbstractManager<StagePlayerManager>.GetInstance().IsHpFull();

		if(bRet) {
			// The amount added is recPow, unchanged.
			StartCoroutine(PlayerUnitRecovers_ExecSkillCoroutine(recPow, effName, Finish));
			}

		return bRet;
		}

	private IEnumerator PlayerUnitRecovers_ExecSkillCoroutine(int rec, string effName, Handler Finish)
		{
		// 効果音挿入テスト
		yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

		if(effName == null || effName.Length <= 0) {
			effName = "eff022";
			}

		// ちゃんとコルーチンの終了を待つ処理が必要
		bool bWait = true;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayer(
			effName,
			new Handler(()=>
				{
				bWait = false;
				})
			);
		while(bWait) {
			yield return 0;
			}

		// HP is added only after the effect ends. Finish is then called before the recover effect
		// starts, so that effect plays on after the caller has moved on.
		AbstractManager<StagePlayerManager>.GetInstance().AddHP(rec, false, false);

		// 終了処理
		Finish();

		// 回復演出
		AbstractManager<StagePlayerManager>.GetInstance().StartPlayerRecoverEffect(()=>{});
		}

	private void PlayerUnitRecovers_SimulationSkill(int rec, Handler Finish)
		{
		// 終了処理
		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// Ｇｐポイント獲得
	// 「ズボギューン」
	public bool PlayerUnitAddGpPoint_CalcSkill(int pUnitIdx, int ms, int gpPoint, int count, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		if(bRet) {
			StartCoroutine(PlayerUnitAddGpPoint_ExecSkillCoroutine(gpPoint, effName, Finish));
			}

		return bRet;
		}

	private IEnumerator PlayerUnitAddGpPoint_ExecSkillCoroutine(int gpPoint, string effName, Handler Finish)
		{
		// 効果音挿入テスト
		yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

		if(effName == null || effName.Length <= 0) {
			effName = "eff044";
			}

		// ちゃんとコルーチンの終了を待つ処理が必要
		bool bWait = true;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayer(
			effName,
			new Handler(()=>
				{
				bWait = false;
				})
			);
		while(bWait) {
			yield return 0;
			}

		// Points are added only after the effect at the player has finished.
		AbstractManager<StagePlayerManager>.GetInstance().AddGpp(gpPoint);

		// 終了処理
		Finish();
		}

	private void PlayerUnitAddGpPoint_SimulationSkill(int gpPoint, Handler Finish)
		{
		// 終了処理
		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// プレイヤーユニット入れ替え
	// 「ステップ前進」
	public bool PlayerUnitsExchange_CalcSkill(int pUnitIdx, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		if(bRet) {
			StartCoroutine(PlayerUnitsExchange_ExecSkillCoroutine(pUnitIdx, effName, Finish));
			}

		return bRet;
		}

	/// <summary>
	/// Swaps the given unit with the current attack unit. Effects play on both units first, then
	/// their frames spin around the midpoint for 45 frames. After that the final positions are set
	/// exactly and the manager's placement is swapped.
	/// </summary>
	private IEnumerator PlayerUnitsExchange_ExecSkillCoroutine(int pUnitIdx, string effName, Handler Finish)
		{
		// 効果音挿入テスト
		yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

		// 入れ替え対の場所を取得してだな

		StagePlayerMonsterManager.MonsterStatus crntUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(pUnitIdx);
		StagePlayerMonsterManager.MonsterStatus actvUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();

		if(effName == null || effName.Length <= 0) {
			effName = "eff045";
			}

		// 両方のエフェクトを待つ
		int nCnt = 0;
		{
		StagePlayerMonsterManager.MonsterStatus pUnit = crntUnit;
		// The two effects run at once, and the counter reaches zero only after both have called
		// back.
		nCnt++;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit(
			pUnit,
			effName,
			new Handler(()=>
				{
				nCnt--;
				})
			);
		}
		{
		StagePlayerMonsterManager.MonsterStatus pUnit = actvUnit;
		nCnt++;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit(
			pUnit,
			effName,
			new Handler(()=>
				{
				nCnt--;
				})
			);
		}
		// 終了待ち
		while(nCnt > 0) {
			yield return 0;
			}



		// クルクル
		crntUnit.Controller.HideSkillPoint();
		// Skill point displays and the paralysis mark are hidden during the spin and shown again
		// once the swap is done.
		actvUnit.HealthStatusHideParalyzeEffect();
		actvUnit.Controller.HideSkillPoint();
		
		GameObject crntUnitGo = crntUnit.Controller.AttackFrameModel.gameObject;
		GameObject actvUnitGo = actvUnit.Controller.FrameModel.gameObject;

		Vector3 crntPos = crntUnitGo.transform.position;
		Vector3 actvPos = actvUnitGo.transform.position;
		Vector3 center = (crntPos + actvPos) / 2.0f;

		int eFrame = 45;
		float eCounter = 0;
		while(eCounter < eFrame) {
			// The counter advances by the world frame rate scale, so the 45 frames stretch or
			// shrink with it. It can step past 45, which is why the positions are set exactly
			// after the loop.
			eCounter += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();

			float ratio = eCounter / eFrame;
			float maxPi = Mathf.PI * 0.75f;

			// Eased turn: sin(ratio × 0.75π) / sin(0.75π) is 0 at the start, about 1.414 at ratio
			// 2/3 and exactly 1 at the end. The pair therefore turns past a half turn and settles
			// back at π, where each unit sits where the other began.
			float pi = Mathf.Sin(ratio * maxPi) / Mathf.Sin(maxPi);
		
			float th = pi * Mathf.PI;
		
			if(crntPos.x > actvPos.x) {
				// The turn direction flips depending on which unit starts further right.
				th = -th;
				}
		
			float fy = Mathf.Sin(th);
			float fx = Mathf.Cos(th);
		
			Vector3 newPos;
			newPos = new Vector3();
			Vector3 pos = crntPos - center;
			// Rotates each unit's offset from the centre by th in the x-y plane and keeps z.
			newPos.x = pos.x * fx - pos.y * fy;
			newPos.y = pos.x * fy + pos.y * fx;
			newPos.z = pos.z;
			pos = newPos + center;
			crntUnitGo.transform.position = pos;
			
			pos = actvPos - center;
			newPos.x = pos.x * fx - pos.y * fy;
			newPos.y = pos.x * fy + pos.y * fx;
			newPos.z = pos.z;
			pos = newPos + center;
			actvUnitGo.transform.position = pos;

			// エフェクトも動かないといけないので
			Transform activeEffectTransform = actvUnit.Controller.AttackFrameModel.gameObject.transform.parent.FindChild("Effect_Active(Clone)");
			if(activeEffectTransform != null) {
				activeEffectTransform.position = pos;
				}

			yield return 0;
			}

		// 位置修正
		crntUnit.Controller.FrameModel.gameObject.transform.position = actvPos;
		// Final positions go to both frame models, the marker and the unit's stored position, so
		// no in-between value from the spin remains.
		crntUnit.Controller.AttackFrameModel.gameObject.transform.position = actvPos;
		{
			Transform activeEffectTransform = crntUnit.Controller.AttackFrameModel.gameObject.transform.parent.FindChild("Effect_Active(Clone)");
			if(activeEffectTransform != null) {
				activeEffectTransform.position = actvPos;
				}
		}

		crntUnit.m_statusInfo.SetPosition(actvPos);

		actvUnit.Controller.FrameModel.gameObject.transform.position = crntPos;
		actvUnit.Controller.AttackFrameModel.gameObject.transform.position = crntPos;
		{
		Transform activeEffectTransform = (actvUnit.Controller.AttackFrameModel.gameObject.transform.parent.FindChild("Effect_Active(Clone)"));
		if(activeEffectTransform != null) {
			activeEffectTransform.position = crntPos;
			}
		}

		actvUnit.m_statusInfo.SetPosition(crntPos);

		// Runs after the frames have moved; the attack unit index in the argument is read before
		// the placement changes.
		AbstractManager<StagePlayerMonsterManager>.GetInstance().ChangeUnitPlacement(pUnitIdx, AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().m_unitIdx);

		crntUnit.Controller.SetSkillPoint(crntUnit.skillTurnPoint, crntUnit.skillTurnMax);
		actvUnit.Controller.SetSkillPoint(actvUnit.skillTurnPoint, actvUnit.skillTurnMax);

		// The active unit's paralysis display is shown again now that the swap is done.
		actvUnit.HealthStatusDispParalyzeEffect(true);

		// 終了処理
		Finish();
		}

	private void PlayerUnitsExchange_SimulationSkill(int rec, Handler Finish)
		{
		// 終了処理
		Finish();
		}

	////////////////////////////////////////////////////////////////////////////////
	// アクティブユニット変更
	// 「アクティブスキップ」
	public bool PlayerUnitSetActive_CalcSkill(int pUnitIdx, string effName, Handler Finish, bool bSimulation = false)
		{
		// 起動チェック

		bool bRet = true;

		if(bRet) {
			StartCoroutine(PlayerUnitSetActive_ExecSkillCoroutine(pUnitIdx, effName, Finish));
			}

		return bRet;
		}

	/// <summary>
	/// Plays an effect on the chosen unit, then turns off the current active marker, stops the
	/// waiting animation and makes the chosen unit the attack unit.
	/// </summary>
	private IEnumerator PlayerUnitSetActive_ExecSkillCoroutine(int pUnitIdx, string effName, Handler Finish)
		{
		// 効果音挿入テスト
		yield return new WaitForSeconds((1 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()) / Application.targetFrameRate);

		// 入れ替え対の場所を取得してだな
		StagePlayerMonsterManager.MonsterStatus pUnit = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(pUnitIdx);

		if(effName == null || effName.Length <= 0) {
			effName = "eff045";
			}

		bool bWait = true;
		AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtPlayerUnit(
			pUnit,
			effName,
			new Handler(()=>
				{
				bWait = false;
				})
			);
		while(bWait) {
			yield return 0;
			}

		
		///////////////////////////////
		// ペケ削除、攻撃待ちアニメーション、スキル初期化要素
		
		AbstractManager<StagePlayerMonsterManager>.GetInstance().ActiveEffectOff();
		AbstractManager<StagePlayerMonsterManager>.GetInstance().StopAttackWaitAnim();
		// SetAttackUnit must come before the GetAttackUnit call below, so the end position is
		// taken from the new attack unit.
		AbstractManager<StagePlayerMonsterManager>.GetInstance().SetAttackUnit(pUnitIdx);

		// 軌道のスポーンポイントの再更新
		TouchColliderInfo[] Infos = new TouchColliderInfo[0];
		// An empty collider array refreshes the attack mode without any touch input.
		AbstractManager<StagePlayerMonsterManager>.GetInstance().CheckMonsterAttackMode(Infos);

		AbstractManager<EffectPlayerMonsterManager>.GetInstance().SetEndPosition(AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().AttackObject.transform.position);

		// 終了処理
		Finish();
		}

	private void PlayerUnitSetActive_SimulationSkill(int pUnitIdx, Handler Finish)
		{
		// 終了処理
		Finish();
		}
	}
