/*
 * Drives the on-screen presentation of one player unit in battle: its attribute-coloured frames,
 * the skill gauge that counts down remaining skill points, the pop-up skill-count counter, the
 * paralysis digits, and the pulse and scale effects while the unit is waiting to attack.
 * SetAttribute and StoreUnitPosition record the attribute index, graphics and world position that
 * the later calls depend on. SetupSkillGauge then prepares the counter, and SetSkillPoint builds
 * the gauge and drives its Animator triggers from the previous and new displayed values.
 * StartActiveEnter, StartAttackWait and StopAttackWait form an enter, pulse and exit sequence run
 * as coroutines, and touch presses on either frame request the skill UI for this unit's index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PlayerMonsterController : MonoBehaviour
{
	/// <summary>
	/// SetAddSkillCount indexes this array and the count array with the same addP, so addP must lie
	/// within 0..3 here.
	/// </summary>
	public string[] PlayerUnitSkillUpPlusSpriteName ={string.Empty,"Main_Skillup_Word00","Main_Skillup_Word00_two","Main_Skillup_Word00_three"};
	public string[] PlayerUnitSkillUpCountSpriteName ={
		"Main_Skillup_Word_Plus00",
		"Main_Skillup_Word_Plus01",
		"Main_Skillup_Word_Plus02",
		"Main_Skillup_Word_Plus03",
		"Main_Skillup_Word_Plus04",
		"Main_Skillup_Word_Plus05",
		"Main_Skillup_Word_Plus06",
		"Main_Skillup_Word_Plus07",
		"Main_Skillup_Word_Plus08",
		"Main_Skillup_Word_Plus09"
	};

	/// <summary>
	/// Indexed by m_Attr when the gauge is created, so only attributes 0..4 can pick a gauge badge.
	/// </summary>
	string[] PlayerUnitSkillAttrSpriteNames =
	{
		"SkillBG_F",
		"SkillBG_W",
		"SkillBG_L",
		"SkillBG_S",
		"SkillBG_D"
	};	

	/// <summary>
	/// Digit sprites for the gauge count, indexed by a single decimal digit 0..9.
	/// </summary>
	string[] PlayerUnitSkillNumSpriteNames =
	{
		"s0",
		"s1",
		"s2",
		"s3",
		"s4",
		"s5",
		"s6",
		"s7",
		"s8",
		"s9"
	};

	/// <summary>
	/// Digit sprites for the paralysis count, indexed by the tens and units digits of a value
	/// clamped to 99.
	/// </summary>
	string[] PlayerUnitParalyzeNumSpriteNames =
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
		"Main_9"
	};

	const float m_ActiveTargetScaleMax = 2.4f;
	const float m_ActiveTargetScaleMin = 0.01f;
	const int m_ActiveTargetFrame = 16;	
	tk2dSprite thisGraphic;
	tk2dSprite thisThumbnailGraphic;

	public PlayerUnitFrameModel FrameModel;
	public PlayerUnitAttackFrameModel AttackFrameModel;

	public tk2dSprite UnitMonster;	
	public tk2dSprite ThumbnailMonster;

	public int UnitFrameSpriteId;	
	public int UnitDecoSpriteId;	
	
	public Vector3 UnitPosition;

	/// <summary>
	/// Index passed to StartSkillUI when this unit's frame is pressed; set by SetupSkillGauge.
	/// </summary>
	int m_UnitIdx = 0;
	/// <summary>
	/// Attribute index stored by SetAttribute and read later when SetSkillPoint creates the gauge
	/// badge.
	/// </summary>
	int m_Attr = 0;

	public GameObject ActiveSkillGauge = null;	

	/// <summary>
	/// Holds the running pulse coroutine so StartAttackWait never starts a second one and
	/// StopAttackWait can stop it.
	/// </summary>
	IEnumerator m_AttackWaitingCoroutine = null;
	IEnumerator m_FlashCoroutine = null;
	GameObject m_ActiveTarget	= null;
	float	m_ActiveTargetScale = 0.0f;
	int		m_ActiveTargetCount = 0;

	/// <summary>
	/// False until SetSkillPoint has fired an entry trigger on the current gauge; a newly created
	/// gauge resets it so its first update plays an entry animation instead of a transition.
	/// </summary>
	bool bSkillGaugeStarted = false;
	/// <summary>
	/// Last maximum passed to SetSkillPoint; zero makes OnEnableSkillGauge skip rebuilding the
	/// gauge.
	/// </summary>
	int maxSP = 0;
	/// <summary>
	/// Remaining count last shown by the gauge (max minus points, clamped to 0..99); 0 means the
	/// complete state.
	/// </summary>
	int dispSP = 0;
		
	GameObject m_SkillCounter = null;
	/// <summary>
	/// Local position the factory gave the counter, reapplied before each display so the counter
	/// always lands at the same offset from the frame.
	/// </summary>
	Vector3 m_SkillCounterModelLocalPos;

	/**
	* Awake is called when the script instance is being loaded.
	*/
	void Awake()
	{
		return;
	}

	/**
	* Use this for initialization
	*/
	void Start()
	{		
		return;
	}
	
	/**
	* Update is called once per frame
	*/
	void Update()
	{		
		return;
	}

	/**
	* This function is called when the MonoBehaviour will be destroyed.
	*/
	void OnDestroy()
	{
		// Destroys the gauge and the counter, which are parented outside this object and would
		// otherwise outlive it.
		ShutdownSkillGauge();
	}

	public void SetAttribute (int attr)
	{
		m_Attr = attr;
		// The graphics are cached only on the first call; ActiveSkillMaxEffect reads thisGraphic,
		// so SetAttribute must run before it.
		if (thisGraphic == null) {
			thisGraphic = UnitMonster;
		}
		if (thisThumbnailGraphic == null) {
			thisThumbnailGraphic = ThumbnailMonster;
		}
		// attr must be a valid index into all four name arrays of both frame models.
		FrameModel.UnitDecoSprite.GetComponent <tk2dSprite> ().SetSprite (FrameModel.UnitDecoSpriteNames [attr]);
		FrameModel.UnitFrameSprite.GetComponent <tk2dSprite> ().SetSprite (FrameModel.UnitFrameSpriteNames [attr]);
		AttackFrameModel.UnitDecoSprite.GetComponent <tk2dSprite> ().SetSprite (AttackFrameModel.UnitDecoSpriteNames [attr]);
		AttackFrameModel.UnitFrameSprite.GetComponent <tk2dSprite> ().SetSprite (AttackFrameModel.UnitFrameSpriteNames [attr]);
	}

	public void StoreUnitPosition ()
	{
		// Cached world position used by SetSkillPoint and SetOnUnit, so call this once the frame
		// is in place.
		UnitPosition = FrameModel.transform.position;
	}

	public void SetupSkillGauge(int idx)
	{
		m_UnitIdx = idx;
		
		// Without a live gauge the stored maximum is cleared, so OnEnableSkillGauge does nothing
		// until SetSkillPoint supplies a new one.
		if( ActiveSkillGauge == null ) {
			maxSP = 0;
		}
		
		if (m_SkillCounter == null)
		{
			// The counter is made once and reused by every SetAddSkillCount call.
			GameObject go = AbstractManager<StagePlayerSkillUIFactory>.GetInstance().CreatePlayerSkillUIObj(StagePlayerSkillUIFactory.SkillUIId.Effect_Skillupdown_Hitoketa, delegate {});
			m_SkillCounterModelLocalPos = go.transform.localPosition;
			// Parenting to the frame without keeping world position treats the prefab's local
			// position as an offset from the frame; re-parenting to the frame's parent with world
			// position kept then makes it a sibling at that same spot.
			go.transform.SetParent(FrameModel.transform, false);
			go.transform.SetParent(FrameModel.transform.parent, true);
			m_SkillCounter = go;
			m_SkillCounter.SetActive(false);
		}
		
		bSkillGaugeStarted = false;
	}


	public void ShutdownSkillGauge()
	{
		if( ActiveSkillGauge != null ) {
			ActiveSkillGauge.SetActive(false);
			Destroy(ActiveSkillGauge);
			ActiveSkillGauge = null;
		}

		if (m_SkillCounter != null)
		{
			m_SkillCounter.SetActive(false);
			Destroy(m_SkillCounter);
			m_SkillCounter = null;
		}
	}

	public void OnEnableSkillGauge()
	{
		if(ActiveSkillGauge == null) {
			if(maxSP>0){
			// Passing maxSP - dispSP makes SetSkillPoint recompute exactly the last displayed
			// value; the rebuilt gauge has bSkillGaugeStarted false, so it replays its entry
			// trigger.
			SetSkillPoint(maxSP-dispSP,maxSP,false);
			}
		}
	}

	public void OnDisableSkillGauge()
	{
		// Unlike ShutdownSkillGauge this leaves the counter and the stored maxSP and dispSP
		// intact, which is what lets OnEnableSkillGauge rebuild the gauge later.
		if(ActiveSkillGauge != null ) {
			ActiveSkillGauge.SetActive(false);
			Destroy(ActiveSkillGauge); 
			ActiveSkillGauge = null;
		}
	}

	public void SetAddSkillCount (int addP)
	{
		// Requires SetupSkillGauge to have created the counter first.
		GameObject skillCountObj = this.m_SkillCounter;
		// Same two-step re-parent as in SetupSkillGauge, repeated because the frame may have moved
		// since.
		skillCountObj.transform.localPosition = m_SkillCounterModelLocalPos;
		skillCountObj.transform.SetParent(FrameModel.transform, false);				
		skillCountObj.transform.SetParent(FrameModel.transform.parent, true);
		
		skillCountObj = this.m_SkillCounter.transform.GetChild(0).FindChild("Effect_Skillupdown_Hitoketa_word03").gameObject;
		tk2dSprite sprite = skillCountObj.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(PlayerUnitSkillUpPlusSpriteName[addP]);
		
		skillCountObj = this.m_SkillCounter.transform.GetChild(0).FindChild("Effect_Skillupdown_Hitoketa_word04").gameObject;
		sprite = skillCountObj.GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(PlayerUnitSkillUpCountSpriteName[addP]);
		
		this.m_SkillCounter.SetActive(true);
		// The counter hides itself after a timed delay; calling again while it is shown restarts
		// the display and adds another hide coroutine.
		StartCoroutine(_SkillCounterCoroutine(delegate {
		}));
	}


	IEnumerator _SkillCounterCoroutine(Handler Finish)
	{
		// Converts 60 design frames to seconds; at a target frame rate of 60 and a multiplier of 1
		// the wait is one second.
		yield return new WaitForSeconds(60.0f*AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate);			
		this.m_SkillCounter.SetActive(false);
	}

	public void SetSkillPoint(int p, int m , bool bChanging = true)
	{	
		maxSP = m;
		// The maximum is stored even when it is not positive, but then no gauge is created or
		// updated.
		if( maxSP<= 0 ) return;
		
		bool bActiveChanged = true;
		//現在表示用
		int dispVal = m - p;
		
		// Example: p = 3 and m = 15 give 12; p = 20 and m = 15 give -5, which clamps to 0.
		if (dispVal > 99)
		{
			dispVal = 99;
		}
		if (dispVal < 0) 
		{
			dispVal = 0;
		}
		
		if( ActiveSkillGauge == null ) {
			GameObject go = AbstractManager<StagePlayerSkillUIFactory>.GetInstance().CreatePlayerSkillUIObj(StagePlayerSkillUIFactory.SkillUIId.SkillGaugeNew, delegate {
			});
			
			//Skill UI
			tk2dSprite sprite;
			sprite = go.transform.FindChild("badge").GetComponent<tk2dSprite>();			
			sprite.SetSprite(sprite.Collection.GetSpriteIdByName(PlayerUnitSkillAttrSpriteNames[m_Attr]));
			
			// Offsets the prefab's own local position from the unit's cached world position, then
			// applies it as a world position after re-parenting.
			Vector3 pos = UnitPosition + go.transform.localPosition;
			go.transform.SetParent(FrameModel.transform.parent, false);
			go.transform.position = pos;
		
			ActiveSkillGauge = go;
			bSkillGaugeStarted = false;
		}
		
		Animator anim = ActiveSkillGauge.GetComponent<Animator>();
		
		// The first update after creation picks an entry trigger from the value's digit count;
		// later updates choose a transition from the old and new digit counts.
		if( !bSkillGaugeStarted )
		{
			if( dispVal == 0 ) {
				//完成状態で接続
				 anim.SetTrigger("go");
			} else if( dispVal < 10 ) {
				//一桁表示
				anim.SetTrigger("skill_hitoketa");
				dispSP = 9;
			} else {
				//二桁表示
				anim.SetTrigger("skill_futaketa");
				dispSP = 99;
			}
			bActiveChanged = false;
			bSkillGaugeStarted = true;
		} else {
			//表示変更時処理
			if( dispSP==0 ) {				
				// Leaving the complete state plays a home trigger only, without the count trigger.
				if( dispVal == 0 ) {
					//完成状態変化
				} else if( dispVal < 10 ) {
					//一桁表示に変化
					anim.SetTrigger("home_hitoketa");
				} else {
					//二桁表示に変化
					anim.SetTrigger("home_futaketa");
				}
				bActiveChanged = false;
			} else {
				//数字表示に変化
				
				if( dispVal == 0 ) {
					//完成状態に変化
					anim.SetTrigger("go");
					bActiveChanged = false;
				} else if( dispVal < 10 ) {
					// Moving from two digits to one plays a transition trigger and keeps
					// bActiveChanged true, so the count trigger fires as well; an unchanged digit
					// count fires the count trigger alone.
					if( dispSP >= 10 ) {
						//二桁表示から一桁表示に変化
						anim.SetTrigger("niketa_to_hitoketa");
					}
				} else {
					if( dispSP < 10 ) {
						//一桁表示から二桁表示に変化
						anim.SetTrigger("hitoketa_to_niketa");
					}
				}
			}
		}
		
		// Zero shows no digits; example: 12 sets count_futaketa1 to digit 1 and count_futaketa2 to
		// digit 2.
		if(dispVal==0){
				
		}else if (dispVal < 10)
		{
			int num = dispVal;
			tk2dSprite sprite = ActiveSkillGauge.transform.FindChild("count").GetComponent<tk2dSprite>();
			sprite.SetSprite(sprite.Collection.GetSpriteIdByName(PlayerUnitSkillNumSpriteNames[num]));
		}else {
			int num = dispVal/10;
			tk2dSprite sprite = ActiveSkillGauge.transform.FindChild("count_futaketa1").GetComponent<tk2dSprite>();
			sprite.SetSprite(sprite.Collection.GetSpriteIdByName(PlayerUnitSkillNumSpriteNames[num]));
			num = dispVal%10;
			sprite = ActiveSkillGauge.transform.FindChild("count_futaketa2").GetComponent<tk2dSprite>();
			sprite.SetSprite(sprite.Collection.GetSpriteIdByName(PlayerUnitSkillNumSpriteNames[num]));
		}
		
		if (bActiveChanged) {
			anim.SetTrigger("count");
		}
		
		// Stored so the next call can compare digit counts and so OnEnableSkillGauge can restore
		// this value.
		dispSP = dispVal;
	}
	
	public void DispSkillPoint()
	{
		OnEnableSkillGauge();
	}

	public void HideSkillPoint()
	{
		OnDisableSkillGauge();
	}

	public void SetOnUnit(GameObject go)
	{
		go.transform.SetParent(FrameModel.transform.parent, false);
		// Places the object at the unit's cached world position under the frame's parent.
		go.transform.position   = UnitPosition;	
	}

	public void SetParalyzeCount(GameObject parentGo, int count)
	{
		//表示は99までにおさえておく
		int _count = count;
		if (_count > 99)
			_count = 99;
		
		// Expects the digit objects under the first child of parentGo; a missing count_ten or
		// count child is skipped.
		GameObject paralyzeObj = parentGo.transform.GetChild(0).gameObject;
		GameObject spriteObj;
		Vector3 pos = new Vector3 (0, 0, -6.0f);
		
		// Example: 37 shows tens 3 at x = -0.12 and units 7 at x = 0.12; 5 hides the tens and
		// centres the units at x = 0.
		int paralyzeTen = _count/10;
		if (paralyzeObj.transform.FindChild ("count_ten") != null) {
			spriteObj = paralyzeObj.transform.FindChild("count_ten").gameObject;
		} else {
			spriteObj = null;
		}
		if (paralyzeTen > 0) {
			if (spriteObj != null) {
				spriteObj.SetActive(true);
				tk2dSprite paralyzeTenSprite = spriteObj.GetComponent<tk2dSprite>();
				if(paralyzeTenSprite.Collection != null) {
					paralyzeTenSprite.SetSprite(paralyzeTenSprite.Collection.GetSpriteIdByName(PlayerUnitParalyzeNumSpriteNames[paralyzeTen]));
				}
				pos.x = -0.12f;
				spriteObj.transform.localPosition = pos;
			}
			pos.x = 0.12f;
		} else {
			if (spriteObj != null) {
				spriteObj.SetActive(false);
			}
			pos.x = 0.0f;
		}
		
		if (paralyzeObj.transform.FindChild ("count") != null) {
			spriteObj = paralyzeObj.transform.FindChild("count").gameObject;
			int paralyze = _count%10;
			tk2dSprite paralyzeSprite = spriteObj.GetComponent<tk2dSprite>();
			if(paralyzeSprite.Collection != null) {
				paralyzeSprite.SetSprite(paralyzeSprite.Collection.GetSpriteIdByName(PlayerUnitParalyzeNumSpriteNames[paralyze]));
			}
			spriteObj.transform.localPosition = pos;
		}
	}

	public void StartupTouchEvents()
	{
		tk2dButton touchButton = FrameModel.GetComponent <tk2dButton> ();
		// Both frames share one handler, so a press on either one is treated alike;
		// ShutdownTouchEvents removes the same pair.
		touchButton.ButtonDownEvent += ButtonDownEvent;
		
		touchButton = AttackFrameModel.GetComponent <tk2dButton> ();
		touchButton.ButtonDownEvent +=  ButtonDownEvent;
	}

	public void ShutdownTouchEvents()
	{
		tk2dButton touchButton = FrameModel.GetComponent <tk2dButton> ();
		touchButton.ButtonDownEvent -= ButtonDownEvent;
		
		touchButton = AttackFrameModel.GetComponent <tk2dButton> ();
		touchButton.ButtonDownEvent -= ButtonDownEvent;
	}

	private void ButtonDownEvent (tk2dButton button)
	{
		// The skill UI opens only on the player's turn with no attack line update, attack effect,
		// auto play, open skill UI or fever UI in progress.
		if (AbstractManager<NewGameManager>.GetInstance ().PlayerTurnPhase
			&& !AbstractManager<NewGameManager>.GetInstance ().AttackLineUpdate 
			&& !AbstractManager<NewGameManager>.GetInstance ().AttackEffectFlg
			&& !AbstractManager<StagePlayerManager>.GetInstance ().IsInAutoPlay() 
			&& !AbstractManager<NewGameManager>.GetInstance ().OnSkillUI 
			&& !AbstractManager<StagePlayerManager>.GetInstance ().IsInFeverUI ()) {
			AbstractManager<StagePlayerMonsterManager>.GetInstance ().StartSkillUI (m_UnitIdx);
		}
	}
	
	public void StartActiveEnter(Handler Finish)
	{
		// The active effect is created once, given this object's layer and the depth manager's z,
		// then shown again on later calls.
		if (m_ActiveTarget == null) {
			GameObject go = AbstractManager<StagePlayerUnitFactory>.GetInstance ().CreatePlayerUnitActiveEffect (delegate {
			});
			GameObjectExtension.ChangeLayer (go, gameObject.layer);
			go.transform.parent = gameObject.transform;			
			Vector3 pos = FrameModel.gameObject.transform.localPosition;
			pos.z = AbstractManager<DepthManager>.GetInstance ().PlayerActiveEffectDepth;
			go.transform.localPosition = pos;
				
			m_ActiveTarget = go;
		}
		m_ActiveTargetCount = 0;
		m_ActiveTarget.SetActive (true);
		StartCoroutine (ActiveEnterCoroutine (delegate { 
			Finish (); 
		}));
	}

	IEnumerator ActiveEnterCoroutine (Handler Finish)
	{
		// First loop only waits: 16 counted frames plus the frame that ends it, 17 yields in all.
		int fcm = m_ActiveTargetFrame;
		int fc = 0;
		bool done = false;
		while (!done) {
			if (fc < fcm) {
				fc++;
			} else {
				done = true;
			}
			yield return 0;
		}
		
		// from 1.0f to 1.1f
		float sv = 1.0f;
		float ev = 1.1f;
		fcm = m_ActiveTargetFrame;
		fc = 0;
		done = false;
		while (!done) {
			if (fc < fcm) {
				fc++;
				// Sine ease-out over 16 frames; at frame 8 the angle is pi/4, giving a scale of
				// about 1.0707.
				float ratio = (float)fc / fcm;
				float th = ratio * Mathf.PI / 2;
				float fy = Mathf.Sin (th);
				float scale = fy * (ev - sv) + sv;
				SetScale (new Vector3 (scale, scale, scale));
			} else {
				done = true;
			}
			yield return 0;
		}

		// The pulse starts before Finish, so callers see the unit already in its waiting state.
		StartAttackWait ();
		Finish ();
	}
	
	public void ShadowFilterOn ()
	{
		AttackFrameModel.ShadowObject.SetActive (true);
	}

	public void ShadowFilterOff ()
	{
		AttackFrameModel.ShadowObject.SetActive (false);
	}

	public void StartMonsterWaitMotion ()
	{
		FrameModel.gameObject.GetComponent<Animator> ().SetTrigger (FrameModel.FrameAnimationName[FrameModel.FrameAnimationWaitNum]);
		AttackFrameModel.gameObject.GetComponent<Animator> ().SetTrigger (AttackFrameModel.FrameAnimationName[AttackFrameModel.FrameAnimationWaitNum]);
	}

	public void StartMonsterJumpMotion ()
	{
		FrameModel.gameObject.GetComponent<Animator> ().SetTrigger (FrameModel.FrameAnimationName[FrameModel.FrameAnimationJumpNum]);
		AttackFrameModel.gameObject.GetComponent<Animator> ().SetTrigger (AttackFrameModel.FrameAnimationName[AttackFrameModel.FrameAnimationJumpNum]);
	}

	public void StartAttackWait ()
	{
		// The null check keeps repeated calls from stacking pulse coroutines.
		if (m_AttackWaitingCoroutine == null) {
			StartMonsterWaitMotion ();
			m_AttackWaitingCoroutine = AttackWaitingCoroutine ();
			StartCoroutine (m_AttackWaitingCoroutine);
		}
	}

	public void StopAttackWait ()
	{
		if (m_AttackWaitingCoroutine != null) {
			StopCoroutine (m_AttackWaitingCoroutine);
			m_AttackWaitingCoroutine = null;
		}

		// default
		Color color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		
		SetFrameColor (color);
		// The exit scale-down runs on every call, whether or not the pulse was running.
		StartCoroutine (ActiveExitCoroutine (delegate {
		}));
	}

	public void ActiveEffectOff()
	{
		if(m_ActiveTarget != null){
			m_ActiveTarget.SetActive(false);
		}
	}

	IEnumerator ActiveExitCoroutine (Handler Finish)
	{
		// from 1.1f to 1.0f
		float sv = 1.1f;
		float ev = 1.0f;
		int fcm = m_ActiveTargetFrame;
		int fc = 0;
		bool done = false;
		while (!done) {
			// Mirror of the enter ramp, easing from 1.1 back down to 1.0 over 16 frames.
			if (fc < fcm) {
				fc++;
				float ratio = (float)fc / fcm;
				float th = ratio * Mathf.PI / 2;
				float fy = Mathf.Sin (th);
				float scale = fy * (ev - sv) + sv;
				SetScale (new Vector3 (scale, scale, scale));
			} else {
				done = true;
			}
			yield return 0;
		}
		
		Finish ();
	}

	IEnumerator AttackWaitingCoroutine ()
	{
		int fcm = 32;
		float fc = 0.0f;
		while (true) {
			// Advances by the world frame-rate scale and wraps at 32, so the pulse follows game
			// speed rather than real frames.
			fc = (fc + AbstractManager<NewGameManager>.GetInstance ().GetWorldFrameRateScale ()) % fcm;
			float ratio = fc / fcm;
			float th = ratio * Mathf.PI;
			float fy = Mathf.Sin (th);
			// Red and green run from 0.5 at the ends of the cycle up to 1.0 at its middle (fc =
			// 16), while blue stays at 1, giving a repeating blue-tinted pulse.
			Color color = new Color ((fy * 0.5f + 0.5f), (fy * 0.5f + 0.5f), 1.0f, 1.0f);
			SetFrameColor (color);
			yield return 0;
		}
	}

	void SetScale (Vector3 scale3)
	{
		// Scales the frame back and frame sprites, the monster, the attack frame parts when
		// present, and the thumbnail together so they stay matched.
		GameObject FrameModelFront = this.FrameModel.UnitBackSprite;
		FrameModelFront.transform.localScale = scale3;

		FrameModelFront = this.FrameModel.UnitFrameSprite;
		FrameModelFront.transform.localScale = scale3;

		FrameModelFront = this.UnitMonster.gameObject;
		FrameModelFront.transform.localScale = scale3;
		
		if (AttackFrameModel.UnitBackSprite != null) {
			FrameModelFront = AttackFrameModel.UnitBackSprite;
			FrameModelFront.transform.localScale = scale3;
		}
		
		if (AttackFrameModel.UnitFrameSprite != null) {
			FrameModelFront = AttackFrameModel.UnitFrameSprite;
			FrameModelFront.transform.localScale = scale3;
		}
		
		if (AttackFrameModel.gameObject != null) {
			FrameModelFront = AttackFrameModel.gameObject;
			FrameModelFront.transform.localScale = scale3;
		}

		FrameModelFront = this.ThumbnailMonster.gameObject;
		FrameModelFront.transform.localScale = scale3;
	}

	void SetFrameColor (Color color)
	{
		// Models inactive in the hierarchy are left untinted.
		if (FrameModel.gameObject.activeInHierarchy) {
			FrameModel.UnitFrameSprite.GetComponent <tk2dSprite>().color = color;
		}
		if (AttackFrameModel.gameObject.activeInHierarchy) {
			AttackFrameModel.UnitFrameSprite.GetComponent <tk2dSprite> ().color = color;
		}
	}

	public void SetColorOfNormalStatus(Color color)
	{
		GameObject childObj, unitObj;
		unitObj = AttackFrameModel.gameObject;
		// Looks up children by fixed path names; a missing child makes gameObject fail on a null
		// lookup.
		childObj = unitObj.transform.FindChild("UnitFrameSprite").gameObject;
		childObj.GetComponent<tk2dSprite> ().color = color;

		childObj = unitObj.transform.FindChild("UnitDecoSprite").gameObject;
		childObj.GetComponent<tk2dSprite> ().color = color;

		childObj = unitObj.transform.FindChild("UnitAnchor/New Game Object").gameObject;
		childObj.GetComponent<tk2dSprite> ().color = color;

		unitObj = FrameModel.gameObject;
		childObj = unitObj.transform.FindChild("UnitAnchor/New Game Object").gameObject;
		childObj.GetComponent<tk2dSprite> ().color = color;
	}

	public void StartActiveSkillMaxEffect ()
	{
		StartCoroutine (ActiveSkillMaxEffect ());
	}

	IEnumerator ActiveSkillMaxEffect ()
	{
		// 1 flame(0.5) timing wait
		yield return new WaitForSeconds (30.0f*AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul () / Application.targetFrameRate);
		
		AbstractManager<SoundManager>.GetInstance ().PlaySound ("SE_ZIP_0128", 0);
		
		GameObject effect = null;
		// The factory hands the effect to a callback, so the loop below polls each frame until it
		// arrives.
		AbstractManager<StageEffectFactory>.GetInstance ().CreateEffect (StageEffectFactory.EffectName.Skill_MitamaChange,(GameObject obj)=>{
			effect = obj;	
		});
		while (effect == null) {
			yield return 0;
		}
		effect.transform.localPosition = new Vector3 (0, 0, 0.0f);
		// Same two-step re-parent: placed at the monster graphic, then moved to the graphic's
		// grandparent with its world position kept.
		effect.transform.SetParent (thisGraphic.transform, false);
		effect.transform.SetParent (thisGraphic.transform.parent.parent, true);
		// effect end wait
		yield return new WaitForSeconds (120.0f*AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul () / Application.targetFrameRate);
		
		Destroy (effect);
	}

	public Vector3 GetUnitPos ()
	{
		// Reads the live world position, unlike UnitPosition, which holds the value cached by
		// StoreUnitPosition.
		Vector3 pos = FrameModel.transform.position;
		return pos;
	}
}
