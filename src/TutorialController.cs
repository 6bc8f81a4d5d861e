/*
 * Runs a guided tutorial over the home screen by moving a highlight filter, an overlay button and
 * arrows onto chosen UI objects, then waiting for the player to tap before it triggers screen
 * transitions and commands through HomeCommandEvent and the singleton managers. LoadTutorialAsset
 * must finish first: it creates the UI model and hooks the overlay button's events, and Clear
 * unhooks and destroys that model. Each TutrialStart call runs TutorialCoroutine once. That
 * coroutine picks a branch from the tutorial phase and the stored sub-step in execPhase, runs one
 * step coroutine, and returns. Steps set the next sub-step through callbacks, so the following
 * call carries on from there. The button handlers share the tap state with the waiting loops
 * through mInputWait, isButtonDown and isButtonUp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TutorialController : MonoBehaviour 
{
	// 報酬メッセージのフォーマット
	const string RewardText = "【{0}チュートリアル突破】\nおめでとうございます！\nお祝いの報酬を贈呈します。\n\n緋石 × {1}";
	// メッセージ作成ヘルパー
	private string GetRewardText(string type, int val)
	{
	  return string.Format (RewardText, type, val);
	}


#region Parameter
	/// <summary>
	/// Target table for the step coroutines. Each step reads its entry through a fixed index (tid)
	/// and takes from it TargetName for positioning, Scale for the filter and ArrowType for the
	/// arrow.
	/// </summary>
	public TargetObjects[]			Targets;						///ターゲットリスト

	/// <summary>
	/// Instantiated model object created in LoadAssetCoroutine. It is null before loading and after
	/// Clear.
	/// </summary>
	private GameObject				mUIModel;						///!< 操作UI
	/// <summary>
	/// Component on mUIModel. FilterRoot, Filter, Button and ButtonRoot all read through it, so
	/// none of them can be used until loading has finished.
	/// </summary>
	private TutorialUIScreenModel	UIModel;						///!< 操作UI
	/// <summary>
	/// Assigned from outside through HCEvent. Step coroutines call its transition delegates, and
	/// Clear resets it to null.
	/// </summary>
	private HomeCommandEvent		commandEvent = null;			///!< コマンド
	
	/// <summary>
	/// Parent of the highlight. Moving its local position moves the highlight and the overlay
	/// button together, and activating it shows the overlay.
	/// </summary>
	public GameObject FilterRoot
	{
		get
		{
			return UIModel.FilterRoot;
		}
	}	
	public GameObject Filter
	{
		get
		{
			return UIModel.Filter;
		}
	}	
	/// <summary>
	/// Overlay button whose down and up events drive ButtonDown and ButtonUp.
	/// </summary>
	public tk2dButton Button
	{
		get
		{
			return UIModel.OverWrapButton;
		}
	}	
	public GameObject ButtonRoot
	{
		get
		{
			return UIModel.ButtonRoot;
		}
	}		
	public HomeCommandEvent HCEvent
	{
		get 
		{
			return commandEvent;
		}
		set
		{
			commandEvent = value;
		}
	}
	
	/// <summary>
	/// Sub-step inside the current tutorial phase. It persists between TutrialStart calls, so the
	/// next call resumes at the step a callback chose, and LoadAssetCoroutine resets it to None.
	/// </summary>
	private TargetPhase		execPhase		= TargetPhase.None;				///!< 現在の実行中フェイズ
	/// <summary>
	/// A step sets this to true and then spins until ButtonDown clears it, so it acts as "wait for
	/// one tap on the overlay".
	/// </summary>
	private	bool			mInputWait		= false;								///!< 入力待ち
	/// <summary>
	/// Read by HoldCoroutine and by the level-up loop in TutorialKyokaPhase to tell whether the
	/// overlay is still being pressed.
	/// </summary>
	private bool			isButtonDown	= false;								///!< ボタン入力状態
	private bool			isButtonUp		= false;								///!< ボタン入力状態	
	/// <summary>
	/// Name last passed to SetTargetPositionByString. Update keeps re-finding this object while it
	/// is non-empty, and fixed-position placement empties it.
	/// </summary>
	private string			nowTargetName;											///!< ターゲット保存用	
	/// <summary>
	/// Root filter that goes with nowTargetName for the per-frame lookup.
	/// </summary>
	private string			targetRoot;												///!< ターゲットルート保存用	
	/// <summary>
	/// Limits the saved-progress check in TutorialCoroutine to the first request after loading.
	/// </summary>
	private bool			firstRequest	= false;
	/// <summary>
	/// Handle of the running TutorialCoroutine. TutrialStart stops it before starting a new one,
	/// and the completion handler clears it.
	/// </summary>
	private Coroutine		CoroutineData	= null;									// コルーチン関連								
	/// <summary>
	/// Screen type from the last TutrialStart. The rod steps compare it with StateID so they act
	/// only on one specific screen state.
	/// </summary>
	private HomeFactory.HomeScreenType	screenType = HomeFactory.HomeScreenType.none;	// 画面準移動時情報								
	/// <summary>
	/// State number from the last TutrialStart, checked as 11 in TutorialRodKyokaPhase and as 9 in
	/// TutorialRodFinish.
	/// </summary>
	private int				StateID			= 0;											// 画面遷移情報								
	/// <summary>
	/// Reset to true by every TutrialStart. The EvolutionWait and TamamusubiWait branches set it to
	/// false, so that pass ends without calling the completion handler.
	/// </summary>
	private bool			isFinish		= false;
	/// <summary>
	/// Completion callbacks gathered with += in TutrialStart. The completion handler invokes them
	/// once and then clears them.
	/// </summary>
	private Handler			AddFinishEvent	= null;											// イベント終了時の呼び出しイベント
#endregion

#region Method

	void SetTargetPhase(TargetPhase tp)
	{
		execPhase = tp;
	}
	
	/// <summary>
	/// Per frame, while the filter is shown and a target name is remembered, re-runs the name
	/// lookup so the highlight follows a target that moves. SetTargetPosition(Vector3) empties the
	/// name, which stops this tracking.
	/// </summary>
	void Update()
	{
	  if(UIModel != null)
	  {
	    if(FilterRoot.activeInHierarchy || Filter.activeInHierarchy)
	    {
		  if(nowTargetName != string.Empty)
		  {
		    SetTargetPositionByString(nowTargetName, targetRoot);
		  }
	    }
	  }
	}
	/// <summary>
	/// Starts LoadAssetCoroutine and forwards its completion to the caller's Finish.
	/// </summary>
	public void LoadTutorialAsset(Handler Finish)
	{
		StartCoroutine (LoadAssetCoroutine (new Handler(()=>{
			Finish.Invoke();
			})));
	}
	
	/// <summary>
	/// Waits one frame, then resets the step state, builds the UI model and subscribes to the
	/// overlay button before it reports completion.
	/// </summary>
	IEnumerator LoadAssetCoroutine(Handler Finish)
	{
		yield return 0;
		
		execPhase 		= TargetPhase.None;
		CoroutineData	= null;
		firstRequest	= false;
		// The model comes from TutorialFactory and is parented under this controller, so the model
		// moves with it.
		mUIModel = AbstractManager<TutorialFactory>.GetInstance().CreateTutorialModel();
		UIModel = mUIModel.GetComponent<TutorialUIScreenModel>();
		
		mUIModel.transform.parent = transform;
		
		// The highlight stays hidden until a step turns FilterRoot on.
		UIModel.FilterRoot.SetActive(false);
		// Starts in the released state: isButtonDown is false and isButtonUp is true.
		isButtonDown = false;
		isButtonUp = true;
		// Clear removes these handlers again before it destroys the model.
		Button.ButtonDownEvent += ButtonDown;
		Button.ButtonUpEvent += ButtonUp;
		
		Finish.Invoke ();
	}
	
	/// <summary>
	/// Tears down the model created by LoadAssetCoroutine and drops the command event. The null
	/// check means a second call skips the model teardown.
	/// </summary>
	public void Clear()
	{
		if(mUIModel != null)
		{
			// Unsubscribes while Button can still be reached, because Button reads through
			// UIModel, which is nulled two lines below.
			Button.ButtonDownEvent -= ButtonDown;
			Button.ButtonUpEvent -= ButtonUp;
			Destroy(mUIModel);
			mUIModel = null;
			UIModel = null;
		}
		
		if(HCEvent != null)
		{
			HCEvent = null;
		}
		
		CoroutineData = null;
	}	
	    
    /// <summary>
    /// Any press releases a pending tap wait by clearing mInputWait, and marks the overlay as held.
    /// </summary>
    void ButtonDown(tk2dButton button)
    {
		if(mInputWait)
		{
			mInputWait = false;
		}
		isButtonUp = false;
		isButtonDown = true;
    }
	
    /// <summary>
    /// Flips to released only after a press was seen. Steps also call this with null to force a
    /// clean released state.
    /// </summary>
    void ButtonUp(tk2dButton button)
    {		
		if(isButtonDown)
		{
			isButtonDown = false;
			isButtonUp = true;			
		}
    }
	
	/// <summary>
	/// Records the screen context and adds Finish to the accumulated callbacks. It then replaces
	/// any running TutorialCoroutine with a new one for the given phase.
	/// </summary>
	public void TutrialStart(HomeFactory.HomeScreenType type, int stateID, TutorialManager.TutorialPhase phase, Handler Finish)
	{
		screenType = type;
		
		StateID = stateID;
		
		// Added with += rather than assigned, so callbacks from earlier calls that never completed
		// still run on the next completion.
		AddFinishEvent += Finish;
		
		// Only one TutorialCoroutine runs at a time; a newer request stops the older one wherever
		// it is waiting.
		if(CoroutineData != null)
		{
			StopCoroutine(CoroutineData);
		}
		
		isFinish = true;
		// Completion handler: it clears the coroutine handle, runs every gathered callback, turns
		// the inner-screen update back on and empties the callback list.
		CoroutineData = StartCoroutine(TutorialCoroutine(phase, new Handler(()=>{
			CoroutineData = null;
			AddFinishEvent();
			AbstractManager<HomeInnerScreenManager>.GetInstance().SetScreenUpdate(true);
			AddFinishEvent = null;
		})));
	}
	
	/// <summary>
	/// Runs a single pass. On the first request it may skip a phase that saved progress already
	/// shows as done. It then dispatches on the phase and on execPhase, runs one step coroutine,
	/// and ends by calling Finish unless a wait branch cleared isFinish.
	/// </summary>
	private IEnumerator TutorialCoroutine(TutorialManager.TutorialPhase phase, Handler Finish)
	{
		bool loop = true;
		if(!firstRequest)
		{
			// Saved progress is read from the player's TutorialType and not from the phase
			// argument. When that saved phase's goal is already met, the requested phase moves
			// forward by one. For example, Kyoka becomes Evolution, and Progress and the server
			// are then set to Evolution.
			if(CheckOverrideFinish())
			{
				// 次のフェーズに進めておく。
				switch(phase)
				{
				case TutorialManager.TutorialPhase.Team:
					phase = TutorialManager.TutorialPhase.Quest01;
					break;
				case TutorialManager.TutorialPhase.Quest01:
					phase = TutorialManager.TutorialPhase.Kyoka;
					break;
				case TutorialManager.TutorialPhase.Kyoka:
					phase = TutorialManager.TutorialPhase.Evolution;
					break;
				case TutorialManager.TutorialPhase.Evolution:
					phase = TutorialManager.TutorialPhase.Quest02;
					break;
				case TutorialManager.TutorialPhase.Quest02:
					phase = TutorialManager.TutorialPhase.Tamamusubi;
					break;
				case TutorialManager.TutorialPhase.Tamamusubi:
					phase = TutorialManager.TutorialPhase.Brank;
					break;
				case TutorialManager.TutorialPhase.Brank:
					phase = TutorialManager.TutorialPhase.Rod;
					break;
				case TutorialManager.TutorialPhase.Rod:
					phase = TutorialManager.TutorialPhase.RodFinish;
					break;
				}
				
				// The advanced phase becomes the manager's Progress before the server is told, so
				// later steps that read Progress see the new phase.
				AbstractManager<TutorialManager>.GetInstance().Progress = phase;
				// A phase that was passed in as ElementGacha skips the server report here, because
				// the ElementGacha branch below makes its own report.
				if(phase != TutorialManager.TutorialPhase.ElementGacha)
				{
					bool getReward = false;
					
					// ppの初期化
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
					
					loop = true;
					// Reports the phase number and spins until the callback arrives. The
					// callback's bool decides whether a reward message follows.
					AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)phase, 0, (x)=>
						{
							getReward = x;
							loop = false;
						});
					while (loop) 
					{
						yield return 0;
					}
					if(getReward)
					{
						loop = true;
						AbstractManager<TutorialManager>.GetInstance().ShowGetRewardMessage(()=>
																			{
								loop = false;
							});
						while (loop) 
						{
							yield return 0;
						}
					}
	
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				}
				
				// After the last rod phase the tutorial goes straight to the closing branch on
				// this same pass.
				if(phase == TutorialManager.TutorialPhase.RodFinish)
				{
					phase = TutorialManager.TutorialPhase.ElementGacha;
				}
			}
			firstRequest = true;
		}
		
		// Every branch follows the same pattern: if no sub-step is stored, it sets the branch's
		// entry sub-step; it then starts the matching step coroutine and spins on loop until that
		// step's Finish clears it. The Update handler given to a step sets the next sub-step
		// before the step's screen transition.
		switch(phase)
		{
		case TutorialManager.TutorialPhase.Gatya:
			// ホームガチャボタン
			if(execPhase == TargetPhase.None)
			{
				SetTargetPhase(TargetPhase.HomeGatya);	
			}					
			switch(execPhase)
			{
			case TargetPhase.HomeGatya:
				loop = true;
				// TutorialHomePhase calls the second handler, which sets GatyaEntrance, before its
				// transition, and then calls the first handler, which ends this wait.
				StartCoroutine(TutorialHomePhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.GatyaEntrance);})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.GatyaEntrance:
				// ガチャ開始
				loop = true;
				StartCoroutine(TutorialGatyaEntrance(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.RareGatyaMain);})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.RareGatyaMain:
				// ガチャ開始
				loop = true;
				// The gacha chain ends by setting HomeTeam, which is the entry sub-step of the
				// Team phase.
				StartCoroutine(RareGatya(new Handler(()=>{loop = false;SetTargetPhase(TargetPhase.HomeTeam);})));
				while(loop)
				{
					yield return 0;
				}
				break;
			}
			break;	
		case TutorialManager.TutorialPhase.Team:
			// ホームチームボタン
			if(execPhase == TargetPhase.None)
			{
				SetTargetPhase(TargetPhase.HomeTeam);				
			}
			switch(execPhase)
			{
			case TargetPhase.HomeTeam:
				loop = true;
				StartCoroutine(TutorialHomeTeamPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.TeamEditEntrance);})));
				while(loop)
				{
					yield return 0;
				}
				break;	
			case TargetPhase.TeamEditEntrance:
				// チームボタンを押す
				loop = true;
					// TutorialTeamPhase calls Finish before it fires its transition, so TeamEdit
					// is already the stored sub-step when the team screen opens.
					StartCoroutine(TutorialTeamPhase(new Handler(()=>{loop = false;SetTargetPhase(TargetPhase.TeamEdit);})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.TeamEdit:
				loop = true;
				// Finishing team editing resets the sub-step and sets AddDLFlg. It also moves
				// Progress to Quest01, so the next request starts the quest flow from HomeQuest.
				StartCoroutine(TutorialTeamEditPhase(new Handler(()=>{loop = false;SetTargetPhase(TargetPhase.None);AbstractManager<TutorialManager>.GetInstance().AddDLFlg = true;AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.Quest01;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			}			
			break;
		case TutorialManager.TutorialPhase.Quest01:
		case TutorialManager.TutorialPhase.Quest02:
            // Both quest phases share one flow. TutorialQuestPhase picks the quest number from
            // Progress.
            if(execPhase == TargetPhase.None)
            {
                SetTargetPhase(TargetPhase.HomeQuest);
            }
			switch(execPhase)
			{
            // Reached when the Evolution phase's last step has stored EvolutionWait and moved
            // Progress to Quest02. This pass only switches to EvolutionFinish and clears isFinish,
            // so it does not call the completion handler.
            case TargetPhase.EvolutionWait:
 				AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.Quest02;
				SetTargetPhase(TargetPhase.EvolutionFinish);
				isFinish = false;
				break;
            case TargetPhase.EvolutionFinish:
				loop = true;
				// The Update handler sets EvolutionFinish_Wait, but TutorialEvolutionEndPhase then
				// overwrites it with HomeQuest, so the next request begins the quest flow.
				StartCoroutine(TutorialEvolutionEndPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.EvolutionFinish_Wait);})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.EvolutionFinish_Wait:
				loop = true;
				StartCoroutine(TutorialEvolutionEndWaitPhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.HomeQuest:
				loop = true;
				StartCoroutine(TutorialHomeQuestPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.World);})));
				while(loop)
				{
					yield return 0;
				}
				
				// Clears any swipe state on the home screen after the quest button transition.
				AbstractManager<HomeSwipeManager>.GetInstance().SwipeClear();
				break;
			case TargetPhase.World:
				loop = true;
				// World, Area, Quest and Friend each store their successor themselves before
				// transitioning: Area, Quest, Friend and QuestEnter in turn.
				StartCoroutine(TutorialWorldPhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.Area:
				loop = true;
				StartCoroutine(TutorialAreaPhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.Quest:
				loop = true;
				StartCoroutine(TutorialQuestPhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.Friend:
				loop = true;
				StartCoroutine(TutorialFriendPhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.QuestEnter:
				loop = true;
				// Entering the quest resets the sub-step, so the following request starts again
				// from the phase's entry.
				StartCoroutine(TutorialQuestEnterPhase(new Handler(()=>{loop = false;SetTargetPhase(TargetPhase.None);})));
				while(loop)
				{
					yield return 0;
				}
				break;			
			}
			break;
		case TutorialManager.TutorialPhase.Kyoka:
			// ホームチームボタン
			if(execPhase == TargetPhase.None)
			{
				SetTargetPhase(TargetPhase.HomeTeam);				
			}
			switch(execPhase)
			{
			case TargetPhase.HomeTeam:
				loop = true;
				// The team-list step is shared by the Kyoka, Evolution, Tamamusubi and Rod phases.
				// Only the Update handler passed in here decides which sub-step follows it.
				StartCoroutine(TutorialHomeTeamPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.GodDetail);})));
				while(loop)
				{
					yield return 0;
				}
				break;	
			case TargetPhase.GodDetail:
				loop = true;
				StartCoroutine(TutorialDetailPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.Levelup);})));
				while(loop)
				{
					yield return 0;
				}			

				break;
			case TargetPhase.Levelup:
				loop = true;
				// After the level-up, both the sub-step and Progress move to Evolution, so the
				// next request runs the Evolution branch at its Evolution sub-step.
				StartCoroutine(TutorialKyokaPhase(new Handler(()=>{loop = false;SetTargetPhase(TargetPhase.Evolution);AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.Evolution;})));
					while(loop)
					{
						yield return 0;
					}
				break;			
			}			
			break;
		case TutorialManager.TutorialPhase.Evolution:
			// ホームチームボタン
			if(execPhase == TargetPhase.None)
			{
				SetTargetPhase(TargetPhase.HomeTeam);				
			}
			switch(execPhase)
			{
			case TargetPhase.HomeTeam:
				loop = true;
				StartCoroutine(TutorialHomeTeamPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.GodDetail);})));
				while(loop)
				{
					yield return 0;
				}
				break;	
			case TargetPhase.GodDetail:
				loop = true;
				StartCoroutine(TutorialDetailPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.EvoEntrance);})));
				while(loop)
				{
					yield return 0;
				}			
				break;
			case TargetPhase.EvoEntrance:
				loop = true;
				// TutorialEvoEntrancePhase stores Evolution itself before its transition.
				StartCoroutine(TutorialEvoEntrancePhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}
				break;			
			case TargetPhase.Evolution:
				loop = true;
				StartCoroutine(TutorialEvolutionPhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			}
			break;
		case TutorialManager.TutorialPhase.Tamamusubi:
			// ホームチームボタン
			if(execPhase == TargetPhase.None)
			{
				SetTargetPhase(TargetPhase.HomeTeam);				
			}
			switch(execPhase)
			{
			case TargetPhase.HomeTeam:
				loop = true;
				StartCoroutine(TutorialHomeTeamPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.GodDetail);})));
				while(loop)
				{
					yield return 0;
				}
				break;	
			case TargetPhase.GodDetail:
				loop = true;
				StartCoroutine(TutorialDetailPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.TamamusubiEntrance);})));
				while(loop)
				{
					yield return 0;
				}			
				break;
			case TargetPhase.TamamusubiEntrance:
				loop = true;
				// The entrance step stores TamamusubiSelect itself before it transitions to
				// material selection.
				StartCoroutine(TutorialTmamusubiEntrancePhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.TamamusubiSelect:
				loop = true;
				StartCoroutine(TutorialTamamusubiSelectPhase(new Handler(()=>{loop = false;SetTargetPhase(TargetPhase.Tamamusubi);})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.Tamamusubi:
				loop = true;
				// Completing the combine moves Progress to Brank and stores TamamusubiWait, which
				// the Brank branch picks up on the next request.
				StartCoroutine(TutorialTamamusubiPhase(new Handler(()=>{loop = false;AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.Brank; SetTargetPhase(TargetPhase.TamamusubiWait);})));
				while(loop)
				{
					yield return 0;
				}
				break;			
			}			
			break;		
		case TutorialManager.TutorialPhase.Rod:
			// ホームチームボタン
			if(execPhase == TargetPhase.None)
			{
				SetTargetPhase(TargetPhase.HomeTeam);				
			}
			switch(execPhase)
			{
			case TargetPhase.HomeTeam:
				loop = true;
				StartCoroutine(TutorialHomeTeamPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.RodOrganization);})));
				while(loop)
				{
					yield return 0;
				}
				break;	
			case TargetPhase.RodOrganization:
				loop = true;
				// TutorialRodOrganizationPhase stores RodList itself. RodDetail likewise stores
				// RodKyokaEntrance before its command.
				StartCoroutine(TutorialRodOrganizationPhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}			
				break;
			case TargetPhase.RodList:
				loop = true;
				StartCoroutine(TutorialRodListPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.RodDetail);})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.RodDetail:
				loop = true;
				StartCoroutine(TutorialRodDetailPhase(new Handler(()=>{loop = false;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.RodKyokaEntrance:
				loop = true;
				StartCoroutine(TutorialRodDerivationSelect(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.RodKyoka);})));
				while(loop)
				{
					yield return 0;
				}
				break;
			case TargetPhase.RodKyoka:
				loop = true;
				// RodWait2 is only consumed by the RodFinish branch, which turns it into RodEnd.
				StartCoroutine(TutorialRodKyokaPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.RodWait2);})));
				while (loop) 
				{
					yield return 0;
				}
				break;
			}			
			break;	
		case TutorialManager.TutorialPhase.RodFinish:
			// None and RodWait2 do no step work: RodWait2 only switches to RodEnd, and the closing
			// rod step runs on the request after that.
			switch(execPhase)
			{
			case TargetPhase.None:
				loop = false;
				break;
			case TargetPhase.RodWait2:
				loop = false;
				SetTargetPhase(TargetPhase.RodEnd);
				break;
			case TargetPhase.RodEnd:
				loop = true;
				// This step is started and not waited on, so the pass reaches the isFinish check
				// at once. The step itself does nothing unless the screen is Team with StateID 9.
				StartCoroutine(TutorialRodFinish(new Handler(()=>{loop = false;}),
				                                 new Handler(()=>{SetTargetPhase(TargetPhase.None);})));
					break;
			}
			break;
		case TutorialManager.TutorialPhase.Brank:
			// TamamusubiWait stores TamamusubiEnd and clears isFinish. The closing combine
			// messages then run on the next request.
			switch(execPhase)
			{
			case TargetPhase.TamamusubiWait:
				loop = false;
				SetTargetPhase(TargetPhase.TamamusubiEnd);
				isFinish = false;
				break;
			case TargetPhase.TamamusubiEnd:
				// The Update handler resets the sub-step to None and keeps Progress at Brank.
				StartCoroutine(TutorialTamamusubiEndPhase(new Handler(()=>{loop = false;}), new Handler(()=>{SetTargetPhase(TargetPhase.None);AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.Brank;})));
				while(loop)
				{
					yield return 0;
				}
				break;
			}
			break;
		case TutorialManager.TutorialPhase.ElementGacha:
			// Closing branch: it shows the element message, sets Progress to End, and writes
			// tutorial type 999 both locally and to the server before closing the window.
			if(execPhase == TargetPhase.ElementGacha || execPhase == TargetPhase.None)
			{
				loop = true;
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("element_open",0,(x)=>{
					loop = false;
					// メッセージクローズ
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
					});
				while(loop)
				{
					yield return 0;
				}
				
				// ppの初期化
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				
				AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.End;

				AbstractManager<PlayerInfoManager>.GetInstance ().SetTutorialType (999);
				loop = true;
				AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer(999, 0, (x)=>
					{
						loop = false;
					});
				while (loop) 
				{
					yield return 0;
				}
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}			
			break;
		}
		
		// Stays false only for passes that took the EvolutionWait or TamamusubiWait branches.
		if(isFinish)
		{
			Finish();
		}
	}
	
	// Home
	IEnumerator TutorialHomePhase(Handler Finish, Handler Update)
	{
		// Step for the home gacha button. It highlights Targets[1], shows the gacha hint, waits
		// for OK and then for a tap, and transitions to the gacha screen through
		// BaseTransCoroutine.
		bool 	loop = false;			// ループ用
		int		tid = 0;

		mInputWait = false;
		FilterRoot.SetActive(true);
// 1--------------------------------------------
		tid++;
		loop = true;
		SetTargetPosition(tid);
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		
		SystemMessage sm = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_gacha", 0);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (sm.WindowSize,sm.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
			{
				tid++;
				loop = false;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
			});

		while(loop)
		{
			yield return 0;
		}
		
		// Tap wait: mInputWait is cleared only by ButtonDown.
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		
		// The highlight is hidden before the fade so it does not show during the screen change.
		FilterRoot.SetActive(false);
		StartCoroutine(BaseTransCoroutine(HomeFactory.HomeScreenType.Gatya, Update, Finish));
	}
	
	// Gatya
	IEnumerator TutorialGatyaEntrance(Handler Finish, Handler Update)
	{
		// Step for the gacha entrance. It highlights Targets[2] and, after a tap, stores the next
		// sub-step and runs the gacha screen command with fixed arguments.
		bool		loop	= false;			// ループ用
		int			tid		= 2;

		mInputWait = false;
		FilterRoot.SetActive(true);
// 2--------------------------------------------
		loop = true;
		SetTargetPosition(tid);
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}	
			
		FilterRoot.SetActive(false);		
		// Finish is reached only through CommandExec's callback, so the caller's wait ends only
		// when HomeInnerTransEvent is assigned.
		if(HCEvent.HomeInnerTransEvent != null)
		{
			// Update runs before CommandExec so the new sub-step is already stored when the
			// command completes.
			Update();
			AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.Gatya, 0, 105, new int[]{6, 5}, null, Finish);
		}
	}
	
	// regagacha
	IEnumerator RareGatya(Handler Finish)
	{
		// Step for the rare gacha. It highlights Targets[3], waits for a tap and runs the gacha
		// command. The caller's Finish stores HomeTeam.
		int			tid	= 3;
		mInputWait = false;
		FilterRoot.SetActive(true);
		
		SetTargetPosition(tid);
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		
		FilterRoot.SetActive(false);
		if(HCEvent.HomeInnerTransEvent != null)
		{
			// ガチャ開始
			AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.Gatya, 3, 33, new int[]{1, 1, 0}, null, Finish);
		}		
	}
	
	IEnumerator TutorialHomeTeamPhase(Handler Finish, Handler Update)
	{
		// Highlights the team button at Targets[4] and picks the hint by Progress: Team, Kyoka,
		// Tamamusubi and Evolution each have their own message, and any other phase gets the rod
		// hint.
		bool 		loop	= true;			// ループ用
		int			tid	= 4;
		SystemMessage mes = null;
		FilterRoot.SetActive(true);
		
		SetTargetPosition(tid);
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		
		if(AbstractManager<TutorialManager>.GetInstance().Progress == TutorialManager.TutorialPhase.Team)
		{
			mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("tutorial_team",0);
		}
		else if(AbstractManager<TutorialManager>.GetInstance().Progress == TutorialManager.TutorialPhase.Kyoka)
		{
			mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("tutorial_strengthen",0);
		}
		else if(AbstractManager<TutorialManager>.GetInstance().Progress == TutorialManager.TutorialPhase.Tamamusubi)
		{
			mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("tutorial_combine",0);
		}
		else if(AbstractManager<TutorialManager>.GetInstance().Progress == TutorialManager.TutorialPhase.Evolution)
		{
			mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("tutorial_evolution",4);
		}
		else
		{
			mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("tutorial_rod",0);
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(mes.WindowSize, mes.Text ,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});

		while(loop)
		{
			yield return 0;
		}
		// After the hint closes, a tap on the highlighted button starts the transition to the team
		// screen.
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		
		StartCoroutine(BaseTransCoroutine(HomeFactory.HomeScreenType.Team, Update, Finish));
	}	
	
	/// <summary>
	/// Highlights Targets[5] and shows team hint 1. After a tap it resets the button state, reports
	/// Finish, and on the next frame opens team screen state 4.
	/// </summary>
	IEnumerator TutorialTeamPhase(Handler Finish)
	{
		bool 		loop	= false;			// ループ用
		int			tid	= 5;
		
		// ②のアローを表示する。
		loop = true;
		SetTargetPosition(tid);
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		SystemMessage mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_team",1);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize, mes.Text, SimpleWindowManager.ButtonType.OK_Only, (a) => {
			loop = false;						
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
						});
		while(loop)
		{
			yield return 0;
		}
		
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		
		
		// Forces the released state, because the tap that ended the wait left isButtonDown set.
		ButtonUp(null);
		Finish();

		// Finish runs first so the caller's sub-step change is in place before the transition
		// event fires.
		yield return 0;
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 4, -1, null, true, null);					
	}
		
	IEnumerator TutorialTeamEditPhase(Handler Finish)
	{
		bool 		loop	= false;			// ループ用
		int			tid	= 6;
		// X positions of the five team slots, used by slot index in the loop below. Slot 0 sits at
		// y -1.09 and the others at y 0.2.
		float[]	Targets_X = new[]{
			-1.38f,
			-1.38f,
			-0.08f,
			1.21f,	
			2.58f,
		};
		//　ヒントウィンドウの操作
// 3--------------------------------------------
		SetTargetPosition(tid, "Window(Clone)(Clone)");
		// Targets[6] is looked up under the popup window root rather than the home screen.
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		FilterRoot.SetActive(true);
		
		loop = true;
		SystemMessage mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_team",2);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen( mes.WindowSize, mes.Text ,SimpleWindowManager.ButtonType.OK_Only ,(a)=>
		{
			loop = false;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		
		
		// ◯のウィンドウを開く操作
// 4--------------------------------------------
		tid++;
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		// Walks the five slots in order. For slots 1 to 4 it first highlights the anchor
		// "UnitMainAnchor" + (i+1) and waits for a tap. It then selects the slot, moves the
		// highlight to the slot position, waits for a second tap, assigns the monster and
		// refreshes the view. For example, i = 2 highlights "UnitMainAnchor3", then (-0.08, 0.2),
		// and assigns 2.
		for(int i = 0; i < 5; ++i)
		{
			if(i != 0)
			{
				SetTargetPositionByString(string.Format("UnitMainAnchor{0}", i+1), "Window(Clone)(Clone)");
				mInputWait = true;
				while(mInputWait)
				{
					yield return 0;
				}				
			}
			HCEvent.OrganizationShineOnEvent(i);
			HCEvent.SelectUnitMonsterNumberChenge(i);
			SetTargetPosition(new Vector3(Targets_X[i], i == 0 ? -1.09f : 0.2f));
			ButtonUp(null);
			mInputWait = true;
			while(mInputWait)
			{
				yield return 0;
			}	
			
			
			// Slot 0 receives 6 and every other slot receives its own index, giving 6, 1, 2, 3, 4.
			// CheckTeamOrganisationFinish expects exactly this order.
			HCEvent.OrganizationIDEvent((i == 0 ? 6 : i));
			HCEvent.OrganizationShineOffEvent();
			loop = true;
			// Waits for the view refresh before the next slot so each assignment is shown before
			// the highlight moves on.
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, ()=>{loop = false;}, true);
			while (loop) 
			{
				yield return 0;
			}
		}

		loop = true;
		FilterRoot.SetActive(false);
		// Keeps a connecting window up while the player info is uploaded and the new Progress is
		// reported to the server. Progress becomes Quest01 in the upload callback, before the
		// report reads it.
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);
		AbstractManager<PlayerInfoManager>.GetInstance().ConnectInfoUpload(()=>
		                                                       		{AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.Quest01;loop = false;});
		while(loop)
		{
			yield return 0;
		}
		
		loop = true;
		AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)AbstractManager<TutorialManager>.GetInstance().Progress, 0, (x)=>
			{
				loop = false;
			});
		while (loop) 
		{
			yield return 0;
		}

		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		
// 5--------------------------------------------
		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_team",3);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		

// 6--------------------------------------------
		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_team",4);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		

// 7--------------------------------------------
		// 緋石を渡す
		loop = true;
		// Shows the reward message and waits for it to be dismissed before finishing.
		AbstractManager<TutorialManager>.GetInstance().ShowGetRewardMessage(()=>
		                                                        	{
			loop = false;
		});
		while(loop)
		{
			yield return 0;
		}

		// Finish is called before the popup closes, so the caller already holds the next sub-step
		// while the close runs.
		Finish();

		yield return 0;
		loop = true;
		AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(()=>{loop = false;});
		while(loop)
		{
			yield return 0;
		}
	}
	
	//　クエストボタン
	IEnumerator TutorialHomeQuestPhase(Handler Finish, Handler Update)
	{
		// Highlights the quest button at Targets[8], shows the quest hint, waits for a tap and
		// transitions to the quest screen.
		bool 		loop	= true;			// ループ用
		int			tid		= 8;
		
		FilterRoot.SetActive(true);
		// ②のアローを表示する。
		// 12
		SetTargetPosition(tid);
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		
		SystemMessage mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_quest",0);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen( mes.WindowSize, mes.Text ,SimpleWindowManager.ButtonType.OK_Only ,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});

		while(loop)
		{
			yield return 0;
		}
		
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		StartCoroutine(BaseTransCoroutine(HomeFactory.HomeScreenType.Quest, Update, Finish));
	}
	
	IEnumerator TutorialWorldPhase(Handler Finish)
	{
		// ②のアローを表示する。
		// 13
		Vector3		fix_pos	= new Vector3(0.0f, 2.41f, 0.0f);
		int	tid	= 9;

		SetTargetPosition(tid);
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);

		SetTargetPosition(fix_pos);
		
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}	
		// 1章を設定する
		AbstractManager<QuestManager>.GetInstance().SetNowSectionNumber(0);
		
		// Area is stored before the transition, and the caller's Finish only ends its wait.
		SetTargetPhase(TargetPhase.Area);
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, 1, -1, null, false, null);//ワールド選択への画面遷移
		Finish();		
	}
	
	IEnumerator TutorialAreaPhase(Handler Finish)
	{
		// ②のアローを表示する。
		// 14
		int			tid	= 10;

		// Resets the local offsets of the filter and the button inside FilterRoot before the
		// highlight is placed at a fixed point.
		FilterRoot.SetActive(true);
		Filter.transform.localPosition = Vector3.zero;
		Button.transform.localPosition = Vector3.zero;
		
		SetTargetPosition(new Vector3(0.0f, 1.8f, -0.5f));
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);

		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}	
	
		SetTargetPhase(TargetPhase.Quest);
		// 1エリアを設定する
		AbstractManager<QuestManager>.GetInstance().SetAreaID(1);
		
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, 2, -1, null, false, null);//エリア選択への画面遷移
		
		Finish();
	}
		
	IEnumerator TutorialQuestPhase(Handler Finish)
	{
		// ②のアローを表示する。
		// 15
		int			tid	= 11;
		// Quest index chosen by Progress: Quest01 gives 0, Quest02 gives 1 and any other phase
		// gives 2.
		int			id	= 0;
		
		if(AbstractManager<TutorialManager>.GetInstance().Progress == TutorialManager.TutorialPhase.Quest01)
		{
			id = 0;
		}
		else if(AbstractManager<TutorialManager>.GetInstance().Progress == TutorialManager.TutorialPhase.Quest02)
		{
			id = 1;
		}
		else
		{
			id = 2;
		}
		
		SetTargetPosition(new Vector3(0.0f, 1.11f, 0.0f));
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}		
		
		// 1-1クエストを設定
		AbstractManager<QuestManager>.GetInstance().SetNowQuestID(id);
		
		SetTargetPhase(TargetPhase.Friend);
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, 3, -1, null, true, null);//クエスト選択への画面遷移
		Finish();		
	}	
	
	/// <summary>
	/// Keeps the scale and arrow from the previous step and only moves the highlight. After a tap
	/// it hides the highlight, stores QuestEnter and passes Finish to the transition.
	/// </summary>
	IEnumerator TutorialFriendPhase(Handler Finish)
	{
		// ②のアローを表示する。
		// 16
		SetTargetPosition(new Vector3(0.0f, 0.8f, 0.0f));
		
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}	
		
		FilterRoot.SetActive(false);
		SetTargetPhase(TargetPhase.QuestEnter);
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.none, -1, 34, new [] {0,4}, false, Finish);					
	}	

	/// <summary>
	/// Highlights the start button from Targets[13]. After a tap it hides FilterRoot but leaves
	/// Filter active while the quest screen appears.
	/// </summary>
	IEnumerator TutorialQuestEnterPhase(Handler Finish)
	{
		int				tid	= 13;

		SetTargetPosition(new Vector3(0.0f, -5.24f, 0.0f));
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		FilterRoot.SetActive(true);
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		FilterRoot.SetActive(false);
		Filter.SetActive(true);
		// 画面出現
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, -1, 6, null, false, Finish);		

	}
	
	/// <summary>
	/// Long-press step on a monster. For Kyoka it targets "UnitMainRoot5" with id 4. For Tamamusubi
	/// it targets "UnitMainRoot2" with id 1 and uses Targets[16] for the scale. Otherwise it
	/// targets Targets[16] with id 4. The chosen id is passed to the detail transition.
	/// </summary>
	IEnumerator TutorialDetailPhase(Handler Finish, Handler Update)
	{
		int				tid		= 14;
		bool			loop	= true;		// ループ用

		SystemMessage mes = null;
		int[]			ids		= new int[1];
		if(AbstractManager<TutorialManager>.GetInstance().Progress == TutorialManager.TutorialPhase.Kyoka)
		{
			mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_strengthen",1);
			ids[0] = 4;
			SetTargetPositionByString("UnitMainRoot5","homescreen");
		}
		else if(AbstractManager<TutorialManager>.GetInstance().Progress == TutorialManager.TutorialPhase.Tamamusubi)
		{
			int selectId = 2;
			ids [0] = 1;
			string tname = "UnitMainRoot" + selectId.ToString ();
			SetTargetPositionByString (tname,"homescreen");
			tid = 16;
		    mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_evolution",5);
			
		}
		else
		{
			tid = 16;
			mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("tutorial_evolution",5);
			ids[0] = 4;	
			SetTargetPosition(tid, "homescreen");
		}
		
		SetFilterScale(Targets[tid].Scale);
		// The hold arrow is always used here, whatever ArrowType the target entry holds.
		SetArrowEnbled(TargetObjects.ArrowDir.Hold);

		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(mes.WindowSize, mes.Text ,SimpleWindowManager.ButtonType.OK_Only,(a)=>
																			{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}
		bool fin = false;
		Coroutine coroutine = null;
		// Starts a new HoldCoroutine each time the previous one ends with a release, and exits
		// only when one reports a completed hold.
		while(!fin)
		{
			if(coroutine == null)
			{
				coroutine = StartCoroutine(HoldCoroutine((x)=>{
					fin = x;
					coroutine = null;
				}));
			}
			yield return 0;
		}
		
		FilterRoot.SetActive(false);
		Update();
		// Without a transition delegate, Finish is called directly so the caller is not left
		// waiting.
		if(HCEvent.HomeInnerTransEvent != null)
		{
			HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.none, 0, 19, ids, true, Finish);			
		}
		else{
			Finish();
		}
	}
	
	/// <summary>
	/// Level-up step. After two hints it repeats a long-press until the watched monster's level
	/// changes while the button is held. It then uploads the progress, shows the reward and leads
	/// on to the evolution entrance.
	/// </summary>
	IEnumerator TutorialKyokaPhase(Handler Finish)
	{
		int				tid	= 15;
		bool			loop = false;		
		
		SystemMessage mes = null;
		
		//　強化ボタン
// 10--------------------------------------------
		SetTargetPosition(tid, "Window(Clone)(Clone)");
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(TargetObjects.ArrowDir.Hold);
		FilterRoot.SetActive(true);
		
		
		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_strengthen",2);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		
		while(loop)
		{
			yield return 0;
		}		
		
// 11--------------------------------------------
		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_strengthen",3);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;	
			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});

		while(loop)
		{
			yield return 0;
		}		
		// Outer loop: each round needs a fresh completed hold before the level check starts.
		bool end = false;
		// 12--------------------------------------------
		while(!end)
		{
			// 当たり判定の長押し
			bool fin = false;
			Coroutine coroutine = null;
			Filter.SetActive(true);
			ButtonUp(null);
			while(!fin)
			{
				if(coroutine == null)
				{
					coroutine = StartCoroutine(HoldCoroutine((x)=>{
						fin = x;
						coroutine = null;
					}));
				}
				yield return 0;
			}
			if(fin)
			{
				Filter.SetActive(false);
				
				// Snapshot of the shown monster's level. The inner loop re-reads Level from this
				// same info object each frame.
				MonsterStatusInfo info = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info().MonsterStatus;
				
				// 現在のレベルを取っておく
				int nowLevel = info.Level;
				int newLevel = info.Level;
				
				// 強化を受けたか
				bool callEvent = false;
				// While the button is held, the first frame opens the quick info (once, through
				// callEvent) and every later frame compares levels. A release after the info
				// opened closes it again and breaks out to wait for a new hold.
				while(true)
				{
					if(isButtonDown)
					{
						if(!callEvent)
						{
							// 演出フラグを止める
							AbstractManager<TutorialManager>.GetInstance().SetUpdateFlg(true);
							loop = true;
							// 簡易インフォへ
							HCEvent.HomeInnerTransEvent(Button, HomeFactory.HomeScreenType.Team, 5, 14, null, true, ()=>{loop = false;});
							while(loop)
							{
								yield return 0;
							}
							callEvent = true;
						}
						
						// レベルが上がったら終了
						newLevel = info.Level;
						
						// Any change of level, for example from 1 to 2, ends both loops.
						if(nowLevel != newLevel)
						{
							end = true;
							break;
						}
						
					}
					else
					{
						if(callEvent)
						{
							callEvent = false;
							AbstractManager<TutorialManager>.GetInstance().SetUpdateFlg(false);
							loop = true;
							// 簡易インフォへ
							HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.none, 0, -1, null, true, ()=>{loop = false;});
							while(loop)
							{
								yield return 0;
							}							
							break;
						}
					}
					yield return 0;			
				}
			}
		}
		
		AbstractManager<TutorialManager>.GetInstance().SetUpdateFlg(false);
		// 簡易インフォへ
		loop = true;
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.none, 0, -1, null, true, ()=>{loop = false;});
		while(loop)
		{
			yield return 0;
		}		
		
		// 強化完了
		yield return new WaitForSeconds (2.0f);
		
			// 次のフェイズに進める
		loop = true;
		// ppの初期化
		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
		
		// Progress becomes Evolution in the upload callback, so the server report below sends the
		// Evolution number.
		AbstractManager<PlayerInfoManager>.GetInstance().ConnectInfoUpload (()=>
		                                                         	{AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.Evolution;loop = false;});
		while(loop)
		{
			yield return 0;
		}
		loop = true;
		AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)AbstractManager<TutorialManager>.GetInstance().Progress, 0, (x)=>
		                                                                                                                                	{
			loop = false;
		});
		while (loop) 
		{
			yield return 0;
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

// 13--------------------------------------------
		loop = true;
		// ヒントウィンドウ２
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_strengthen",4);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;
			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		
		
// 14--------------------------------------------
		loop = true;
		// 緋石を渡す
		AbstractManager<TutorialManager>.GetInstance().ShowGetRewardMessage(()=>
		{
			loop = false;
		});
		while(loop)
		{
			yield return 0;
		}		
		
// 15--------------------------------------------
		tid = 18;
		Filter.SetActive(true);
		
		SetTargetPosition(tid, "Window(Clone)(Clone)");
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		
		
// ヒントウィンドウを開く
		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_evolution",0);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		
		
		// 15--------------------------------------------
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}

		SetTargetPhase(TargetPhase.Evolution);
		
// 16--------------------------------------------
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 6, -1, null, true, Finish);				
	}
	
	/// <summary>
	/// Highlights the combine entrance at Targets[17] inside the window. After a tap it stores
	/// TamamusubiSelect and opens material selection.
	/// </summary>
	IEnumerator TutorialTmamusubiEntrancePhase(Handler Finish)
	{
		int				tid	= 17;
			
// 17--------------------------------------------
		FilterRoot.SetActive(true);
		SetTargetPosition(tid, "Window(Clone)(Clone)");
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
					
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}

		SetTargetPhase(TargetPhase.TamamusubiSelect);
		
		// 素材選択へ
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 15, 67, null, true, Finish);					
	}

	/// <summary>
	/// Shows three combine hints at a fixed highlight. A first tap runs the material command with
	/// argument 5, and a second tap at the lower-right point runs the confirm command.
	/// </summary>
	IEnumerator TutorialTamamusubiSelectPhase(Handler Finish)
	{
		bool			loop = false;		
		SystemMessage mes = null;
		SetTargetPosition(new Vector3(-2.68f,2.93f));
		SetFilterScale(new Vector2(0.9f,0.9f));
		
		yield return 0;
		
		loop = true;
		
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_combine",1);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}	
		
		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_combine",2);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}			
			
		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_combine",3);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}			
			
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
			
		// 素材モンスター契約
// 24.5---------------------------------------------
		AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.Team, 0, 66, new int[]{5}, null, ()=>{});		
		
		// The highlight moves only after the first command has been issued, so the second tap
		// lands on the next control.
		SetTargetPosition(new Vector3(2.9f, -3.62f));
		SetFilterScale(new Vector2(0.8f, 0.8f));
// 24--------------------------------------------		
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		
		// The confirmation screen may start the next sub-step before CommandExec returns.
		SetTargetPhase(TargetPhase.Tamamusubi);
		AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.Team, 0, 64, null, null, ()=>{});	
		
		// Finish runs right after the commands are issued; it does not wait for their callbacks.
		Finish();
	}
		
	/// <summary>
	/// Highlights the combine button and waits for a tap. The combine command, the clear report and
	/// Finish run only when the player's TutorialType equals 8.
	/// </summary>
	IEnumerator TutorialTamamusubiPhase(Handler Finish)
	{
		SetTargetPosition(new Vector3(0.0f, -3.72f, 0.0f));
		SetFilterScale(new Vector2(1.0f, 1.0f));	
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
			
		if(AbstractManager<PlayerInfoManager>.GetInstance().TutorialType == 8)
		{
			// As in the evolution step: the screens the combine opens find the step waiting.
			SetTargetPhase(TargetPhase.TamamusubiWait);
			// The completion report is sent before Finish, so the caller's Progress change to
			// Brank follows the report.
			AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.none, 0, 68, null, null, ()=>
			{						
				AbstractManager<AdvertisementSDKManager>.GetInstance().TutorialClearReport();			
				Finish ();
			});
			FilterRoot.SetActive(false);
		}	
		
	}
	
	/// <summary>
	/// Closing combine sequence, started from the Brank branch. Update first resets the sub-step
	/// and keeps Progress at Brank. It then shows two hints, reports Progress to the server, shows
	/// the reward and a final hint, and closes the popup before calling Finish.
	/// </summary>
	IEnumerator TutorialTamamusubiEndPhase(Handler Finish, Handler Update)
	{
		bool			loop = false;		
		SystemMessage mes = null;
		Update();
		
// 23--------------------------------------------	
		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_combine",4);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		
// 24--------------------------------------------
		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_combine",5);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		
		
// 25--------------------------------------------
		loop = true;
		AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)AbstractManager<TutorialManager>.GetInstance().Progress, 0, (x)=>
			{
				loop = false;
			});
		while (loop) 
		{
			yield return 0;
		}
		
// 26--------------------------------------------
		loop = true;
		AbstractManager<TutorialManager>.GetInstance().ShowGetRewardMessage(()=>
		                                                        	{
			loop = false;
		});
		while(loop)
		{
			yield return 0;
		}		

		loop = true;
		mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_combine",7);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		

		loop = true;
		AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(()=>{loop = false;});
		while(loop)
		{
			yield return 0;
		}		
		Finish();
				
	}
	
	/// <summary>
	/// Highlights the evolution entrance at Targets[18]. After a tap it stores Evolution and opens
	/// team screen state 6.
	/// </summary>
	IEnumerator TutorialEvoEntrancePhase(Handler Finish)
	{
		int				tid	= 18;
		
// 機能開放ウィンドウ
// 26--------------------------------------------
		FilterRoot.SetActive(true);
		SetTargetPosition(tid, "Window(Clone)(Clone)");
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
					
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}

		SetTargetPhase(TargetPhase.Evolution);
		
		// 進化へ
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 6, -1, null, true, Finish);					
	}
	
	/// <summary>
	/// Evolution tap step. It waits a frame, places the highlight, shows the hint and waits for a
	/// tap before starting the evolution transition with EvolutionWait stored.
	/// </summary>
	IEnumerator TutorialEvolutionPhase(Handler Finish)
	{
		int				tid	= 19;
		bool			loop = false;		
		
		yield return 0;
		
		SetTargetPosition(new Vector3(0.0f, -3.30f, 0.0f));	
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		
		loop = true;
		
		SystemMessage mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_evolution",1);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		
		
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		SetTargetPhase(TargetPhase.EvolutionWait);
		
		FilterRoot.SetActive(false);
		// The callback sets Progress to Quest02 and stores EvolutionWait again, so the next
		// request lands in the quest branch's EvolutionWait case.
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.none, 0, 36, null, true, ()=>
		{		
			AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.Quest02;
			SetTargetPhase(TargetPhase.EvolutionWait);
			Finish();
		});					
	}
	
	/// <summary>
	/// Shows the evolution-end hint, stores the next sub-step, reports Progress to the server and
	/// shows the reward. It then stores HomeQuest and hands Finish to the popup close.
	/// </summary>
	IEnumerator TutorialEvolutionEndPhase(Handler Finish, Handler Update)
	{
		bool			loop = false;		
		
	// 30--------------------------------------------		
		loop = true;
		SystemMessage mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_evolution",2);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		
		Update();
		
		loop = true;
		// ppの初期化
		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
		
		AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)AbstractManager<TutorialManager>.GetInstance().Progress, 0, (x)=>
		                                                                                                                                	{
			loop = false;
		});
		
		// ウィンドウを消す
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		
		while(loop)
		{
			yield return 0;
		}
		
		// 31--------------------------------------------
		loop = true;
		// チュートリアル完了ウィンドウを表示
		AbstractManager<TutorialManager>.GetInstance().ShowGetRewardMessage(()=>
		{
			loop = false;
		});
		while(loop)
		{
			yield return 0;
		}
		
		// Overrides the sub-step set by Update above, so the quest flow starts at the home quest
		// button.
		SetTargetPhase(TargetPhase.HomeQuest);
		
		
		AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(Finish);


	}	

		
	/// <summary>
	/// Waits a single frame and reports completion.
	/// </summary>
	IEnumerator TutorialEvolutionEndWaitPhase(Handler Finish)
	{
// 27--------------------------------------------				
		yield return 0;
		Finish();
	}	
	
	/// <summary>
	/// Highlights the rod area at Targets[20] with the rod hint. After a tap it stores RodList and
	/// opens team screen state 2.
	/// </summary>
	IEnumerator TutorialRodOrganizationPhase(Handler Finish)
	{
		bool			loop = false;		
		int			tid	= 20;
		
		// 機能開放ウィンドウ
// 33--------------------------------------------
		loop = true;
		SetTargetPosition(tid, "homescreen");
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);
		SystemMessage mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_rod",1);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		
		
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		
		SetTargetPhase(TargetPhase.RodList);
		HCEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 2, -1, null, true, Finish);					
	}
	
	/// <summary>
	/// After a tap at a fixed point, stores RodDetail through Update and runs the rod list command
	/// with argument 100.
	/// </summary>
	IEnumerator TutorialRodListPhase(Handler Finish, Handler Update)
	{
		int			tid	= 21;

// アイテム紹介演出（赤い矢印と同期押し）
// 35--------------------------------------------
		SetTargetPosition(new Vector3(0.0f, 3.0f, 0.0f));
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);

		
// 36--------------------------------------------
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}		
		
		Update();

		AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.Team, 
		                                                                  3, 
		                                                                  52, 
		                                                                  new[]{ 100 }, null, Finish);		
	}
	
	/// <summary>
	/// Highlights Targets[22] inside the window with rod hint 2. After a tap it stores
	/// RodKyokaEntrance and runs the rod detail command.
	/// </summary>
	IEnumerator TutorialRodDetailPhase(Handler Finish)
	{
		bool			loop = true;		
		int			tid	= 22;
// 37--------------------------------------------
		SetTargetPosition(tid, "Window(Clone)(Clone)");
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);

		SystemMessage mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_rod",2);
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
		{
			loop = false;			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
		});
		while(loop)
		{
			yield return 0;
		}		
		
// 38--------------------------------------------
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}		
		
		SetTargetPhase(TargetPhase.RodKyokaEntrance);
		
		AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.Team, 
		                                                                  9, 
		                                                                  56,
		                                                                  null, null, Finish);
	}
	
	/// <summary>
	/// After a tap at a fixed point, stores RodKyoka through Update, hides the highlight and runs
	/// the derivation command with argument 121. CheckRodExtendFinish checks the same number.
	/// </summary>
	IEnumerator TutorialRodDerivationSelect(Handler Finish, Handler Update)
	{
		int			tid	= 26;
		
		// ロッド詳細の派生決定ボタン
// 55--------------------------------------------
		SetTargetPosition(new Vector3(0.0f, 1.8f, 0.0f));
		SetFilterScale(Targets[tid].Scale);
		SetArrowEnbled(Targets[tid].ArrowType);		
		
// 56--------------------------------------------
		mInputWait = true;
		while(mInputWait)
		{
			yield return 0;
		}
		
		Update();
		FilterRoot.SetActive(false);
		
		AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.Team, 
		                                                                  13, 
		                                                                  57, 
		                                                                  new[]{ 121 }, null, ()=>{
		                                                                  	Finish();
		                                                                  });
	}

	/// <summary>
	/// Acts only when the last TutrialStart reported the Team screen with StateID 11. It highlights
	/// "RenseiButton", shows the hint, waits for a tap and runs the rod command, whose callback
	/// stores RodWait2 and calls Finish.
	/// </summary>
	IEnumerator TutorialRodKyokaPhase(Handler Finish, Handler Update)
	{
		int			tid	= 22;
		bool		loop = true;		
		// ロッド素材に派生らせけんへ
		if(screenType == HomeFactory.HomeScreenType.Team && StateID == 11)
		{
			FilterRoot.SetActive(true);
			SetTargetPositionByString("RenseiButton", "Window(Clone)(Clone)");
			SetFilterScale(Targets[tid].Scale);
			SetArrowEnbled(Targets[tid].ArrowType);
			SystemMessage mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_rod",3);
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
			                                                          {
				loop = false;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
			});
			while(loop)
			{
				yield return 0;
			}	

			mInputWait = true;
			while(mInputWait)
			{
				yield return 0;
			}
			
			FilterRoot.SetActive(false);
			AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec( HomeFactory.HomeScreenType.Team, 
			                                                      14, 
			                                                      58, 
			                                                      null, null, ()=>{
			                                                      	Update();
			                                                      	Finish();
			                                                      });			
		}
	}	
	
	/// <summary>
	/// Acts only on the Team screen with StateID 9. It reports progress, shows the closing rod hint
	/// and the reward, then moves Progress and the sub-step to ElementGacha before closing the
	/// popup.
	/// </summary>
	IEnumerator TutorialRodFinish(Handler Finish, Handler Update)
	{
		bool		loop = true;		
		if(screenType == HomeFactory.HomeScreenType.Team && StateID == 9)
		{
			AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			AbstractManager<TutorialManager>.GetInstance().SetTutorialStepForServer((int)AbstractManager<TutorialManager>.GetInstance().Progress, 0, (x)=>
				{
				loop = false;
				});
			while(loop)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			loop = true;
			SystemMessage mes = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage ("tutorial_rod",4);
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen (mes.WindowSize,mes.Text,SimpleWindowManager.ButtonType.OK_Only,(a)=>
			                                                          {
				loop = false;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose ();
			});
			while(loop)
			{
				yield return 0;
			}	
			
			Update();

			loop = true;
			AbstractManager<TutorialManager>.GetInstance().ShowGetRewardMessage(()=>
				{
					loop = false;
				});
			while(loop)
			{
				yield return 0;
			}	
			
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			
			// These two lines override the None set through Update, so the next request runs the
			// element gacha branch.
			AbstractManager<TutorialManager>.GetInstance().Progress = TutorialManager.TutorialPhase.ElementGacha;
			
			SetTargetPhase(TargetPhase.ElementGacha);
			
			AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(2, Finish);
		}
	}

// ----------------------------------------------------
	IEnumerator TutorialPhase(Handler Finish)
	{	
		bool			loop = true;
		
		while(loop)
		{
			yield return 0;
		}
		Finish();
	}
		
// ---[ターゲットポジションの変更]---		
	private void SetTargetPositionByString(string targetName,string root = "homescreen")
	{
		nowTargetName = targetName;
		targetRoot = root;
		string[] str01 = targetName.Split('/');
		GameObject target = null;
		foreach(var o in GameObject.FindObjectsOfType<GameObject>())
		{
			if (o.transform.root.name.Contains(root))
			{
				if(str01.Length == 2)
				{
					if (o.name.Contains(str01[1]) && o.transform.parent.name.Equals(str01[0]))
					{
						target = o;
						break;
					}					
				}
				else
				{
					if(o.name.Equals(str01[0]))
					{
						target = o;
						break;
					}					
				}
			}
		}
		
		// When nothing matches, the name is cleared so Update stops searching, and the highlight
		// stays where it was.
		if(target == null)
		{
			nowTargetName = string.Empty;
			return;
		}
		
		
		// The target's world position becomes FilterRoot's local position, with a negative z
		// raised to 0.
		Vector3 smile_pos = target.transform.position;
		if(smile_pos.z >= 0)
		{
			smile_pos.z = smile_pos.z;
		}
		else
		{
			smile_pos.z = 0;
		}
		FilterRoot.transform.localPosition = smile_pos;
	}
	
	/// <summary>
	/// Positions by table entry. An index at or past the end of Targets leaves everything
	/// unchanged.
	/// </summary>
	private void SetTargetPosition(int idx, string home_root = "homescreen")
	{
		if(Targets.Length <= idx)
		{
			return;
		}
		SetTargetPositionByString(Targets[idx].TargetName, home_root);

	}
	
	/// <summary>
	/// Fixed placement: it clears the remembered name so Update does not pull the highlight back to
	/// an object.
	/// </summary>
	private void SetTargetPosition(Vector3 position)
	{
		nowTargetName = string.Empty;
		FilterRoot.transform.localPosition = position;

	}
	
	/// <summary>
	/// Scales the highlight and the button root together so the tappable area matches the
	/// highlighted area.
	/// </summary>
	private void SetFilterScale(Vector2 _scale)
	{
		Filter.transform.localScale = _scale;
		ButtonRoot.transform.localScale = _scale;
	}
	
	/// <summary>
	/// Hides every arrow, then shows the one whose array index equals the enum value of dir. None
	/// shows no arrow.
	/// </summary>
	private void SetArrowEnbled(TargetObjects.ArrowDir dir)
	{
		for(int i = 0; i < UIModel.InstArrow.Length; ++i)
		{
		  UIModel.InstArrow[i].SetActive(false);
		}
		if(dir != TargetObjects.ArrowDir.None)
		{
			int num = (int)dir;
		  UIModel.InstArrow[num].SetActive(true);
		}
	}
	
	/// <summary>
	/// Reports whether the overlay stayed pressed long enough. Each frame it adds GetWorldFrameRate
	/// to time: a release gives false, and reaching 20 gives true. If that call returned 1.0 every
	/// frame, a hold would succeed on the 20th check.
	/// </summary>
	IEnumerator HoldCoroutine(HandlerBoolean Finish)
	{
		bool	result	= false;

		float time = 0.0f;
		while(true)
		{		    
			time += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRate();
			if(!isButtonDown)
			{
				result = false;
				break;				
			}
			else
			{
				if(time >= 20.0f)
				{
					result = true;
					break;
				}
			}
			yield return 0;			
		}
		Finish(result);
	}

	/// <summary>
	/// Full-screen change: it fades to black quickly, stores the next sub-step through Update, runs
	/// the base transition, fades back in at normal speed and then calls Finish. Without a base
	/// transition delegate, only Finish runs, and Update is skipped.
	/// </summary>
	IEnumerator BaseTransCoroutine(HomeFactory.HomeScreenType NextType, Handler Update, Handler Finish)
	{		
		if(HCEvent.HomeBaseTransEvent != null)
		{
			bool transLoop = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, ()=>
				{
				transLoop = false;
				});
			while(transLoop)
			{
				yield return 0;
			}				
			
			transLoop = true;
			Update();
			// The sub-step is stored while the screen is black and before the new screen is built.
			HCEvent.HomeBaseTransEvent(NextType, 0, ()=>{transLoop = false;},true);
			while(transLoop)
			{
				yield return 0;
			}			
			
			transLoop = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal,()=>
				{
				transLoop = false;
				});
			while(transLoop)
			{
				yield return 0;
			}
		}
        
		Finish();
	}
	
	/// <summary>
	/// Checks whether the goal of the saved tutorial phase is already met. Team, Kyoka, Evolution
	/// and Tamamusubi check the monster box, the quest phases check stage clears, Rod checks for
	/// the rod, and RodFinish always counts as done. Any other phase counts as not done.
	/// </summary>
	private bool CheckOverrideFinish()
	{
		TutorialManager.TutorialPhase phase = (TutorialManager.TutorialPhase)AbstractManager<PlayerInfoManager>.GetInstance().TutorialType;
		switch(phase)
		{
		// 序盤--------------------------------
		case TutorialManager.TutorialPhase.Team:
			// チーム編成
			return CheckTeamOrganisationFinish();
		case TutorialManager.TutorialPhase.Kyoka:
			// 強化
			// ゴッドのレベルを調べる
			return CheckStrengthFinish();	
		case TutorialManager.TutorialPhase.Evolution:
			// 進化
			return CheckEvolutionFinish();
		case TutorialManager.TutorialPhase.Tamamusubi:
			// 珠結び
			return CheckSynthesisFinish();
		// 中盤--------------------------------
		case TutorialManager.TutorialPhase.Quest01:
			return CheckQuestProgress(1);
		case TutorialManager.TutorialPhase.Quest02:
			return CheckQuestProgress(2);
		case TutorialManager.TutorialPhase.Brank:
			// Brank is tied to clearing stage 258, the same way Quest01 and Quest02 use stages 1
			// and 2.
			return CheckQuestProgress(258);

		case TutorialManager.TutorialPhase.Rod:
			return CheckRodExtendFinish();
		case TutorialManager.TutorialPhase.RodFinish:
			return true;
		}
		
		return false;
	}
	private bool CheckTeamOrganisationFinish()
	{
		// Main monster BoxIDs required in slots 0 to 4, in order. This matches the assignments
		// made in TutorialTeamEditPhase.
		int[]	targetMonsterId	= {6, 1, 2, 3, 4};
		UnitMonsterStatusInfo[] unit = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnit(0);
		
		//配置に変化があるか
		for(int i = 0; i < unit.Length; ++i)
		{
			// An empty slot, or one with BoxID -1, fails the check just as a wrong monster does.
			if(unit[i].Main != null && unit[i].Main.BoxID != -1)
			{
				if(unit[i].Main.BoxID != targetMonsterId[i])
				{	
					return false;
				}
			}
			else
			{
				return false;
			}
		}
		return true;
	}
	private bool CheckStrengthFinish()
	{
		// Done only when box 4 holds a monster with level 10 and graphic 110 together.
		BoxMonsterStatusInfo box = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(4);
		if(box != null)
		{
			MonsterStatusInfo info = box.MonsterStatus;
			
			if(info.Level == 10 && info.MonsterGraphicID == 110)	
			{
				return true;
			}
		}
		
		return false;
	}
	private bool CheckEvolutionFinish()
	{		
		// Done only when box 4 holds a level 1 monster with graphic 120.
		BoxMonsterStatusInfo box = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(4);
		if(box != null)
		{
			MonsterStatusInfo info = box.MonsterStatus;
			
			if(info.Level == 1 && info.MonsterGraphicID == 120)	
			{
				return true;
			}
		}

		return false;
	}
	private bool CheckSynthesisFinish()
	{
		// Done when box 1 has graphic 310 with active skill level 2 and box 5 no longer exists.
		BoxMonsterStatusInfo box1 = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(1);
		BoxMonsterStatusInfo box2 = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(5);
		if(box1 != null)
		{
			MonsterStatusInfo info = box1.MonsterStatus;

			if(info.MonsterGraphicID == 310 && info.ActiveSkillLevel == 2 && box2 == null)	
			{
				return true;
			}
		}
		
		return false;
	}
	
	// ボックスにロッドがあるか調べる
	private bool CheckRodExtendFinish()
	{
		// Done once the rod box holds rod 121.
		return AbstractManager<RodBoxManager>.GetInstance().CheckTakeRod(121);
	}
	
	private bool CheckQuestProgress(int stageId)
	{
		// Maps a quest phase to a stage and returns that stage's clear flag.
		return AbstractManager<QuestManager>.GetInstance().GetStageClear(stageId);
	}

	/// <summary>
	/// Sub-steps stored in execPhase. Init is -1, so None starts at 0 and is the value that makes
	/// each branch pick its entry step.
	/// </summary>
	private enum TargetPhase
	{
		Init = -1,
		None,									// 初期化
		HomeGatya,								// チーム一覧（ホームからの）
		GatyaEntrance,							// 星４アイテムガチャ
		RareGatyaMain,							// レアガチャスキップ
		GatyaRetry,								// レアガチャ星４アイテムをもらう
		HomeTeam,								// チーム一覧（ホームからの）
		TeamEditEntrance,						// チーム編成へ
		TeamEdit,								// チーム編成
		HomeQuest,								// 画面右上のクエストボタンから
		World,									// ワールド1
		Area,									// エリア1-1
		Quest,									// クエスト1-1
		Friend,									// フレンド選択
		QuestEnter,								// スタートボタン
		GodDetail,								// チーム編成からのキャラタッチ
		Levelup,								// ボタン
		EvoEntrance,							// 機能開放ウィンドウ
		Evolution,								// 要素進化					
		EvolutionWait,							// 進化ウェイト					
		EvolutionFinish,						// 終了演出					
		EvolutionFinish_Wait,					// 終了演出					
		TamamusubiEntrance,						// 機能開放ウィンドウ
		TamamusubiSelect,						// 素材選択
		Tamamusubi,
		TamamusubiWait,							// 珠結び演出待機
		TamamusubiEnd,
		RodOrganization,						// 画面下部にあるロッド
		RodList,								// ロッド一覧
		RodDetail,								// ロッド詳細
		RodKyokaEntrance,						// ロッド強化フロー
		RodWait,								// ロッド強化フロー
		RodKyoka,								// ロッド強化素材選択
		RodWait2,								// ロッド強化素材選択
		RodEnd,									// ロッド強化終了
		EGWait,									// 元素ガチャ演出
		ElementGacha,							// 元素ガチャ開始
	}
	
#endregion	
}
