/*
 * Fills a set of unit detail panels from the unit selected in UnitViewManager, builds their
 * graphics, and drives a glow and trail effect from view events. AddModel must run for each panel
 * first, since it fills ViewModels and the parallel GlowEffectModelList under the same index.
 * ViewUpdate starts a coroutine that writes the text fields and toggles buttons and tabs. It then
 * waits, panel by panel, for the stand image, thumbnail and passive icons before calling Finish.
 * InitializeEvent subscribes the glow handlers, Destroy clears those events and the effect state,
 * and ObjectDelete empties the per-panel passive icon lists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// ユニット詳細情報コントローラー
public class HomeUnit1ViewController : HomeViewControllerBase
{
	/// <summary>
	/// One entry per panel added through AddModel; every loop in ViewUpdateCoroutine indexes it
	/// with the same a.
	/// </summary>
	private List<HomeUnit1ViewModel> ViewModels;
	/// <summary>
	/// Parallel to ViewModels: AddModel appends each panel's EffectModel here, so index a names the
	/// same panel in both lists.
	/// </summary>
	private List<HomeUnitGlowEffectModel> GlowEffectModelList;
	/// <summary>
	/// Plays the glow-up and trail animations, and is built on the coroutine host passed to the
	/// constructor.
	/// </summary>
	private GlowEffectObjectInfo GlowEffectController;
	/// <summary>
	/// Passive icon overlays keyed by panel index a; filled during a graphics refresh and emptied
	/// by ObjectDelete.
	/// </summary>
	private Dictionary<int, List<HomePassiveIconSubModel>> PassiveIconSubList;

	// コンストラクタ
	public HomeUnit1ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		ViewModels = new List<HomeUnit1ViewModel>();
		GlowEffectModelList = new List<HomeUnitGlowEffectModel>();
		GlowEffectController = new GlowEffectObjectInfo(CoroutineObj);
		PassiveIconSubList = new Dictionary<int, List<HomePassiveIconSubModel>>();
	}

	// モデルリストの追加
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		// The base runs first, then the panel's HomeUnit1ViewModel component is read from the
		// value object, which must carry one.
		base.AddModel(m);

		// HomeUnit1ViewModel
		HomeUnit1ViewModel ViewModel = m.ValueObject.GetComponent<HomeUnit1ViewModel>();
		ViewModels.Add(ViewModel);
		// Appending here keeps the glow list in step with ViewModels.
		GlowEffectModelList.Add(ViewModel.EffectModel);
	}

	// 初期化
	public override void InitializeEvent(HomeViewCommandEvent e)
	{
		base.InitializeEvent(e);

		// 光演出
		ViewEvents.GlowEffectUpdateEvent += SetGlowEffectOn;
		// The three stat gains go straight to the glow controller's glow-up animation.
		ViewEvents.GlowEffectOnEvent += (int ATK, int Rec, int HP) => { SetGlowUpEffect(ATK, Rec, HP); };
		ViewEvents.GlowEffectEndEvent += SetGlowEffectOff;
	}

	public override void ObjectDelete()
	{
		// Emptied before the base teardown, so overlay models from earlier refreshes do not stay
		// keyed to panel indexes.
		PassiveIconSubList.Clear();
		base.ObjectDelete();
	}

	// 破棄処理
	public override void Destroy()
	{
		// イベントの登録解除
		ViewEvents.GlowEffectUpdateEvent = null;
		// Assigning null to the three event fields drops the handlers subscribed in
		// InitializeEvent before the glow controller is destroyed.
		ViewEvents.GlowEffectOnEvent = null;
		ViewEvents.GlowEffectEndEvent = null;
		if (GlowEffectController != null) GlowEffectController.Destroy();
		if (GlowEffectModelList != null) GlowEffectModelList.Clear();

		base.Destroy();
	}

	// 画面更新
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		// The base gets no callback; Finish is passed to the coroutine instead and called once the
		// stand, thumbnail and passive icon loads are done.
		base.ViewUpdate(GraphicReflesh, null);
		CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
	}

	// 画面更新
	private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
	{
		// 選択されたユニットの情報を取得
		BoxMonsterStatusInfo Info = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();

		#region 文字情報登録

		// 属性
		for (int a = 0; a < ViewModels.Count; a++)
		{
			// Element, race, bomb range, attack type and rarity are skipped when Info.MonsterStatus
			// is null, while the text fields below fall back on placeholders.
			if (Info.MonsterStatus != null) SetElement(ViewModels[a].ElementModel, Info.MonsterStatus.baseStatus.Attribute);
		}

		// ID
		for (int a = 0; a < ViewModels.Count; a++)
		{
			// Reset on each refresh; the level loop below switches it back on only when the unit
			// is at or above its maximum level.
			ViewModels[a].LevelMaxObject.SetActive(false);

			for (int b = 0; b < ViewModels[a].NumberText.Length; b++)
			{
				// The ID is padded to four digits: 7 gives No.0007, while 12345 keeps all five
				// digits as No.12345.
				if (Info.MonsterStatus != null) ViewModels[a].NumberText[b].text = string.Format("No.{0:0000}", Info.MonsterStatus.baseStatus.PictureBookID);
				else ViewModels[a].NumberText[b].text = "No.0000";
			}
		}

		// NAME
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].MonsterName.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].MonsterName[b].text = Info.MonsterStatus.baseStatus.MonsterName;
				else ViewModels[a].MonsterName[b].text = string.Empty;
			}
		}

		// 吸収経験値
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].Exp.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].Exp[b].text = Info.MonsterStatus.Exp.ToString();
				else ViewModels[a].Exp[b].text = string.Empty;
			}
		}

		// コスト
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].Cost.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].Cost[b].text = Info.MonsterStatus.baseStatus.Cost.ToString();
				else ViewModels[a].Cost[b].text = string.Empty;
			}
		}

		// レベル
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].Level.Length; b++)
			{
				// Shown as current level over maximum, for example 15/50.
				if (Info.MonsterStatus != null) ViewModels[a].Level[b].text = Info.MonsterStatus.Level.ToString() + "/" + Info.MonsterStatus.baseStatus.MaxLevel.ToString();
				else ViewModels[a].Level[b].text = string.Empty;
			}

			// LvMAX
			if (Info.MonsterStatus != null && Info.MonsterStatus.Level >= Info.MonsterStatus.baseStatus.MaxLevel)
			{
				// With Level 50 and MaxLevel 50 the marker turns on; with 49 it stays off because
				// of the reset above.
				ViewModels[a].LevelMaxObject.SetActive(true);
			}
		}

		// HP
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].HP.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].HP[b].text = Info.MonsterStatus.NowHP().ToString();
				else ViewModels[a].HP[b].text = "0";   
			}
		}

		// HP +
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].HPPlus.Length; b++)
			{
				// Two plus figures are shown, NowHPPlus here and the raw HPPlus field below, each
				// with a leading plus sign; with no status both read +0.
				if (Info.MonsterStatus != null) ViewModels[a].HPPlus[b].text = "+" + Info.MonsterStatus.NowHPPlus().ToString();
				else ViewModels[a].HPPlus[b].text = "+0";
			}
		}

		// HP + Value
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].HPPlusValue.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].HPPlusValue[b].text = "+" + Info.MonsterStatus.HPPlus.ToString();
				else ViewModels[a].HPPlusValue[b].text = "+0";
			}
		}

		// ATK
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].ATK.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].ATK[b].text = Info.MonsterStatus.NowATK().ToString();
				else ViewModels[a].ATK[b].text = "0";   
			}
		}

		// ATK +
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].ATKPlus.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].ATKPlus[b].text = "+" + Info.MonsterStatus.NowATKPlus().ToString();
				else ViewModels[a].ATKPlus[b].text = "+0";
			}
		}

		// ATK + Value
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].ATKPlusValue.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].ATKPlusValue[b].text = "+" + Info.MonsterStatus.ATKPlus.ToString();
				else ViewModels[a].ATKPlusValue[b].text = "+0";
			}
		}

		// REC
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].Rec.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].Rec[b].text = Info.MonsterStatus.NowREC().ToString();
				else ViewModels[a].Rec[b].text = "0";
			}
		}

		// REC +
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].RecPlus.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].RecPlus[b].text = "+" + Info.MonsterStatus.NowRECPlus().ToString();
				else ViewModels[a].RecPlus[b].text = "+0";
			}
		}

		// REC + Value
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].RecPlusValue.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].RecPlusValue[b].text = "+" + Info.MonsterStatus.RECPlus.ToString();
				else ViewModels[a].RecPlusValue[b].text = "+0";
			}
		}

		// 種族
		for (int a = 0; a < ViewModels.Count; a++)
		{
			// Race slots are set only when a status exists, so with none they keep whatever the
			// previous refresh left.
			if (Info.MonsterStatus != null) SetRace(ViewModels[a].RaceModels[0], Info.MonsterStatus.baseStatus.Tribe1);
			if (Info.MonsterStatus != null) SetRace(ViewModels[a].RaceModels[1], Info.MonsterStatus.baseStatus.Tribe2);
			// The third race slot is always passed -1, whether or not a status exists.
			SetRace(ViewModels[a].RaceModels[2], -1);
		}

		// アクティブスキルCost
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].ActiveSkillCost.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].ActiveSkillCost[b].text = Info.MonsterStatus.GetActiveSkillCost().ToString();
				else ViewModels[a].ActiveSkillCost[b].text = "0";
			}
		}

		// アクティブスキル説明文
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].ActiveSkillFlaver.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].ActiveSkillFlaver[b].text = Info.MonsterStatus.GetActiveSkillDescription();
				else ViewModels[a].ActiveSkillFlaver[b].text = string.Empty;
			}
		}

		// アクティブスキルレベル
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].ActiveSkillLevel.Length; b++)
			{
				// Reads as skill level over skill max level; with no status the text falls back to
				// 1/1.
				if (Info.MonsterStatus != null) ViewModels[a].ActiveSkillLevel[b].text = Info.MonsterStatus.ActiveSkillLevel.ToString() + "/" + Info.MonsterStatus.GetActiveSkillMaxLevel().ToString();
				else ViewModels[a].ActiveSkillLevel[b].text = "1/1";
			}
		}

		// アクティブスキル名前
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].ActiveSkillName.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].ActiveSkillName[b].text = Info.MonsterStatus.GetActiveSkillName();
				else ViewModels[a].ActiveSkillName[b].text = string.Empty;
			}
		}

		// ボムスキル名前
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].BombSkillName.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].BombSkillName[b].text = Info.MonsterStatus.GetBombSkillName();
				else ViewModels[a].BombSkillName[b].text = string.Empty;
			}
		}

		// ボムスキル説明文
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].BombSkillFlaver.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].BombSkillFlaver[b].text = Info.MonsterStatus.GetBombSkillDescription();
				else ViewModels[a].BombSkillFlaver[b].text = string.Empty;
			}
		}

		// ボム威力
		for (int a = 0; a < ViewModels.Count; a++)
		{
			for (int b = 0; b < ViewModels[a].BombSkillPower.Length; b++)
			{
				if (Info.MonsterStatus != null) ViewModels[a].BombSkillPower[b].text = Info.MonsterStatus.NowBOMBPOW().ToString();
				else ViewModels[a].BombSkillPower[b].text = string.Empty;
			}
		}

		// ボム範囲
		for (int a = 0; a < ViewModels.Count; a++)
		{
			// The bomb range map is laid out under each panel's range root from the bomb skill ID,
			// with a final argument of 0.
			if (Info.MonsterStatus != null) AbstractManager<PlayerBombSkillManager>.GetInstance().ConfigureBombRangeMap(Info.MonsterStatus.baseStatus.BomSkillID, ViewModels[a].BombSkillRangeRoot, 0);
		}

		// シーン別表示状態
		for (int a = 0; a < ViewModels.Count; a++)
		{
			// Runs whether or not a status exists, since tab visibility depends only on the
			// manager's current tab type.
			SetShowSkillTab(ViewModels[a]);
		}

		// ボタン
		for (int a = 0; a < ViewModels.Count; a++)
		{
			if (Info != null && Info.MonsterStatus != null)
			{
				// An evolution ID of 0 shows the disabled evolution button and hides the effect;
				// otherwise the effect is lit only when CheckEvolution passes.
				if (Info.MonsterStatus.baseStatus.EvolutionUnitMasterID == 0)
				{
					ViewModels[a].EvolutionButtonOff.SetActive(true);
					ViewModels[a].EvolutionEffectObject.SetActive(false);
				}
				else
				{
					ViewModels[a].EvolutionButtonOff.SetActive(false);
					if (Info.MonsterStatus.CheckEvolution()) ViewModels[a].EvolutionEffectObject.SetActive(true);
					else ViewModels[a].EvolutionEffectObject.SetActive(false);
				}

				// The favorite on and off objects are optional on a panel, and when present they
				// are set to opposite states.
				if(ViewModels[a].FavoriteOn != null)ViewModels[a].FavoriteOn.SetActive(Info.MonsterStatus.IsFavorite);
				if (ViewModels[a].FavoriteOff != null) ViewModels[a].FavoriteOff.SetActive(!Info.MonsterStatus.IsFavorite);
			}
			else
			{
				// With no status the evolution button is shown disabled and the favorite objects
				// are left as they were.
				ViewModels[a].EvolutionButtonOff.SetActive(true);
			}
		}

		#endregion

		#region 待機

		// 演出生成中
		for (int a = 0; a < ViewModels.Count; a++)
		{
			if (Info != null && Info.MonsterStatus != null)
			{
				// This call does not wait: SetCreateEffect passes an empty callback, so the
				// element effect is not awaited before the stand loads begin.
				SetCreateEffect(Info.MonsterStatus.baseStatus.Attribute, ViewModels[a].EffectAnchor, GraphicReflesh);
			}
		}

		// 攻撃属性
		for (int a = 0; a < ViewModels.Count; a++)
		{
			if (Info.MonsterStatus != null) SetAttackAttribute(ViewModels[a].AttackAttribute, Info.MonsterStatus.baseStatus.AttackType);
		}

		// レア度エフェクト
		for (int a = 0; a < ViewModels.Count; a++)
		{
			if (Info.MonsterStatus != null) SetRare(ViewModels[a].RareModel, Info.MonsterStatus.baseStatus.Rare);
		}

		// 立ち絵の物全てが揃うまで待機
		for (int a = 0; a < ViewModels.Count; a++)
		{
			bool loop = true;
			// Each wait sets loop, starts a load whose callback clears it, and yields one frame at
			// a time until that callback runs, so panels and their parts load strictly one after
			// another.
			SetCreateObject_Stand(ViewModels[a].UnitAnchor, Info.MonsterStatus, GraphicReflesh, () => { loop = false; });
			while (loop) yield return 0;
			// The stand call runs even with no status, since CreateObject then just calls back;
			// the thumbnail and passives need a status and are skipped.
			if (Info.MonsterStatus == null) continue;

			loop = true;
			SetCreateObject_MonsterThumbNail(Info.MonsterStatus.MonsterGraphicID, Info.MonsterStatus.baseStatus.Attribute, ViewModels[a].UnitIconAnchor, GraphicReflesh, () => { loop = false; });
			while (loop) yield return 0;

			// パッシブスキルアイコン
			int[] SkillID = Info.MonsterStatus.AllPassiveSkillID_Future();
			// Passive IDs are matched to PassiveAnchor by position, so each panel needs at least
			// as many anchors as IDs returned.
			for (int b = 0; b < SkillID.Length; b++)
			{
				int ID = SkillID[b];
				loop = true;
				SetCreateObject_TypeIcon(ID, ViewModels[a].PassiveAnchor[b], GraphicReflesh, () => { loop = false; });
				while (loop) yield return 0;

				// リストに追加
				if (GraphicReflesh)
				{
					// Only positive IDs get a button event: a press sends special command 81 with
					// the skill ID as its argument, and the hold command is -1.
					if (ID > 0)
					{
						// ツールチップ
						tk2dButton button = ViewModels[a].PassiveAnchor[b].GetComponent<tk2dButton>();
						// The button is tied to the home inner screen camera.
						button.viewCamera = AbstractManager<HomeInnerScreenManager>.GetInstance().ScreenCamera;

						// ボタンイベント
						HomeInnerTransitionModel model = new HomeInnerTransitionModel();
						model.Button = button;
						model.DownStateID = 0;
						model.DownType = HomeFactory.HomeScreenType.none;
						model.DownButtonSpecialCommandID = 81;
						model.DownButtonSpecialArguments = new int[] { ID };
						model.HoldStateID = 0;
						model.HoldType = HomeFactory.HomeScreenType.none;
						model.HoldButtonSpecialCommandID = -1;
						model.HoldButtonSpecialArguments = null;
						AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonEvent(model);
					}

					loop = true;
					GameObject obj = null;
					// On a graphics refresh an overlay part is created for every passive slot,
					// whatever its ID, and the coroutine waits for it.
					AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.PassiveIconSub, (GameObject o) => { obj = o; loop = false; });
					while (loop) yield return 0;

					if (obj != null)
					{
						// Placed under the passive anchor on its layer, at zero offset and unit
						// scale.
						obj.transform.parent = ViewModels[a].PassiveAnchor[b].transform;
						obj.ChangeLayer(ViewModels[a].PassiveAnchor[b].layer);
						obj.transform.localPosition = Vector3.zero;
						obj.transform.localScale = Vector3.one;
						ala.Add(obj);
						HomePassiveIconSubModel m = obj.GetComponent<HomePassiveIconSubModel>();
						m.PassiveIconOver.SetActive(false);
						m.PassiveIConSel.SetActive(false);
						m.PassiveIconOver.SetActive(false);
						// Every state overlay starts hidden except the black one, which shows only
						// for ID -2.
						m.PassiveIConBlack.SetActive(ID == -2);
						m.PassiveIConAdd.SetActive(false);

						// 「より強き汝に進化」パッシブが存在しているかのチェック
						if(Info.MonsterStatus.CheckFixingPassive())
						{
							// When the unit has the fixing passive, the fix mark goes on the first
							// slot only, where b is 0.
							m.PassiveIConFix.SetActive(b == 0);
						}
						else
						{
							m.PassiveIConFix.SetActive(false);
						}

						// 詳細からの操作用の保管
						if (!PassiveIconSubList.ContainsKey(a)) PassiveIconSubList.Add(a, new List<HomePassiveIconSubModel>());
						// Overlays are grouped by panel index a, in slot order, for later use from
						// the detail screen.
						PassiveIconSubList[a].Add(m);
					}
				}
			}
		}

		#endregion

		// Reached only after every panel's waits finish; the element effects started earlier are
		// not awaited.
		Finish();
	}

	// ユニット立ち絵生成
	public void SetCreateObject_Stand(GameObject Anchor, MonsterStatusInfo b_info, bool GraphicReflesh, Handler Finish)
	{
		// Runs on the shared coroutine host; Finish is called whether or not a card was built.
		CoroutineObject.StartCoroutine(CreateObject(b_info, Anchor, GraphicReflesh, Finish));
	}

	// オブジェクト生成
	private IEnumerator CreateObject(MonsterStatusInfo status, GameObject Anchor, bool GraphicReflesh, Handler Finish)
	{
		GameObject obj1 = null;
		bool loop1 = true;
		// With no status, or with GraphicReflesh false, nothing is built and Finish runs straight
		// away.
		if (status != null && GraphicReflesh)
		{
			int ID = status.baseStatus.GraphicID;
			int Attribute = status.baseStatus.Attribute;
			// Both the success and the failure callbacks clear loop1, so the wait also ends when
			// no card is returned and obj1 stays null.
			AbstractManager<MonsterFactory>.GetInstance().CreateCard(ID, (GameObject g) => { obj1 = g; loop1 = false; }, () => { loop1 = false; });
			while (loop1) yield return 0;

			if (obj1 != null)
			{
				// わざわざ生成したオブジェクトに親を割り当たるのはアニメーションをコントロールするために事前に生成した空のオブジェクトを手前に表示する事になるため
				// 即座にこれが表示されないためわざわざ複製先を制御下に入れているのです
				GameObject addObj = new GameObject();
				addObj.transform.parent = Anchor.transform;
				addObj.transform.localPosition = Vector3.zero;
				addObj.transform.localScale = Vector3.one;
				addObj.layer = Anchor.layer;

				// The displayed copy is made from the factory object and placed under addObj on
				// the anchor's layer.
				GameObject addobj1 = (GameObject)GameObject.Instantiate(obj1);
				addobj1.transform.parent = addObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;


				ala.Add(addObj);
				// Only the copy is kept, under addObj, which is tracked in ala; the factory's
				// object is destroyed.
				GameObject.Destroy(obj1); obj1 = null;
			}
		}

		Finish();
	}

	// 演出の開始
	private void SetGlowEffectOn(int NextMoney = 0, int NowMoney = 0, int Level = 0, int MaxLevel = 0, float Parcent = 0.0f, bool ButtonDown = false)
	{
		// Forwards the update values to SetGlowEffect with Active set to true.
		SetGlowEffect(true, NextMoney, NowMoney, Level, MaxLevel, Parcent, ButtonDown);
	}

	// 演出の終了
	private void SetGlowEffectOff()
	{
		// The other arguments keep their defaults, which are not read when Active is false.
		SetGlowEffect(false);
	}

	// 演出
	private void SetGlowEffect(bool Active = false, int NextMoney = 0, int NowMoney = 0, int Level = 0, int MaxLevel = 0, float Parcent = 0.0f, bool ButtonDown = false)
	{
		if (GlowEffectModelList != null)
		{
			for (int a = 0; a < GlowEffectModelList.Count; a++)
			{
				if (Active)
				{
					// Panels hidden by an earlier end call are shown again before their texts are
					// rewritten.
					if (!GlowEffectModelList[a].gameObject.activeInHierarchy) GlowEffectModelList[a].gameObject.SetActive(true);
					for (int b = 0; b < GlowEffectModelList[a].NextMoneyText.Length; b++)
					{
						GlowEffectModelList[a].NextMoneyText[b].text = NextMoney.ToString();
					}
					for (int c = 0; c < GlowEffectModelList[a].NowMoneyText.Length; c++)
					{
						GlowEffectModelList[a].NowMoneyText[c].text = NowMoney.ToString();
					}
					GlowEffectModelList[a].LevelText.text = Level.ToString() + "/" + MaxLevel.ToString();
					// Basis is one percent of MaxBarX, so the bar width is Basis times Parcent:
					// MaxBarX 200 and Parcent 50 give 100, and Parcent 100 gives the full 200.
					float Basis = GlowEffectModelList[a].MaxBarX / 100.0f;
					float Set = GlowEffectModelList[a].MinBarX / Basis;
					Vector2 v = GlowEffectModelList[a].Bar.dimensions;
					v.x = Basis * Parcent;
					GlowEffectModelList[a].Bar.dimensions = v;

					// The trail is played inside the loop, so it starts once per glow model on
					// each update that has ButtonDown set.
					if (ButtonDown) GlowEffectController.TrailPlay();
				}
				else
				{
					// An end call hides every glow panel.
					GlowEffectModelList[a].gameObject.SetActive(false);
				}
			}
		}
	}

	// 光演出開始
	private void SetGlowUpEffect(int ATK, int Rec, int HP)
	{
		GlowEffectController.GlowUpPlay(ATK, Rec, HP);
	}

	// エフェクト生成
	public void SetCreateEffect(int Attribute, GameObject Anchor, bool GraphicReflesh)
	{
		CoroutineObject.StartCoroutine(CreateEffect(Attribute, Anchor, GraphicReflesh, () => { }));
	}

	// エフェクト生成
	private IEnumerator CreateEffect(int Attribute, GameObject Anchor, bool GraphicReflesh, Handler Finish)
	{
		if (GraphicReflesh)
		{
			// The factory returns the element effect without a wait; a null result leaves the
			// anchor empty.
			GameObject obj = AbstractManager<HomeEffectFactory>.GetInstance().CreateElementEffect(Attribute);
			if (obj != null)
			{
				// わざわざ生成したオブジェクトに親を割り当たるのはアニメーションをコントロールするために事前に生成した空のオブジェクトを手前に表示する事になるため
				// 即座にこれが表示されないためわざわざ複製先を制御下に入れているのです
				GameObject addObj = new GameObject();
				addObj.transform.parent = Anchor.transform;
				addObj.transform.localPosition = Vector3.zero;
				addObj.transform.localScale = Vector3.one;
				addObj.layer = Anchor.layer;

				GameObject addobj1 = (GameObject)GameObject.Instantiate(obj);
				addobj1.transform.parent = addObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;


				ala.Add(addObj);
				// Only the copy under addObj remains; the factory's object is destroyed.
				GameObject.Destroy(obj); obj = null;
			}
		}

		// One frame is yielded before the callback, even when nothing was built.
		yield return 0;
		Finish();
	}

	// スキルの背景表示の表示
	private void SetShowSkillTab(HomeUnit1ViewModel ViewModel)
	{
		// 情報
		SkillTabStructure[] Tabs = new SkillTabStructure[]
		{
			ViewModel.UnitLeaderSkill,
			ViewModel.ActiveSkill,
			ViewModel.BombSkill,
		};

		// 情報を適応する
		for (int type = 0; type < 3; type++)
		{
			// A panel may lack any of the tabs; missing tabs and missing parts are skipped.
			if (Tabs[type] == null) continue;
			// Positions 0, 1 and 2 are leader, active and bomb; a tab is active when the manager's
			// tab type cast to int equals its position, so a value of 1 shows only the active
			// skill tab.
			bool Active = ((int)AbstractManager<UnitViewManager>.GetInstance().NowSkillTabType == type);
			if (Tabs[type].ObjectRoot != null) Tabs[type].ObjectRoot.SetActive(Active);
			if (Tabs[type].ButtonOn != null) Tabs[type].ButtonOn.SetActive(Active);
			if (Tabs[type].ButtonOff != null) Tabs[type].ButtonOff.SetActive(!Active);
		}
	}
}
