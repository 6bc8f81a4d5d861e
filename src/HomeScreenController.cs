/*
 * Builds the home UI, swaps background models, runs screen changes as coroutines and keeps the
 * player status bar current. HomeScreenCreate loads the UI model, wraps the bottom buttons and
 * subscribes to the inner-screen manager's events, so it must finish before anything that reads
 * UIModel. Screen changes come from ChengeHomeScreen or a bottom-button press and both end in
 * ChegeHomeTypeCoroutine. HomeUpdateFlg gates them so only one change runs at a time. A Home
 * change places the Yorihime model under HomeMainModel, so LoadBG(Home) must have completed first.
 * DestroyEvent undoes the wiring made at creation.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// モデルコントローラー。
/// </summary>
public class HomeScreenController : MonoBehaviour
{
	/// <summary>
	/// モデル情報格納オブジェクト（予めシーンに配置しておくダミーオブジェクト）
	/// </summary>
	public GameObject HomeScreenAnchor;

	/// <summary>
	/// Handle of the thumbnail build in progress. A non-null value makes new requests wait, and
	/// CreateObject_ThumbNail clears it when it ends.
	/// </summary>
	private Coroutine CreateCoroutineData;
	/// <summary>
	/// Set to true at the end of every thumbnail build. StartCreateObject_ThumbNail reads it to
	/// tell whether the build ended inside StartCoroutine.
	/// </summary>
	private bool CreateCoroutineEnd;
	/// <summary>
	/// Container of the last thumbnail built. PlayerStatusViewUpdate destroys it before it requests
	/// a new one.
	/// </summary>
	private GameObject ThumbnailObject;

	private GameObject HomeUIScreen;
	private HomeUIScreenModel UIModel;
	private HomePlayerStatusModel PlayerStatusModel;

	private HomeMainHomeModel HomeMainModel;
	private HomeMainQuestModel HomeMainQuestModel;

	/// <summary>
	/// Created on each change to the Home screen and destroyed by ObjectDelete at the start of the
	/// next full change.
	/// </summary>
	private GameObject YORIHIMEObject;
	private GameObject ShipObject;
	private Animator HomeYORIHIMEAnimator;
	private YORIHIMEInfoModel YorihimeInfo;
	private YORIHIMEModel HomeYORIHIMEModel;

	/// <summary>
	/// UIの下部ボタンのアニメーションフレームを取得
	/// </summary>
	public List<HomeUITransitionModelEX> TransitionModelList;
	/// <summary>
	/// Invoked for Quest with state -1 and by DungeonStart, so it must be assigned before either of
	/// those can run.
	/// </summary>
	public Handler StartStage;
	public Handler BackToTitleHandler;

	/// <summary>
	/// 更新許可フラグ
	/// </summary>
	private bool HomeUpdateFlg;

	/// <summary>
	/// 許可フラグ取得用
	/// </summary>
	/// <value>The get home update flg.</value>
	public bool GetHomeUpdateFlg {
		get {
			return HomeUpdateFlg;
		}
	}

	/// <summary>
	/// HomeUpFlgの変更
	/// </summary>
	/// <param name="flg">If set to <c>true</c> Flg.</param>
	public void SetHomeUpdateFlg (bool flg)
	{
		HomeUpdateFlg = flg;
	}

	/// <summary>
	/// 現在のActionタイプの取得・変更
	/// </summary>
	/// <value>The type of the now.</value>
	public HomeFactory.HomeScreenType NowType {
		// ChengeHomeScreen sets this before its coroutine starts. Inside the coroutine it becomes
		// the target type and then each added screen's type in turn. The coroutine's skip checks
		// compare against it.
		get;
		set;
	}

	/// <summary>
	/// 現在のActionStateIDの取得・変更
	/// </summary>
	/// <value>The now state I.</value>
	public int NowStateID {
		get;
		set;
	}

	/// <summary>
	/// Background instance currently shown. NowLoadType holds the int value of the type it was
	/// loaded for, or -1 when nothing is loaded.
	/// </summary>
	private GameObject NowBGModel;
	private int NowLoadType;

	private HomeScreenModel NowBGScreenModel;

	public HomeScreenModel GetNowScreenModel ()
	{
		return NowBGScreenModel;
	}

	/// <summary>
	/// Reuses the current background when the same type is asked for and calls Finish at once.
	/// Otherwise it destroys the old one and loads the new one. Example: with Home loaded,
	/// LoadBG(Home) calls Finish straight away, while LoadBG(Quest) first runs DestroyBG and then
	/// starts the load.
	/// </summary>
	public void LoadBG (HomeFactory.HomeScreenType type, Handler Finish)
	{
		if (NowBGModel == null || NowLoadType != (int)type) {
			if (NowBGModel != null) {
				DestroyBG ();
			}
			// Recorded before the load finishes, while NowBGModel is still null.
			NowLoadType = (int)type;

			StartCoroutine (LoadBGCoroutine (type, Finish));
		} else {
			Finish ();
		}
	}

	/// <summary>
	/// Polls one frame at a time until the factory's callback has delivered the object.
	/// </summary>
	private IEnumerator LoadBGCoroutine (HomeFactory.HomeScreenType type, Handler Finish)
	{
		bool loop = true;
		GameObject obj = null;

		//Type_Homeモデルの生成
		AbstractManager<HomeBGFactory>.GetInstance ().CreateBGScreen (type, delegate(GameObject o) {
			obj = o;
			loop = false;
		});

		while (loop) {
			yield return 0;
		}

		// When the factory returns null, nothing is stored but Finish still runs, so callers must
		// cope with having no background.
		if (obj != null) {
			/*
			 * モデル情報の取得
			 */
			NowBGModel = obj;
			NowBGScreenModel = obj.GetComponent<HomeScreenModel> ();
			// Parents under UIModel, which only exists after HomeScreenCreate has completed.
			NowBGModel.transform.parent = UIModel.HomeScreenRootAnchor.transform;

			NowBGModel.transform.localPosition = Vector3.zero;
			NowBGModel.transform.localScale = Vector3.one;

			// Only the Home type caches HomeMainHomeModel. A later change to Home needs its anchor
			// to place the Yorihime model.
			if (type == HomeFactory.HomeScreenType.Home) {
				HomeMainModel = NowBGModel.GetComponent<HomeMainHomeModel> ();

			} else if (type == HomeFactory.HomeScreenType.Quest) {



			}
		}

		Finish ();
	}


	public void DestroyBG ()
	{
		// Reset even when there is no model, so the next LoadBG always loads.
		NowLoadType = -1;
		if (NowBGModel != null) {
			NowBGScreenModel = null;
			Destroy (NowBGModel);
			NowBGModel = null;

			if (HomeMainModel != null) {
				HomeMainModel = null;
			}
			if (HomeMainQuestModel != null) {
				HomeMainQuestModel = null;
			}

			//ここで不必要なリソースとガベコレをしておく
			Resources.UnloadUnusedAssets ();
			System.GC.Collect ();
		}
	}

	public void OnDestroy ()
	{
		DestroyBG ();
	}

	/// <summary>
	/// アクションカメラを取得
	/// </summary>
	/// <returns>The action camera.</returns>
	public Camera GetActionCamera ()
	{
		// This and the other camera getters read UIModel, which is null before HomeScreenCreate
		// completes and after DestroyEvent.
		return UIModel.HomeActionCamera;
	}

	/// <summary>
	/// 基本カメラを取得
	/// </summary>
	/// <returns>The base camera.</returns>
	public Camera GetBaseCamera ()
	{
		return UIModel.HomeBaseCamera;
	}

	/// <summary>
	/// UI用カメラを取得
	/// </summary>
	/// <returns>The over camera.</returns>
	public Camera GetOverCamera ()
	{
		return UIModel.HomeOverCamera;
	}

	/// <summary>
	/// UI用カメラ2を取得
	/// </summary>
	/// <returns>The over2 camera.</returns>
	public Camera GetOver2Camera ()
	{
		return UIModel.HomeOver2Camera;
	}

	/// <summary>
	/// 背景用カメラ2を取得
	/// </summary>
	/// <returns>The base2 camera.</returns>
	public Camera GetBase2Camera ()
	{
		return UIModel.HomeBase2Camera;
	}

	/// <summary>
	/// True once stamina has reached its maximum and the stamina timer root is hidden. Update then
	/// only watches for stamina to drop again.
	/// </summary>
	private bool GaugeMax = false;

	/// <summary>
	/// Runs every frame. Below maximum it refreshes the timer text, the stamina text and the gauge,
	/// and hides the root when the maximum is reached. At maximum it shows the root again as soon
	/// as stamina falls below it. Example: 45 + 5 recovered = 50 of 50 gives a ratio of 1.0, sets
	/// GaugeMax and hides the root.
	/// </summary>
	void Update ()
	{
		if (!GaugeMax) {
			if (PlayerStatusModel != null) {
				int ExpHour = AbstractManager<PlayerInfoManager>.GetInstance ().NowTimeLeft_Min;
				int ExpMin = AbstractManager<PlayerInfoManager>.GetInstance ().NowTimeLeft_Second;

				// The second value is padded to two digits. Example: 4 and 7 give "4:07".
				SetTextMeshs (PlayerStatusModel.StaminaTime, ExpHour.ToString () + ":" + string.Format ("{0:00}", ExpMin));

				// Displayed stamina is the stored value plus the recovered amount.
				int MyStamina = AbstractManager<PlayerInfoManager>.GetInstance ().MyStamina + AbstractManager<PlayerInfoManager>.GetInstance ().RecoverStamina;
				int MaxStamina = AbstractManager<PlayerInfoManager>.GetInstance ().MaxStamina;

				SetTextMeshs (PlayerStatusModel.Stamina, MyStamina.ToString () + "/" + MaxStamina.ToString ());

				float par = MyStamina / (float)MaxStamina;

				// Recovery can push stamina above the maximum. Clamping keeps the gauge from
				// growing past MaxSize.
				if (par > 1.0f) {
					par = 1.0f;
				}

				SetGaugeModel (par, PlayerStatusModel.StaminaGauge);

				if (MyStamina >= MaxStamina) {
					GaugeMax = true;
					PlayerStatusModel.StaminaRoot.SetActive (false);
				}
			}
		} else {
			// GaugeMax only becomes true in the branch where PlayerStatusModel is non-null, so it
			// is set here.
			int MyStamina = AbstractManager<PlayerInfoManager>.GetInstance ().MyStamina + AbstractManager<PlayerInfoManager>.GetInstance ().RecoverStamina;
			int MaxStamina = AbstractManager<PlayerInfoManager>.GetInstance ().MaxStamina;

			if (MyStamina < MaxStamina) {
				GaugeMax = false;
				PlayerStatusModel.StaminaRoot.SetActive (true);
			}
		}
	}

	/// <summary>
	/// プレイヤーステータスの更新
	/// </summary>
	public void PlayerStatusViewUpdate (Handler Finish)
	{
		// Writes every status field, then requests a new thumbnail and sets the two button badges.
		// Finish is handed to the thumbnail build. When that build ends without yielding, Finish
		// runs before the badges below are updated.
		int PlayerMoney = AbstractManager<PlayerInfoManager>.GetInstance ().MyMoney;
		SetTextMeshs (PlayerStatusModel.Money, PlayerMoney.ToString ());

		int MyFriendPoint = AbstractManager<PlayerInfoManager>.GetInstance ().MyFriendPoint;
		SetTextMeshs (PlayerStatusModel.FriendPoint, MyFriendPoint.ToString ());

		int MyExtraPoint = AbstractManager<PlayerInfoManager>.GetInstance ().MyExtraPoint;
		SetTextMeshs (PlayerStatusModel.ExtraPoint, MyExtraPoint.ToString ());

		int MyStamina = AbstractManager<PlayerInfoManager>.GetInstance ().MyStamina + AbstractManager<PlayerInfoManager>.GetInstance ().RecoverStamina;
		int MaxStamina = AbstractManager<PlayerInfoManager>.GetInstance ().MaxStamina;

		SetTextMeshs (PlayerStatusModel.Stamina, MyStamina.ToString () + "/" + MaxStamina.ToString ());

		float par = MyStamina / (float)MaxStamina;

		if (par > 1.0f) {
			par = 1.0f;
		}

		SetGaugeModel (par, PlayerStatusModel.StaminaGauge);

		// The stone count shown is the sum of both stone balances.
		int PlayerStone = AbstractManager<PlayerInfoManager>.GetInstance ().MyStone_Toll + AbstractManager<PlayerInfoManager>.GetInstance ().MyStone_Free;
		SetTextMeshs (PlayerStatusModel.Stone, PlayerStone.ToString ());

		int MyRank = AbstractManager<PlayerInfoManager>.GetInstance ().MyRank;
		SetTextMeshs (PlayerStatusModel.Rank, MyRank.ToString ());


		//EXPテーブル分割用
		int MyExp = AbstractManager<PlayerInfoManager>.GetInstance ().MyExp;
		int ExpAll = AbstractManager<PlayerInfoManager>.GetInstance ().GetAllPlayerEXP (MyRank);
		int NextExp = AbstractManager<PlayerInfoManager>.GetInstance ().GetNextPlayerEXP (MyRank);

		// The rank's progress is MyExp minus ExpAll. Example: MyExp 1250, ExpAll 1000 and NextExp
		// 400 give a progress of 250, a remaining 150 and a gauge of 0.625.
		int NextRemainEXP = NextExp - (MyExp - ExpAll);

		// A NextExp of zero shows an empty label and a full gauge, which also avoids dividing by
		// zero.
		if (NextExp == 0) {
			SetTextMeshs (PlayerStatusModel.Exp, string.Empty);
			SetGaugeModel (1.0f, PlayerStatusModel.ExpGauge);
		} else {
			SetTextMeshs (PlayerStatusModel.Exp, "あと" + NextRemainEXP.ToString ());
			SetGaugeModel ((MyExp - ExpAll) / (float)NextExp, PlayerStatusModel.ExpGauge);
		}

		string UserName = AbstractManager<PlayerInfoManager>.GetInstance ().MyUserName;
		SetTextMeshs (PlayerStatusModel.UserName, UserName);

		// The previous container is removed before the replacement is built, so only one stays
		// under the anchor.
		if (ThumbnailObject != null) {
			Destroy (ThumbnailObject);
		}

		int ID = AbstractManager<PlayerInfoManager>.GetInstance ().MyHelperMonsterBoxID_Main;
		BoxMonsterStatusInfo TestData = AbstractManager<BoxManager>.GetInstance ().GetBoxInfoForID (ID);

		SetCreateObject (TestData, PlayerStatusModel.MonsterIconAnchor, true, Finish);

		//本日のイベント存在
		bool EventDay = false;
		//フレ申請存在
		bool FriendFlg = false;

		// The event badge lights when there is any trial event or, failing that, any unreceived
		// mail. Mail is only queried when the trial count is zero.
		int result = AbstractManager<TrialManager>.GetInstance ().GetTrialEventCount ();

		if (result > 0) {
			EventDay = true;
		}

		if (!EventDay) {
			int ResultMail = AbstractManager<MailManager>.GetInstance ().MailNoReceiveCount ();
			if (ResultMail > 0) {
				EventDay = true;
			}
		}

		int ResultFriend = AbstractManager<FriendHelperManager>.GetInstance ().FriendFiledCount ();

		if (ResultFriend > 0) {
			FriendFlg = true;
		}

		// Indices 0 and 5 are used directly, so UIModel.Transition needs at least six entries.
		GameObject EventIcon = UIModel.Transition [0].ButtonEventIcon;
		GameObject FriendIcon = UIModel.Transition [5].ButtonEventIcon;

		EventIcon.SetActive (EventDay);
		FriendIcon.SetActive (FriendFlg);
	}

	/// <summary>
	/// サムネイル生成
	/// </summary>
	/// <param name="status">Status.</param>
	/// <param name="Anchors">Anchors.</param>
	/// <param name="GraphicReflesh">If set to <c>true</c> graphic reflesh.</param>
	/// <param name="Finish">Finish.</param>
	public void SetCreateObject (BoxMonsterStatusInfo status, GameObject Anchors, bool GraphicReflesh, Handler Finish)
	{
		// Keeps thumbnail builds one at a time. A request made while one is running is queued
		// behind it.
		if (CreateCoroutineData != null) {
			StartCoroutine (CreateObject_ThumbNail_Wait (status, Anchors, GraphicReflesh, Finish));
		} else {
			StartCreateObject_ThumbNail (status, Anchors, GraphicReflesh, Finish);
		}
	}

	/// <summary>
	/// Polls each frame until the running build clears its handle, then starts this one.
	/// </summary>
	private IEnumerator CreateObject_ThumbNail_Wait (BoxMonsterStatusInfo status, GameObject Anchors, bool GraphicReflesh, Handler Finish)
	{
		while (CreateCoroutineData != null) {
			yield return 0;
		}
		StartCreateObject_ThumbNail (status, Anchors, GraphicReflesh, Finish);
	}

	// A build that never waits ends inside StartCoroutine; its handle is then not stored, so later
	// requests do not wait on a build that has ended.
	private void StartCreateObject_ThumbNail (BoxMonsterStatusInfo status, GameObject Anchors, bool GraphicReflesh, Handler Finish)
	{
		// Cleared before the start so that afterwards it reflects only this build.
		CreateCoroutineEnd = false;
		Coroutine created = StartCoroutine (CreateObject_ThumbNail (status, Anchors, GraphicReflesh, Finish));
		if (!CreateCoroutineEnd) {
			CreateCoroutineData = created;
		}
	}

	/// <summary>
	/// Waits for the thumbnail and then for the player frame. The frame's wait ends on both its
	/// success and failure callbacks. It then assembles a container under Anchor. The handle is
	/// cleared and Finish runs on every path, including a null status.
	/// </summary>
	private IEnumerator CreateObject_ThumbNail (BoxMonsterStatusInfo status, GameObject Anchor, bool GraphicReflesh, Handler Finish)
	{
		if (status != null) {
			GameObject Thumb = null;
			GameObject ThumbDeco = null;

			bool loop = true;
			bool loop2 = false;

			// When GraphicReflesh is false or MonsterStatus is null, nothing is built, but the
			// cleanup below still runs.
			if (status.MonsterStatus != null && GraphicReflesh) {
				int ID = status.MonsterStatus.baseStatus.GraphicID;
				int Attribute = status.MonsterStatus.baseStatus.Attribute;

				AbstractManager<MonsterFactory>.GetInstance ().CreateThumbnail (ID, null, delegate(GameObject a) {
					Thumb = a;
					loop = false;
				});

				while (loop) {
					yield return 0;
				}

				loop2 = true;
				AbstractManager<MonsterFactory>.GetInstance ().CreatePlayerFrame (true, delegate(GameObject b) {
					ThumbDeco = b;
					loop2 = false;
				}, delegate {
					loop2 = false;
				});

				while (loop2) {
					yield return 0;
				}

				//新規オブジェクトを生成しよう
				if (Thumb != null) {

					// An empty container takes the anchor's layer so that the camera drawing the
					// anchor also draws the thumbnail.
					GameObject Obj = new GameObject ();
					Obj.transform.parent = Anchor.transform;
					Obj.transform.localPosition = Vector3.zero;
					Obj.transform.localScale = Vector3.one;
					Obj.layer = Anchor.layer;

					// Copies are placed in the scene. The objects returned by the factory are
					// destroyed once the copies are set up.
					GameObject ThumbObj = Instantiate (Thumb);
					ThumbObj.transform.parent = Obj.transform;
					ThumbObj.transform.localPosition = Vector3.zero;
					ThumbObj.transform.localScale = Vector3.one;
					ThumbObj.layer = Anchor.layer;

					if (ThumbDeco != null) {
						GameObject DecoObj = Instantiate (ThumbDeco);
						DecoObj.transform.parent = Obj.transform;
						DecoObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
						DecoObj.transform.localScale = Vector3.one;
						DecoObj.ChangeLayer (Anchor.layer);

						PlayerUnitAttackFrameModel model = DecoObj.GetComponent<PlayerUnitAttackFrameModel> ();
						// Attribute indexes both sprite-name arrays, so it must be within their
						// bounds.
						model.UnitDecoSprite.GetComponent<tk2dSprite> ().SetSprite (model.UnitDecoSpriteNames [Attribute]);
						model.UnitFrameSprite.GetComponent<tk2dSprite> ().SetSprite (model.UnitFrameSpriteNames [Attribute]);

						// Moving the thumbnail into the frame's MonsterAnchor puts it inside the
						// frame rather than beside it.
						ThumbObj.transform.parent = model.MonsterAnchor.transform;
						ThumbObj.transform.localPosition = Vector3.zero;
						ThumbObj.transform.localScale = Vector3.one;

						//ボタンを無効にしておく
						DecoObj.GetComponent<tk2dButton> ().enabled = false;
						// With the button and collider off, the frame placed in the status bar
						// does not react to taps.
						DecoObj.GetComponent<BoxCollider> ().enabled = false;
					}

					ThumbnailObject = Obj;

					Destroy (Thumb);
					if (ThumbDeco != null) {
						Destroy (ThumbDeco);
					}

				} else if (ThumbDeco != null) {
					// A frame that arrived without a thumbnail is discarded, and no container is
					// made.
					Destroy (ThumbDeco);
				}
			}
		}

		// Clearing the handle releases any request waiting in CreateObject_ThumbNail_Wait.
		CreateCoroutineData = null;
		CreateCoroutineEnd = true;

		Finish ();
	}

	/// <summary>
	/// ゲージの更新
	/// </summary>
	/// <param name="GaugeParcent">Gauge parcent.</param>
	/// <param name="model">Model.</param>
	private void SetGaugeModel (float GaugeParcent, GaugeModel model)
	{
		// The width is interpolated linearly between MinSize and MaxSize. Example: Min 10, Max 110
		// and a ratio of 0.5 give 60. Nothing is clamped here, so callers keep the ratio within 0
		// to 1.
		float Gaugeset = model.MaxSize - model.MinSize;
		Gaugeset *= GaugeParcent;
		Gaugeset += model.MinSize;

		Vector2 vect = model.Gauge.dimensions;
		vect.x = Gaugeset;
		model.Gauge.dimensions = vect;
	}

	/// <summary>
	/// テキストオブジェクトの一括編集（色情報は１番目のものに依存）
	/// </summary>
	/// <param name="texts">Texts.</param>
	/// <param name="text">Text.</param>
	private void SetTextMeshs (tk2dTextMesh[] texts, string text)
	{
		// Every mesh in the array gets the same string, and an empty array changes nothing.
		for (int i = 0; i < texts.Length; i++) {
			texts [i].text = text;
		}
	}

	/// <summary>
	/// ホーム画面の生成
	/// </summary>
	/// <param name="Finish">Finish.</param>
	public void HomeScreenCreate (Handler Finish)
	{
		// A fresh list is filled by HomeScreenCreateCoroutine with one wrapper per bottom button.
		TransitionModelList = new List<HomeUITransitionModelEX> ();

		// Changes are allowed from this point on, even though the UI model is still loading.
		HomeUpdateFlg = true;
		StartCoroutine (HomeScreenCreateCoroutine (delegate {
			Finish ();
		}));
	}

	/// <summary>
	/// ホーム画面を状態変更
	/// </summary>
	/// <param name="type">Type.</param>
	public void ChengeHomeScreen (HomeFactory.HomeScreenType type, int StateID, Handler Finish, bool Connect = true)
	{
		// A request made while another change is running is dropped, and its Finish is never
		// called.
		if (!HomeUpdateFlg) {
			return;
		}

		HomeUpdateFlg = false; //タイプ変更中

		// Because these are set before the coroutine runs, its skip checks compare against the
		// target itself. Init being true still forces the full rebuild.
		NowType = type;
		NowStateID = StateID;

		// Runs without a fade and with Init set, and passes the caller's Connect flag through.
		ChegeHomeType (NowType, NowStateID, null, null, delegate {
			HomeUpdateFlg = true; //タイプ変更完了
			Finish ();
		}, false, true, Connect);
	}

	/// <summary>
	/// UIモデルの取得
	/// </summary>
	/// <returns>The user interface screen model.</returns>
	public HomeUIScreenModel GetUIScreenModel ()
	{
		return UIModel;
	}

	/// <summary>
	/// 下部バーの表示状態を切り替える
	/// </summary>
	public void SetUnderBarActive (bool active)
	{
		UIModel.TranslationUnderBar.SetActive (active);
	}

	/// <summary>
	/// ステータスバーの表示状態を切り替える
	/// </summary>
	public void SetStatusBarActive (bool active)
	{
		UIModel.PlayerStatusInfoBar.SetActive (active);
	}

	/// <summary>
	/// ホーム画面コルーチン
	/// </summary>
	/// <returns>The screen create coroutine.</returns>
	/// <param name="Finish">Finish.</param>
	private IEnumerator HomeScreenCreateCoroutine (Handler Finish)
	{
		// Waits for the factory to deliver the UI object, then caches its models, configures the
		// managers, parents the UI and wires the buttons and events.
		bool loop = true;

		//Type_Homeモデルの生成
		AbstractManager<HomeFactory>.GetInstance ().CreateModel (HomeFactory.ModelType.Home, delegate(GameObject a) {
			HomeUIScreen = a;
			loop = false;
		});

		while (loop) {
			yield return 0;
		}

		/*
		 * モデル情報の取得
		 */
		UIModel = HomeUIScreen.GetComponent<HomeUIScreenModel> ();
		PlayerStatusModel = UIModel.PlayerStatusInfoBar.GetComponent<HomePlayerStatusModel> ();

		/*
		 * 各マネージャーモデルの設定
		 */
		AbstractManager<HomeSwipeManager>.GetInstance ().InitSwipeCollider (UIModel.ScreenCollider, UIModel.HomeBaseCamera);
		AbstractManager<HomeInnerScreenManager>.GetInstance ().SetThroughBG (UIModel.ThroughBG);
		AbstractManager<HomeInnerScreenManager>.GetInstance ().SetScreenModel (this);

		/*
		 * 親オブジェクトへアタッチ
		 */
		HomeUIScreen.transform.parent = HomeScreenAnchor.transform;

		/*
		 * 下部ボタンのゲームオブジェクトで初期化
		 */
		for (int i = 0; i < UIModel.Transition.Length; i++) {
			// Wrapper i corresponds to UIModel.Transition[i]. DestroyEvent unsubscribes the same
			// handlers.
			TransitionModelList.Add (new HomeUITransitionModelEX (UIModel.Transition [i]));
			TransitionModelList [i].ButtonDown += ButtonDownEvent;
		}

		//イベント登録
		AbstractManager<HomeInnerScreenManager>.GetInstance ().Event.HomeBaseTransEvent += ChengeHomeScreen;
		AbstractManager<HomeInnerScreenManager>.GetInstance ().Event.YorihimeTouchEvent += YorihiemTouchEvent;
		AbstractManager<HomeInnerScreenManager>.GetInstance ().Event.DungeonStartEvent += DungeonStart;
		AbstractManager<HomeInnerScreenManager>.GetInstance ().Event.BackToTitleEvent += BackToTitleEvent;

		Finish ();
	}

	/// <summary>
	/// ホーム画面スタート
	/// </summary>
	public void HomeScreenStart ()
	{
		HomeUpdateFlg = true;
	}

	/*
	 * ホーム項目遷移処理
	 */

	/// <summary>
	/// ホーム状態変更
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="State">State.</param>
	/// <param name="Finish">Finish.</param>
	private void ChegeHomeType (HomeFactory.HomeScreenType type, int State, HomeFactory.HomeScreenType[] AddTypes, int[] AddState, Handler Finish, bool FadeINOUT = false, bool Init = false, bool Connect = true)
	{
		StartCoroutine (ChegeHomeTypeCoroutine (type, State, AddTypes, AddState, Finish, FadeINOUT, Init, Connect));
	}

	/// <summary>
	/// Closes the top screen, runs the close-time connection check, then either rebuilds for a
	/// model-backed state (0 or above) or handles the special state -1. It waits one frame and
	/// calls Finish on every path.
	/// </summary>
	private IEnumerator ChegeHomeTypeCoroutine (
		                    HomeFactory.HomeScreenType type, int State,
		                    HomeFactory.HomeScreenType[] AddTypes, int[] AddState,
		                    Handler Finish, bool FadeINOUT = false,
		                    bool Init = false, bool Connect = true)
	{
		/*
		 * 遷移先が現在の画面と同じかつ遷移先のステートと遷移先ステートが同じ場合は何もしない。
		 */
		if (type == NowType && AddTypes != null && AddState != null && AddTypes.Length > 0 && AddTypes [AddTypes.Length - 1] == NowType && AddState [AddState.Length - 1] == NowStateID) {
			Finish ();
			yield break;
		}

		/*
		 * 最上部画面を閉じる(チュートリアルフラグは最上部画面を見て処理する)
		 */
		bool loop = true;
		bool error = false;

		// The failure callback sets error, which skips all building of the target but still
		// reaches Finish.
		AbstractManager<HomeInnerScreenManager>.GetInstance ().NowScreenCloseAction (
			delegate {
				loop = false;
			}, delegate {
				loop = false;
				error = true;
			});

		while (loop) {
			yield return 0;
		}

		if (Connect) {

			/*
			 * チュートリアル終了（する用にする）
			 */

			int StateID = AbstractManager<HomeInnerScreenManager>.GetInstance ().GetStateID ();
			HomeFactory.HomeScreenType ScreenType = AbstractManager<HomeInnerScreenManager>.GetInstance ().GetScreenType ();

			//表示中のスクリーンがない(ホーム)時点で無視
			if (StateID != -1 && ScreenType != HomeFactory.HomeScreenType.NULL) {
				loop = true;
				AbstractManager<HomeConnectManager>.GetInstance ().HomeConnectCheck_CloseWindow (
					true,
					ScreenType,
					StateID,
					delegate {
						loop = false;
					}, delegate(int result) {
						loop = false;
					});

				while (loop) {
					yield return 0;
				}
			}
		}

		if (!error) {
			/*
			 * ここから遷移先の画面を作成する。
			 */
			if (State >= 0) {
				//モデルが行う画面はここで遷移
				if (Init) {
					// Only the first change (Init) re-enables the base root.
					UIModel.HomeBaseRoot.SetActive (true);
				}

				/*
				 * フェードイン・アウト後、すべてのオープンされたウィンドウを閉じる(背景は残る)
				 * 遷移先のモデルの場合は、背景のみ付属している場合は(基本画面に移動し)付属画面のみ開く。
				 */
				bool NowSceneCheck = false;
				// True when the type or the state differs from the current one.
				if (type != NowType || State != NowStateID) {
					NowSceneCheck = true;
				}
				// Added windows alone are enough to take the rebuild path.
				bool ExistingAddWindow = false;
				if (AddTypes != null && AddState != null && AddTypes.Length > 0) {
					ExistingAddWindow = true;
				}

				/*
				 * リメイク（初期化はシーン遷移がある場合のみすべて開いているウィンドウを処理）
				 * 【特例】遷移移動なしで追加ポップアップを行う場合はすべてのウィンドウを閉じず、フェードインアウトの演出もなし。
				 */
				if (Init || NowSceneCheck || ExistingAddWindow) {

					bool FadeFlg = false;

					/*
					 *【特例】BGMについて
					 * ガチャシーンと基本シーンは現状音を切り替えておく
					 * その際はガチャ開始時、終了時にBGMを変更
					 */
					if (Init || NowSceneCheck) {
						// Gatya switches to the gacha BGM and any other type to the home BGM. Each
						// track is checked before it is started or stopped, so a track already
						// playing is not restarted.
						if (type == HomeFactory.HomeScreenType.Gatya) {
							if (AbstractManager<SoundManager>.GetInstance ().GetPlayingZSID (SoundManager.ZSID.BGM_HOME)) {
								AbstractManager<SoundManager>.GetInstance ().StopSoundZSID (SoundManager.ZSID.BGM_HOME, 0);
							}

							if (!AbstractManager<SoundManager>.GetInstance ().GetPlayingZSID (SoundManager.ZSID.BGM_GACHA)) {
								AbstractManager<SoundManager>.GetInstance ().PlaySoundZSID (SoundManager.ZSID.BGM_GACHA, 0);
							}

						} else {
							if (AbstractManager<SoundManager>.GetInstance ().GetPlayingZSID (SoundManager.ZSID.BGM_GACHA)) {
								AbstractManager<SoundManager>.GetInstance ().StopSoundZSID (SoundManager.ZSID.BGM_GACHA, 0);
							}

							if (!AbstractManager<SoundManager>.GetInstance ().GetPlayingZSID (SoundManager.ZSID.BGM_HOME)) {
								AbstractManager<SoundManager>.GetInstance ().PlaySoundZSID (SoundManager.ZSID.BGM_HOME, 0);
							}
						}

						//最初からプレイする処理以外はSE再生（切ない音が煩わしいので最初だけ無し）
						if (!Init) {
							// The transition sound is skipped on the first change.
							AbstractManager<SoundManager>.GetInstance ().PlaySound ("SE_ZIP_0003", 0);
						}

						loop = true;
						bool ConnectLoop = false;
						bool OpenLoop = true;

						//指定がある場合はフェードアウトを行う。
						if (FadeINOUT) {
							// Only button presses request the fade. ChengeHomeScreen passes false.
							FadeFlg = true;
							AbstractManager<FadeManager>.GetInstance ().StartFadeOut (Color.black, FadeManager.FadeSpeed.Fast, delegate {
								FadeFlg = false;
							});

							while (FadeFlg) {
								yield return 0;
							}
						}

						//余裕があるならフェードアウトしているようなので終了完了後に下層オブジェクトはすべて消しておいて下さい。
						ObjectDelete ();

						// Every open inner screen is closed before the target's prefabs are
						// loaded.
						loop = true;

						AbstractManager<HomeInnerScreenManager>.GetInstance ().CloseAllScreen (delegate {
							loop = false;
						});

						while (loop) {
							yield return 0;
						}

						//ローディングメッセージを開いておく
						AbstractManager<DialogMessageManager>.GetInstance ().Message_Loading ();

						loop = true;
						// Waits for the target type's prefabs while the loading message is shown.
						AbstractManager<HomeFactory>.GetInstance ().PrefabLoad (type, delegate {
							loop = false;
						});

						while (loop) {
							yield return 0;
						}

						AbstractManager<SimpleWindowManager>.GetInstance ().SimpleWindowClose ();

						//遷移時の通信チェック
						if (Connect) {
							ConnectLoop = true;
							// On the button path NowType and NowStateID still hold the source
							// screen here. On the ChengeHomeScreen path they already hold the
							// target.
							AbstractManager<HomeConnectManager>.GetInstance ().HomeConnectCheck (true, NowType, NowStateID, type, State, null, delegate {
								ConnectLoop = false;
							});

							while (ConnectLoop) {
								yield return 0;
							}
						}

						//不要になったモデルとリソースの破棄
						AbstractManager<MonsterFactory>.GetInstance ().PlaneDestroy ();
						// Models and banners from the previous screen are released before the base
						// window opens.
						AbstractManager<MonsterFactory>.GetInstance ().BodyDestroy ();
						AbstractManager<MonsterFactory>.GetInstance ().CardDestroy ();
						AbstractManager<BannerFactory>.GetInstance ().Clear ();
						Resources.UnloadUnusedAssets ();

						//基本画面を開く
						AbstractManager<HomeInnerScreenManager>.GetInstance ().BaseWindowOpen (type, State, delegate {
							// OpenLoop is only cleared by the base window's callback.
							OpenLoop = false;
						});

						while (OpenLoop) {
							yield return 0;
						}

						yield return 0;

						//ホーム画面の場合は寄姫モデルを生成
						if (type == HomeFactory.HomeScreenType.Home) {
							loop = true;
							// Uses HomeMainModel's anchor, which is set only after LoadBG(Home)
							// has completed.
							AbstractManager<PlayerModelFactory>.GetInstance ().CreatePlayerModel (PlayerModelFactory.PlayerModelType.YORIHIME, delegate(GameObject o) {
								YORIHIMEObject = o;
								YorihimeInfo = YORIHIMEObject.GetComponent<YORIHIMEInfoModel> ();
								YORIHIMEObject.transform.parent = HomeMainModel.YoriHimeModelAnchor.transform;
								YORIHIMEObject.transform.localPosition = Vector3.zero;
								YORIHIMEObject.transform.localScale = Vector3.one;
								YORIHIMEObject.transform.localRotation = Quaternion.Euler (Vector3.zero);

								// Both the body and the optional rod animator get the home-entry
								// trigger.
								YorihimeInfo.YorihimeAnima.SetTrigger (YorihimeInfo.YorihimeModel.AnimationTriggerName [YorihimeInfo.YorihimeModel.HomeInitTriggerNum]);

								if (YorihimeInfo.RodAnima != null) {
									YorihimeInfo.RodAnima.SetTrigger (YorihimeInfo.YorihimeModel.AnimationTriggerName [YorihimeInfo.YorihimeModel.HomeInitTriggerNum]);
								}

								loop = false;
							});

							while (loop) {
								yield return 0;
							}
						}
					}

					//下記チュートリアルの為にBaseWindowの種類を先に変更させます
					NowType = type;
					NowStateID = State;

					/*
					 * 追加でスクリーンを開く指示がある場合は、ここでスクリーン追加を行う。
					 */
					if (AddTypes != null && AddState != null) {
						// Added screens open one after another. Each waits for its callback,
						// becomes the current type and state, and then waits for the inner
						// manager's update flag. AddState must be at least as long as AddTypes.
						for (int i = 0; i < AddTypes.Length; i++) {
							loop = true;
							AbstractManager<HomeInnerScreenManager>.GetInstance ().Event.HomeInnerTransEvent (null, AddTypes [i], AddState [i], -1, null, true, delegate {
								loop = false;
							});

							while (loop) {
								yield return 0;
							}

							NowType = AddTypes [i];
							NowStateID = AddState [i];

							while (!AbstractManager<HomeInnerScreenManager>.GetInstance ().GetInnerUpdateFlg ()) {
								yield return 0;
							}
						}
					}

					// Fades back in only if a fade-out was done above.
					if (FadeINOUT) {
						FadeFlg = true;
						AbstractManager<FadeManager>.GetInstance ().StartFadeIn (Color.black, FadeManager.FadeSpeed.Normal, delegate {
							FadeFlg = false;
						});

						while (FadeFlg) {
							yield return 0;
						}
					}
				} else {
					/*
					 * ホームへ戻る
					 */
					AbstractManager<HomeInnerScreenManager>.GetInstance ().PopUpWindowCloseAll (delegate() {
					});
				}

			} else {
				//モデルが行わない画面
				switch (type) {
				// Negative states open no model screen. Home with -1 plays the touch reaction and
				// Quest with -1 starts the stage.
				case HomeFactory.HomeScreenType.Home:
					//ホーム画面
					if (State == -1) {
						loop = true;
						// The animation and sound start at once, and the coroutine then waits for
						// the trial callback. This needs YorihimeInfo, which exists only after a
						// Home change has created the model.
						AbstractManager<TrialManager>.GetInstance ().SetTrialLocalData (TrialManager.LocalTrialType.TouchCount, 1, delegate {
							loop = false;
						});

						YorihimeInfo.YorihimeAnima.SetTrigger (YorihimeInfo.YorihimeModel.AnimationTriggerName [YorihimeInfo.YorihimeModel.HomeTouchTriggerNum]);

						if (YorihimeInfo.RodAnima != null) {
							YorihimeInfo.RodAnima.SetTrigger (YorihimeInfo.YorihimeModel.AnimationTriggerName [YorihimeInfo.YorihimeModel.HomeTouchTriggerNum]);
						}

						AbstractManager<SoundManager>.GetInstance ().PlaySound ("SE_ZIP_0002", 0);

						while (loop) {
							yield return 0;
						}
					}
					break;
				case HomeFactory.HomeScreenType.Quest:

					if (State == -1) {
						StartStage ();
						AbstractManager<SoundManager>.GetInstance ().PlaySound ("SE_ZIP_0002", 0);
					}
					break;
				default:
					break;
				}
			}
		}

		// Waits one frame before Finish on every path that reaches here.
		yield return 0;

		/*
		 * ここまで来たら終了
		 */
		Finish ();
		yield break;
	}

	/// <summary>
	/// オブジェクトの削除
	/// </summary>
	private void ObjectDelete ()
	{
		// YorihimeInfo is cleared together with the object, so the touch handlers need a new Home
		// change before they can run again.
		if (YORIHIMEObject != null) {
			YorihimeInfo = null;
			Destroy (YORIHIMEObject);
			YORIHIMEObject = null;
		}

		if (ShipObject != null) {
			Destroy (ShipObject);
			ShipObject = null;
		}
	}

	/// <summary>
	/// 下層ボタンタッチ通知
	/// </summary>
	/// <param name="model">Model.</param>
	private void ButtonDownEvent (HomeUITransitionModel model)
	{
		// Ignored while the inner manager is busy or another change is running.
		if (!AbstractManager<HomeInnerScreenManager>.GetInstance ().GetInnerUpdateFlg ()) {
			return;
		}

		if (!HomeUpdateFlg) {
			return;
		}
		HomeUpdateFlg = false; //タイプ変更中

		List<HomeFactory.HomeScreenType> AddType = new List<HomeFactory.HomeScreenType> ();
		List<int> AddState = new List<int> ();

		// Turns the button's added windows into the parallel arrays that the coroutine walks in
		// order.
		for (int i = 0; i < model.AdsWindows.Length; i++) {
			AddType.Add (model.AdsWindows [i].Type);
			AddState.Add (model.AdsWindows [i].StateID);
		}

		// Runs with the fade and without Init. Finish only re-enables changes.
		ChegeHomeType (model.Type, model.StateID, AddType.ToArray (), AddState.ToArray (), delegate {
			HomeUpdateFlg = true; //タイプ変更完了
		}, true);
	}

	/// <summary>
	/// 現在のオブジェクトを破棄
	/// </summary>
	public void DestroyEvent (Handler Finish)
	{
		// Unwires the buttons, drops UIModel, destroys the UI and unhooks the events. The
		// coroutine then closes every screen and clears the factory before Finish runs.
		AbstractManager<HomeSwipeManager>.GetInstance ().SwipeClear ();

		for (int i = 0; i < TransitionModelList.Count; i++) {
			TransitionModelList [i].ButtonDown -= ButtonDownEvent;
		}

		TransitionModelList.Clear ();
		UIModel = null;

		Destroy (HomeUIScreen);
		HomeUIScreen = null;

		//各イベント破棄
		AbstractManager<HomeInnerScreenManager>.GetInstance ().Event.HomeBaseTransEvent -= ChengeHomeScreen;
		// These remove the same handlers that HomeScreenCreateCoroutine added.
		AbstractManager<HomeInnerScreenManager>.GetInstance ().Event.YorihimeTouchEvent -= YorihiemTouchEvent;
		AbstractManager<HomeInnerScreenManager>.GetInstance ().Event.DungeonStartEvent -= DungeonStart;
		AbstractManager<HomeInnerScreenManager>.GetInstance ().Event.BackToTitleEvent -= BackToTitleEvent;

		StartCoroutine (DestroyCoroutine (Finish));
	}

	/// <summary>
	/// 各オブジェクト破棄のコルーチン
	/// </summary>
	/// <returns>The coroutine.</returns>
	/// <param name="Finish">Finish.</param>
	private IEnumerator DestroyCoroutine (Handler Finish)
	{
		//各種オブジェクト破棄
		bool loop = true;

		//すべてのポップアップを閉じる
		AbstractManager<HomeInnerScreenManager>.GetInstance ().CloseAllScreen (delegate() {
			loop = false;
		});

		while (loop) {
			yield return 0;
		}

		loop = true;
		// The factory is cleared only after every screen has finished closing.
		AbstractManager<HomeFactory>.GetInstance ().FactoryClear (delegate {
			loop = false;
		});

		while (loop) {
			yield return 0;
		}

		Finish ();
	}

	private void DungeonStart ()
	{
		// Changes stay blocked afterwards until HomeScreenStart or HomeScreenCreate sets the flag
		// again.
		HomeUpdateFlg = false;
		StartStage ();

		AbstractManager<SoundManager>.GetInstance ().PlaySound ("SE_ZIP_0002", 0);
	}

	/// <summary>
	///　寄姫コール
	/// </summary>
	private void YorihiemTouchEvent (Handler Finish)
	{
		// Same reaction as Home with state -1, but Finish goes straight to the trial manager
		// instead of waiting in a coroutine.
		YorihimeInfo.YorihimeAnima.SetTrigger (YorihimeInfo.YorihimeModel.AnimationTriggerName [YorihimeInfo.YorihimeModel.HomeTouchTriggerNum]);

		if (YorihimeInfo.RodAnima != null) {
			YorihimeInfo.RodAnima.SetTrigger (YorihimeInfo.YorihimeModel.AnimationTriggerName [YorihimeInfo.YorihimeModel.HomeTouchTriggerNum]);
		}

		AbstractManager<SoundManager>.GetInstance ().PlaySound ("SE_ZIP_0002", 0);
		AbstractManager<TrialManager>.GetInstance ().SetTrialLocalData (TrialManager.LocalTrialType.TouchCount, 1, Finish);
	}

	/*
	 * Use this for initialization
	 */

	private void Start ()
	{
		GaugeMax = false;
		// -1 matches no type, so the first LoadBG always loads.
		NowLoadType = -1;
	}

	public void BackToTitleEvent ()
	{
		// BackToTitleHandler must be assigned before the manager raises this event.
		BackToTitleHandler ();
	}
}
