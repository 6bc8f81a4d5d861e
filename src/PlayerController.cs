/*
 * Drives the player's side of a battle screen. It writes HP, gauge, counter and status-icon values
 * into tk2d sprites and text meshes found by name under a UI anchor two levels above this object,
 * and it owns an instantiated time-bonus bar. It also loads and animates three 3D models through
 * factory callbacks. Awake hooks up the autoplay button, the icon slots and the time-bonus bar,
 * and OnDestroy tears them down in reverse order; Start registers stop and resume handlers with
 * the animation speed manager. Model loading is asynchronous, so YorihimeInfo, YorihimeModel,
 * BikuModel and BikuAnima must be assigned by the matching Load call's callback before the
 * animation methods or stop handlers use them.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PlayerController : MonoBehaviour {
	// 他スクリプトからアクセスするためpublicにしている
	public Camera _2DCamera;

	public tk2dSprite shipObject;
	public BoxCollider collider1; // プレイヤーに衝突した敵の弾にのみ反応する

	public tk2dTextMesh hpCountText;
	public tk2dSprite hpBar;

	public tk2dSprite gpGaugeNormal;
	public tk2dSprite gpGaugeMax;

	public GameObject autoplayButtonOn;
	public tk2dButton autoplayButton;

	public GameObject timeBonusBarPrefab;
	/// <summary>
	/// Created by TimeBonusBarInit and parented to this transform; every TimeBonusBar method reads
	/// it, so they are only usable between Awake and OnDestroy.
	/// </summary>
	GameObject timeBonusBar;

	public GameObject turn_guide_root;

	/// <summary>
	/// Indexed by the id chosen in SetPlayerHP, so the five entries line up with ids 0 to 4.
	/// </summary>
	private Color[] hpBarColor = new Color[] {
		new Color(0.0f, 1.0f, 0.25f), // 0
		new Color(0.0f, 0.88f, 1.0f), // 1
		new Color(1.0f, 1.0f, 0.0f), // 2
		new Color(1.0f, 0.5f, 0.0f), // 3
		new Color(1.0f, 0.0f, 0.0f)  // 4
	};

	private const float hpBarScaleMax = 1.0f;
	/// <summary>
	/// Assigned only in SetPlayerGPGaugeMax; until that call it holds the float default 0, so every
	/// gauge width computed from it is 0.
	/// </summary>
	private float gpGaugeScaleMax;

	/// <summary>
	/// Ratio bands for SetPlayerHP: a ratio at or above rlf0 picks color 0, each lower band picks
	/// the next color, and anything under rlf3 picks color 4.
	/// </summary>
	private const float rlf0 = 1.0f;
	private const float rlf1 = 0.8f;
	private const float rlf2 = 0.5f;
	private const float rlf3 = 0.1f;
	private const float rlf4 = 0.0f;

	private float GPGaugeNow;

	/// <summary>
	/// Set by _FeverEnableAnimation and cleared by _FeverExitAnimation; StartFeverEnable treats a
	/// non-null bar as the effect already showing, and the stop handlers pause or resume its
	/// particles.
	/// </summary>
	private GameObject m_FeverEnableBar = null;
	private GameObject m_FeverEnableYORIHIME = null;

	public GameObject[] EnemyAttackDests;

	public GameObject _3DScene;
	public Camera _3DCamera;
	public Light _3DLight;

	public GameObject YORIHIME_Anchor;
	public GameObject ShipAnchor;
	public GameObject BIKU_Anchor;
	GameObject YORIHIMEObj;
	GameObject BIKUObj;
	GameObject ShipObj;

	public YORIHIMEModel YorihimeModel;
	public AnimationSoundTrigger YorihimeSound;

	public BIKUModel BikuModel;

	public Animator ShipAnchorAnimator;

	public ParticleSystem[] ControllParticles;
	public Animation[] ControllAnimations;

	string skill_icon_go_name = "UI_Upper";
	string skill_icons_go_name = "skillicons";
	/// <summary>
	/// The slot count must match the length of skill_icon_slot_go_name and of m_skillIconSlots,
	/// because one slot index addresses both.
	/// </summary>
	const int skill_icon_slot_max = 11;
	string[] skill_icon_slot_go_name = new string[skill_icon_slot_max] {
		"skillicon1", "skillicon2", "skillicon3", "skillicon4", "skillicon5", "skillicon6",
		"skillicon7", "skillicon8", "skillicon9", "skillicon10", "skillicon11"};
	string skill_icons_count_01_name = "c";
	string skill_icons_count_10_name = "c_second";

	string TimeBonusBar1Name = "Bar1";
	string TimeBonusBar2Name = "Bar2";
	string TimeBonusBar3Name = "Bar3";
	string TimeBonusSuccessName = "timebonus";
	string TimeBonusMulRootName = "Combocount";
	string TimeBonusMul4Name = "Combocount (4)";
	string TimeBonusMul6Name = "Combocount (6)";
	string TimeBonusMul7Name = "Combocount (7)";
	string TimeBonusFingerName = "yubi";
	/// <summary>
	/// Indexed by a digit value 0 to 9 in TimeBonusBarSetMul.
	/// </summary>
	string[] TimeBonusMulNumSpriteName = new string[10] {
		"s0", "s1", "s2", "s3", "s4", "s5", "s6", "s7", "s8", "s9"
	};
	/// <summary>
	/// The five guide children that startupActiveOrderAllows switches on or off, in order.
	/// </summary>
	string[] ActiveOrderAllowsName = new string[5] {
		"guide", "guide2", "guide3", "guide4", "guide5"};

	/// <summary>
	/// Applied only the next time SetPlayerHP recolors the bar; SetHPBarAlpha just stores it.
	/// </summary>
	float hpBarAlpha;

	PlayerStatusIconSlot[] m_skillIconSlots;

	/// <summary>
	/// Non-null while a flash is running, which keeps StartFlash from starting a second one.
	/// </summary>
	IEnumerator m_FlashCoroutine = null;

	YORIHIMEInfoModel YorihimeInfo;
	Animator BikuAnima;

	public enum PlayerAnimationName
	{
		wait = 0,
		set,
		Throw,
		fish,
		fish_l,
		fish_r,
		fish_o,
		skill,
		death,
		damage,
		Continue
	}

	public enum EBikuAnimationKind
	{
		None = 0,
		DropIn,
		EnemyInWithCoins
	}

	/// <summary>
	/// The last state PlayAnimation recorded; a request equal to it is ignored.
	/// </summary>
	PlayerAnimationName NowAnima = PlayerAnimationName.wait;

	public GameObject GetShipObj { get { return ShipObj; } }
	// ロード終わったときに一度だけよばれる
	void Awake()
	{
		// SkillIconsInit hides slots through GetUiAnchor, so the parent hierarchy with UIAnchor
		// must already exist when Awake runs.
		AutoplayButtonStartup();

		SkillIconsInit();
		TimeBonusBarInit();
		hpBarAlpha = 1.0f;
	}

	// Use this for initialization
	void Start () {

		// Animation制御にハンドラを登録する
		AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddStopMethod(
			StageObjectAnimationSpeedManager.StageObjectType.Object3D, new Handler(AnimationStop));

		// Both handlers dereference YorihimeInfo, so the manager must not stop or resume Object3D
		// animation before the YORIHIME model has loaded.
		AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().AddStopClearMethod(
			StageObjectAnimationSpeedManager.StageObjectType.Object3D, new Handler(AnimationStopClear));
	}

	void Update () {
	}

	void OnDestroy() {
		// Teardown runs in the reverse order of Awake's setup.
		TimeBonusBarFinal();
		SkillIconsFinal();
		AutoplayButtonShutdown();
	}

	/// <summary>
	/// Example: nowHp 45 and maxHp 100 give ratio 0.45, text "45/100", bar x scale 0.45 and color
	/// id 3. A maxHp of 0 or less leaves the display untouched, and a negative nowHp is shown as 0.
	/// Values above maxHp are not clamped, so the bar scale goes past hpBarScaleMax and the color
	/// is id 0.
	/// </summary>
	public void SetPlayerHP(float nowHp, int maxHp)
	{
		if (maxHp <= 0) {
			return;
		}

		if (nowHp < 0) {
			nowHp = 0;
		}

		// ratio
		float ratio = nowHp / maxHp;
		float nextHp;
		{	// 表示される数値
			// The int cast truncates fractional HP, so 45.9 is shown as "45".
			string nowHpText = ((int) nowHp).ToString() + "/" + maxHp.ToString();
			hpCountText.text = nowHpText;
		}

		// バー長さ
		nextHp = ratio * hpBarScaleMax;
		Vector3 scale = hpBar.transform.localScale;
		scale.x = nextHp;
		hpBar.transform.localScale = scale;

		// バー色
		int id;
		// The chain checks bands from the top, so the first match wins. A ratio of exactly 0.8
		// picks id 1, and 0.05 falls through to id 4.
		if (ratio >= rlf0) {
			id = 0;
		} else if((rlf0 > ratio) && (ratio >= rlf1)) {
			id = 1;
		} else if((rlf1 > ratio) && (ratio >= rlf2)) {
			id = 2;
		} else if((rlf2 > ratio) && (ratio >= rlf3)) {
			id = 3;
		} else {
			id = 4;
		}
		Color nColor = hpBarColor[id];
		nColor.a = hpBarAlpha;
		var hpBarSprite = hpBar.GetComponent<tk2dSprite>();
		hpBarSprite.color = nColor;
	}

	public void SetHPBarAlpha(float alpha)
	{
		hpBarAlpha = alpha;
	}

	public void SetPlayerGPGaugeMax(int maxGpg)
	{
		gpGaugeScaleMax = hpBarScaleMax;
	}

	/// <summary>
	/// When nowGpp equals maxGpp, the max sprite replaces the normal one at full width through
	/// SetFeverGPP. Otherwise the normal sprite is shown with width nowGpp / maxGpp times
	/// gpGaugeScaleMax; for example, 30 of 120 gives 0.25. A maxGpp of 0 or less changes nothing.
	/// </summary>
	public void SetPlayerGPP(int nowGpp, int maxGpp) {
		if (maxGpp <= 0) {
			return;
		}

		if (nowGpp == maxGpp) {
			SetFeverGPP(1.0f);
		} else {
			gpGaugeNormal.gameObject.SetActive(true);
			gpGaugeMax.gameObject.SetActive(false);

			float nextGpg;
			float scale;
			{	// バー長さ
				// The float cast is needed; with integer division, 30 / 120 would give 0.
				nextGpg = (nowGpp / (float) maxGpp);
				scale = nextGpg * gpGaugeScaleMax;
				Vector3 rscale = gpGaugeNormal.transform.localScale;
				rscale.x = scale;
				gpGaugeNormal.transform.localScale = rscale;
			}
		}
	}

	/// <summary>
	/// A rate of 0 or below is ignored. Otherwise the max sprite is shown, the normal one is
	/// hidden, and the max sprite's x scale is rate times gpGaugeScaleMax.
	/// </summary>
	public void SetFeverGPP(float rate)	{
		if (rate <= 0) {
			return;
		}

		gpGaugeNormal.gameObject.SetActive(false);
		gpGaugeMax.gameObject.SetActive(true);

		float nextGpg;
		float scale;
		{	// バー長さ
			nextGpg = rate;
			scale = nextGpg * gpGaugeScaleMax;
			Vector3 rscale = gpGaugeMax.transform.localScale;
			rscale.x = scale;
			gpGaugeMax.transform.localScale = rscale;
		}
	}

	void AutoplayButtonStartup()
	{
		// Paired with the removal in AutoplayButtonShutdown, so the button does not keep calling
		// this component after OnDestroy.
		autoplayButton.ButtonDownEvent += AutoplayButtonDownEvent;
	}

	void AutoplayButtonShutdown()
	{
		autoplayButton.ButtonDownEvent -= AutoplayButtonDownEvent;
	}

	public void AutoplayButtonOn()
	{
		autoplayButtonOn.SetActive(true);
	}

	public void AutoplayButtonOff()
	{
		autoplayButtonOn.SetActive(false);
	}

	/// <summary>
	/// Both controllers are fetched from the fourth ancestor, so this depends on the scene depth.
	/// The toggle is ignored in the first dungeon or while the stage reports it is in adventure.
	/// </summary>
	public void AutoplayButtonDownEvent(tk2dButton button)
	{
		var stageGameController
			= transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<StageGameController>();
		if( AbstractManager<PlayerInfoManager>.GetInstance().FirstDungeon == false && stageGameController.IsInAdventure() == false ) {
			var stageAttackController
				= transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<StageAttackController>();
			stageAttackController.AutoplayToggle();
		}
	}

	GameObject GetUiAnchor()
	{
		// Looked up again on every counter and icon call rather than cached, so each call repeats
		// the FindChild search.
		return transform.parent.transform.parent.FindChild("UIAnchor").gameObject;
	}
	
	/// <summary>
	/// The count is capped at 999999 so it fits six digits; negative counts pass through unchanged.
	/// The same text goes to "point1" and to its child "point1 (1)", because the second lookup
	/// starts from point1.
	/// </summary>
	public void SetPlayerCoin(int count) {
		float nextCount = 1.0f;

		if (count > 999999) {
			count = 999999;
		}

		string nowCountText = count.ToString();
		tk2dTextMesh textMesh;

		GameObject go = GetUiAnchor( );
		go = go.transform.FindChild( "Battlecount" ).gameObject;
		go = go.transform.FindChild("point1").gameObject;
		textMesh = go.GetComponent<tk2dTextMesh>();
		textMesh.text = nowCountText;

		go = go.transform.FindChild("point1 (1)").gameObject;
		textMesh = go.GetComponent<tk2dTextMesh>();
		textMesh.text = nowCountText;
	}

	/// <summary>
	/// Same pattern as SetPlayerCoin, but capped at 99 and written to "point2" and its child
	/// "point2 (1)".
	/// </summary>
	public void SetPlayerDropUnitCount(int count) {
		float nextCount = 1.0f;

		if (count > 99) {
			count = 99;
		}

		string nowCountText = count.ToString();
		tk2dTextMesh textMesh;

		GameObject go = GetUiAnchor( );
		go = go.transform.FindChild( "Battlecount" ).gameObject;
		go = go.transform.FindChild("point2").gameObject;
		textMesh = go.GetComponent<tk2dTextMesh>();
		textMesh.text = nowCountText;

		go = go.transform.FindChild("point2 (1)").gameObject;
		textMesh = go.GetComponent<tk2dTextMesh>();
		textMesh.text = nowCountText;
	}

	/// <summary>
	/// Capped at 99, then written to the point3 entry under Battlecount and to the child found
	/// below it.
	/// </summary>
	public void SetPlayerDropItemCount(int count) {
		float nextCount = 1.0f;

		if (count > 99) {
			count = 99;
		}

		string nowCountText = count.ToString();
		tk2dTextMesh textMesh;

		GameObject go = GetUiAnchor( );
		go = go.transform.FindChild( "Battlecount" ).gameObject;
		go = go.transform.FindChild("point3").gameObject;
		textMesh = go.GetComponent<tk2dTextMesh>();
		textMesh.text = nowCountText;

		go = go.transform.FindChild("point3").gameObject;
		textMesh = go.GetComponent<tk2dTextMesh>();
		textMesh.text = nowCountText;
	}
	/// <summary>
	/// Slots must be constructed before HideSkillIcon runs, because HideSkillIcon writes each
	/// slot's m_visible. Each slot object is deactivated before the container is activated, so no
	/// icon shows until AddSkillIcon fills one.
	/// </summary>
	void SkillIconsInit() {
		m_skillIconSlots = new PlayerStatusIconSlot[skill_icon_slot_max];

		for (int i = 0; i < m_skillIconSlots.Length; i++) {
			m_skillIconSlots[i] = new PlayerStatusIconSlot();
			HideSkillIcon(i);
		}

		GameObject go = GetUiAnchor( );
		go = go.transform.FindChild(skill_icons_go_name).gameObject;
		go.SetActive(true);
	}


	void SkillIconsFinal() {
		// Runs during OnDestroy and still looks up each slot object, so the UI anchor must not
		// already be gone.
		for (int i = 0; i < m_skillIconSlots.Length; i++) {
			HideSkillIcon(i);
			m_skillIconSlots[i] = null;
		}
		m_skillIconSlots = null;
	}
	/// <summary>
	/// Example: cnt 7 shows only the ones digit 7; cnt 42 shows 2 and 4; cnt 150 is capped to 99;
	/// any negative cnt hides both digits. Digit sprites come from the factory's
	/// IconCountSpriteName, indexed by the digit.
	/// </summary>
	void SetSkillIconCount(int idx, int cnt) {
		int icon_idx = idx;
		GameObject go = null;

		GameObject objSkillIcon = GetUiAnchor( );
		objSkillIcon = objSkillIcon.transform.FindChild(skill_icons_go_name).gameObject;
		objSkillIcon = objSkillIcon.transform.FindChild(skill_icon_slot_go_name[icon_idx]).gameObject;
		go = objSkillIcon;

		if (cnt > 99) {
			cnt = 99;
		}

		if (cnt < 0) {
			// Hide Number
			go = objSkillIcon.transform.FindChild(skill_icons_count_01_name).gameObject;
			go.SetActive(false);
			go = objSkillIcon.transform.FindChild(skill_icons_count_10_name).gameObject;
			go.SetActive(false);
             return;
		}

		int num;
		tk2dSprite textMesh;

		// Here go still points at the slot object, so the ones-digit child is searched under that
		// slot.
		num = cnt % 10; // 一の位
		go = go.transform.FindChild(skill_icons_count_01_name).gameObject;
		go.SetActive(true);
		textMesh = go.GetComponent<tk2dSprite>();
		textMesh.spriteId = textMesh.Collection.GetSpriteIdByName (AbstractManager<StageHealthStatusIconFactory>.GetInstance ().IconCountSpriteName [num]);

		num = cnt / 10; // 十の位
		go = objSkillIcon.transform.FindChild(skill_icons_count_10_name).gameObject;
		if (num > 0) {
			go.SetActive(true);
			textMesh = go.GetComponent<tk2dSprite>();
			textMesh.spriteId = textMesh.Collection.GetSpriteIdByName (AbstractManager<StageHealthStatusIconFactory>.GetInstance ().IconCountSpriteName [num]);
		} else {
			go.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the icon sprite from the factory's name table indexed by (int)iconKind, then the count,
	/// and only then activates the slot and marks it occupied.
	/// </summary>
	void DispSkillIcon(int idx, StageHealthStatusIconFactory.IconKind iconKind, int cnt) {
		int icon_idx = idx;

		GameObject objSkillIcon = GetUiAnchor( );
		objSkillIcon = objSkillIcon.transform.FindChild(skill_icons_go_name).gameObject;
		objSkillIcon = objSkillIcon.transform.FindChild(skill_icon_slot_go_name[icon_idx]).gameObject;

		// Icon Sprite
		GameObject go = objSkillIcon.transform.FindChild("icon").gameObject;
		tk2dSprite fs = go.GetComponent<tk2dSprite>();
		fs.spriteId = fs.Collection.GetSpriteIdByName(
			AbstractManager<StageHealthStatusIconFactory>.GetInstance().GetIconSpriteNameTable()[(int)iconKind]);

		// Number
		SetSkillIconCount(icon_idx, cnt);

		objSkillIcon.SetActive(true);
		m_skillIconSlots[idx].m_visible = true;
	}
	
	void HideSkillIcon(int idx)	{
		int icon_idx = idx;
		
		GameObject objSkillIcon = GetUiAnchor( );
		objSkillIcon = objSkillIcon.transform.FindChild(skill_icons_go_name).gameObject;
		objSkillIcon = objSkillIcon.transform.FindChild(skill_icon_slot_go_name[icon_idx]).gameObject;
		objSkillIcon.SetActive(false);
		
		m_skillIconSlots[idx].m_visible = false;
	}
	
	/// <summary>
	/// Returns the lowest hidden slot, or -1 when all 11 are occupied; slots freed by
	/// RemoveSkillIcon are handed out again.
	/// </summary>
	int FindEmptySkillIconSlot() { // 空いているスロットを探す
		int cnd = -1;
		for (int i = 0; i < m_skillIconSlots.Length; i++) {
			if (m_skillIconSlots[i].m_visible == false) {
				cnd = i;
				break;
			}
		}
		return cnd;
	}
	
	/// <summary>
	/// The returned index is the caller's handle for UpdateSkillIcon and RemoveSkillIcon; both
	/// ignore -1, so a full row makes later calls do nothing.
	/// </summary>
	public int AddSkillIcon(
		StageHealthStatusIconFactory.IconKind iconKind, int cnt) {
		int emptyIdx = -1;
		emptyIdx = FindEmptySkillIconSlot();
		if (emptyIdx != -1) {
			// 空いているスロットがあったならば
			DispSkillIcon(emptyIdx, iconKind, cnt);
		}
		
		return emptyIdx; // スロットidx
	}
	
	public void RemoveSkillIcon(int idx)
	{
		// スキルアイコンを削除する
		if (idx != -1) {
			HideSkillIcon(idx);
		}
	}

	/// <summary>
	/// A negative cnt hides the digits but keeps the icon visible.
	/// </summary>
	public void UpdateSkillIcon(int idx, int cnt)
	{
		// スキルアイコンを更新する（主に個数表示）
		if (idx != -1) {
			SetSkillIconCount(idx, cnt);
		}
	}

	/// <summary>
	/// The bar sits at local z -24 under this object. All four parts are switched off here, so the
	/// bar starts hidden, and this must run before any other TimeBonusBar call.
	/// </summary>
	void TimeBonusBarInit() {
		GameObject go = (GameObject)Instantiate(timeBonusBarPrefab);
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0.0f, 0.0f, -24.0f);// z=-24
		timeBonusBar = go;
		TimeBonusBarSuccessOff();
		TimeBonusBarFingerOff();
		TimeBonusBarMulOff();
		TimeBonusBarOff();
	}
	
	void TimeBonusBarFinal() {
		timeBonusBar.SetActive(false);
		Destroy(timeBonusBar);
		timeBonusBar = null;
	}
	
	/// <summary>
	/// Shows only the three bar pieces; the finger, success mark and multiplier have their own On
	/// and Off calls.
	/// </summary>
	public void TimeBonusBarOn() {
		GameObject go;
		go = timeBonusBar.transform.FindChild(TimeBonusBar1Name).gameObject;
		go.SetActive(true);
		go = timeBonusBar.transform.FindChild(TimeBonusBar2Name).gameObject;
		go.SetActive(true);
		go = timeBonusBar.transform.FindChild(TimeBonusBar3Name).gameObject;
		go.SetActive(true);
	}

	public void TimeBonusBarOff() {
		GameObject go = timeBonusBar;
		go = timeBonusBar.transform.FindChild(TimeBonusBar1Name).gameObject;
		go.SetActive(false);
		go = timeBonusBar.transform.FindChild(TimeBonusBar2Name).gameObject;
		go.SetActive(false);
		go = timeBonusBar.transform.FindChild(TimeBonusBar3Name).gameObject;
		go.SetActive(false);
	}

	public void TimeBonusBarFingerOn() {
		GameObject go = timeBonusBar;
		go = go.transform.FindChild(TimeBonusFingerName).gameObject;
		go.SetActive(true);
	}

	public void TimeBonusBarFingerOff() {
		GameObject go = timeBonusBar;
		go = go.transform.FindChild(TimeBonusFingerName).gameObject;
		go.SetActive(false);
	}

	public void TimeBonusBarSuccessOn() {
		GameObject go = timeBonusBar;
		go = go.transform.FindChild(TimeBonusSuccessName).gameObject;
		go.SetActive(true);
	}

	public void TimeBonusBarSuccessOff() {
		GameObject go = timeBonusBar;
		go = go.transform.FindChild(TimeBonusSuccessName).gameObject;
		go.SetActive(false);
	}

	/// <summary>
	/// Fires the "in" trigger and activates the multiplier root; TimeBonusBarAffectMul later fires
	/// "out" without deactivating it, and TimeBonusBarMulOff hides it.
	/// </summary>
	public void TimeBonusBarMulOn() {
		GameObject go = timeBonusBar;
		go = go.transform.FindChild(TimeBonusMulRootName).gameObject;
		Animator animation = go.GetComponent<Animator>();
		animation.SetTrigger("in");
		go.SetActive(true);
    }

	public void TimeBonusBarMulOff() {
		GameObject go = timeBonusBar;
		go = go.transform.FindChild(TimeBonusMulRootName).gameObject;
		go.SetActive(false);
	}
	
	/// <summary>
	/// Only Bar2's x scale changes, to barRatio as given, with no clamping; its y and z scale are
	/// kept.
	/// </summary>
	public void TimeBonusBarGaugeSet(float barRatio)
	{
		GameObject go = timeBonusBar;
		go = timeBonusBar.transform.FindChild(TimeBonusBar2Name).gameObject;
		Vector3 scale = new Vector3();
		scale.x = barRatio;
		scale.y = go.transform.localScale.y;
		scale.z = go.transform.localScale.z;
		go.transform.localScale = scale;
	}

	/// <summary>
	/// Example: mulf 1.25 rounds to 125, giving digits 1, 2 and 5, which set sprites s1, s2 and s5
	/// on Combocount (4), (6) and (7). Each digit indexes a ten-entry table, so mulf must round
	/// into 0 to 9.99.
	/// </summary>
	public void TimeBonusBarSetMul(float mulf)
	{
		int mul = (int) Mathf.Round(mulf * 100);
		int num0 = mul / 100;
		mul -= num0 * 100;
		int num1 = mul / 10;
		mul -= num1 * 10;
		int num2 = mul;
		GameObject go = timeBonusBar.transform.FindChild(TimeBonusMulRootName).gameObject;
		GameObject go2;
		go2 = go.transform.FindChild(TimeBonusMul4Name).gameObject;
		tk2dSprite comp0 = go2.GetComponent<tk2dSprite>();
		comp0.spriteId = comp0.Collection.GetSpriteIdByName(TimeBonusMulNumSpriteName[num0]);
		go2 = go.transform.FindChild(TimeBonusMul6Name).gameObject;
		tk2dSprite comp1 = go2.GetComponent<tk2dSprite>();
		comp1.spriteId = comp1.Collection.GetSpriteIdByName(TimeBonusMulNumSpriteName[num1]);
		go2 = go.transform.FindChild(TimeBonusMul7Name).gameObject;
		tk2dSprite comp2 = go2.GetComponent<tk2dSprite>();
		comp2.spriteId = comp2.Collection.GetSpriteIdByName(TimeBonusMulNumSpriteName[num2]);
	}

	public void TimeBonusBarAffectMul() {
		GameObject go = timeBonusBar;
		go = go.transform.FindChild(TimeBonusMulRootName).gameObject;
		Animator animation = go.GetComponent<Animator>();
		animation.SetTrigger("out");
	}

	/// <summary>
	/// Keeps the bar's current world z and moves only x and y, so the depth set in TimeBonusBarInit
	/// is preserved.
	/// </summary>
	public void TimeBonusBarSetPos(Vector3 pos3)
	{
		GameObject go = timeBonusBar;
		pos3.z = go.transform.position.z;
		go.transform.position = pos3;
	}

	/// <summary>
	/// The screen point becomes a world point through _2DCamera; the z from the Vector2 conversion
	/// is then replaced by the Vector3 overload.
	/// </summary>
	public void TimeBonusBarSetPos(Vector2 pos2)
	{
		Vector3 pos = _2DCamera.ScreenToWorldPoint(pos2);
		TimeBonusBarSetPos(pos);
	}

	/// <summary>
	/// If no collider is assigned, a box collider with a fixed center and size is added to this
	/// object. _2DCamera falls back to a Camera component on the grandparent when cam is null.
	/// </summary>
	public void SetYORIHIMRCollider(BoxCollider col, Camera cam)
	{
		if(collider1 == null)
		{
			collider1 = gameObject.AddComponent<BoxCollider>();
			collider1.center = new Vector3(-0.1f, 7.5f, 0.0f);
			collider1.size = new Vector3(1.4f, 2.6f, 1.0f);
		}

		_2DCamera = cam;

		if (_2DCamera == null) {
			_2DCamera = gameObject.transform.parent.parent.gameObject.GetComponent<Camera>();
		}
	}

	/// <summary>
	/// Casts a ray through _2DCamera from the screen position, so _2DCamera must be set; the result
	/// is false whenever collider1 is null or the ray misses it.
	/// </summary>
	public bool ColliderJudge(UnityEngine.Vector2 pos)
	{
		bool RetFlg = false;
		Ray ray = _2DCamera.ScreenPointToRay(pos);// 座標1のスクリーン座標変換
		
		RaycastHit hit_info;
		if(collider1 != null && collider1.GetComponent<Collider>().Raycast(ray, out hit_info, Mathf.Infinity))
		{
			RetFlg = true;
		}

		return RetFlg;
	}

	// 敵の攻撃は全てcolliderが反応.
	void OnTriggerEnter(Collider c) {
		// Only objects carrying EnemyAttackController are reacted to; each is destroyed on contact
		// and starts a flash.
		if (c.gameObject.GetComponent<EnemyAttackController>() != null) {
			Destroy(c.gameObject);
			StartFlash();
		}
	}

	void SetColor(Color color) {
	}

	/// <summary>
	/// fc counts 1 through 19 and wraps to 0 on the 20th pass, so the loop yields 19 frames. fy =
	/// sin(fc / 20 · π) rises from about 0.16 at fc 1 to 1.0 at fc 10 and falls back, and each
	/// color (1, fy, fy) goes to SetColor.
	/// </summary>
	IEnumerator _FlashCoroutine() {
		int fc = 0;

		while (true) {
			// 0 : 20
			fc = (fc+1) % 20;
			float ratio = fc / 20.0f;
			float th = ratio * Mathf.PI;
			float fy = Mathf.Sin(th); // 0.0f ～ 1.0f
			Color color = new Color(1.0f, fy, fy, 1.0f);

			SetColor(color);

			// After the modulo, fc cannot exceed 19, so the exit comes when it wraps to 0, before
			// the yield.
			if (fc >= 20 || fc == 0) {
				break;
			}

			yield return 0;
		}

		// Called from inside the coroutine; clearing m_FlashCoroutine lets the next hit start a
		// new flash.
		StopFlash();
	}

	/// <summary>
	/// A hit during a running flash does not restart it.
	/// </summary>
	public void StartFlash() {
		if (m_FlashCoroutine == null) {
			m_FlashCoroutine = _FlashCoroutine();
			StartCoroutine(m_FlashCoroutine);
		}
	}

	void StopFlash() {
		if (m_FlashCoroutine != null) {
			StopCoroutine(m_FlashCoroutine);
			m_FlashCoroutine = null;
		}

		Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		SetColor(color);
	}

	/// <summary>
	/// If the fever bar already exists, Finish runs at once; otherwise it runs when
	/// _FeverEnableAnimation has built the effect.
	/// </summary>
	public void StartFeverEnable(Handler Finish)
	{
		if(m_FeverEnableBar != null)
		{
			Finish();
		}
		else
		{
			StartCoroutine(_FeverEnableAnimation(Finish));
		}
	}

	/// <summary>
	/// CreateEffect delivers the object through a callback, so the loop polls once per frame until
	/// go is assigned.
	/// </summary>
	private IEnumerator _FeverEnableAnimation(Handler Finish)
	{
		GameObject go = null;
		{
			AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(
				StageEffectFactory.EffectName.SinryokuChage, (GameObject obj) => { go = obj; });
		}
		while(go == null)
		{
			yield return 0;
		}
		// 親子付け
		Vector3 rot;
		// Changing the parent keeps the world rotation, so the effect's own local rotation is
		// saved first and re-applied after parenting.
		rot = go.transform.localRotation.eulerAngles;
		go.transform.parent = transform;
		go.transform.localRotation = Quaternion.Euler(rot);
		m_FeverEnableBar = go;

		// 頼光の表示
		go = YORIHIME_Anchor.transform.FindChild("FeverMax").gameObject;
		go.SetActive(true);
		m_FeverEnableYORIHIME = go;

		Finish();
	}

	public void StopFeverEnable(Handler Finish)
	{
			StartCoroutine(_FeverExitAnimation(delegate()
			{
				Finish();
			}));
	}

	private IEnumerator _FeverExitAnimation(Handler Finish)
	{
		// The loop runs once, so teardown starts one frame after StopFeverEnable.
		bool EndFlg = false;
		while(EndFlg == false)
		{
			EndFlg = true;
			yield return 0;
		}

		// 頼光の削除
		if(m_FeverEnableYORIHIME != null)
		{
			GameObject go;
			go	= m_FeverEnableYORIHIME;
			// 終了トリガー
			Animator ani = go.GetComponent<Animator>();
			ani.SetTrigger("FeverMaxEnd");
			// アニメー終了待ち
			EffectTrigger et = go.GetComponent<EffectTrigger>();
			bool bLoop = true;
			et.AnimationFinish += delegate
			{
				bLoop = false;
			};
			while(bLoop)
			{
				yield return 0;
			}

			// The FeverMax object is only deactivated, because it is a child of YORIHIME_Anchor
			// reused by the next enable; the bar is destroyed because each enable creates a new
			// one.
			go.SetActive(false);
			m_FeverEnableYORIHIME = null;
		}
		// エフェクトの削除
		if(m_FeverEnableBar != null)
		{
			GameObject go;
			go	= m_FeverEnableBar;
			go.SetActive(false);
			GameObject.Destroy(go);

			m_FeverEnableBar = null;
		}
		Finish();
	}


	/// <summary>
	/// After loading, caches the model components, hooks the sound event, points the fishing line
	/// at the model's FishingRoot, and fires the battle-init trigger on the body and, if present,
	/// the rod. NowAnima is reset to wait, so a PlayAnimation(wait) right after loading is skipped.
	/// </summary>
	public void LoadYORIHIMEModel(Handler Finish = null)
	{

		StartCoroutine(LoadCoroutine(PlayerModelFactory.PlayerModelType.YORIHIME, Finish, delegate(GameObject a)
		    {
				if (a != null)
				{
					// Passing false to SetParent keeps the prefab's local offset under the anchor.
					a.transform.SetParent(YORIHIME_Anchor.transform, false);
					YorihimeInfo = a.GetComponent<YORIHIMEInfoModel>();
					NowAnima = PlayerAnimationName.wait;
					YorihimeModel = YorihimeInfo.YorihimeModel;
					YorihimeSound = a.GetComponent<AnimationSoundTrigger>();
					if( YorihimeSound != null ) {
						YorihimeSound.PlaySoundDirectEvent += YorihimeSoundPlayDirect;
					}
					AbstractManager<FishingLineManager>.GetInstance().SetStartObject(YorihimeModel.FishingRoot);
					YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleInitTriggerNum]);
					if( YorihimeInfo.RodAnima != null ) {
						YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleInitTriggerNum]);
					}
				}
			}));
	}

	/// <summary>
	/// Unlike the other models, the ship's local position and rotation are zeroed under its anchor.
	/// </summary>
	public void LoadShipModel(Handler Finish = null)
	{
		StartCoroutine(LoadCoroutine(PlayerModelFactory.PlayerModelType.Ship, Finish, delegate(GameObject a)
		    {
				if (a != null)
				{
					a.transform.SetParent(ShipAnchor.transform, false);
					a.transform.localPosition = Vector3.zero;
					a.transform.localRotation = Quaternion.Euler(Vector3.zero);
					ShipObj = a;
				}
			}));
	}

	// Animation制御.
	private void AnimationStop()
	{
		// Animators are paused by setting speed to 0, legacy Animations are stopped, and particles
		// are paused; AnimationStopClear undoes each of these.
		YorihimeInfo.YorihimeAnima.speed = 0.0f;
		if( YorihimeInfo.RodAnima != null ) {
			YorihimeInfo.RodAnima.speed = 0.0f;
		}
		if(m_FeverEnableBar != null)
		{
			ParticleSystem	part = m_FeverEnableBar.GetComponent<ParticleSystem>();
			part.Pause();
		}
		{	// HPアベイル回復で使用されるアニメーション
		    if( m_FeverEnableYORIHIME != null )
		    {
		        GameObject	go;
			    go	= m_FeverEnableYORIHIME;
			    Animator	ani = go.GetComponent<Animator>();
			    ani.speed   = 0.0f;
            }
	    }
	    for( int i = 0;i < ControllAnimations.Length;i++ )
        {
            ControllAnimations[i].Stop();
        }
        for( int i = 0;i < ControllParticles.Length;i++ )
        {
            ControllParticles[i].Pause();
        }
        if( ShipAnchorAnimator       != null ) {
            ShipAnchorAnimator.speed = 0.0f;
		}
	}

	private void AnimationStopClear()
	{
		// Speeds are set back to 1.0, not to any value they had before AnimationStop.
		YorihimeInfo.YorihimeAnima.speed = 1.0f;
		if( YorihimeInfo.RodAnima != null ) {
			YorihimeInfo.RodAnima.speed = 1.0f;
		}
		if(m_FeverEnableBar != null)
		{
			ParticleSystem	part = m_FeverEnableBar.GetComponent<ParticleSystem>();
			part.Play();
		}
        for( int i = 0;i < ControllAnimations.Length;i++ )
        {
            // Legacy Animation.Stop rewinds, so resuming queues each component's default clip
            // again from its start.
            ControllAnimations[i].PlayQueued(ControllAnimations[i].clip.name);
        }
		{	// HPアベイル回復で使用されるアニメーション
		    if( m_FeverEnableYORIHIME != null )
		    {
		        GameObject	go;
			    go	= m_FeverEnableYORIHIME;
			    Animator	ani = go.GetComponent<Animator>();
			    ani.speed   = 1.0f;
            }
	    }
        for( int i = 0;i < ControllParticles.Length;i++ )
        {
            ControllParticles[i].Play();
        }
        if( ShipAnchorAnimator       != null ) {
            ShipAnchorAnimator.speed = 1.0f;
		}
	}

	private void YorihimeSoundPlayDirect( int PlayID ) {
		// The sound ID is forwarded only when a SoundManager instance exists.
		if( AbstractManager<SoundManager>.GetInstance() != null ) {
			AbstractManager<SoundManager>.GetInstance().PlaySoundZSID( PlayID, 0 );
		}
    }

	public void LoadBIKUModel(Handler Finish = null)
	{
		StartCoroutine(LoadCoroutine(PlayerModelFactory.PlayerModelType.BIKUModel, Finish, delegate(GameObject a)
		    {
				if (a != null)
				{
					BikuModel = a.GetComponent<BIKUModel>();
					BikuAnima = a.GetComponent<Animator>();
					a.transform.SetParent(BIKU_Anchor.transform, false);
				}
			}));
	}

	/// <summary>
	/// The factory callback runs Finish2 to place the model, then the caller's Finish1, then ends
	/// the wait. A caller's Finish therefore sees the fields already set, and it still runs when
	/// the model arrives as null.
	/// </summary>
	private IEnumerator LoadCoroutine(PlayerModelFactory.PlayerModelType type, Handler Finish1, HandlerObject Finish2)
	{
		bool loop = true;
		AbstractManager<PlayerModelFactory>.GetInstance().CreatePlayerModel(type, delegate(GameObject a)
		{
			Finish2(a);
			if(Finish1 != null)
			{
				Finish1();
			}
			loop = false; 
		});
		while(loop)
		{
			yield return 0;
		}
	}

	// Yorihime用
	public void PlayAnimation(PlayerAnimationName name)
	{
		// Repeated requests for the same state are ignored. fish_o, skill and damage record wait
		// instead of themselves, so they can fire again; a following PlayAnimation(wait) is then
		// skipped.
		if(NowAnima == name)
		{
			return;
		}
		switch(name)
		{
		case PlayerAnimationName.wait:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleReleseSetFishTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleReleseSetFishTriggerNum]);
			}
			NowAnima = name;
			break;
		case PlayerAnimationName.set:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleSetFishTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {	
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleSetFishTriggerNum]);
			}
			NowAnima = name;
			break;
		case PlayerAnimationName.Throw:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleThrowTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleThrowTriggerNum]);
			}
			NowAnima = name;
			break;
		case PlayerAnimationName.fish:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleFishingCTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleFishingCTriggerNum]);
			}
			NowAnima = name;
			break;
		case PlayerAnimationName.fish_l:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleFishingLTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleFishingLTriggerNum]);
			}
			NowAnima = name;
			break;
		case PlayerAnimationName.fish_r:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleFishingRTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleFishingRTriggerNum]);
			}
			NowAnima = name;
			break;
		case PlayerAnimationName.fish_o:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleFishingOutTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleFishingOutTriggerNum]);
			}
			NowAnima = PlayerAnimationName.wait;
			break;
		case PlayerAnimationName.skill:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleSkillTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleSkillTriggerNum]);
			}
			NowAnima = PlayerAnimationName.wait;
			break;
		case PlayerAnimationName.death:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleDeathTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleDeathTriggerNum]);
			}
			NowAnima = name;
			break;
		case PlayerAnimationName.damage:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleDamageTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleDamageTriggerNum]);
			}
			NowAnima = PlayerAnimationName.wait;
			break;
		case PlayerAnimationName.Continue:
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleContinueTriggerNum]);
			if( YorihimeInfo.RodAnima != null ) {
				YorihimeInfo.RodAnima.SetTrigger(YorihimeModel.AnimationTriggerName[YorihimeModel.BattleContinueTriggerNum]);
			}
			NowAnima = name;
			break;
		default:
			break;
		}
	}

	// 全Trigger解除処理
	public void PlayAnimationReset()
	{
		// Clears every trigger name on both animators, so triggers set earlier but not yet
		// consumed do not fire later; NowAnima is left as it was.
		for (int i = 0; i < YorihimeModel.AnimationTriggerName.Length ; i++)
		{
			YorihimeInfo.YorihimeAnima.ResetTrigger(YorihimeModel.AnimationTriggerName[i]);	
			YorihimeInfo.RodAnima.ResetTrigger(YorihimeModel.AnimationTriggerName[i]);
		}
	}

	// Biku用
	public void BikuINAnimation(EBikuAnimationKind animKind)
	{
		int triggerNum;
		switch (animKind)
		{
		// default shares the DropIn branch, so None plays the drop-in trigger.
		default:
		case EBikuAnimationKind.DropIn:
			triggerNum = BikuModel.DropINAnimationTriggerNum;
			break;
		case EBikuAnimationKind.EnemyInWithCoins:
			triggerNum = BikuModel.KinsuDropAnimationTriggerNum;
			break;
		}

		BikuAnima.SetTrigger(BikuModel.TriggerName[triggerNum]);
	}

	/// <summary>
	/// The guide root is found by path only the first time. The first cnt - 1 guides are shown: cnt
	/// 3 shows guide and guide2, cnt 1 or less hides all, and cnt 6 or more shows all five.
	/// </summary>
	public void startupActiveOrderAllows(int cnt) {
		if ( turn_guide_root == null) {
			turn_guide_root = transform.parent.FindChild("turn_guide_Anchor/turn_guide/turn_guide_root").gameObject;
		}

		GameObject go;
		int id;
		for (id = 0; id < ActiveOrderAllowsName.Length; id++) {
			go = turn_guide_root.transform.FindChild(ActiveOrderAllowsName[id]).gameObject;
			if (id < (cnt-1)) {
				go.SetActive(true);
			} else {
				go.SetActive(false);
			}
		}
	}

	/// <summary>
	/// m_visible marks whether a slot is occupied; FindEmptySkillIconSlot reads it, and
	/// DispSkillIcon and HideSkillIcon keep it in step with the slot object's active state.
	/// </summary>
	class PlayerStatusIconSlot {
		public bool m_visible;
		public PlayerStatusIconSlot() {
			m_visible = false;
		}
	}
}
