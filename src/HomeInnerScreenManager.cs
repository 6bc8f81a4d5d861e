/// <summary>
/// Keeps one base inner screen and a stack of pop-up screens on top of it, and routes input,
/// events, commands and view refreshes to whichever screen is foremost. Opening a screen runs
/// CreateInnerScreen, which asks HomeFactory for a base object and a move object.
/// InnerModelChengeCoroutine then parents them, opens a WindowManager window, registers their view
/// models and initializes the shared HomeInnerController. Closing pops entries from PopUpObject,
/// destroys their objects and view models, and can reopen the screen that becomes foremost. Most
/// steps are coroutines that report completion through Handler callbacks, and each caller waits on
/// those callbacks before starting its next step.
/// </summary>
public class HomeInnerScreenManager : AbstractManager<HomeInnerScreenManager> {
  /// <summary>
  /// Parent for screen objects whose model window size is negative, used in place of a
  /// WindowManager anchor.
  /// </summary>
  public UnityEngine.GameObject HomeInnerScreenAnchor;
  /// <summary>
  /// Source of the HomeInnerController and HomeInnerViewController components, fetched on the first
  /// CreateInnerScreen call.
  /// </summary>
  public UnityEngine.GameObject InnnerControllerObject;
  /// <summary>
  /// Null until the first screen is created; many methods below dereference it without a check, so
  /// a screen must have been opened before they are called.
  /// </summary>
  private HomeInnerController InnerController;
  private HomeInnerViewController InnerViewController;
  private HomeScreenController UIController;
  private HomeUIScreenModel UIModel;
  /// <summary>
  /// Status of the base screen, replaced whenever a base screen is installed and set to null by
  /// ClearBaseObject; it is the fallback whenever the pop-up stack is null or empty.
  /// </summary>
  private InnerScreenStatus InnnerBaseObject;
  /// <summary>
  /// Stack of pop-up screen statuses whose last element is the foremost screen; it stays null until
  /// the first pop-up is pushed in InnerModelChengeCoroutine.
  /// </summary>
  private System.Collections.Generic.List<InnerScreenStatus> PopUpObject;
  /// <summary>
  /// The four cameras are stored only through SetCamera and exposed through read-only properties.
  /// </summary>
  private UnityEngine.Camera overCamera;
  private UnityEngine.Camera screenCamera;
  private UnityEngine.Camera over2Camera;
  private UnityEngine.Camera screen2Camera;
  /// <summary>
  /// ViewRefleshMainCoroutine calls this with a completion callback and waits for that callback
  /// before refreshing any view, so the refresh only proceeds once a handler is assigned and
  /// completes.
  /// </summary>
  public HandlerHandler PlayerStatusViewUpdate;
  /// <summary>
  /// One instance per command class; Awake connects each to Event and to this component for
  /// coroutines, then indexes them by ID, so every ID must be distinct because Dictionary.Add
  /// throws on a duplicate key.
  /// </summary>
  private HomeCommandBase[] HomeCommands = new HomeCommandBase[]{new HomeCommand01(), new HomeCommand02(), new HomeCommand03(), new HomeCommand04(), new HomeCommand05(), new HomeCommand06(), new HomeCommand07(), new HomeCommand08(), new HomeCommand09(), new HomeCommand10(), new HomeCommand11(), new HomeCommand12(), new HomeCommand13(), new HomeCommand14(), new HomeCommand15(), new HomeCommand16(), new HomeCommand17(), new HomeCommand18(), new HomeCommand19(), new HomeCommand20(), new HomeCommand21(), new HomeCommand22(), new HomeCommand23(), new HomeCommand24(), new HomeCommand25(), new HomeCommand26(), new HomeCommand27(), new HomeCommand28(), new HomeCommand29(), new HomeCommand30(), new HomeCommand31(), new HomeCommand32(), new HomeCommand33(), new HomeCommand34(), new HomeCommand35(), new HomeCommand36(), new HomeCommand37(), new HomeCommand38(), new HomeCommand39(), new HomeCommand40(), new HomeCommand41(), new HomeCommand42(), new HomeCommand43(), new HomeCommand44(), new HomeCommand45(), new HomeCommand46(), new HomeCommand47(), new HomeCommand48(), new HomeCommand49(), new HomeCommand50(), new HomeCommand51(), new HomeCommand52(), new HomeCommand53(), new HomeCommand54(), new HomeCommand55(), new HomeCommand56(), new HomeCommand57(), new HomeCommand58(), new HomeCommand59(), new HomeCommand60(), new HomeCommand61(), new HomeCommand62(), new HomeCommand63(), new HomeCommand64(), new HomeCommand65(), new HomeCommand66(), new HomeCommand67(), new HomeCommand68(), new HomeCommand69(), new HomeCommand70(), new HomeCommand71(), new HomeCommand72(), new HomeCommand73(), new HomeCommand74(), new HomeCommand75(), new HomeCommand76(), new HomeCommand77(), new HomeCommand78(), new HomeCommand79(), new HomeCommand80(), new HomeCommand81(), new HomeCommand82(), new HomeCommand83(), new HomeCommand84(), new HomeCommand85(), new HomeCommand86(), new HomeCommand87(), new HomeCommand88(), new HomeCommand89(), new HomeCommand90(), new HomeCommand91(), new HomeCommand92(), new HomeCommand93(), new HomeCommand94(), new HomeCommand95(), new HomeCommand96(), new HomeCommand97(), new HomeCommand98(), new HomeCommand99(), new HomeCommand100(), new HomeCommand101(), new HomeCommand102(), new HomeCommand103(), new HomeCommand104(), new HomeCommand105(), new HomeCommand106(), new HomeCommand107(), new HomeCommand108(), new HomeCommand109(), new HomeCommand110(), new HomeCommand111(), new HomeCommand112(), new HomeCommand113(), new HomeCommand114(), new HomeCommand115(), new HomeCommand116(), new HomeCommand117(), new HomeCommand118(), new HomeCommand119(), new HomeCommand120(), new HomeCommand121(), new HomeCommand122(), new HomeCommand123(), new HomeCommand1001()};
  /// <summary>
  /// Shared event hub created in Awake and handed to every command, so commands reach this
  /// manager's handlers through it.
  /// </summary>
  public HomeCommandEvent Event;
  /// <summary>
  /// Lookup from command ID to command instance, used by CommandExec.
  /// </summary>
  private System.Collections.Generic.Dictionary<int, HomeCommandBase> HomeCommandDict;
  /// <summary>
  /// Background shown behind pop-ups that leave the screen beneath visible; tapping its tk2dButton
  /// closes the foremost pop-up when CloseColliderCheck allows it.
  /// </summary>
  private UnityEngine.GameObject ThroughBG;
  /// <summary>
  /// Gate for CloseButtonDown; set true only when a pop-up keeps the screen beneath visible, with
  /// Gatya state 1 as the exception.
  /// </summary>
  private bool CloseColliderCheck;
  private tk2dButton CloseColliderButton;
  /// <summary>
  /// Cleared while a back-key action is running and restored by that action's callback, so further
  /// presses are ignored until the action completes.
  /// </summary>
  private bool UpdateFlg;
  /// <summary>
  /// Non-null while the quit dialog coroutine runs; Update ignores Escape during that time.
  /// </summary>
  private UnityEngine.Coroutine ApplicationQuit;
  /// <summary>
  /// Gates both FixedUpdate and Update; it stays false until SetViewUpdate(true) is called.
  /// </summary>
  private bool viewUpdate;
  /// <summary>
  /// Handle of the refresh currently running; ViewRefleshMainCoroutine sets it back to null as its
  /// last step.
  /// </summary>
  private UnityEngine.Coroutine ViewRefleshMainCoroutineData;
  /// <summary>
  /// Handle of the single refresh waiting behind the running one; cleared through the Finish2
  /// callback once that refresh has started.
  /// </summary>
  private UnityEngine.Coroutine ViewRefleshMainCoroutineWaitData;
  /// <summary>
  /// Merged settings of every refresh request made while one refresh runs and another already
  /// waits.
  /// </summary>
  private HomeInnerScreenManager.ViewRefleshMainCoroutineInfo ViewRefleshMainCoroutineWaitInfo;
  /// <summary>
  /// Returns false when no inner controller exists yet, otherwise the controller's own update flag.
  /// </summary>
  public bool GetInnerUpdateFlg() {
    if (this.InnerController != null) {
      return this.InnerController.UpdateFlg;
    }
    return false;
  }

  public HomeInnerCommonInfo CInfo { get; private set; }

  /// <summary>
  /// Both getters require InnerController to be set, since they call it directly.
  /// </summary>
  public HomeInnerCommonInfo GetNowCInfo() {
    return this.InnerController.GetHomeInnerCInfo();
  }

  public HomeInnerkeepInfo GetNowInfo() {
    return this.InnerController.GetHomeInnerInfo();
  }

  public UnityEngine.Camera OverCamera {
    get {
      return this.overCamera;
    }
  }

  public UnityEngine.Camera ScreenCamera {
    get {
      return this.screenCamera;
    }
  }

  public UnityEngine.Camera Over2Camera {
    get {
      return this.over2Camera;
    }
  }

  public UnityEngine.Camera Screen2Camera {
    get {
      return this.screen2Camera;
    }
  }

  /// <summary>
  /// True only when at least one controller exists and every existing controller has its update
  /// flag set. Example: InnerController with UpdateFlg true and UIController null gives true; both
  /// null gives false; UIController present with its home flag false gives false.
  /// </summary>
  public bool GetBaseOrInnerUpdate {
    get {
      if (this.InnerController != null && !this.InnerController.UpdateFlg) {
        return false;
      }
      if (this.UIController != null && !this.UIController.GetHomeUpdateFlg) {
        return false;
      }
      if (this.InnerController != null || this.UIController != null) {
        return true;
      }
      return false;
    }
  }

  /// <summary>
  /// Sets up command dispatch and subscribes the event forwarders, so it must run before any
  /// command or event is used.
  /// </summary>
  public void Awake() {
    this.UpdateFlg = true;
    this.Event = new HomeCommandEvent();
    this.HomeCommandDict = new System.Collections.Generic.Dictionary<int, HomeCommandBase>();
    // Every command is given the shared Event and this component, then indexed under its ID for
    // CommandExec.
    for (int index = 0; index < this.HomeCommands.Length; ++index) {
      this.HomeCommands[index].AddEvent(this.Event);
      this.HomeCommands[index].SetCoroutineObject(this);
      this.HomeCommandDict.Add(this.HomeCommands[index].ID, this.HomeCommands[index]);
    }
    this.CloseColliderCheck = false;
    // Each handler below looks up the foremost screen when the event fires, so the same event
    // reaches whichever pop-up or base screen is on top at that moment.
    this.Event.GlowEffectEndEvent += new Handler(this.GlowEffectEndEvent);
    this.Event.GlowEffectUpdateEvent += new HandlerGlowEffectUpdate(this.GlowEffectUpdateEvent);
    this.Event.GlowEffectOnEvent += new HandlerGlowEffectON(this.GlowEffectOnEvent);
    this.Event.OrganizationShineOffEvent += new Handler(this.UnitSelectFrameOff);
    this.Event.OrganizationShineOnEvent += new HandlerINT(this.UnitSelectFrameOn);
    this.Event.ResultNextExpEffectEvent += new HandlerResultNextEXPEffect(this.ResultNextEXPEffectEvent);
    this.Event.ResultFriendApplicationActive += new HandlerINTINT(this.ResultFriendApplicationActiveEvent);
    this.Event.GatyaResultEvent += new HandlerResultGatyaView(this.GatyaResultEvent);
    this.Event.GatyaResultSkipEvent += new Handler(this.GatyaResultSkipEvent);
    this.Event.GatyaResultButtonShow += new HandlerBoolean(this.GatyaResultButtonShow);
    this.Event.GatyaResultShowEvent += new HandlerHandler(this.GatyaResultShowEvent);
    this.Event.FriendSearchIDUpdate += new Handler(this.SearchFriendIDUpdate);
    this.Event.Clear02PlayAnimeEvent += new HandlerResultAnimation(this.Clear02PlayAnimeEvent);
    this.Event.Clear02SkipAnimeEvent += new HandlerBoolean(this.Clear02SkipAnimeEvent);
    this.Event.Clear01PlayAnimeEvent += new HandlerResultAnimation(this.Clear01PlayAnimEvent);
  }

  /// <summary>
  /// Turns the per-frame processing in FixedUpdate and Update on or off.
  /// </summary>
  public void SetViewUpdate(bool update) {
    this.viewUpdate = update;
  }

  /// <summary>
  /// Each physics step, updates the view models of the foremost screen: the top pop-up if one
  /// exists, otherwise the base screen. The move view is updated as well unless its ID is -1. The
  /// scroll manager is then allowed to scroll only while GetBaseOrInnerUpdate is true, and this
  /// also runs when no view controller exists yet.
  /// </summary>
  public void FixedUpdate() {
    if (!this.viewUpdate)
      return;
    if (this.InnerViewController != null) {
      InnerScreenStatus innerScreenStatus = null;
      if (this.PopUpObject != null && this.PopUpObject.Count > 0)
        innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
      if (innerScreenStatus == null)
        innerScreenStatus = this.InnnerBaseObject;
      if (innerScreenStatus != null) {
        this.InnerViewController.ViewModelUpdate(innerScreenStatus.ViewID);
        if (innerScreenStatus.MoveViewID != -1)
          this.InnerViewController.ViewModelUpdate(innerScreenStatus.MoveViewID);
      }
    }
    AbstractManager<ScrollManager>.GetInstance().SetScrollUpdate(this.GetBaseOrInnerUpdate);
  }

  /// <summary>
  /// Handles the back action from two sources: the inner controller's own back-button check, and
  /// the Escape key once that check does not fire.
  /// </summary>
  public void Update() {
    if (!this.viewUpdate || !this.UpdateFlg)
      return;
    if (this.InnerController != null && this.GetInnerUpdateFlg() && this.InnerController.CheckbackButton()) {
      this.UpdateFlg = false;
      // UpdateFlg stays false until the transition reports completion through the last callback.
      this.Event.HomeInnerTransButtonDownEvent.Invoke(null, HomeFactory.HomeScreenType.none, 0, 2, null, true, () => this.UpdateFlg = true);
    } else {
      // Escape is only handled when no web view is open, no pop-up is open, no quit dialog is
      // running, a UI controller exists with its home update flag set, and the tutorial manager's
      // update flag is set.
      if (AbstractManager<WebviewManager>.GetInstance().OpeningWebView || this.PopUpObject != null && this.PopUpObject.Count != 0 || this.ApplicationQuit != null || !(this.UIController != null) || (!this.UIController.GetHomeUpdateFlg || !AbstractManager<TutorialManager>.GetInstance().UpdateFlg) || !UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        return;
      AbstractManager<SoundManager>.GetInstance().PlaySound(4, 0);
      // On the Home screen, Escape asks whether to quit; the manager and home update flags stay
      // cleared until the dialog is declined.
      if (this.UIController.NowType == HomeFactory.HomeScreenType.Home) {
        this.UIController.SetHomeUpdateFlg(false);
        this.UpdateFlg = false;
        // The handle is kept so that Update ignores further Escape presses while the dialog is
        // open.
        this.ApplicationQuit = this.StartCoroutine(this.BackButtonApplicationQuit(() => {
          this.ApplicationQuit = null;
          this.UpdateFlg = true;
          this.UIController.SetHomeUpdateFlg(true);
        }));
      } else if (this.UIController.NowType != HomeFactory.HomeScreenType.ExtraScreen) {
        // Returns for Gatya state 3, and returns whenever TutorialType is neither 9 nor 999, so
        // the return to Home only happens outside Gatya state 3 with TutorialType 9 or 999.
        if (this.UIController.NowType == HomeFactory.HomeScreenType.Gatya && this.UIController.NowStateID == 3 || AbstractManager<PlayerInfoManager>.GetInstance().TutorialType != 9 && AbstractManager<PlayerInfoManager>.GetInstance().TutorialType != 999)
          return;
        this.UpdateFlg = false;
        // The fade coroutine sets UpdateFlg back to true only after the fade-in completes.
        this.StartCoroutine(this.BackButtonHomeTransCoroutine(() => this.UpdateFlg = true));
      }
    }
  }

  /// <summary>
  /// Shows the quit dialog and polls every frame until one of its two callbacks fires. On OK the
  /// application quits and Finish is not called, so the flags cleared by Update stay cleared; on
  /// cancel Finish restores them.
  /// </summary>
  private System.Collections.IEnumerator BackButtonApplicationQuit(Handler Finish) {
    bool loop = true;
    bool Ok = false;
    AbstractManager<DialogMessageManager>.GetInstance().Message_ApplicationQuit(() => {
      Ok = true;
      loop = false;
    }, () => loop = false);
    while (loop)
      yield return 0;
    if (Ok)
      UnityEngine.Application.Quit();
    else
      Finish();
  }

  /// <summary>
  /// Fades to black, switches the base screen to Home state 0, then fades back in. Each step waits
  /// for its own callback, so the screen switch happens entirely behind the black fade.
  /// </summary>
  private System.Collections.IEnumerator BackButtonHomeTransCoroutine(Handler Finish) {
    bool loop = true;
    AbstractManager<FadeManager>.GetInstance().StartFadeOut(UnityEngine.Color.black, FadeManager.FadeSpeed.Fast, () => loop = false);
    while (loop)
      yield return 0;
    loop = true;
    this.Event.HomeBaseTransEvent.Invoke(HomeFactory.HomeScreenType.Home, 0, () => loop = false, true);
    while (loop)
      yield return 0;
    loop = true;
    AbstractManager<FadeManager>.GetInstance().StartFadeIn(UnityEngine.Color.black, FadeManager.FadeSpeed.Fast, () => loop = false);
    while (loop)
      yield return 0;
    Finish();
  }

  /// <summary>
  /// Lets the inner controller run its close action when one exists; otherwise the close completes
  /// at once.
  /// </summary>
  public void NowScreenCloseAction(Handler Finish, Handler Error) {
    if (this.InnerController != null)
      this.InnerController.CloseAction(Finish, Error);
    else
      Finish();
  }

  /// <summary>
  /// Runs a follow-up transition after a screen closes, then calls Finish.
  /// </summary>
  public void NowScreenCloseAfterAction(HomeFactory.HomeScreenType type, int StateID, Handler Finish) {
    this.StartCoroutine(this.NowScreenCloseAfterActionCoroutine(type, StateID, Finish));
  }

  /// <summary>
  /// Only when ExtraView state 0 closes while Team state 5 is foremost does this raise a transition
  /// to Team state 6 and wait for it; in every other case loop stays false and Finish runs at once.
  /// </summary>
  private System.Collections.IEnumerator NowScreenCloseAfterActionCoroutine(HomeFactory.HomeScreenType type, int StateID, Handler Finish) {
    bool loop = false;
    if (type == HomeFactory.HomeScreenType.ExtraView && StateID == 0) {
      InnerScreenStatus foremostStatus = this.GetForemostStatus();
      if (foremostStatus.Type == HomeFactory.HomeScreenType.Team && foremostStatus.StateID == 5) {
        loop = true;
        this.Event.HomeInnerTransEvent.Invoke(null, HomeFactory.HomeScreenType.Team, 6, -1, null, true, () => loop = false);
      }
    }
    while (loop)
      yield return 0;
    Finish();
  }

  /// <summary>
  /// Unsubscribes the handlers added in Awake and SetThroughBG, then drops references to
  /// controllers, model and cameras. Removing a delegate built with new works because C# matches
  /// removal by target and method.
  /// </summary>
  public void OnDestroy() {
    if (this.CloseColliderButton != null)
      this.CloseColliderButton.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.CloseButtonDown);
    this.Event.GlowEffectEndEvent -= new Handler(this.GlowEffectEndEvent);
    this.Event.GlowEffectUpdateEvent -= new HandlerGlowEffectUpdate(this.GlowEffectUpdateEvent);
    this.Event.GlowEffectOnEvent -= new HandlerGlowEffectON(this.GlowEffectOnEvent);
    this.Event.OrganizationShineOffEvent -= new Handler(this.UnitSelectFrameOff);
    this.Event.OrganizationShineOnEvent -= new HandlerINT(this.UnitSelectFrameOn);
    this.Event.ResultNextExpEffectEvent -= new HandlerResultNextEXPEffect(this.ResultNextEXPEffectEvent);
    this.Event.ResultFriendApplicationActive -= new HandlerINTINT(this.ResultFriendApplicationActiveEvent);
    this.Event.GatyaResultEvent -= new HandlerResultGatyaView(this.GatyaResultEvent);
    this.Event.GatyaResultSkipEvent -= new Handler(this.GatyaResultSkipEvent);
    this.Event.GatyaResultButtonShow -= new HandlerBoolean(this.GatyaResultButtonShow);
    this.Event.FriendSearchIDUpdate -= new Handler(this.SearchFriendIDUpdate);
    this.Event.GatyaResultShowEvent -= new HandlerHandler(this.GatyaResultShowEvent);
    this.Event.Clear02PlayAnimeEvent -= new HandlerResultAnimation(this.Clear02PlayAnimeEvent);
    this.Event.Clear02SkipAnimeEvent -= new HandlerBoolean(this.Clear02SkipAnimeEvent);
    this.InnerController = null;
    this.InnerViewController = null;
    this.UIController = null;
    this.UIModel = null;
    this.overCamera = null;
    this.screenCamera = null;
    this.over2Camera = null;
    this.screen2Camera = null;
  }

  /// <summary>
  /// Forwards the event to the foremost screen's main view command and, when a move view exists, to
  /// its move view command. It assumes InnerViewController and a base status exist, since neither
  /// is checked for null.
  /// </summary>
  public void GlowEffectEndEvent() {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    // A view command may leave this delegate unassigned, so it is checked before invoking.
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GlowEffectEndEvent != null)
      this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GlowEffectEndEvent();
    // A MoveViewID of -1 means the screen has no move object, so only the main view receives the
    // event.
    if (innerScreenStatus.MoveViewID == -1 || this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).GlowEffectEndEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).GlowEffectEndEvent();
  }

  /// <summary>
  /// Same routing as GlowEffectEndEvent: foremost screen's main view, then its move view when one
  /// exists, with every argument passed through unchanged.
  /// </summary>
  private void GlowEffectUpdateEvent(int NextMoney, int MyMoney, int NowLevel, int MaxLevel, float Parcent, bool ButtonDown) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GlowEffectUpdateEvent != null)
      this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GlowEffectUpdateEvent(NextMoney, MyMoney, NowLevel, MaxLevel, Parcent, ButtonDown);
    if (innerScreenStatus.MoveViewID == -1 || this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).GlowEffectUpdateEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).GlowEffectUpdateEvent(NextMoney, MyMoney, NowLevel, MaxLevel, Parcent, ButtonDown);
  }

  /// <summary>
  /// Forwards the stat bonus values to the foremost screen's main and move view commands, skipping
  /// either one whose handler is unassigned.
  /// </summary>
  private void GlowEffectOnEvent(int PlusATK, int PlusREC, int PlusHP) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GlowEffectOnEvent != null)
      this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GlowEffectOnEvent(PlusATK, PlusREC, PlusHP);
    if (innerScreenStatus.MoveViewID == -1 || this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).GlowEffectOnEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).GlowEffectOnEvent(PlusATK, PlusREC, PlusHP);
  }

  /// <summary>
  /// Forwards both values to the foremost screen's main view and, when present, its move view.
  /// </summary>
  private void ResultFriendApplicationActiveEvent(int active, int FriendApply) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).ResultFriendApplicationActive != null)
      this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).ResultFriendApplicationActive(active, FriendApply);
    if (innerScreenStatus.MoveViewID == -1 || this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).ResultFriendApplicationActive == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).ResultFriendApplicationActive(active, FriendApply);
  }

  /// <summary>
  /// Forwards the experience values to the foremost screen's main view and, when present, its move
  /// view.
  /// </summary>
  private void ResultNextEXPEffectEvent(int GetEXP, int NextEXP, float Parcent, int NowRank) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).ResultNextExpEffectEvent != null)
      this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).ResultNextExpEffectEvent(GetEXP, NextEXP, Parcent, NowRank);
    if (innerScreenStatus.MoveViewID == -1 || this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).ResultNextExpEffectEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).ResultNextExpEffectEvent(GetEXP, NextEXP, Parcent, NowRank);
  }

  /// <summary>
  /// Routes the number to the foremost screen's main and move view commands through their
  /// OrganizationShineOnEvent delegates.
  /// </summary>
  private void UnitSelectFrameOn(int Num) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).OrganizationShineOnEvent != null)
      this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).OrganizationShineOnEvent(Num);
    if (innerScreenStatus.MoveViewID == -1 || this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).OrganizationShineOnEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).OrganizationShineOnEvent(Num);
  }

  /// <summary>
  /// Routes the off event to the foremost screen's main and move view commands.
  /// </summary>
  private void UnitSelectFrameOff() {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).OrganizationShineOffEvent != null)
      this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).OrganizationShineOffEvent();
    if (innerScreenStatus.MoveViewID == -1 || this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).OrganizationShineOffEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.MoveViewID).OrganizationShineOffEvent();
  }

  /// <summary>
  /// Unlike the handlers above, this and the handlers below forward only to the foremost screen's
  /// main view. When that view has no handler, the caller's Finish is not invoked.
  /// </summary>
  private void GatyaResultEvent(int idx, bool skip, bool trans, Handler Finish) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GatyaResultViewEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GatyaResultViewEvent(idx, skip, trans, Finish);
  }

  /// <summary>
  /// Forwards the skip request to the foremost main view only.
  /// </summary>
  private void GatyaResultSkipEvent() {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GatyaResultSkipEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GatyaResultSkipEvent();
  }

  /// <summary>
  /// Forwards the visibility flag to the foremost main view only.
  /// </summary>
  private void GatyaResultButtonShow(bool enable) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GatyaResultButtonShow == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GatyaResultButtonShow(enable);
  }

  /// <summary>
  /// Forwards to the foremost main view only; Finish is passed on, so completion depends on that
  /// view calling it.
  /// </summary>
  private void GatyaResultShowEvent(Handler Finish) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GatyaResultShowEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).GatyaResultShowEvent(Finish);
  }

  /// <summary>
  /// Tells the foremost main view to update its friend search ID display.
  /// </summary>
  private void SearchFriendIDUpdate() {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).FriendSearchIDUpdate == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).FriendSearchIDUpdate();
  }

  /// <summary>
  /// Forwards the animation request and Finish to the foremost main view only.
  /// </summary>
  private void Clear02PlayAnimeEvent(int type, int idx, Handler Finish) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).Clear02PlayAnimeEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).Clear02PlayAnimeEvent(type, idx, Finish);
  }

  /// <summary>
  /// Forwards the skip flag to the foremost main view only.
  /// </summary>
  private void Clear02SkipAnimeEvent(bool skip) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).Clear02SkipAnimeEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).Clear02SkipAnimeEvent(skip);
  }

  /// <summary>
  /// Forwards the animation request and Finish to the foremost main view's Clear01PlayAnimeEvent.
  /// </summary>
  private void Clear01PlayAnimEvent(int type, int idx, Handler Finish) {
    InnerScreenStatus innerScreenStatus = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - 1];
    if (innerScreenStatus == null)
      innerScreenStatus = this.InnnerBaseObject;
    if (this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).Clear01PlayAnimeEvent == null)
      return;
    this.InnerViewController.GetViewCommand(innerScreenStatus.ViewID).Clear01PlayAnimeEvent(type, idx, Finish);
  }

  /// <summary>
  /// Stores the cameras read through the OverCamera, ScreenCamera, Over2Camera and Screen2Camera
  /// properties.
  /// </summary>
  public void SetCamera(UnityEngine.Camera over, UnityEngine.Camera screen, UnityEngine.Camera over2, UnityEngine.Camera screen2) {
    this.overCamera = over;
    this.screenCamera = screen;
    this.over2Camera = over2;
    this.screen2Camera = screen2;
  }

  /// <summary>
  /// Accepts null, in which case no close button is hooked up. Otherwise the background's
  /// tk2dButton, if present, closes pop-ups, and the background starts hidden until a pop-up that
  /// keeps the screen beneath turns it on.
  /// </summary>
  public void SetThroughBG(UnityEngine.GameObject throughBG) {
    this.ThroughBG = throughBG;
    if (!(this.ThroughBG != null))
      return;
    this.CloseColliderButton = this.ThroughBG.GetComponent<tk2dButton>();
    if (this.CloseColliderButton != null)
      this.CloseColliderButton.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.CloseButtonDown);
    this.ThroughBG.SetActive(false);
  }

  /// <summary>
  /// Closes the foremost pop-up when the background is tapped, but only while the tutorial and
  /// inner controller allow updates and the current pop-up enables the close collider. Inner
  /// updates are disabled during the close so taps cannot start a second close, and they are
  /// re-enabled once the close finishes.
  /// </summary>
  private void CloseButtonDown(tk2dButton button) {
    if (!AbstractManager<TutorialManager>.GetInstance().UpdateFlg || !this.InnerController.UpdateFlg || !this.CloseColliderCheck)
      return;
    this.InnerController.UpdateFlg = false;
    this.PopUpWindowClose(new Handler((() => this.InnerController.UpdateFlg = true)));
  }

  /// <summary>
  /// Unknown command IDs return silently without calling Finish. A known command runs against the
  /// inner controller's model, and Finish is reached through a lambda, so it must be non-null by
  /// the time the command completes.
  /// </summary>
  public void CommandExec(HomeFactory.HomeScreenType type, int StateID, int CommandID, int[] kind, tk2dButton CallButton, Handler Finish) {
    if (!this.HomeCommandDict.ContainsKey(CommandID))
      return;
    this.HomeCommandDict[CommandID].Exec(this.InnerController.model, kind, type, StateID, CallButton, () => Finish());
  }

  /// <summary>
  /// UIModel is always set together with UIController here, which is why other methods test one and
  /// then use the other.
  /// </summary>
  public void SetScreenModel(HomeScreenController controller) {
    this.UIController = controller;
    this.UIModel = controller.GetUIScreenModel();
  }

  /// <summary>
  /// Destroys the background through the UI controller when a screen model was set, then finishes
  /// synchronously.
  /// </summary>
  public void BaseWindowClose(Handler Finish) {
    if (this.UIModel != null)
      this.UIController.DestroyBG();
    Finish();
  }

  /// <summary>
  /// Returns 0 for every type and state, so BaseWindowOpen always selects the first background
  /// root.
  /// </summary>
  private int GetBaseBGNumber(HomeFactory.HomeScreenType type, int stateID) {
    return 0;
  }

  /// <summary>
  /// Replaces the whole screen stack with a new base screen; see BaseWindowOpenCoroutine.
  /// </summary>
  public void BaseWindowOpen(HomeFactory.HomeScreenType type, int stateID, Handler Finish) {
    this.StartCoroutine(this.BaseWindowOpenCoroutine(type, stateID, Finish, this.GetBaseBGNumber(type, stateID)));
  }

  /// <summary>
  /// Pushes a new pop-up screen on top of the stack; see PopUpWindowOpenCoroutine.
  /// </summary>
  public void PopUpWindowOpen(HomeFactory.HomeScreenType type, int stateID, Handler Finish) {
    this.StartCoroutine(this.PopUpWindowOpenCoroutine(type, stateID, Finish));
  }

  /// <summary>
  /// Returns true for any input.
  /// </summary>
  public bool NextExtraViewOpenCheck(HomeFactory.HomeScreenType type, int StateID, int CommonSelectUnitMonsterNum) {
    return true;
  }

  /// <summary>
  /// Closes the top pop-up, reopens the screen beneath and refreshes it.
  /// </summary>
  public void PopUpWindowClose(Handler Finish) {
    this.StartCoroutine(this.PopUpWindowCloseCoroutine(1, Finish, true));
  }

  public void PopUpWindowClose(Handler Finish, bool Reflash) {
    this.StartCoroutine(this.PopUpWindowCloseCoroutine(1, Finish, Reflash));
  }

  /// <summary>
  /// Closes the top pop-up without reopening or reinitializing the screen that becomes foremost.
  /// </summary>
  public void PopUpWindowClose_BeforeNotOpen(Handler Finish, bool Reflash) {
    this.StartCoroutine(this.PopUpWindowCloseCoroutine(1, Finish, Reflash, false));
  }

  /// <summary>
  /// Closes Count pop-ups from the top; counts above the stack size are clamped in
  /// CloseClearPopUpScreen.
  /// </summary>
  public void PopUpWindowClose(int Count, Handler Finish) {
    this.StartCoroutine(this.PopUpWindowCloseCoroutine(Count, Finish, true));
  }

  /// <summary>
  /// Finishes at once when no pop-up exists; otherwise closes the whole stack and reopens the base
  /// screen.
  /// </summary>
  public void PopUpWindowCloseAll(Handler Finish) {
    if (this.PopUpObject != null) {
      if (this.PopUpObject.Count == 0) {
        Finish();
        return;
      }
      this.StartCoroutine(this.PopUpWindowCloseCoroutine(this.PopUpObject.Count, Finish, true));
    } else
      Finish();
  }

  /// <summary>
  /// Loads the background, shows only the transition roots for stateID, then builds the new screen,
  /// closes every old screen, and installs the new one as base. The new objects are created before
  /// the old screens close, and each step waits for its callback.
  /// </summary>
  private System.Collections.IEnumerator BaseWindowOpenCoroutine(HomeFactory.HomeScreenType type, int stateID, Handler Finish, int BGnum = 0) {
    bool loop = true;
    if (this.UIModel != null) {
      this.UIController.LoadBG(type, () => loop = false);
      while (loop)
        yield return 0;
      HomeScreenModel ScreenModel = this.UIController.GetNowScreenModel();
      ScreenModel.gameObject.SetActive(true);
      int num = -1;
      int index1 = 0;
      // Example: three transition entries, entry 1 matches stateID with two roots, BGnum 0. Every
      // root of entries 0 and 2 is hidden, entry 1 root 0 is shown and root 1 is hidden. When no
      // entry matches, num stays -1 and all roots end up hidden.
      while (index1 < ScreenModel.Transition.Length) {
        if (ScreenModel.Transition[index1].StateID == stateID) {
          num = index1;
        } else {
          int index2 = 0;
          while (index2 < ScreenModel.Transition[index1].Roots.Length) {
            ScreenModel.Transition[index1].Roots[index2].SetActive(false);
            ++index2;
          }
        }
        ++index1;
      }
      if (num != -1) {
        // A BGnum past the last root falls back to root 0; for example, with two roots, BGnum 5
        // becomes 0.
        if (BGnum > ScreenModel.Transition[num].Roots.Length - 1)
          BGnum = 0;
        int index3 = 0;
        while (index3 < ScreenModel.Transition[num].Roots.Length) {
          ScreenModel.Transition[num].Roots[index3].SetActive(index3 == BGnum);
          ++index3;
        }
      }
    }
    // Pop-up state is reset here: swipe cleared, through background hidden and the close collider
    // disabled, since a base screen never has a screen beneath it.
    loop = true;
    bool loop2 = true;
    AbstractManager<HomeSwipeManager>.GetInstance().SwipeClear();
    if (this.ThroughBG != null)
      this.ThroughBG.SetActive(false);
    this.CloseColliderCheck = false;
    UnityEngine.GameObject bo = null;
    UnityEngine.GameObject mo = null;
    this.StartCoroutine(this.CreateInnerScreen(type, stateID, a => {
      bo = a;
      loop = false;
    }, b => {
      mo = b;
      loop2 = false;
    }));
    // CreateInnerScreen reports the base and move objects through separate callbacks, so both
    // flags must clear.
    while (loop || loop2)
      yield return 0;
    loop = true;
    // Removes every pop-up, the base window and the old base objects before the new base is
    // installed.
    this.CloseAllScreen(() => loop = false);
    while (loop)
      yield return 0;
    loop = true;
    this.InnerModelChenge(true, type, stateID, bo, mo, () => loop = false);
    while (loop)
      yield return 0;
    Finish();
  }

  /// <summary>
  /// Creates the new screen, then decides what happens to the screens beneath it from the new
  /// model's flags. BeforeScreenLeave keeps everything beneath visible. Otherwise the current top
  /// pop-up is hidden, and the base is closed unless BaseKeep_BeforeClose is set. When the factory
  /// returns no base object, nothing is pushed and Finish runs.
  /// </summary>
  private System.Collections.IEnumerator PopUpWindowOpenCoroutine(HomeFactory.HomeScreenType type, int stateID, Handler Finish) {
    bool loop = true;
    bool loop2 = true;
    AbstractManager<HomeSwipeManager>.GetInstance().SwipeClear();
    UnityEngine.GameObject bo = null;
    UnityEngine.GameObject mo = null;
    HomeInnerModel m = null;
    this.StartCoroutine(this.CreateInnerScreen(type, stateID, a => {
      bo = a;
      loop = false;
    }, b => {
      mo = b;
      loop2 = false;
    }));
    while (loop || loop2)
      yield return 0;
    if (bo != null) {
      m = bo.GetComponent<HomeInnerModel>();
      // When the base is kept or left in place, the through background is shown and the close
      // collider is enabled, so a tap behind the pop-up closes it.
      if (!m.BeforeScreenLeave) {
        if (!m.BaseKeep_BeforeClose) {
          if (this.ThroughBG != null)
            this.ThroughBG.SetActive(false);
          this.CloseColliderCheck = false;
          loop = true;
          this.CloseBaseScreen(() => loop = false);
          while (loop)
            yield return 0;
        } else {
          if (this.ThroughBG != null)
            this.ThroughBG.SetActive(true);
          this.CloseColliderCheck = true;
        }
        loop = true;
        // Hides the current top pop-up without destroying it; its ViewWindowID becomes -1 so it
        // can be reopened later.
        this.ClosePopUpScreen(() => loop = false);
        while (loop)
          yield return 0;
      } else {
        if (this.ThroughBG != null)
          this.ThroughBG.SetActive(true);
        this.CloseColliderCheck = true;
      }
      loop = true;
      // Base is false, so the new screen is pushed onto PopUpObject rather than replacing the
      // base.
      this.InnerModelChenge(false, type, stateID, bo, mo, () => loop = false);
      while (loop)
        yield return 0;
    }
    Finish();
  }

  /// <summary>
  /// Destroys count pop-ups from the top, then, unless BeforeScreenOpen is false, reopens and
  /// reinitializes the screen that becomes foremost. That is the base screen when the stack is
  /// empty, otherwise the new top pop-up. A window size of -1 means the screen has no window, so
  /// its objects are only reactivated.
  /// </summary>
  private System.Collections.IEnumerator PopUpWindowCloseCoroutine(int count, Handler Finish, bool Reflash, bool BeforeScreenOpen = true) {
    AbstractManager<HomeSwipeManager>.GetInstance().SwipeClear();
    bool loop = true;
    this.CloseClearPopUpScreen(count, () => loop = false);
    while (loop)
      yield return 0;
    if (BeforeScreenOpen) {
      InnerScreenStatus s;
      bool OpenLoop = false;
      if (this.PopUpObject.Count == 0) {
        s = this.InnnerBaseObject;
        if (s.BaseModel.WindowSize != -1) {
          loop = true;
          OpenLoop = true;
          this.OpenBaseScreen(s.BaseModel.WindowPosition, s.BaseModel.WindowSize, () => loop = false, () => OpenLoop = false);
        } else {
          s.BaseObj.SetActive(true);
          if (s.MoveObj != null)
            s.MoveObj.SetActive(true);
        }
      } else {
        s = this.PopUpObject[this.PopUpObject.Count - 1];
        if (s.BaseModel.WindowSize != -1) {
          loop = true;
          OpenLoop = true;
          int depth = 0;
          // Depth 1 is used for screens that keep the one beneath visible, matching the depth used
          // when they were first opened.
          if (s.BaseModel.BeforeScreenLeave || s.BaseModel.BaseKeep_BeforeClose)
            depth = 1;
          this.OpenPopUpScreen(s.BaseModel.WindowPosition, s.BaseModel.WindowSize, depth, () => loop = false, () => OpenLoop = false);
        } else {
          s.BaseObj.SetActive(true);
          if (s.MoveObj != null)
            s.MoveObj.SetActive(true);
        }
      }
      // Walks down the stack to find the first screen that sets its own bars. Example: 3 pop-ups
      // with the top keeping bars; index 2 checks element 1, and if that keeps bars too, index 3
      // checks element 0; if that also keeps them, index 4 exceeds 3 and the base screen's bar
      // settings are used.
      if (s.BaseModel.BeforeBarKeep) {
        int index = 2;
        InnerScreenStatus innerScreenStatus;
        while (true) {
          if (index > this.PopUpObject.Count) {
            innerScreenStatus = this.InnnerBaseObject;
            break;
          }
          innerScreenStatus = this.PopUpObject[this.PopUpObject.Count - index];
          if (!innerScreenStatus.BaseModel.BeforeBarKeep)
            break;
          ++index;
        }
        this.UIController.SetUnderBarActive(innerScreenStatus.BaseModel.TranslationUnderBar);
        this.UIController.SetStatusBarActive(innerScreenStatus.BaseModel.PlayerStatusInfoBar);
      } else {
        this.UIController.SetUnderBarActive(s.BaseModel.TranslationUnderBar);
        this.UIController.SetStatusBarActive(s.BaseModel.PlayerStatusInfoBar);
      }
      // A screen that keeps the one beneath shows the through background, and tapping it closes
      // the pop-up except on Gatya state 1. An inactive base is reopened as well, and the inner
      // controller is initialized with the base's saved state when its window opens.
      if (s.BaseModel.BeforeScreenLeave || s.BaseModel.BaseKeep_BeforeClose) {
        if (this.ThroughBG != null)
          this.ThroughBG.SetActive(true);
        if (s.Type == HomeFactory.HomeScreenType.Gatya && s.StateID == 1)
          this.CloseColliderCheck = false;
        else
          this.CloseColliderCheck = true;
        InnerScreenStatus innerScreenStatus = this.InnnerBaseObject;
        if (!innerScreenStatus.BaseObj.activeSelf) {
          if (innerScreenStatus.BaseModel.WindowSize != -1) {
            loop = true;
            OpenLoop = true;
            this.OpenBaseScreen(innerScreenStatus.BaseModel.WindowPosition, innerScreenStatus.BaseModel.WindowSize, () => this.InnerController.Initialize(innerScreenStatus.BaseModel, innerScreenStatus.MoveModel, innerScreenStatus.Type, innerScreenStatus.StateID, innerScreenStatus.Info, null, () => loop = false, Reflash), () => OpenLoop = false);
          } else {
            innerScreenStatus.BaseObj.SetActive(true);
            if (innerScreenStatus.MoveObj != null)
              innerScreenStatus.MoveObj.SetActive(true);
          }
        }
      } else {
        if (this.ThroughBG != null)
          this.ThroughBG.SetActive(false);
        this.CloseColliderCheck = false;
      }
      // Waits for the open step of the windows started above; the animation end is tracked
      // separately by OpenLoop.
      while (loop)
        yield return 0;
      // Swipe screens rebuild their swipe model: the move view's objects are deleted, one frame
      // passes, then swiping is initialized again from the move object.
      if (s.BaseModel.Swipe && s.MoveObj != null) {
        this.InnerViewController.DeleteViewObjectForModel(s.MoveViewID);
        yield return 0;
        AbstractManager<HomeSwipeManager>.GetInstance().InitSwipeModel(s.MoveObj, s.MoveViewID, s.Type, s.StateID, s.MoveModel.AutoSwipe, s.BaseModel.HomeScreenMonsterStatus[0].SwipeCollider);
        AbstractManager<HomeSwipeManager>.GetInstance().SetUpdateFlg(true);
      }
      bool InitLoop = true;
      // This final initialization targets the new foremost screen with the info saved when it was
      // covered, so the controller ends up on s even if the base was initialized above.
      this.InnerController.Initialize(s.BaseModel, s.MoveModel, s.Type, s.StateID, s.Info, null, () => InitLoop = false, Reflash);
      while (OpenLoop)
        yield return 0;
      while (InitLoop)
        yield return 0;
      // The UI controller records the type and state only after both the window animation and
      // initialization have completed.
      this.UIController.NowType = s.Type;
      this.UIController.NowStateID = s.StateID;
    }
    Finish();
  }

  /// <summary>
  /// Fetches the controllers on first use, then asks the factory for the base and move objects and
  /// waits until both callbacks have fired. Finish1 receives the base object and Finish2 the move
  /// object, which may be null.
  /// </summary>
  private System.Collections.IEnumerator CreateInnerScreen(HomeFactory.HomeScreenType type, int stateID, HandlerObject Finish1, HandlerObject Finish2) {
    if (this.InnerViewController == null) {
      this.InnerViewController = this.InnnerControllerObject.GetComponent<HomeInnerViewController>();
      AbstractManager<HomeSwipeManager>.GetInstance().SetViewController(this.InnerViewController);
    }
    if (this.InnerController == null) {
      this.InnerController = this.InnnerControllerObject.GetComponent<HomeInnerController>();
      this.InnerController.AddEvent();
    }
    bool loop1 = true;
    bool loop2 = true;
    UnityEngine.GameObject bo = null;
    UnityEngine.GameObject mo = null;
    AbstractManager<HomeFactory>.GetInstance().CreateInnerScreen(type, stateID, obj => {
      bo = obj;
      loop1 = false;
    }, obj => {
      mo = obj;
      loop2 = false;
    });
    while (loop1 || loop2)
      yield return 0;
    Finish1(bo);
    Finish2(mo);
  }

  /// <summary>
  /// Merges refresh requests so that at most one refresh runs and one waits. With none running, the
  /// refresh starts. With one running and none waiting, a waiter starts. Otherwise the request is
  /// merged into the waiter's pending info. Example: three calls in one frame: the first runs; the
  /// second starts the waiter; the third's flags are ORed in and its Finish is appended, so one
  /// later refresh calls both Finish handlers.
  /// </summary>
  public void ViewRefleshMain(bool ReflashSwipe = true, bool GraphicReflesh = true, Handler Finish = null, bool VariableReflesh = true) {
    // Variable data is only refreshed together with graphics.
    if (!GraphicReflesh)
      VariableReflesh = false;
    if (this.ViewRefleshMainCoroutineData == null)
      this.ViewRefleshMainCoroutineData = this.StartCoroutine(this.ViewRefleshMainCoroutine(ReflashSwipe, GraphicReflesh, Finish, VariableReflesh));
    else if (this.ViewRefleshMainCoroutineWaitData == null)
      this.ViewRefleshMainCoroutineWaitData = this.StartCoroutine(this.ViewRefleshMainCoroutineWait(ReflashSwipe, GraphicReflesh, Finish, () => this.ViewRefleshMainCoroutineWaitData = null, VariableReflesh));
    else
      this.AddViewRefleshMainCoroutineWaitInfo(ReflashSwipe, GraphicReflesh, Finish);
  }

  /// <summary>
  /// Refreshes the foremost screen in sequence: player status, main view with the saved select
  /// index, move view when present, then the right and left neighbour swipe screens with wrapped
  /// indices. Finish runs before the handle is cleared, so a ViewRefleshMain called from Finish is
  /// queued as a waiter rather than started.
  /// </summary>
  private System.Collections.IEnumerator ViewRefleshMainCoroutine(bool ReflashSwipe = true, bool GraphicReflesh = true, Handler Finish = null, bool VariableReflesh = false) {
    HomeInnerkeepInfo keepInfo = this.InnerController.GetHomeInnerInfo();
    InnerScreenStatus s = null;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      s = this.PopUpObject[this.PopUpObject.Count - 1];
    if (s == null)
      s = this.InnnerBaseObject;
    bool loop = true;
    if (this.PlayerStatusViewUpdate != null)
      this.PlayerStatusViewUpdate(() => loop = false);
    while (loop)
      yield return 0;
    loop = true;
    this.InnerViewController.ViewReflesh(s.ViewID, keepInfo.SelectIndex, -1, GraphicReflesh, () => loop = false, VariableReflesh);
    while (loop)
      yield return 0;
    if (s.MoveViewID != -1) {
      loop = true;
      this.InnerViewController.ViewReflesh(s.MoveViewID, keepInfo.SelectIndex, -1, GraphicReflesh, () => loop = false, VariableReflesh);
    }
    while (loop)
      yield return 0;
    if (ReflashSwipe && s.BaseModel.Swipe) {
      int SelectIndexR;
      int SelectIndexL;
      // Neighbour indices wrap around the page count; see GetSwipeSelectIndex.
      this.GetSwipeSelectIndex(s, out SelectIndexR, out SelectIndexL);
      loop = true;
      this.InnerViewController.ViewReflesh(AbstractManager<HomeSwipeManager>.GetInstance().GetSwipeScreen_R_ID(), 0, SelectIndexR, GraphicReflesh, () => loop = false, VariableReflesh);
      while (loop)
        yield return 0;
      loop = true;
      this.InnerViewController.ViewReflesh(AbstractManager<HomeSwipeManager>.GetInstance().GetSwipeScreen_L_ID(), 0, SelectIndexL, GraphicReflesh, () => loop = false, VariableReflesh);
      while (loop)
        yield return 0;
    }
    if (Finish != null)
      Finish();
    this.ViewRefleshMainCoroutineData = null;
  }

  /// <summary>
  /// Resets the pending info, records its own request as the first entry, polls until the running
  /// refresh clears its handle, then starts one refresh with everything merged in the meantime.
  /// VariableReflesh comes from this waiter's own request, not from merged ones. Finish2 clears the
  /// waiter handle so the next request can start a new waiter.
  /// </summary>
  private System.Collections.IEnumerator ViewRefleshMainCoroutineWait(bool ReflashSwipe, bool GraphicReflesh, Handler Finish, Handler Finish2, bool VariableReflesh) {
    this.ViewRefleshMainCoroutineWaitInfo.ReflashSwipe = false;
    this.ViewRefleshMainCoroutineWaitInfo.GraphicReflesh = false;
    this.ViewRefleshMainCoroutineWaitInfo.Finish = null;
    this.AddViewRefleshMainCoroutineWaitInfo(ReflashSwipe, GraphicReflesh, Finish);
    while (this.ViewRefleshMainCoroutineData != null)
      yield return 0;
    this.ViewRefleshMainCoroutineData = this.StartCoroutine(this.ViewRefleshMainCoroutine(this.ViewRefleshMainCoroutineWaitInfo.ReflashSwipe, this.ViewRefleshMainCoroutineWaitInfo.GraphicReflesh, this.ViewRefleshMainCoroutineWaitInfo.Finish, VariableReflesh));
    Finish2();
  }

  /// <summary>
  /// Flags are only ever turned on, so a merged refresh does the union of the work requested; each
  /// non-null Finish is appended to the multicast handler and runs in the order added.
  /// </summary>
  private void AddViewRefleshMainCoroutineWaitInfo(bool ReflashSwipe, bool GraphicReflesh, Handler Finish) {
    if (ReflashSwipe)
      this.ViewRefleshMainCoroutineWaitInfo.ReflashSwipe = true;
    if (GraphicReflesh)
      this.ViewRefleshMainCoroutineWaitInfo.GraphicReflesh = true;
    if (Finish == null)
      return;
    this.ViewRefleshMainCoroutineWaitInfo.Finish += Finish;
  }

  /// <summary>
  /// Installs new objects using the foremost screen's type and state. With no pop-up open they
  /// become a new base status; otherwise they are pushed as a new pop-up on top. PopUpObject must
  /// already exist, since its Count is read directly.
  /// </summary>
  public void NowInnerModelChenge(UnityEngine.GameObject o, UnityEngine.GameObject mo, Handler Finish) {
    bool NewObj = true;
    InnerScreenStatus NowInfo;
    if (this.PopUpObject.Count > 0) {
      NewObj = false;
      NowInfo = this.PopUpObject[this.PopUpObject.Count - 1];
    } else
      NowInfo = this.InnnerBaseObject;
    this.StartCoroutine(this.InnerModelChengeCoroutine(false, NewObj, NowInfo.Type, NowInfo.StateID, o, mo, Finish));
  }

  /// <summary>
  /// Installs the objects as the base screen when Base is true, or pushes them as a pop-up
  /// otherwise.
  /// </summary>
  public void InnerModelChenge(bool Base, HomeFactory.HomeScreenType type, int stateID, UnityEngine.GameObject bo, UnityEngine.GameObject mo, Handler Finish) {
    this.StartCoroutine(this.InnerModelChengeCoroutine(true, Base, type, stateID, bo, mo, Finish));
  }

  /// <summary>
  /// With a base object: records the status, sets the bars unless the model keeps the previous
  /// bars, parents the objects, opens a window, registers the view models, sets up swiping, and
  /// initializes the controller. Without one, only the UI controller's type and state are updated.
  /// Finish runs after initialization and the window animation both complete.
  /// </summary>
  private System.Collections.IEnumerator InnerModelChengeCoroutine(bool NewObj, bool Base, HomeFactory.HomeScreenType type, int stateID, UnityEngine.GameObject bo, UnityEngine.GameObject mo, Handler Finish) {
    if (bo != null) {
      InnerScreenStatus BeforeInfo = null;
      InnerScreenStatus NowInfo = null;
      UnityEngine.GameObject anchor;
      if (Base) {
        this.InnnerBaseObject = new InnerScreenStatus(bo, mo, type, stateID);
        NowInfo = this.InnnerBaseObject;
        anchor = AbstractManager<WindowManager>.GetInstance().GetBaseAnchor();
        if (!this.InnnerBaseObject.BaseModel.BeforeBarKeep) {
          this.UIController.SetUnderBarActive(this.InnnerBaseObject.BaseModel.TranslationUnderBar);
          this.UIController.SetStatusBarActive(this.InnnerBaseObject.BaseModel.PlayerStatusInfoBar);
        }
      } else {
        if (this.PopUpObject == null)
          this.PopUpObject = new System.Collections.Generic.List<InnerScreenStatus>();
        // Before pushing, the previous foremost screen's info is saved and common info is
        // captured. The new screen is initialized from these values, and the saved info is what
        // PopUpWindowCloseCoroutine restores when that screen is reopened.
        BeforeInfo = this.PopUpObject.Count <= 0 ? this.InnnerBaseObject : this.PopUpObject[this.PopUpObject.Count - 1];
        BeforeInfo.Info = this.InnerController.GetHomeInnerInfo();
        this.CInfo = this.InnerController.GetHomeInnerCInfo();
        this.PopUpObject.Add(new InnerScreenStatus(bo, mo, type, stateID));
        NowInfo = this.PopUpObject[this.PopUpObject.Count - 1];
        anchor = AbstractManager<WindowManager>.GetInstance().GetNextExtraAnchor();
        if (!NowInfo.BaseModel.BeforeBarKeep) {
          this.UIController.SetUnderBarActive(this.PopUpObject[this.PopUpObject.Count - 1].BaseModel.TranslationUnderBar);
          this.UIController.SetStatusBarActive(this.PopUpObject[this.PopUpObject.Count - 1].BaseModel.PlayerStatusInfoBar);
        }
      }
      HomeInnerModel m = bo.GetComponent<HomeInnerModel>();
      HomeInnerModel_Move mm = null;
      if (mo != null)
        mm = mo.GetComponent<HomeInnerModel_Move>();
      int windowSize = 0;
      if (m != null)
        windowSize = m.WindowSize;
      UnityEngine.Vector3 windowPos = UnityEngine.Vector3.zero;
      // A non-negative size places the screen at its model's window position under the chosen
      // anchor; a negative size reparents it under HomeInnerScreenAnchor.
      if (windowSize >= 0) {
        if (m != null)
          windowPos = m.WindowPosition;
      } else
        anchor = this.HomeInnerScreenAnchor;
      bo.transform.parent = anchor.transform;
      bo.transform.localPosition = UnityEngine.Vector3.zero;
      if (mo != null) {
        mo.transform.parent = anchor.transform;
        mo.transform.localPosition = UnityEngine.Vector3.zero;
      }
      bool OpenLoop = false;
      bool loop;
      if (windowSize != -1) {
        loop = true;
        // Base windows record ViewWindowID -1. Pop-up windows record the ID returned by
        // OpenWindowExtra, which ClosePopUpScreen and CloseClearPopUpScreen later use to close
        // them.
        if (Base) {
          NowInfo.ViewWindowID = -1;
          OpenLoop = true;
          AbstractManager<WindowManager>.GetInstance().OpenWindow(windowPos, windowSize, () => loop = false, () => OpenLoop = false);
        } else {
          int depth = 0;
          if (m.BeforeScreenLeave || m.BaseKeep_BeforeClose) {
            depth = 1;
            // For ExtraView state 46 the through background is moved to z -20 before its window
            // opens.
            if (type == HomeFactory.HomeScreenType.ExtraView && stateID == 46) {
              UnityEngine.Vector3 localPosition = this.ThroughBG.transform.localPosition;
              localPosition.z = -20f;
              this.ThroughBG.transform.localPosition = localPosition;
            }
          }
          NowInfo.ViewWindowID = AbstractManager<WindowManager>.GetInstance().OpenWindowExtra(windowPos, windowSize, depth, true, () => loop = false, () => OpenLoop = false);
        }
        while (loop)
          yield return 0;
      } else if (m.BeforeScreenLeave && type == HomeFactory.HomeScreenType.Gatya && stateID == 1) {
        bo.transform.localPosition = m.WindowPosition;
        this.CloseColliderCheck = false;
      }
      // The returned IDs are how every other method addresses this screen's views; -1 marks a
      // missing move view.
      NowInfo.ViewID = this.InnerViewController.AddModel((HomeInnerModel_View) m, type, stateID);
      if (mm != null)
        NowInfo.MoveViewID = this.InnerViewController.AddModel(mm, type, stateID);
      else
        NowInfo.MoveViewID = -1;
      // Swiping needs both the model's Swipe flag and a move object, and uses the first monster
      // status entry's collider.
      if (m.Swipe && mo != null) {
        AbstractManager<HomeSwipeManager>.GetInstance().InitSwipeModel(mo, NowInfo.MoveViewID, type, stateID, mm.AutoSwipe, m.HomeScreenMonsterStatus[0].SwipeCollider);
        AbstractManager<HomeSwipeManager>.GetInstance().SetUpdateFlg(true);
      }
      bool InitLoop = true;
      // Pop-ups start from the covered screen's saved info and the captured common info; base
      // screens start with neither.
      if (BeforeInfo != null)
        this.InnerController.Initialize(m, mm, type, stateID, BeforeInfo.Info, this.CInfo, () => InitLoop = false, true);
      else
        this.InnerController.Initialize(m, mm, type, stateID, null, null, () => InitLoop = false, true);
      while (InitLoop)
        yield return 0;
      while (OpenLoop)
        yield return 0;
    }
    this.UIController.NowType = type;
    this.UIController.NowStateID = stateID;
    Finish();
  }

  /// <summary>
  /// Requires InnerController to be set.
  /// </summary>
  public void SetScreenUpdate(bool Flg) {
    this.InnerController.UpdateFlg = Flg;
  }

  /// <summary>
  /// Returns -1 before any screen has been created.
  /// </summary>
  public int GetStateID() {
    if (this.InnerController != null)
      return this.InnerController.GetThisStateId();
    return -1;
  }

  /// <summary>
  /// Returns none before any screen has been created.
  /// </summary>
  public HomeFactory.HomeScreenType GetScreenType() {
    if (this.InnerController != null)
      return this.InnerController.GetThisType();
    return HomeFactory.HomeScreenType.none;
  }

  /// <summary>
  /// Removes the base screen's view models and then destroys its objects; it does nothing when no
  /// base status exists.
  /// </summary>
  private void ClearBaseObject() {
    if (this.InnnerBaseObject == null)
      return;
    this.InnerViewController.RemoveModel(this.InnnerBaseObject.ViewID);
    if (this.InnnerBaseObject.MoveViewID != -1)
      this.InnerViewController.RemoveModel(this.InnnerBaseObject.MoveViewID);
    UnityEngine.Object.Destroy(this.InnnerBaseObject.BaseObj);
    if (this.InnnerBaseObject.MoveObj != null)
      UnityEngine.Object.Destroy(this.InnnerBaseObject.MoveObj);
    this.InnnerBaseObject = null;
  }

  /// <summary>
  /// Removes only the top pop-up, in the same order: view models first, then objects, then the
  /// stack entry.
  /// </summary>
  private void ClearPopUpObject() {
    if (this.PopUpObject == null || this.PopUpObject.Count <= 0)
      return;
    this.InnerViewController.RemoveModel(this.PopUpObject[this.PopUpObject.Count - 1].ViewID);
    if (this.PopUpObject[this.PopUpObject.Count - 1].MoveViewID != -1)
      this.InnerViewController.RemoveModel(this.PopUpObject[this.PopUpObject.Count - 1].MoveViewID);
    UnityEngine.Object.Destroy(this.PopUpObject[this.PopUpObject.Count - 1].BaseObj);
    if (this.PopUpObject[this.PopUpObject.Count - 1].MoveObj != null)
      UnityEngine.Object.Destroy(this.PopUpObject[this.PopUpObject.Count - 1].MoveObj);
    this.PopUpObject.RemoveAt(this.PopUpObject.Count - 1);
  }

  public void CloseAllScreen(Handler Finish) {
    this.StartCoroutine(this.CloseAllScreenCoroutine(Finish));
  }

  /// <summary>
  /// With pop-ups open, AllCloseClearAddScreen also closes the base window; otherwise only the base
  /// window is closed. The base objects are destroyed afterwards in both cases.
  /// </summary>
  private System.Collections.IEnumerator CloseAllScreenCoroutine(Handler Finish) {
    bool loop = true;
    if (this.PopUpObject != null && this.PopUpObject.Count > 0)
      this.AllCloseClearAddScreen(() => loop = false);
    else
      AbstractManager<WindowManager>.GetInstance().CloseBaseWindow(() => loop = false);
    while (loop)
      yield return 0;
    this.ClearBaseObject();
    Finish();
  }

  /// <summary>
  /// Windowless base screens are only reactivated, and both callbacks run synchronously, so callers
  /// can wait on either one the same way.
  /// </summary>
  private void OpenBaseScreen(UnityEngine.Vector3 ViewPosition, int num, Handler Finish1, Handler Finish2) {
    if (num != -1)
      AbstractManager<WindowManager>.GetInstance().OpenWindow(ViewPosition, num, Finish1, Finish2);
    else if (this.InnnerBaseObject.BaseObj != null) {
      this.InnnerBaseObject.BaseObj.SetActive(true);
      if (this.InnnerBaseObject.MoveObj != null)
        this.InnnerBaseObject.MoveObj.SetActive(true);
      Finish1();
      Finish2();
    } else {
      Finish1();
      Finish2();
    }
  }

  /// <summary>
  /// Windowed base screens are closed through WindowManager. Windowless ones are deactivated, but
  /// Gatya state 3 stays visible. The move view's objects are deleted before the move object is
  /// hidden.
  /// </summary>
  private void CloseBaseScreen(Handler Finish) {
    if (this.InnnerBaseObject.BaseModel.WindowSize != -1)
      AbstractManager<WindowManager>.GetInstance().CloseBaseWindow(Finish);
    else {
      if (this.InnnerBaseObject.Type != HomeFactory.HomeScreenType.Gatya || this.InnnerBaseObject.StateID != 3) {
        this.InnnerBaseObject.BaseObj.SetActive(false);
        if (this.InnnerBaseObject.MoveObj != null) {
          this.InnerViewController.DeleteViewObjectForModel(this.InnnerBaseObject.MoveViewID);
          this.InnnerBaseObject.MoveObj.SetActive(false);
        }
      }
      Finish();
    }
  }

  private void OpenPopUpScreen(UnityEngine.Vector3 ViewPosition, int num, int depth, Handler Finish1, Handler Finish2) {
    this.StartCoroutine(this.OpenPopUpScreenCoroutine(ViewPosition, num, depth, true, Finish1, Finish2));
  }

  /// <summary>
  /// Reopens a window only for a top pop-up whose ViewWindowID is -1, which is what
  /// ClosePopUpScreen leaves behind. Finish1 fires when the open step completes, the objects are
  /// shown one frame later, and Finish2 fires after the window animation ends. It assumes a
  /// non-null stack is non-empty.
  /// </summary>
  private System.Collections.IEnumerator OpenPopUpScreenCoroutine(UnityEngine.Vector3 ViewPosition, int num, int depth, bool Animation, Handler Finish1, Handler Finish2) {
    if (this.PopUpObject == null) {
      Finish1();
      Finish2();
    } else {
      int index = this.PopUpObject.Count - 1;
      if (this.PopUpObject[index].ViewWindowID == -1) {
        bool loop = true;
        bool OpenLoop = true;
        this.PopUpObject[index].ViewWindowID = AbstractManager<WindowManager>.GetInstance().OpenWindowExtra(ViewPosition, num, depth, Animation, () => loop = false, () => OpenLoop = false);
        while (loop)
          yield return 0;
        Finish1();
        yield return 0;
        this.PopUpObject[index].BaseObj.SetActive(true);
        if (this.PopUpObject[index].MoveObj != null)
          this.PopUpObject[index].MoveObj.SetActive(true);
        while (OpenLoop)
          yield return 0;
      } else
        Finish1();
      Finish2();
    }
  }

  /// <summary>
  /// Hides the top pop-up without destroying it: closes its window by stack index and ID,
  /// deactivates its objects and marks the window ID -1 so OpenPopUpScreen can reopen it.
  /// </summary>
  private void ClosePopUpScreen(Handler Finish) {
    if (this.PopUpObject == null || this.PopUpObject.Count <= 0) {
      Finish();
    } else {
      int index = this.PopUpObject.Count - 1;
      AbstractManager<WindowManager>.GetInstance().CloseAddWindow(index, this.PopUpObject[index].ViewWindowID);
      this.PopUpObject[index].BaseObj.SetActive(false);
      this.PopUpObject[index].ViewWindowID = -1;
      if (this.PopUpObject[index].MoveObj != null) {
        this.InnerViewController.DeleteViewObjectForModel(this.PopUpObject[index].MoveViewID);
        this.PopUpObject[index].MoveObj.SetActive(false);
      }
      Finish();
    }
  }

  /// <summary>
  /// Removes up to count pop-ups from the top, synchronously, and then calls Finish once. Example:
  /// count 5 with 2 pop-ups open removes 2. Windowed entries close their window and remove both
  /// view models; windowless entries destroy only the main view model. Both kinds destroy their
  /// objects and leave the stack.
  /// </summary>
  private void CloseClearPopUpScreen(int count, Handler Finish) {
    if (count <= 0) {
      Finish();
    } else {
      if (this.PopUpObject == null) {
        Finish();
      } else {
        if (this.PopUpObject.Count < count)
          count = this.PopUpObject.Count;
        for (int index = 0; index < count; ++index) {
          // Always the current last element, since each iteration removes the entry it handled.
          int num = this.PopUpObject.Count - 1;
          if (this.PopUpObject[num].BaseModel.WindowSize != -1) {
            AbstractManager<WindowManager>.GetInstance().CloseAddWindow(num, this.PopUpObject[num].ViewWindowID);
            this.PopUpObject[num].ViewWindowID = -1;
            this.InnerViewController.RemoveModel(this.PopUpObject[num].ViewID);
            if (this.PopUpObject[num].MoveViewID != -1)
              this.InnerViewController.RemoveModel(this.PopUpObject[num].MoveViewID);
            AbstractManager<HomeSwipeManager>.GetInstance().SwipeClear();
            UnityEngine.Object.Destroy(this.PopUpObject[num].BaseObj);
            if (this.PopUpObject[num].MoveObj != null)
              UnityEngine.Object.Destroy(this.PopUpObject[num].MoveObj);
            this.PopUpObject.RemoveAt(num);
          } else {
            AbstractManager<HomeSwipeManager>.GetInstance().SwipeClear();
            this.InnerViewController.DestroyViewModel(this.PopUpObject[num].ViewID);
            UnityEngine.Object.Destroy(this.PopUpObject[num].BaseObj);
            if (this.PopUpObject[num].MoveObj != null)
              UnityEngine.Object.Destroy(this.PopUpObject[num].MoveObj);
            this.PopUpObject.RemoveAt(num);
          }
        }
        Finish();
      }
    }
  }

  private void AllCloseClearAddScreen(Handler Finish) {
    this.StartCoroutine(this.AllCloseClearCoroutine(Finish));
  }

  /// <summary>
  /// Closes the base window first and waits, then clears every pop-up from bottom to top: view
  /// models removed, objects destroyed, each window closed by its stack index, and finally the list
  /// emptied. Finish runs once all of that is done.
  /// </summary>
  private System.Collections.IEnumerator AllCloseClearCoroutine(Handler Finish) {
    bool loop = true;
    AbstractManager<WindowManager>.GetInstance().CloseBaseWindow(() => loop = false);
    while (loop)
      yield return 0;
    if (this.PopUpObject != null) {
      loop = true;
      for (int index = 0; index < this.PopUpObject.Count; ++index) {
        this.InnerViewController.RemoveModel(this.PopUpObject[index].ViewID);
        if (this.PopUpObject[index].MoveViewID != -1)
          this.InnerViewController.RemoveModel(this.PopUpObject[index].MoveViewID);
        AbstractManager<HomeSwipeManager>.GetInstance().SwipeClear();
        UnityEngine.Object.Destroy(this.PopUpObject[index].BaseObj);
        if (this.PopUpObject[index].MoveObj != null)
          UnityEngine.Object.Destroy(this.PopUpObject[index].MoveObj);
        AbstractManager<WindowManager>.GetInstance().CloseAddWindow(index, this.PopUpObject[index].ViewWindowID);
        this.PopUpObject[index].ViewWindowID = -1;
      }
      this.PopUpObject.Clear();
      loop = false;
    }
    while (loop)
      yield return 0;
    Finish();
  }

  /// <summary>
  /// Computes the page indices of the left and right neighbours with wrap-around from the current
  /// page a and page count b. Example: a 0, b 5 gives L 4, R 1; a 4, b 5 gives L 3, R 0. Screen
  /// types not listed leave a and b at 0, giving L -1 and R 0.
  /// </summary>
  public void GetSwipeSelectIndex(InnerScreenStatus s, out int SelectIndexR, out int SelectIndexL) {
    SelectIndexR = 0;
    SelectIndexL = 0;
    int a = 0;
    int b = 0;
    // Team state 0 and Quest state 4 both page through teams.
    if (s.Type == HomeFactory.HomeScreenType.Team && s.StateID == 0 || s.Type == HomeFactory.HomeScreenType.Quest && s.StateID == 4) {
      a = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;
      b = AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitCount;
    } else if (s.Type == HomeFactory.HomeScreenType.Gatya) {
      if (s.StateID == 5 || s.StateID == 2) {
        a = AbstractManager<GatyaManager>.GetInstance().GetRecommendPageIndex;
        b = AbstractManager<GatyaManager>.GetInstance().RecommendPageMax;
      } else if (s.StateID == 0) {
        a = AbstractManager<GatyaManager>.GetInstance().GetBannerPageIndex;
        b = AbstractManager<GatyaManager>.GetInstance().BannerPageMax;
      }
    } else if (s.Type == HomeFactory.HomeScreenType.Shop) {
      if (s.StateID == 0) {
        a = AbstractManager<ShopManager>.GetInstance().NowPageIndex;
        b = AbstractManager<ShopManager>.GetInstance().MaxPage;
      }
    } else if (s.Type == HomeFactory.HomeScreenType.Home) {
      a = AbstractManager<HomeBannerManager>.GetInstance().Index;
      b = AbstractManager<HomeBannerManager>.GetInstance().HomeBannerListCount;
    }
    if (a - 1 < 0)
      SelectIndexL = b - 1;
    else
      SelectIndexL = a - 1;
    SelectIndexR = a + 1 >= b ? 0 : a + 1;
  }

  /// <summary>
  /// Returns the top pop-up, or the base status when the stack is null or empty; that base status
  /// is null before any base screen has been installed.
  /// </summary>
  public InnerScreenStatus GetForemostStatus() {
    if (this.PopUpObject == null || this.PopUpObject.Count == 0)
      return this.InnnerBaseObject;
    return this.PopUpObject[this.PopUpObject.Count - 1];
  }

  /// <summary>
  /// BeforeCount counts down from the top: 0 is the foremost pop-up, 1 the one beneath it. Example:
  /// 3 pop-ups and BeforeCount 1 gives index 1; BeforeCount 3 needs 4 entries, so the base status
  /// is returned.
  /// </summary>
  public InnerScreenStatus GetBeforeStatus(int BeforeCount) {
    if (this.PopUpObject == null || this.PopUpObject.Count < 1 + BeforeCount)
      return this.InnnerBaseObject;
    return this.PopUpObject[this.PopUpObject.Count - 1 - BeforeCount];
  }

  /// <summary>
  /// Pending refresh request built by AddViewRefleshMainCoroutineWaitInfo; it is a struct held in a
  /// field, so its members are updated in place through this.
  /// </summary>
  private struct ViewRefleshMainCoroutineInfo {
    public bool ReflashSwipe;
    public bool GraphicReflesh;
    public Handler Finish;
  }
}
