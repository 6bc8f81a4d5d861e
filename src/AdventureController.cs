/*
 * Runs one scripted adventure scene in Unity. It loads the scene model, script text, character art
 * and effects, then plays a single event through a script engine whose commands arrive as events
 * handled here. LoadAdventureAsset must complete before AdventureStart, because it builds the
 * model, the Bustup slots, the clone-window list and the engine. Most command handlers start their
 * work as coroutines on the script manager and signal completion through a Finish callback. Shared
 * flags link the typewriter and fade animations, the tap wait, the hold detector and the skip
 * path. Each finished line is cloned and pushed upward as a fading history window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdventureController : MonoBehaviour
{
	private const int MaxTWCount = 2;
	/// <summary>
	/// Extra frames NomalTextCoroutine waits after starting the push-up of older windows; at 0 its
	/// wait loop runs no iterations.
	/// </summary>
	private const int WaitWindowFrame = 0;

	public GameObject DebugRoot;

	/// <summary>
	/// bModel is the instantiated scene model and BaseModel is its AdventureBaseModel component;
	/// most members read BaseModel, so they need loading to have run.
	/// </summary>
	private GameObject bModel;
	private AdventureBaseModel BaseModel = null;
	private GameObject aModel;
	private AdventureAssetModel AssetModel = null;

	// さしてるタイプにキャラ画像を記録
	private int[] Bustup;

	/// <summary>
	/// Created only when area is not -2 and the script manager's Error is not -1.
	/// </summary>
	private ADVScriptEngine scriptEngine;

	/// <summary>
	/// Copies of finished text windows with the newest at index 0. Entries are destroyed by
	/// HideTextWindow, FinalizeProc, or once a move pushes them off screen.
	/// </summary>
	private List<GameObject> cloneWindowList;

	// メッセージ送りを中止
	private bool isStopTextAnim = false;
	/// <summary>
	/// True while text is still animating in. WaitInputKey reads it to decide whether a tap
	/// completes the text or ends the wait.
	/// </summary>
	private bool textViewAction = false;
	/// <summary>
	/// Set by CheckHoldCorotine after a long press. It counts as a tap on every frame and makes
	/// window moves jump straight to their end.
	/// </summary>
	private bool isHoldOn = false;

	private BustupController buController;
	private BgController bgController;

	private int holdWorkID;

	/// <summary>
	/// One effect per bustup slot (three), recreated for each event in InitializeProc.
	/// </summary>
	GameObject[] EffectObjects;
	/// <summary>
	/// Cleared at the start of each effect-finish wait and set by EffectEnd, or at once when the
	/// effect lacks the trigger or Animator.
	/// </summary>
	private bool isFinishEffect;
	/// <summary>
	/// Set when SkipCoroutine starts, which blocks a second skip and makes AdventureCoroutine fade
	/// back in. InitializeProc resets it.
	/// </summary>
	private bool isSkip = false;
	/// <summary>
	/// 立ち絵に何が表示されているか情報を取る
	/// </summary>
	public int GetNowBustup(int pos)
	{
		// pos ranges 0..2, and -1 marks an empty slot. The array exists only after
		// LoadAssetCoroutine has run.
		return Bustup[pos];
	}

	#region Start
	public Camera AdvCamera
	{
		get { return BaseModel.AdventureCamera; }
	}

	void Start() {
	}

	void OnDestroy() {
	}
	#endregion

	#region Load
	/// <summary>
	/// DeleteEvents runs first, while BaseModel still holds the skip button it unsubscribes from;
	/// the model is destroyed afterwards.
	/// </summary>
	public void Clear() {
		DeleteEvents();
		if (bModel != null) {
			GameObject.Destroy(bModel);
			bModel = null;
		}
		if (BaseModel) {
			GameObject.Destroy(BaseModel);
			BaseModel = null;
		}
	}

	public void LoadAdventureAsset(int type, int cp, int area, int stage, Handler Finish)
	{
		StartCoroutine(LoadAssetCoroutine(type, cp, area, stage, () => {
			Finish();
		}));
	}

	/// <summary>
	/// Steps run in order: reset slots, register handlers, build the model, wait for SetModel, load
	/// the script, download bustups, load effects. Each wait polls a local flag, once per frame,
	/// that the step's callback clears.
	/// </summary>
	IEnumerator LoadAssetCoroutine(int type, int cp, int area, int stage, Handler Finish)
	{
		bool loop = true;
		Bustup = new int[3];
		// Each of the three slots starts at -1, meaning empty.
		for(int i = 0; i < 3; ++i) Bustup[i] = -1;
		cloneWindowList = new List<GameObject>();

		AddEvents();

		bModel = AbstractManager<AdventureFactory>.GetInstance().CreateAdventureModel();
		bModel.transform.parent = this.transform;

		BaseModel = bModel.GetComponent<AdventureBaseModel>();
		BaseModel.SkipButton.ButtonDownEvent +=
			new tk2dButton.ButtonHandlerDelegate(SkipEvent);
		buController = BaseModel.transform.Find("AdventureRoot/ScreenRoot/AdventureBustUpRoot").GetComponent<BustupController>();
		bgController = BaseModel.bgController.GetComponent<BgController>();
		// Kept hidden until InitializeProc activates it for an event.
		BaseModel.gameObject.SetActive(false);

		// When area is -2, model setup and script loading are skipped, so no engine is built; only
		// the bustup download and effect loading run.
		if(area != -2) {
			AbstractManager<AdventureFactory>.GetInstance().SetModel(type, cp, area, stage, () => {
				loop = false;
			});
			while(loop) yield return 0;

			// When Error is -1, no scene text is loaded and no engine is created; AdventureStart
			// then calls Finish immediately.
			if(AbstractManager<AdvScriptManager>.GetInstance().Error != -1) {
				AbstractManager<AdvScriptManager>.GetInstance().LoadSceneText();
				scriptEngine = new ADVScriptEngine(AbstractManager<AdvScriptManager>.GetInstance().Events);
				// Subroutines are parsed only when scene text exists.
				if(AbstractManager<AdvScriptManager>.GetInstance().SceneText != null) {
					scriptEngine.AnalizeSubroutine(AbstractManager<AdvScriptManager>.GetInstance().SceneText.text);
				}
			}
		}

		loop = true;
		AbstractManager<AdvScriptManager>.GetInstance().DownloadBustup(() => {
			loop = false;
		});
		while(loop) yield return 0;

		loop = true;
		AbstractManager<AdventureFactory>.GetInstance().LoadEffect(() => {
			loop = false;
		});
		while(loop) yield return 0;

		Finish();
	}
	#endregion

	#region Load
	/// <summary>
	/// イベント開始
	/// </summary>
	public void AdventureStart(int eventId, Handler Finish)
	{
		if(AbstractManager<AdvScriptManager>.GetInstance().Error != -1) {
			StartCoroutine(AdventureCoroutine(eventId, () => {
				Finish();
			}));
		} else {
			Finish();
		}
	}

	/// <summary>
	/// Sets the scene up, runs subroutine eventId, and polls IsRunning every frame. It then tears
	/// the scene down, fades in if skipped, releases data and calls Finish.
	/// </summary>
	IEnumerator AdventureCoroutine(int eventId, Handler Finish)
	{
		bool loop = true;

		InitializeProc();
		#region イベント実行
		bool play = scriptEngine.ScriptEngineRunSubroutine(eventId);
		while(scriptEngine.IsRunning == true) yield return 0;
		#endregion
		FinalizeProc();
		// SkipCoroutine left the screen black, so the teardown above happened out of view before
		// this fade-in.
		if(isSkip) {
			loop = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, () => {
				loop  = false;
			});
			while(loop) yield return 0;
		}

		// イベントデータを全て解放
		AbstractManager<AdvScriptManager>.GetInstance().Finalize();

		// After event data is released, unused assets are unloaded and a collection is forced; one
		// more frame passes before Finish.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return 0;

		Finish();
	}

	/// <summary>
	/// The hold detector runs on the script manager, so FinalizeProc's StopAllCoroutines ends it
	/// along with any text or wait coroutines.
	/// </summary>
	void InitializeProc()
	{
		EffectObjects = new GameObject[3];

		BaseModel.gameObject.SetActive(true);
		bgController.BgBlack.SetActive(true);
		AbstractManager<AdvScriptManager>.GetInstance().Initialize();
		AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(CheckHoldCorotine());
		buController.InitializeBustup();

		isHoldOn = false;
		isSkip = false;

		BaseModel.SkipButton.gameObject.
			SetActive(AbstractManager<AdvScriptManager>.GetInstance().SkipButtonVisible);

		// WaitInputKey and CheckHoldCorotine read the InputManager on every frame, so one is added
		// when missing.
		if(AbstractManager<InputManager>.GetInstance() == null) {
			gameObject.AddComponent<InputManager>();
		}
	}

	/// <summary>
	/// Reverses InitializeProc. It hides the model, destroys history windows, clears bustups,
	/// effects and background, stops the script manager's coroutines and fades the sound.
	/// </summary>
	void FinalizeProc()
	{
		BaseModel.gameObject.SetActive(false);
		for(int i = 0; i < cloneWindowList.Count; ++i) {
			if(cloneWindowList[i] != null) {
				GameObject.Destroy(cloneWindowList[i]);
			}
		}
		cloneWindowList.Clear();
		AbstractManager<BustupFactory>.GetInstance().Clear();
		DeleteEffect();
		bgController.Clear();
		AbstractManager<AdvScriptManager>.GetInstance().StopAllCoroutines();
		buController.FinalizeFunction();
		bgController.BgBlack.SetActive(false);
		AbstractManager<AdvScriptManager>.GetInstance().FadeSound();
	}
	#endregion


	#region イベント関数
	/// <summary>
	/// 各種イベントの登録
	/// </summary>
	void AddEvents()
	{
		// Each script command event is bound to its handler; DeleteEvents removes the same pairs.
		AbstractManager<AdvScriptManager>.GetInstance().Events.NomalScreenTextEvents +=
			new ScriptCommandEvents.TextWindowHandler(NomalScreenText);
		AbstractManager<AdvScriptManager>.GetInstance().Events.UnderScreenTextEvents +=
			new ScriptCommandEvents.TextWindowHandler(UnderScreenText);
		AbstractManager<AdvScriptManager>.GetInstance().Events.FullScreenTextEvents +=
			new ScriptCommandEvents.TextWindowHandler(FullScreenText);
		AbstractManager<AdvScriptManager>.GetInstance().Events.ShowBustupEvents +=
			new ScriptCommandEvents.ShowBustupHandler(ShowBustup);
		AbstractManager<AdvScriptManager>.GetInstance().Events.HideBustupEvents +=
			new ScriptCommandEvents.HideBustupHandler(HideBustup);
		AbstractManager<AdvScriptManager>.GetInstance().Events.HideTextWindowEvents +=
			new HandlerINT(HideTextWindow);
		AbstractManager<AdvScriptManager>.GetInstance().Events.ShakeCameraEvents +=
			new ScriptCommandEvents.ShakeCameraHandler(ShakeEvent);
		AbstractManager<AdvScriptManager>.GetInstance().Events.EmontionalIconEvents +=
			new ScriptCommandEvents.EmotionalIconHandler(ShowEmotionIcon);
		AbstractManager<AdvScriptManager>.GetInstance().Events.CreateBGEvents +=
			new ScriptCommandEvents.ShowGraphicHandler(CreateBg);
		AbstractManager<AdvScriptManager>.GetInstance().Events.DeleteBGEvents +=
			new HandlerINT(DisableBg);
		AbstractManager<AdvScriptManager>.GetInstance().Events.PlayAnimEvents +=
			new ScriptCommandEvents.PlayAnimationHandler(PlayAnimation);
		AbstractManager<AdvScriptManager>.GetInstance().Events.FinAnimEvents +=
			new ScriptCommandEvents.FinishAnimationHandler(FinishAnimation);
	}

	void DeleteEvents()
	{
		// A new delegate for the same method and target compares equal, so -= removes the
		// subscription added earlier.
		BaseModel.SkipButton.ButtonDownEvent -=
			new tk2dButton.ButtonHandlerDelegate(SkipEvent);
		AbstractManager<AdvScriptManager>.GetInstance().Events.NomalScreenTextEvents -=
			new ScriptCommandEvents.TextWindowHandler(NomalScreenText);
		AbstractManager<AdvScriptManager>.GetInstance().Events.UnderScreenTextEvents -=
			new ScriptCommandEvents.TextWindowHandler(UnderScreenText);
		AbstractManager<AdvScriptManager>.GetInstance().Events.FullScreenTextEvents -=
			new ScriptCommandEvents.TextWindowHandler(FullScreenText);
		AbstractManager<AdvScriptManager>.GetInstance().Events.ShowBustupEvents -=
			new ScriptCommandEvents.ShowBustupHandler(ShowBustup);
		AbstractManager<AdvScriptManager>.GetInstance().Events.HideBustupEvents -=
			new ScriptCommandEvents.HideBustupHandler(HideBustup);
		AbstractManager<AdvScriptManager>.GetInstance().Events.HideTextWindowEvents -=
			new HandlerINT(HideTextWindow);
		AbstractManager<AdvScriptManager>.GetInstance().Events.ShakeCameraEvents -=
			new ScriptCommandEvents.ShakeCameraHandler(ShakeEvent);
		AbstractManager<AdvScriptManager>.GetInstance().Events.EmontionalIconEvents -=
			new ScriptCommandEvents.EmotionalIconHandler(ShowEmotionIcon);
		AbstractManager<AdvScriptManager>.GetInstance().Events.CreateBGEvents -=
			new ScriptCommandEvents.ShowGraphicHandler(CreateBg);
		AbstractManager<AdvScriptManager>.GetInstance().Events.DeleteBGEvents -=
			new HandlerINT(DisableBg);
		AbstractManager<AdvScriptManager>.GetInstance().Events.PlayAnimEvents -=
			new ScriptCommandEvents.PlayAnimationHandler(PlayAnimation);
		AbstractManager<AdvScriptManager>.GetInstance().Events.FinAnimEvents -=
			new ScriptCommandEvents.FinishAnimationHandler(FinishAnimation);
	}

	/// <summary>
	/// テキストウィンドウ表示処理登録用
	/// </summary>
	void NomalScreenText(int pos, string str, Handler Fininsh)
	{
		// Runs on the script manager so skipping or finalizing can cancel it mid-line.
		AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(NomalTextCoroutine(pos, str, Fininsh));
	}

	/// <summary>
	/// Pushes older clones up, shows window pos and types the text in while waiting for a tap. It
	/// then clones the window into history, hides it and calls Fininsh.
	/// </summary>
	IEnumerator NomalTextCoroutine(int pos, string str, Handler Fininsh)
	{
		bool loop = true;
		TextWindowObjects twobj = GetTextWindowObject(AdvScriptManager.TextType.Normal, pos);
		twobj.FrontText.text = string.Empty;

		// （前の）テキストウィンドウを上昇させる処理
		for(int i = 0; i < cloneWindowList.Count; ++i) {
			AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(
							MoveTextWindow(cloneWindowList[i], AdvScriptManager.TextType.Normal, null));
			yield return 0;
		}

		if(cloneWindowList.Count != 0) {
			for(int i = 0; i < WaitWindowFrame; ++i) {
				yield return 0;
			}
		}

		SetActiveTextWindowObjects(pos);
		// The send icon stays hidden until the typewriter coroutine finishes.
		twobj.SendIcon.SetActive(false);

		// Text stored earlier by UnderScreenText is shown with this line only; the flag is cleared
		// after the tap.
		if(AbstractManager<AdvScriptManager>.GetInstance().IsSetUnderText) {
			TextWindowObjects t_under = GetTextWindowObject(AdvScriptManager.TextType.Under, 0);
			t_under.WindowModel.SetActive(true);
		}
		buController.ControllBustupAction(pos, true);

		// The stop flag is reset so a tap from the previous line cannot cut this one short.
		// textViewAction makes the first tap complete the text instead of ending the wait.
		isStopTextAnim = false;
		textViewAction = true;
		AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(ShowNormalTextCoroutine(str, pos, false, () => {
			twobj.SendIcon.SetActive(true);
			textViewAction = false;
		}));
		AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(WaitInputKey(() => {
			loop = false;
		}));
		while(loop) yield return 0;
		if(AbstractManager<AdvScriptManager>.GetInstance().IsSetUnderText) {
			AbstractManager<AdvScriptManager>.GetInstance().IsSetUnderText = false;
			TextWindowObjects t_under = GetTextWindowObject(AdvScriptManager.TextType.Under, 0);
			t_under.WindowModel.SetActive(false);
		}

		// The clone is made before the original is hidden, so it carries the finished text; the
		// next normal line moves it up.
		CreateCloneWindow(twobj, AdvScriptManager.TextType.Normal);
		twobj.WindowModel.SetActive(false);
		Fininsh();
	}

	/// <summary>
	/// With the default -1 all three windows are hidden. Otherwise only pos is shown; for example,
	/// pos 1 turns window 1 on and windows 0 and 2 off.
	/// </summary>
	void SetActiveTextWindowObjects(int pos = -1)
	{
		for(int i = 0; i < 3; ++i) {
			TextWindowObjects twobj
				= GetTextWindowObject(AdvScriptManager.TextType.Normal, i);
			if(pos != -1) {
				if(i == pos) {
					twobj.WindowModel.SetActive(true);
				} else {
					twobj.WindowModel.SetActive(false);
				}
			} else {
				twobj.WindowModel.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Stores the text and sets IsSetUnderText only; the window appears together with the next
	/// normal line.
	/// </summary>
	void UnderScreenText(int pos, string str, Handler Fininsh)
	{
		TextWindowObjects twobj = GetTextWindowObject(AdvScriptManager.TextType.Under, 0);
		twobj.FrontText.text = string.Empty;
		twobj.FrontText.text = str;

		AbstractManager<AdvScriptManager>.GetInstance().IsSetUnderText = true;
	}

	/// <summary>
	/// Moves existing clones with their list index, then fades the full-screen text in while
	/// waiting for a tap. On the tap it clones the text into history, clears it and calls Fininsh.
	/// </summary>
	void FullScreenText(int pos, string str, Handler Fininsh)
	{
		for(int i = 0; i < cloneWindowList.Count; ++i) {
			AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(
								MoveTextWindow_Full(cloneWindowList[i], AdvScriptManager.TextType.Full, i, null));
		}

		TextWindowObjects twobj = GetTextWindowObject(AdvScriptManager.TextType.Full, 0);
		twobj.FrontText.text = string.Empty;
		twobj.FrontText.gameObject.SetActive(true);

		isStopTextAnim = false;
		// Set before the wait starts, so the first tap finishes the fade rather than ending the
		// wait.
		textViewAction = true;
		AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(WaitInputKey(() => {
			CreateCloneWindow(twobj, AdvScriptManager.TextType.Full);
			twobj.FrontText.text = string.Empty;
			Fininsh();
		}));
		AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(ShowFullTextCoroutine(str, false, () => {
			textViewAction = false;
		}));
	}

	/// <summary>
	/// Destroys all history clones. Type 0 hides the three normal windows and the under window; any
	/// other value hides the full-screen text.
	/// </summary>
	void HideTextWindow(int type)
	{
		for(int i = 0; i < cloneWindowList.Count; ++i) {
			if(cloneWindowList[i] != null) {
				GameObject.Destroy(cloneWindowList[i]);
			}
		}
		cloneWindowList.Clear();

		if(type == 0) {
			for(int i = 0; i < 3; ++i) {
				TextWindowObjects twobj = GetTextWindowObject(AdvScriptManager.TextType.Normal, i);
				twobj.WindowModel.SetActive(false);
			}
			TextWindowObjects twobj_under = GetTextWindowObject(AdvScriptManager.TextType.Under, 0);
			twobj_under.WindowModel.SetActive(false);
		} else {
			TextWindowObjects twobj_full = GetTextWindowObject(AdvScriptManager.TextType.Full, 0);
			twobj_full.FrontText.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only Normal indexes by pos; Under and Full each have a single window and ignore pos. An
	/// unknown type yields null.
	/// </summary>
	TextWindowObjects GetTextWindowObject(AdvScriptManager.TextType type, int pos = 0)
	{
		switch(type) {
		case AdvScriptManager.TextType.Normal:
			return BaseModel.TextWindow[pos];
		case AdvScriptManager.TextType.Under:
			return BaseModel.TimePlaceWindow;
		case AdvScriptManager.TextType.Full:
			return BaseModel.DescriptiveWindow;
		default:
			return null;
		}
	}

	void ShowBustup(int who, int pose, int pos, Handler Finish)
	{
		// Compared before overwriting. If slot 0 already holds character 5 and 5 is shown again,
		// try_same is true.
		bool try_same = (Bustup[pos] == who);
		Bustup[pos] = who;
		buController.AppearCharacter(who, pose, pos, Finish, try_same);
	}

	void HideBustup(int pos, Handler Finish)
	{
		// The slot is marked empty at once, before the disappear animation finishes.
		Bustup[pos] = -1;
		buController.DisappearCharacter(pos, () => {
			Finish();
		});
	}

	IEnumerator ShowNormalTextCoroutine(string text, int pos, bool isAnim, Handler Finish)
	{
		int charCount = 0;
		tk2dTextMesh mesh
			= GetTextWindowObject(AdvScriptManager.TextType.Normal, pos).FrontText;
		mesh.maxChars = 45;
		// The speed multiplier is truncated to a whole count of characters per frame; for example,
		// 2 reveals a 20-character line over 10 frames.
		int addChar = (int)AbstractManager<NewGameManager>.GetInstance().DesignationSpeedMul();

		while(true) {
			// A tap during typing shows the whole text at once and consumes the stop flag.
			if(isStopTextAnim) {
				mesh.text = text;
				isStopTextAnim = false;
				break;
			}

			if(text.Length > charCount) {
				// The cursor moves one step at a time; a '^' at the cursor starts a 9-character tag
				// that is jumped over whole, so a partial tag is never shown; the jump may run past
				// the end, which the next check then treats as done.
				for(int n = 0; n < addChar && charCount < text.Length; ++n) {
					if(text[charCount] == '^') {
						charCount += 9;
					} else {
						charCount += 1;
					}
				}
				// The shown length is capped at the text length so Substring never reads past the
				// text.
				mesh.text =
					text.Substring(0, Mathf.Min(charCount, text.Length));
				yield return 0;
			} else {
				break;
			}
		}
		Finish();
	}

	/// <summary>
	/// Fades the text's alpha up from 0 over CompFrame frames. With a multiplier of 1, CompFrame is
	/// 16, and frame 8 gives alpha 8/16 = 0.5.
	/// </summary>
	IEnumerator ShowFullTextCoroutine(string text, bool isAnime, Handler Finish)
	{
		int CompFrame = (int)(16 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul());
		int frame = 0;

		tk2dTextMesh mesh
			= GetTextWindowObject(AdvScriptManager.TextType.Full, 0).FrontText;
		Color tColor = mesh.color;
		//テキストをここに入れる
		mesh.text = text;

		while(true) {
			// A tap jumps straight to full opacity and consumes the stop flag.
			if(isStopTextAnim) {
				tColor.a = 1.0f;
				mesh.color = tColor;
				isStopTextAnim = false;
				break;
			}

			if(CompFrame == frame) {
				break;
			}

			float alpha = 1.0f / CompFrame * frame;
			tColor.a = alpha;
			mesh.color = tColor;

			frame++;
			yield return 0;
		}
		Finish();
	}

	/// <summary>
	/// A release or an active hold counts as a tap. While text is still animating, a tap only sets
	/// isStopTextAnim. Once the animation's callback clears textViewAction, the next tap ends the
	/// wait, and Finish runs one frame later.
	/// </summary>
	IEnumerator WaitInputKey(Handler Finish)
	{
		while(true) {
			if(AbstractManager<InputManager>.GetInstance().TouchInfo.Released
					|| isHoldOn == true) {
				if(textViewAction) {
					isStopTextAnim = true;
				} else {
					break;
				}
			}
			yield return 0;
		}
		yield return 0;
		Finish();
	}

	/// <summary>
	/// Counts pressed frames up to 60; the next pressed frame after that sets isHoldOn. A release
	/// resets both. The loop ends once no InputManager exists.
	/// </summary>
	IEnumerator CheckHoldCorotine()
	{
		int holdCount = 0;
		while(true) {
			if(AbstractManager<InputManager>.GetInstance() == null) break;
			if(AbstractManager<InputManager>.GetInstance().TouchInfo.Released) {
				holdCount = 0;
				isHoldOn = false;
			}
			if(AbstractManager<InputManager>.GetInstance().TouchInfo.Hold
					|| AbstractManager<InputManager>.GetInstance().TouchInfo.Touched) {
				if(holdCount < 60) {
					holdCount++;
				} else {
					isHoldOn = true;
				}
			}
			yield return 0;
		}
	}

	// テキストウィンドウのクローンを生成する
	void CreateCloneWindow(TextWindowObjects obj, AdvScriptManager.TextType type)
	{
		// A Normal clone sits under the text root 0.3 further along z with its plate hidden. A
		// Full clone goes under ScreenRoot at the same position. Both kinds are inserted at the
		// front of the list.
		GameObject new_obj = (GameObject)GameObject.Instantiate(obj.WindowModel);
		switch(type) {
		case AdvScriptManager.TextType.Normal:
			new_obj.transform.parent = BaseModel.AdventureTextRoot.transform;
			Vector3 p = obj.WindowModel.transform.position;
			p.z += 0.3f;
			new_obj.transform.position = p;

			new_obj.transform.FindChild("AdventureTextPlate").gameObject.SetActive(false);
			cloneWindowList.Insert(0, new_obj);
		break;
		case AdvScriptManager.TextType.Full:
			GameObject parent = BaseModel.AdventureRoot.transform.FindChild("ScreenRoot").gameObject;
			new_obj.transform.parent = parent.transform;
			new_obj.transform.position = obj.WindowModel.transform.position;
			cloneWindowList.Insert(0, new_obj);
		break;
		}
	}

	/// <summary>
	/// Over animTime frames (24 times the frame multiplier), the clone rises 1.9 in total, shrinks
	/// by 0.1, and its window and text darken by 0.5 per channel. With animTime 24, each frame
	/// moves it about 0.079 up.
	/// </summary>
	IEnumerator MoveTextWindow(GameObject obj, AdvScriptManager.TextType type, Handler Finish)
	{
		// 何フレームかけて移動するか
		int animTime = (int)(24 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul());

		yield return 0;	// クローン生成直後がちらつくのを防ぐ

		Vector3 pos = obj.transform.position;
		Vector3 scale = obj.transform.localScale;
		Color w_color = obj.GetComponent<tk2dSprite>().color;
		GameObject at = obj.transform.FindChild("AdventureText").gameObject;
		Color t_color = at.GetComponent<tk2dTextMesh>().color;

		// A one-time step back of 0.5 along z, on top of the 0.05 per frame below.
		pos.z += 0.5f;
		for(int i = 0; i < animTime; ++i) {
			float d_move = 1.9f / animTime;
			float d_scale = 0.1f / animTime;
			float d = 0.5f / animTime;

			// When a hold is active, the remaining steps are applied in one frame. At i = 10 of
			// 24, the deltas are multiplied by 14, and setting i to animTime ends the loop.
			if(isHoldOn) {
				d_move *= (animTime - i);
				d_scale *= (animTime - i);
				d *= (animTime - i);
				i = animTime;
			}
			pos.z += 0.05f;
			pos.y += d_move;
			scale -= new Vector3(d_scale, d_scale, 0.0f);
			w_color -= new Color(d, d, d, 0);
			t_color -= new Color(d, d, d, 0);
			// The clone can be destroyed mid-move by HideTextWindow; Unity's null comparison
			// catches this and the loop stops.
			if(obj != null) {
				obj.transform.position = pos;
				obj.transform.localScale = scale;
				obj.GetComponent<tk2dSprite>().color = w_color;
				at.GetComponent<tk2dTextMesh>().color = t_color;
			} else {
				break;
			}
			yield return 0;
		}

		if(obj != null) {
			// A viewport y above 1 lies past the top of the camera view; only such clones are
			// removed, so the others stay in history.
			Vector3 viewPos = AdvCamera.WorldToViewportPoint(obj.transform.position);
			if(viewPos.y > 1.0f) {
				GameObject.Destroy(obj);
				cloneWindowList.Remove(obj);
			}
		}
		if(Finish != null) {
			Finish();
		}
	}

	/// <summary>
	/// Moves like MoveTextWindow but without the z shift or window tint. Afterwards every clone
	/// except the one passed index 0 is destroyed, leaving only the newest.
	/// </summary>
	IEnumerator MoveTextWindow_Full(GameObject obj, AdvScriptManager.TextType type, int cnt, Handler Finish)
	{
		// 何フレームかけて移動するか
		int animTime = (int)(24 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul());

		yield return 0;	// クローン生成直後がちらつくのを防ぐ

		Vector3 pos = obj.transform.position;
		Vector3 scale = obj.transform.localScale;
		GameObject at = obj.transform.FindChild("AdventureScreenText").gameObject;
		Color t_color = at.GetComponent<tk2dTextMesh>().color;

		for(int i = 0; i < animTime; ++i) {
			float d_move = 1.9f / animTime;
			float d_scale = 0.1f / animTime;
			float d = 0.5f / animTime;

			if(isHoldOn) {
				d_move *= (animTime - i);
				d_scale *= (animTime - i);
				d *= (animTime - i);
				i = animTime;
			}
			pos.y += d_move;
			scale -= new Vector3(d_scale, d_scale, 0.0f);
			t_color -= new Color(d, d, d, 0);
			if(obj != null) {
				obj.transform.position = pos;
				obj.transform.localScale = scale;
				at.GetComponent<tk2dTextMesh>().color = t_color;
			} else {
				break;
			}
			yield return 0;
		}
		if(obj != null && cnt > 0) {
			GameObject.Destroy(obj);
			cloneWindowList.Remove(obj);
		}
	}

	/// <summary>
	/// Finish runs when the ShakeCamera on the adventure camera reports the shake done.
	/// </summary>
	void ShakeEvent(int type, int pow, float frame, Handler Finish)
	{
		ShakeCamera shake = AdvCamera.GetComponent<ShakeCamera>();
		shake.Shake(type, pow, frame, () => {
			Finish();
		});
	}

	void ShowEmotionIcon(int pos, int kind)
	{
		// A kind of -1 hides every balloon. Any other kind shows only that index, so a kind beyond
		// the array also hides them all.
		for(int i = 0; i < BaseModel.Bustup[pos].BaloonModel.Length; ++i) {
			if(kind != -1) {
				if(i == kind) {
					BaseModel.Bustup[pos].BaloonModel[i].SetActive(true);
				} else {
					BaseModel.Bustup[pos].BaloonModel[i].SetActive(false);
				}
			} else {
				BaseModel.Bustup[pos].BaloonModel[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Finish is called only through the tap wait, when wait is true.
	/// </summary>
	void CreateBg(int num, int pos, bool wait, Handler Finish = null)
	{
		if(bgController != null) {
			bgController.SetBg(num, pos, 0);
			if(wait) {
				AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(WaitInputKey(Finish));
			}
		}
	}

	void DisableBg(int num)
	{
		bgController.DisableBg(num);
	}

	void PlayAnimation(int val, bool loop, int pos, Handler Finish)
	{
		float pos_x = 0f;
		// Slot 0 uses the left x and slot 1 the right x; any other slot keeps x at 0.
		if(pos == 0) {
			pos_x = buController.BustupLeftPosition;
		} else if(pos == 1) {
			pos_x = buController.BustupRightPosition;
		}

		// The effect is parented under the slot's character root with this object's layer, and its
		// scale is reset to one.
		EffectObjects[pos] = AbstractManager<AdventureFactory>.GetInstance().CreateEffect(val);
		EffectObjects[pos].transform.parent = buController.GetCharacterObjectRoot(pos);
		EffectObjects[pos].ChangeLayer(this.gameObject.layer);
		Vector3 p = EffectObjects[pos].transform.localPosition;
		p.x = pos_x;
		EffectObjects[pos].transform.localPosition = p;
		EffectObjects[pos].transform.localScale = Vector3.one;
	}

	void FinishAnimation(int val, int pos, Handler Finish)
	{
		AbstractManager<AdvScriptManager>.GetInstance().StartAdventureCoroutine(EffectFinishWaitCoroutine(EffectObjects[pos], Finish));
	}

	/// <summary>
	/// Subscribes EffectEnd to the effect's trigger and fires the Animator's "end" trigger. A
	/// missing component counts as already finished. After the wait and one more frame, the effect
	/// is destroyed and Finish runs.
	/// </summary>
	IEnumerator EffectFinishWaitCoroutine(GameObject model, Handler Finish)
	{
		isFinishEffect = false;
		EffectTrigger trigger =  model.GetComponent<EffectTrigger>();
		if(trigger != null) {
			trigger.AnimationFinish += new Handler(EffectEnd);
		} else {
			isFinishEffect = true;
		}
		Animator _animtor = model.GetComponent<Animator>();
		if(_animtor != null) {
			_animtor.SetTrigger("end");
		} else {
			isFinishEffect = true;
		}

		while(!isFinishEffect) {
			yield return 0;
		}

		yield return 0;
		GameObject.Destroy(model);
		model = null;
		Finish();
	}

	void EffectEnd()
	{
		isFinishEffect = true;
	}

	void DeleteEffect()
	{
		// Destroys each remaining effect and nulls its slot.
		for(int i = 0; i < EffectObjects.Length; ++i) {
			if(EffectObjects[i] != null) {
				GameObject.Destroy(EffectObjects[i]);
				EffectObjects[i] = null;
			}
		}
	}

	void SkipEvent(tk2dButton button)
	{
		// Ignored while a skip is in progress. After cleanup the engine is stopped, which
		// AdventureCoroutine sees through its IsRunning poll.
		if(!isSkip) {
			StartCoroutine(SkipCoroutine(() => {
				scriptEngine.StopRunning();
			}));
		}
	}

	/// <summary>
	/// Started with this component's StartCoroutine rather than the script manager's. It stops the
	/// manager's coroutines, fades to black fast, and then clears text windows, slots, balloons,
	/// effects, bustups and background.
	/// </summary>
	IEnumerator SkipCoroutine(Handler Finish)
	{
		bool loop = true;
		isSkip = true;
		AbstractManager<AdvScriptManager>.GetInstance().StopAdventureAllCoroutines();
		AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, () => {
			loop = false;
		});
		while(loop) yield return 0;

		HideTextWindow(0);
		HideTextWindow(1);
		// Every slot ends at -1 and its emotion balloons are hidden.
		for(int i = 0; i < Bustup.Length; ++i) {
			if(Bustup[i] != -1) {
				Bustup[i] = -1;
			}
			ShowEmotionIcon(i, -1);
		}
		DeleteEffect();
		buController.FinalizeFunction();
		bgController.Clear();

		Finish();
	}
	#endregion // イベント関数
}
