/*
 * Runs one inner home screen. It builds a HomeInnerTransitionController for each screen root of
 * the model and of the optional move model, and for transition models added later through
 * screen-manager events. Button presses from these controllers go through ButtonDownEventCheck
 * into ButtonEventCoroutine. That coroutine runs a connect check, the screen command and a
 * post-command connect check, in that order, then opens the next screen as a base or pop-up
 * window. UpdateFlg is the shared busy flag: it is cleared while a button or startup command runs,
 * and presses in that time are finished at once without effect. The selection state is exported
 * through GetHomeInnerInfo and GetHomeInnerCInfo, so Initialize can restore it after a reload.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HomeInnerController : MonoBehaviour
{
	/// <summary>
	/// Backing field for UpdateFlg; true means button presses are accepted, and it starts true.
	/// </summary>
	private bool m_UpdateFlg = true;
	[HideInInspector]
	public bool UpdateFlg
	{
		get { return m_UpdateFlg; }
		set { m_UpdateFlg = value; }
	}
	/// <summary>
	/// Set in InitializeCoroutine only when a non-null model is passed; ClearModel sets it back to
	/// null.
	/// </summary>
	public HomeInnerModel model{ get; private set; }

	public HomeInnerModel_Move model_m{ get; private set; }
	
	private Coroutine HomeInnerTransEventCoroutine;
	private bool InnerTransEvent;
	/// <summary>
	/// Unit slot index picked by the player, -1 for none; the organization and helper methods set
	/// it back to -1 once they have used it.
	/// </summary>
	private int SelectUnitMonsterNum = -1;
	/// <summary>
	/// ID of the box monster currently highlighted, -1 for none; when it changes, these methods
	/// clear the old box's select flag before flagging the new one.
	/// </summary>
	private int SelectBoxID = -1;
	/// <summary>
	/// Level increase already clamped by SetGlowUpPlus, exported through GetHomeInnerInfo.
	/// </summary>
	private int GlowPlusNum = 0;
	private int CommonSelectUnitMonsterNum = -1;
	private bool MainSubChangeFlg = true;

	/// <summary>
	/// Null after ClearEvent, which makes AddTransitionModel do nothing until the list is created
	/// again.
	/// </summary>
	private List<HomeInnerTransitionController> Controllers = null;
	/// <summary>
	/// Both model lists keep the added transition models, so InitTransitionModel can add their
	/// controllers again after a rebuild.
	/// </summary>
	private List<HomeInnerTransitionModel> VariableTransitionModel = null;
	private List<HomeInnerTransitionModel> TransitionModel = null;
	/// <summary>
	/// True once the controllers are built from the model; AddTransitionModel sets it false, so the
	/// next InitTransitionModel rebuilds the whole list.
	/// </summary>
	private bool ControllerInit;
	private MonsterStatusInfo SelectInfo;

	private int thisStateID;
	private HomeFactory.HomeScreenType thisType;
	void Awake()
	{
		ControllerInit = false;
	}

	/// <summary>
	/// Unsubscribes each controller before clearing it, so a cleared controller no longer calls
	/// ButtonDownEvent, then drops the list.
	/// </summary>
	public void ClearEvent()
	{
		if(Controllers != null)
		{
			for(int i = 0; i < Controllers.Count; i++)
			{
				Controllers[i].ButtonDownEvent -= ButtonDownEvent;
				Controllers[i].Clear();
			}
			Controllers.Clear();
			Controllers = null;
		}
	}

	/// <summary>
	/// Turns the box number into a box ID and gives that box to the selected slot; with no slot
	/// selected, the box lookup still runs but nothing changes.
	/// </summary>
	public void SetOrganizationMonster_Num(int BoxNum)
	{
		int BoxID = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForBoxNum(BoxNum).BoxID;
		if(SelectUnitMonsterNum != -1)
		{
			AbstractManager<PlayerInfoManager>.GetInstance().ChengeNowUnitInfo(SelectUnitMonsterNum, BoxID);
			SelectUnitMonsterNum = -1;
		}
	}

	/// <summary>
	/// Three cases. With SelectBoxID 7, tapping 7 deselects it. With slot 2 selected, tapping 9
	/// puts box 9 in slot 2. With no slot and SelectBoxID 7, tapping 9 unflags box 7 and flags box
	/// 9.
	/// </summary>
	public void SetOrganizationMonster_ID(int BoxID)
	{
		if(SelectBoxID == BoxID)
		{
			// Both values equal -1 means nothing is selected, so no lookup of box -1 is made.
			if(BoxID != -1)
			{
				SelectBoxID = -1;
				AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxID).SetBoxSelectFlg(false);
				// 選択解除
			}
		}
		else
		{
			if(SelectUnitMonsterNum != -1 )
			{
				AbstractManager<PlayerInfoManager>.GetInstance().ChengeNowUnitInfo(SelectUnitMonsterNum, BoxID);
				SelectUnitMonsterNum = -1;
			}
			else
			{
				if(SelectBoxID != -1)
				{
					AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(SelectBoxID).SetBoxSelectFlg(false);
				}
				SelectBoxID = BoxID;
				AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxID).SetBoxSelectFlg(true);
				// 再編成モンスター選択
			}
		}
	}

	/// <summary>
	/// Same pattern as SetOrganizationMonster_ID, but a selected slot becomes a helper choice: slot
	/// 0 sets the main helper, and any other slot sets the sub helper.
	/// </summary>
	public void SetHelperMonster_ID(int BoxID)
	{
		if(SelectBoxID == BoxID)
		{
			SelectBoxID = -1;
			AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxID).SetBoxSelectFlg(false);
			// 選択解除
		}
		else
		{
			if(SelectUnitMonsterNum != -1 )
			{
				if(SelectUnitMonsterNum == 0)
				{
					AbstractManager<PlayerInfoManager>.GetInstance().SetMyHelperMonster_Main(BoxID);
				}
				else
				{
					AbstractManager<PlayerInfoManager>.GetInstance().SetMyHelperMonster_Sub(BoxID);
				}
				SelectUnitMonsterNum = -1;
			}
			else
			{
				if(SelectBoxID != -1)
				{
					AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(SelectBoxID).SetBoxSelectFlg(false);
				}
				SelectBoxID = BoxID;
				AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxID).SetBoxSelectFlg(true);
				// 再編成モンスター選択
			}
		}
	}

	/// <summary>
	/// Box-first order: a box picked earlier becomes the helper once the slot is chosen (0 for
	/// main, other values for sub), then its highlight is cleared.
	/// </summary>
	public void SetHelperMonster_SelectNum(int UnitMonsterNum)
	{
		if(SelectBoxID != -1 )
		{
			if(UnitMonsterNum == 0)
			{
				AbstractManager<PlayerInfoManager>.GetInstance().SetMyHelperMonster_Main(SelectBoxID);
			}
			else
			{
				AbstractManager<PlayerInfoManager>.GetInstance().SetMyHelperMonster_Sub(SelectBoxID);
			}
			AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(SelectBoxID).SetBoxSelectFlg(false);
			SelectBoxID = -1;
		}
	}

	/// <summary>
	/// Empties the selected slot by giving it box ID -1, then refreshes the view.
	/// </summary>
	public void RemoveOrganizationMonster()
	{
		if(SelectUnitMonsterNum != -1)
		{
			AbstractManager<PlayerInfoManager>.GetInstance().ChengeNowUnitInfo(SelectUnitMonsterNum, -1);
			SelectUnitMonsterNum = -1;
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, null, false);
		}
	}

	/// <summary>
	/// Works only while Controllers exists. Resetting ControllerInit makes the next
	/// InitTransitionModel rebuild from scratch.
	/// </summary>
	void AddTransitionModel(HomeInnerTransitionModel m)
	{
		if(Controllers != null)
		{
			// ボタンごとのコントロールに追加
			Controllers.Add(new HomeInnerTransitionController(m, this));
			Controllers[Controllers.Count-1].ButtonDownEvent += ButtonDownEvent;
			ControllerInit = false;
		}
	}

	/// <summary>
	/// Storing the model keeps it across rebuilds. TransitionModel is created only by
	/// InitializeCoroutine with a non-null model, so that must run first.
	/// </summary>
	public void AddInnerTransitionModel(HomeInnerTransitionModel m)
	{

		TransitionModel.Add(m);
		AddTransitionModel(m);
	}

	public void AddInnerVariableTransitionModel(HomeInnerTransitionModel m)
	{

		VariableTransitionModel.Add(m);
		AddTransitionModel(m);
	}

	/// <summary>
	/// Rebuild order: model roots, then move-model roots, both subscribed in one pass, then
	/// variable models, then fixed models. Each re-added model sets ControllerInit false again, so
	/// when either list has entries the next call rebuilds once more.
	/// </summary>
	void InitTransitionModel()
	{
		if(!ControllerInit)
		{
			ClearEvent();
			// Without a model, Controllers stays null after ClearEvent, so the re-add loops below
			// change no controllers.
			if(model != null)
			{
				if(Controllers == null)
					Controllers = new List<HomeInnerTransitionController>();
				for(int i = 0; i < model.HomeScreenRoots.Length; i++)
				{
					Controllers.Add(new HomeInnerTransitionController(model.HomeScreenRoots[i], this));
				}	
				if(model_m != null)
				{
					for(int i = 0; i < model_m.HomeScreenRoots.Length; i++)
					{
						Controllers.Add(new HomeInnerTransitionController(model_m.HomeScreenRoots[i], this));
					}

				}
	
				for(int i = 0; i < Controllers.Count; i++)
				{
					Controllers[i].ButtonDownEvent += ButtonDownEvent;
				}
				ControllerInit = true;
			}

			for(int i = 0; i < VariableTransitionModel.Count; i++)
			{
				AddTransitionModel(VariableTransitionModel[i]);
			}

			for(int i = 0; i < TransitionModel.Count; i++)
			{
				AddTransitionModel(TransitionModel[i]);
			}
		}
	}

	/// <summary>
	/// Drops only the fixed transition models; the variable ones are re-added by the rebuild.
	/// </summary>
	void InitInnerTransitionModel()
	{
		TransitionModel.Clear();
		InitTransitionModel();
	}

	void InitVariableTransitionModel()
	{
		VariableTransitionModel.Clear();
		InitTransitionModel();
	}

	/// <summary>
	/// Returns at once; the work runs in a coroutine and Finish reports when the first part of it
	/// has run.
	/// </summary>
	public void Initialize(HomeInnerModel m, HomeInnerModel_Move mm, 
	                       HomeFactory.HomeScreenType ThisType, int ThisStateID, 
	                       HomeInnerkeepInfo info = null, HomeInnerCommonInfo cinfo = null,
	                       Handler Finish = null, bool Reflash = true)
	{
		StartCoroutine(InitializeCoroutine(m, mm, ThisType, ThisStateID, info, cinfo, Finish, Reflash));
	}

	IEnumerator InitializeCoroutine(HomeInnerModel m, HomeInnerModel_Move mm, 
	                                HomeFactory.HomeScreenType ThisType, int ThisStateID, 
	                                HomeInnerkeepInfo info = null, HomeInnerCommonInfo cinfo = null,
	                                Handler Finish = null, bool Reflash = true)
	{
		HomeInnerTransEventCoroutine = null;
		InnerTransEvent = false;
		thisType = ThisType;
		thisStateID = ThisStateID;
		// A null model keeps the current model, controllers and transition lists; only the
		// selection state below is reset.
		if(m != null)
		{
			// ClearModel also runs ClearEvent, which leaves Controllers null, so the branch below
			// creates a new list.
			ClearModel();
			// モデルデータクリア
			model = m;
			
			// ボタンごとのコントロールを作成
			if(Controllers == null)
				Controllers = new List<HomeInnerTransitionController>();
			else
				ClearEvent();
			// Model roots are added first, then move-model roots; all controllers are subscribed
			// together afterwards.
			for(int i = 0; i < model.HomeScreenRoots.Length; i++)
			{
				Controllers.Add(new HomeInnerTransitionController(model.HomeScreenRoots[i], this));
			}

			// ボタン変数イベントリストの初期化
			if(TransitionModel == null)
				TransitionModel = new List<HomeInnerTransitionModel>();
			else
				TransitionModel.Clear();

			// ボタン変数イベントリストの初期化
			if(VariableTransitionModel == null)
				VariableTransitionModel = new List<HomeInnerTransitionModel>();
			else
				VariableTransitionModel.Clear();

			// A null move model leaves any move model from an earlier Initialize in place.
			if(mm != null)
			{
				model_m = mm;
				for(int i = 0; i < model_m.HomeScreenRoots.Length; i++)
				{
					Controllers.Add(new HomeInnerTransitionController(model_m.HomeScreenRoots[i], this));
				}
				
			}
			
			// ボタンごとのイベント追加
			for(int i = 0; i < Controllers.Count; i++)
			{
				Controllers[i].ButtonDownEvent += ButtonDownEvent;
			}
			ControllerInit = true;
		}

		// Restores the slot index; the common info takes priority over the keep info, and without
		// either the selection is cleared.
		if(cinfo != null)
		{
			SelectUnitMonsterNum = cinfo.SelectIndex;
		}
		else if(info != null)
		{
			SelectUnitMonsterNum = info.SelectIndex;
		}
		else{
			SelectUnitMonsterNum = -1;
		}

		// Clears the highlight of any box left selected before resetting the ID.
		if(SelectBoxID != -1)
		{
			BoxMonsterStatusInfo initInfo = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(SelectBoxID);
			if(initInfo != null)
			{
				initInfo.SetBoxSelectFlg(false);
			}
		}
		SelectBoxID = -1;

		CommonSelectUnitMonsterNum = -1;
		GlowPlusNum = 0;
		MainSubChangeFlg = true;

		// データ再読み込み
		bool loop;
		// Waits for ViewRefleshMain's callback by yielding one frame at a time.
		if(Reflash)
		{
			loop = true;
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(true, true , delegate() {
				loop = false;
			}, true);
			while(loop)
				yield return 0;
		}
		// Records whether buttons were enabled before the startup commands, so they are turned
		// back on at the end only in that case.
		bool EndUpdate = false;
		if(UpdateFlg)
		{
			EndUpdate = true;
		}
		loop = false;
		if(m != null)
		{
			// スタートアップコマンドがあれば続けて実行
			if(m.StartUpSpecialCommand != -1)
			{
				// Buttons stay disabled during the startup command. If TutorialType is above 0
				// afterwards, command 1000 runs next with TutorialType as its argument.
				UpdateFlg = false;
				loop = true;
				AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(thisType, thisStateID,  m.StartUpSpecialCommand, m.SpecialArguments, null, delegate() {

					if(AbstractManager<PlayerInfoManager>.GetInstance().TutorialType > 0)
					{
						AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(thisType, thisStateID, 1000, new int[]{AbstractManager<PlayerInfoManager>.GetInstance().TutorialType}, null, delegate() {
							loop = false;
						});
					}
					else
					{
						loop = false;
					}
				});
			} // チュートリアルのスタートアップがなければ進行度でのチュートリアルを確認
			else if(AbstractManager<PlayerInfoManager>.GetInstance().TutorialType != 999)
			{
				// With no startup command, command 1000 runs for any TutorialType other than 999.
				UpdateFlg = false;
				loop = true;
				AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(thisType, thisStateID, 1000, new int[]{AbstractManager<PlayerInfoManager>.GetInstance().TutorialType}, null, delegate() {
					loop = false;
				});
			}

			// ホームでのニュースの表示
			if(ThisType == HomeFactory.HomeScreenType.Home)
			{
				// News opens only on the Home screen, when the flag is set and TutorialType is 9
				// or 999. The flag is cleared right after the request, so the news is not shown
				// again.
				if(AbstractManager<PlayerInfoManager>.GetInstance().GetOpenNewsFlag)
				{
					if(AbstractManager<PlayerInfoManager>.GetInstance().TutorialType == 9 || AbstractManager<PlayerInfoManager>.GetInstance().TutorialType == 999)
					{
						bool newsLoop = true;
						HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, 2, -1, null, true, delegate() {
							newsLoop = false;
						});
						AbstractManager<PlayerInfoManager>.GetInstance().SetOpenNewsFlag(false);
						while(newsLoop)
							yield return 0;
					}
				}
			}
		}

		// Finish runs before the startup-command wait, so the caller resumes while that command
		// may still be running; UpdateFlg stays false until it ends.
		if(Finish!=null)
		{
			Finish();
		}
		while(loop)
			yield return 0;
		if(EndUpdate)
		{
			UpdateFlg = true;
		}
	}
	// 表示再読み込み
	public HomeInnerkeepInfo GetHomeInnerInfo()
	{
		// Snapshot of the selection state that InitializeCoroutine can take back through its info
		// argument.
		return new HomeInnerkeepInfo
		{
			SelectIndex = SelectUnitMonsterNum,
			SelectBoxID = SelectBoxID,
			GlowPlusNum = GlowPlusNum,
		};
	}
	public HomeInnerCommonInfo GetHomeInnerCInfo()
	{
		// GatyaIndex is not set here, so it keeps its default of 0.
		return new HomeInnerCommonInfo
		{
			SelectIndex = CommonSelectUnitMonsterNum,
			SelectBoxID = SelectBoxID,
			MainSubChangeFlg = MainSubChangeFlg,
		};
	}
	// 自作イベントの追加
	public void AddEvent()
	{
		// Each call adds every handler again, so it should be paired with the single RemoveEvent
		// that OnDestroy runs.
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.SelectUnitMonsterNumberChenge += SelectNumberChenge;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.SelectBoxIDSetUnitMonsterNumber += SelectBoxIDSetUnitMonsterNum;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.CommonSelectUnitMonsterNumberChenge += CommonSelectNumberChage;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerVariableTransitionButtonInitEvent += InitVariableTransitionModel;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransEvent += HomeInnerTransEvent;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransButtonDownEvent += HomeInnerTransButtonDownEvent;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonEvent += AddInnerTransitionModel;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerVariableTransitionButtonEvent += AddInnerVariableTransitionModel;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonInitEvent += InitInnerTransitionModel;

		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.OrganizationNumEvent += SetOrganizationMonster_Num;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.OrganizationIDEvent += SetOrganizationMonster_ID;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.SetHelperMonsterIDEvent += SetHelperMonster_ID;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.SetHelperMonsterUnitNumEvent += SetHelperMonster_SelectNum;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.GlowUpPlusSetEvent += SetGlowUpPlus;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.RemoveOrganizationEvent += RemoveOrganizationMonster;
		AbstractManager<HomeInnerScreenManager>.GetInstance().Event.MainSubChangeEvent += MainSubChange;
	}

	void RemoveEvent()
	{
		// The manager may already be gone during teardown, so unsubscribing is skipped in that
		// case.
		if(AbstractManager<HomeInnerScreenManager>.GetInstance() != null)
		{
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.SelectUnitMonsterNumberChenge -= SelectNumberChenge;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.SelectBoxIDSetUnitMonsterNumber -= SelectBoxIDSetUnitMonsterNum;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.CommonSelectUnitMonsterNumberChenge -= CommonSelectNumberChage;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransEvent -= HomeInnerTransEvent;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransButtonDownEvent -= HomeInnerTransButtonDownEvent;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonEvent -= AddInnerTransitionModel;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerVariableTransitionButtonEvent -= AddInnerVariableTransitionModel;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerVariableTransitionButtonInitEvent -= InitVariableTransitionModel;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonInitEvent -= InitInnerTransitionModel;

			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.OrganizationNumEvent -= SetOrganizationMonster_Num;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.OrganizationIDEvent -= SetOrganizationMonster_ID;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.SetHelperMonsterIDEvent -= SetHelperMonster_ID;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.SetHelperMonsterUnitNumEvent -= SetHelperMonster_SelectNum;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.GlowUpPlusSetEvent -= SetGlowUpPlus;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.RemoveOrganizationEvent -= RemoveOrganizationMonster;
			AbstractManager<HomeInnerScreenManager>.GetInstance().Event.MainSubChangeEvent -= MainSubChange;
		}
	}
	// モンスター編成
	void SelectNumberChenge(int num)
	{
		SelectUnitMonsterNum = num;
	}

	/// <summary>
	/// Box-first assignment: a box picked earlier goes into slot num, and then its highlight is
	/// cleared.
	/// </summary>
	void SelectBoxIDSetUnitMonsterNum(int num)
	{
		if(SelectBoxID != -1)
		{
			AbstractManager<PlayerInfoManager>.GetInstance().ChengeNowUnitInfo(num, SelectBoxID);
			AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(SelectBoxID).SetBoxSelectFlg(false);
			SelectBoxID = -1;
		}
	}

	void MainSubChange()
	{
		MainSubChangeFlg = !MainSubChangeFlg;
	}

	/// <summary>
	/// Clamps the planned level increase to what is left before the maximum. At level 95 with
	/// maximum 99, plus 10 becomes 4, and a negative plus becomes 0. At the maximum level the max
	/// effect plays and plus becomes 0.
	/// </summary>
	void SetGlowUpPlus(int plus)
	{
		if(plus < 0)
			plus = 0;
		// 増える予定のレベル
		BoxMonsterStatusInfo viewInfo = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();
		int maxLevel = viewInfo.MonsterStatus.baseStatus.MaxLevel;
		int level = viewInfo.MonsterStatus.Level;
		if(maxLevel == level)
		{
			// レベルUPマックスの演出
			AbstractManager<HomeEffectManager>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.LevelUpMaxEffect);
		}
		if(maxLevel < plus + level)
		{
			plus = maxLevel - level;
		}
		GlowPlusNum = plus;
		// Redraws so the planned level is shown.
		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
	}

	void CommonSelectNumberChage(int num)
	{
		CommonSelectUnitMonsterNum = num;
	}
	// イベント
	void HomeInnerTransEvent(tk2dButton button, HomeFactory.HomeScreenType type, int StateID, int CommnadID, int[] kind, bool Connect, Handler Finish)
	{
		TransEventStart(button, type, StateID, CommnadID, kind, Connect, delegate() {
			if(Finish != null)
			{
				Finish();
			}
		});
	}

	/// <summary>
	/// Goes through the same checks as a controller press, but keeps the caller's Connect value.
	/// </summary>
	void HomeInnerTransButtonDownEvent(tk2dButton button, HomeFactory.HomeScreenType type, int StateID, int CommnadID, int[] kind, bool Connect, Handler Finish)
	{
		ButtonDownEventCheck(button, type, StateID, CommnadID, kind, Connect, delegate() {
			if(Finish != null)
			{
				Finish();
			}
		});
	}

	/// <summary>
	/// Unhooks the manager events first, then the controllers.
	/// </summary>
	void OnDestroy()
	{
		RemoveEvent();
		ClearEvent();
	}
	// バックボタン確認
	public bool CheckbackButton()
	{
		if(AbstractManager<WebviewManager>.GetInstance().OpeningWebView)
		{
			return false;
		}

		bool flg = false;
		if(model != null)
		{
			if(model.BackButtonClose)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					flg = true;
				}
			}
		}
		return flg;
	}

	/// <summary>
	/// Starts the transition coroutine without touching UpdateFlg.
	/// </summary>
	private void TransEventStart(tk2dButton button, HomeFactory.HomeScreenType type, int StateID, int CommandID, int[] kind, bool Connect, Handler Finish)
	{
		StartCoroutine(ButtonEventCoroutine(button, type, StateID, CommandID, kind, Connect, delegate() {
				// 遷移終了処理
				if(Finish != null)
				{
					Finish();
				}
		}));
	}

	/// <summary>
	/// Presses from controllers always ask for the connect check.
	/// </summary>
	private void ButtonDownEvent(tk2dButton button, HomeFactory.HomeScreenType type, int StateID, int CommandID, int[] kind, Handler Finish)
	{
		ButtonDownEventCheck(button, type, StateID, CommandID, kind, true, Finish);
	}
	private void ButtonDownEventCheck(tk2dButton button, HomeFactory.HomeScreenType type, int StateID, int CommandID, int[] kind, bool Connect, Handler Finish)
	{
		// Each rejection still calls Finish, so callers waiting on it do not stall.
		if(!AbstractManager<HomeInnerScreenManager>.GetInstance().GetBaseOrInnerUpdate)
		{
			if(Finish != null)
			{
				Finish();
			}
			return;
		}

		if(!AbstractManager<HomeSwipeManager>.GetInstance().ButtonDownPossible())
		{
			// スワイプ動作中のタッチの無効化
			if(Finish != null)
			{
				Finish();
			}
			return;
		}

		// Only ExtraView state 43, command 2, with the tutorial manager updating, may pass while
		// UpdateFlg is false.
		bool ExceptionFlg = false;
		// 例外的に処理が重なってしまうところのみを処理する
		if(thisType == HomeFactory.HomeScreenType.ExtraView && thisStateID == 43 && CommandID == 2 && AbstractManager<TutorialManager>.GetInstance().UpdateFlg)
		{
			ExceptionFlg = true;
		}
		// 処理中フラグの確認
		if(!ExceptionFlg && !UpdateFlg)
		{
			if(Finish != null)
			{
				Finish();
			}
			return;
		}

		// タッチの無効
		UpdateFlg = false;

		// UpdateFlg is restored in the completion callback, so touches stay blocked for the whole
		// transition.
		StartCoroutine(ButtonEventCoroutine(button, type, StateID, CommandID, kind, Connect, delegate() {
			// タッチの有効化
			UpdateFlg = true;
			// 遷移終了処理
			if(Finish != null)
			{
				Finish();
			}
		}));
	}

	/// <summary>
	/// Every step waits on a manager callback by yielding each frame, so the steps never overlap.
	/// </summary>
	private IEnumerator ButtonEventCoroutine(tk2dButton button, HomeFactory.HomeScreenType type, int StateID, int CommandID, int[] kind, bool Connect, Handler Finish)
	{
		bool ScrollUse = false;
		// While a scroll is in use and button touch is not allowed, every step is skipped and only
		// Finish runs.
		if(AbstractManager<ScrollManager>.GetInstance().GetScrollUse() && !AbstractManager<ScrollManager>.GetInstance().ButtonTouchPossibleFlg())
		{
			ScrollUse = true;
		}

		// スクロールを使用していなければ
		if(!ScrollUse)
		{
			// A transition happens only to a different screen; for example, a Team/4 button shown
			// on Team/4 opens nothing. Command 2 never transitions.
			bool transflg = !(type == thisType && StateID == thisStateID);
			if(CommandID == 2)
				transflg = false;

			// 確認処理
			bool loop = false;
			bool errorFlg = false;
			// コネクトチェック
			if(Connect)
			{
				// Skipped when Connect is false.
				loop = true;
				AbstractManager<HomeConnectManager>.GetInstance().HomeConnectCheck(false, thisType, thisStateID, type, StateID, kind, delegate() {
					
					loop = false;
				});
				
				while(loop)
				{
					yield return 0;
				}
			}
			// コマンド実行
			if(CommandID != -1)
			{
				loop = true;
				// CommandID -1 means there is no command to run.
				AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(thisType, thisStateID, CommandID, kind, button, delegate() {
					
					loop = false;
				});
				while(loop)
				{
					yield return 0;
				}
			}

			// スペシャルコマンド終了後のコネクトチェック
			loop = true;
			// This check always runs, even with no command, and the coroutine goes on after either
			// the success or the error callback.
			AbstractManager<HomeConnectManager>.GetInstance().HomeConnectCheck_SpecialEnd(false, thisType, thisStateID, type, StateID, kind, delegate() {
				loop = false;
			}, delegate(int e) {
				loop = false;
				errorFlg = true;
			});
			while(loop)
			{
				yield return 0;
			}
			// 遷移処理
			if(transflg && type != HomeFactory.HomeScreenType.NotMove)
			{
				loop = true;
				// ExtraView targets are checked again first; if the check fails, no window opens
				// and the coroutine just goes on.
				if(type == HomeFactory.HomeScreenType.ExtraView)
				{
					// 次の遷移先がExtraViewなら再度マスターチェック
					if(AbstractManager<HomeInnerScreenManager>.GetInstance().NextExtraViewOpenCheck(type, StateID, CommonSelectUnitMonsterNum))
					{
						AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowOpen(type, StateID, delegate() {
							// 次画面表示終了
							loop = false;
						});
					}
					else{

						loop = false;
					}
				}
				else
				{

					// StateID 0, any ExtraScreen, and Gatya state 3 open as base windows;
					// everything else opens as a pop-up.
					if(StateID == 0 || type == HomeFactory.HomeScreenType.ExtraScreen || (StateID == 3 && type == HomeFactory.HomeScreenType.Gatya))
					{
						AbstractManager<HomeInnerScreenManager>.GetInstance().BaseWindowOpen(type, StateID, delegate() {
							// 次画面表示終了
							loop = false;
						});
					}
					else
					{
						AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowOpen(type, StateID, delegate() {
							// 次画面表示終了
							loop = false;
						});
					}
				}
				while(loop)
				{
					yield return 0;
				}
			}
			// 終了処理
			Finish();
		}
		else{
			// スクロール中はボタンタッチしない
			Finish();
		}
	}

	/// <summary>
	/// Keeps model_m; only the main model and the controllers are dropped.
	/// </summary>
	public void ClearModel()
	{
		model = null;
		ClearEvent();
	}

	public void CloseAction(Handler Finish, Handler Error)
	{
		StartCoroutine(CloseCoroutine(Finish, Error));
	}

	/// <summary>
	/// Runs screen-specific close steps. For Team/4, CheckTeamClose returns -1 when closing is
	/// allowed; any other value is an error code, which is shown, and then Error runs instead of
	/// Finish.
	/// </summary>
	private IEnumerator CloseCoroutine(Handler Finish, Handler Error)
	{
		bool loop = false;
		bool error = false;
		if(thisType == HomeFactory.HomeScreenType.Team && thisStateID == 4)
		{
			int e = AbstractManager<PlayerInfoManager>.GetInstance().CheckTeamClose();
			if(e != -1)
			{
				error = true;
				loop = true;
				AbstractManager<DialogMessageManager>.GetInstance().Message_MonsterSetError(e, delegate() {
					loop = false;
				});
				while(loop)
				{
					yield return 0;
				}
			}
		}
		else if(thisType == HomeFactory.HomeScreenType.ExtraView && thisStateID == 3)
		{
			// パーティ編成Extra用
			InnerScreenStatus status = AbstractManager<HomeInnerScreenManager>.GetInstance().GetBeforeStatus(1);
			if(status.Type == HomeFactory.HomeScreenType.Team && status.StateID == 3)
			{
			}
		}
		else if(thisType == HomeFactory.HomeScreenType.Other && thisStateID == 12)
		{
			// オプションボタン画面
			AbstractManager<SaveFileManager>.GetInstance().SaveOptionSettings();
		}
		while(loop)
			yield return 0;

		if(!error)
		{
			// Closing Team/4 or Other/10 releases the box highlight so it does not carry over.
			if((thisType == HomeFactory.HomeScreenType.Team && thisStateID == 4) 
			   || (thisType == HomeFactory.HomeScreenType.Other && thisStateID == 10))
			{
				// モンスター編成画面を閉じた際に
				// 再編成のモンスター選択を解除
				if(SelectBoxID != -1)
				{
					AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(SelectBoxID).SetBoxSelectFlg(false);
					SelectBoxID = -1;
				}
			}
			Finish();
		}
		else
		{
			Error();
		}
	}

	/// <summary>
	/// Report the screen type and state given to the last Initialize.
	/// </summary>
	public int GetThisStateId()
	{
		return thisStateID;
	}
	public HomeFactory.HomeScreenType GetThisType()
	{
		return thisType;
	}
}
// 再読込み画面用
public class HomeInnerkeepInfo
{
	/// <summary>
	/// SelectIndex is the slot index, -1 for none; SelectBoxID is a box ID, -1 for none.
	/// </summary>
	public int SelectIndex;
	public int SelectBoxID;
	public int GlowPlusNum;
}

public class HomeInnerCommonInfo
{
	/// <summary>
	/// Shared selection state; SelectIndex carries CommonSelectUnitMonsterNum, with -1 for none.
	/// </summary>
	public int SelectIndex;
	public int SelectBoxID;
	public int GatyaIndex;
	public bool MainSubChangeFlg;
}
