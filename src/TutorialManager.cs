/*
 * Runs tutorial phases on top of the home screen. TutorialManager creates a TutorialController
 * from a Resources prefab on first use. For each phase it stores the progress in
 * PlayerInfoManager, pauses home updates through UpdateFlg, waits for fades and for the controller
 * to finish, and then calls back. It also posts steps to the server with dialog-driven retries and
 * keeps the returned reward items for ShowGetRewardMessage. TutorialFactory only instantiates a
 * prefab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TargetObjects{
	public enum ArrowDir{
		None=-1,
		Tap,
		Hold,
	}

	public string TargetName;
	public Vector2 Scale;
	public ArrowDir ArrowType;
}

/// <summary>
/// TutorialFactory
/// </summary>
public class TutorialFactory : AbstractManager<TutorialFactory> {

	public GameObject TutorialModel;

	public GameObject CreateTutorialModel(){
		GameObject obj=(GameObject)GameObject.Instantiate(TutorialModel);

		return obj;
	}

}

/// <summary>
/// TutorialManager
/// </summary>
public class TutorialManager : AbstractManager<TutorialManager> {

	/// <summary>
	/// Phase values are stored as ints in PlayerInfoManager, so the numbers must stay as they are.
	/// Quest02 is explicitly 7 and sits before Evolution at 6, and the implicit values continue
	/// from the one before them, making Brank 9, Rod 10 and ElementGacha 13.
	/// </summary>
	public enum TutorialPhase{
		InGame=0,
		Gatya,
		Team,
		Quest01,
		Kyoka,
		Quest02=7,
 
		Evolution=6,
		Tamamusubi=8,
		Brank,
		Rod,
		RodFinish=12,
		ElementGacha,

		End=999,
	}

	public string TutorialControllerName;
    public TutorialController TutController { get; private set; }
	/// <summary>
	/// Updateフラグ
	/// 
	/// </summary>
	public bool UpdateFlg{
		get;
		private set;
	}

	/// <summary>
	/// Updateフラグ
	/// falseの場合HomeFactoryは更新しない
	/// additiveDL専用
	/// 通常使用禁止
	/// </summary>
	/// <param name="flg">If set to <c>true</c> flg.</param>
	public void SetUpdateFlg(bool flg)
	{
		UpdateFlg = flg;
	}

	/// <summary>
	/// ガチャダイアログ表示フラグ
	/// true:表示する false:表示しない
	/// </summary>
	/// <value><c>true</c> if show dialog tutorial gacha; otherwise, <c>false</c>.</value>
	public bool ShowDialog_TutorialGacha {
		get;
		set;
	}

	/// <summary>
	/// チュートリアルの進行度
	/// </summary>
	/// <value>The progress.</value>
	public TutorialPhase Progress{
		// Setting Progress also writes the phase to PlayerInfoManager; assigning prog directly
		// does not.
		set
		{
			prog = value;
            // PlayerInfoManagerに進行度を入れ直す
            PlayerInfoManager.GetInstance().SetTutorialType((int)prog);
		}

		get{ 
			return prog; 
		}
	}

	/// <summary>
	/// AdditiveDLのLoadが終わったかどうか
	/// </summary>
	/// <value>The add D.</value>
	public bool AddDLFlg { 
		get; 
		set; 
	}
 
	bool goToHome = false;
	TutorialPhase prog = TutorialPhase.InGame;
	bool initFlg = false;
	GameObject ctrlObj = null;
	/// <summary>
	/// The last phase sent to the server; sending the same phase again skips the request.
	/// </summary>
	private int oldPhase = -1;
	bool mForceWait = false;
	public bool ForceWait { get{ return mForceWait; } }

	CItemList[] reward = null;
	bool showingReward = false;


	void Awake()
	{
		UpdateFlg = true;
		AddDLFlg = false;
		mForceWait = false;
	}

	/// <summary>
	/// Clearing initFlg makes the next TutorialCoroutine build the controller again.
	/// </summary>
	void OnDestroy()
	{
		initFlg = false;
		if (ctrlObj) {
			Destroy (ctrlObj);
			ctrlObj = null;
		}
		if (TutController) {
			TutController.Clear ();
			TutController = null;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	IEnumerator InitializeCoroutine(HomeCommandEvent hce,Handler Finish)
	{
		bool loop = true;
		// 実体化
		ctrlObj = Object.Instantiate( Resources.Load("Screen/" + TutorialControllerName) ) as GameObject ;
		if( null == ctrlObj )
		{
			Debug.Log("インスタンス失敗");
			Finish();
		}

		TutController = ctrlObj.GetComponent<TutorialController>();
		if (TutController == null)
		{
			Finish();
		}
		TutController.HCEvent = hce;

		// assetbundleなど読み込み
		loop = true;
		// Waits frame by frame until LoadTutorialAsset calls back; initFlg is set only after that.
		TutController.LoadTutorialAsset(()=>{loop=false;});
		while(loop){yield return 0;}

		initFlg = true;
		showingReward = false;
		Finish();
    }

	public void StartTutorial(HomeFactory.HomeScreenType type,int StateID,TutorialPhase phase,HomeCommandEvent hcEvent,Handler Finish)
	{
		StartCoroutine(TutorialCoroutine(type,StateID,phase,hcEvent,()=>{
			Finish();
		}));
	}

    IEnumerator TutorialCoroutine(HomeFactory.HomeScreenType type,int StateID, TutorialPhase phase,HomeCommandEvent hcEvent,Handler Finish)
    {
		bool loop;
		// Initializes on the first run, or when the controller has been destroyed.
		if (!initFlg || TutController == null) {
			loop = true;
			StartCoroutine(InitializeCoroutine(hcEvent,()=>{loop = false;}));
			while(loop){yield return 0;}
		}

		// Replaces the stored event only when the existing one has no HomeInnerTransEvent.
		if(TutController.HCEvent.HomeInnerTransEvent == null){
			TutController.HCEvent = hcEvent;
		}

		// 進行度を保存
		Progress = phase;

//		チュートリアル中はホーム画面の更新を止めておく
		UpdateFlg = false;

		// Home updates stay off while any running fade finishes and while the controller runs, and
		// are turned back on afterwards.
		while(AbstractManager<FadeManager>.GetInstance().GetFadeActionFlg()){yield return 0;}

		loop = true;
		TutController.TutrialStart(type,StateID,prog,()=>{ 
            PlayerInfoManager.GetInstance().SetTutorialType((int)Progress);
			loop = false;
			});
		while(loop){yield return 0;}

		UpdateFlg = true;

		Finish();
    }

	// クエスト終了時に進行度を変える必要がある場合だけ下層で呼ばれる
	public void TutorialProgressUpdate(int chapter, int world, int area, int stage) 
	{
		// Checks the phase stored in PlayerInfoManager, not prog. Only three chapter-1 stages
		// change it: area 1 stage 1 in Quest01 moves to Kyoka, area 1 stage 2 in Quest02 moves to
		// Tamamusubi, and area 6 stage 19 in Brank moves to Rod; each of these also sets goToHome.
		TutorialPhase currentPhase = (TutorialPhase)PlayerInfoManager.GetInstance().TutorialType;

		goToHome = false;

		if (chapter == 1) {
			if (area == 1 ) {
				switch (stage) {
				case 1:
					if (currentPhase == TutorialPhase.Quest01) {
						//クエストチュートリアル終了時
						goToHome = true;
						PlayerInfoManager.GetInstance().SetTutorialType((int)TutorialPhase.Kyoka);
					}
					break;
				case 2:
					if (currentPhase == TutorialPhase.Quest02) {
						//２度目のクエストチュートリアル終了時
						goToHome = true;
						PlayerInfoManager.GetInstance().SetTutorialType((int)TutorialPhase.Tamamusubi);
					}
					break;
				}
			} else if (area == 6 && stage == 19) {
				
				if (currentPhase == TutorialPhase.Brank) {
					goToHome = true;
					PlayerInfoManager.GetInstance().SetTutorialType ((int)TutorialPhase.Rod);
				}
			}
		}
	}

    public void SetForceWaitFlag(bool flag)
    {
        mForceWait = flag;
    }

    /// <summary>
    /// TutorialStepAPIをコールして現在のステップをサーバーに登録
    /// </summary>
    /// <param name="phase"></param>
	public void SetTutorialStepForServer(int phase,int confirm,HandlerBoolean Finish)
	{
		StartCoroutine(SetTutorialStepForServerCoroutine(phase,confirm,Finish));
	}

	IEnumerator SetTutorialStepForServerCoroutine(int phase,int confirm,HandlerBoolean Finish)
	{
		bool loop = true;
		bool result = false;
		if(oldPhase != phase){

			UserSetTutorialStepReceived receieved = null;

			// oldPhase is updated before the request, so a later call with the same phase is
			// skipped whatever the outcome of this one.
			oldPhase = phase;
			while (true) {
				UserSetTutorialStepPost post = new UserSetTutorialStepPost ();
				post.SetProgressNo (phase);
				post.SetIsGachaConfirm (confirm);
				int error = 0;
				loop = true;
				AbstractManager<APIManager>.GetInstance ().UserSetTutorialStep (
					r => {
						// 成功時
						receieved = r;
						loop = false;
					},
					(e) => {
						// 失敗時
						error = e;
						loop = false;
					}, post);
				while(loop){yield return 0;}

				// Success needs both a response and error 0. The result is true only when reward
				// items came back, and the returned units, stone, rods and materials replace the
				// local state.
				if (receieved != null && error == 0) {
					reward = receieved.ItemList;
					result = reward != null && reward.Length > 0;
					AbstractManager<PlayerInfoManager>.GetInstance ().InitializeBoxMonster (receieved.UserUnits);
					AbstractManager<PlayerInfoManager> .GetInstance ().InitializeStone (receieved.UserStone); 
					AbstractManager<RodBoxManager> .GetInstance () .InitInfo (receieved.MergeUserRods); 
					AbstractManager<ItemPossessionManager> .GetInstance () .Initialize (receieved.UserRodMaterials);
					break;
				} else {

					bool e_loop = true;
					ErrorExecute retry = ErrorExecute.None;
					AbstractManager<DialogMessageManager>.GetInstance ().ErrorCheck (error, (e) => {
						retry = e;
						e_loop = false;
					});
					while(e_loop){yield return 0;}
					//もう無理っぽいよ。タイトルに戻りなよ・・・
					if(retry == ErrorExecute.BackToTitle){
						yield break;
					}
					//リトライしない
					if(retry == ErrorExecute.None){
						break;
					}
					AbstractManager<DialogMessageManager> .GetInstance () .Message_Connection ();
				}
			}



		}

		Finish(result);
	}

	public void ShowGetRewardMessage(Handler Finish)
	{
		StartCoroutine(ShowGetRewardMessageCoroutine(Finish));
	}

	IEnumerator ShowGetRewardMessageCoroutine(Handler Finish)
	{
		// showingReward blocks a second display while one is open, and clearing reward afterwards
		// makes each reward show only once.
		if(!showingReward){
			if (reward != null && reward.Length > 0){
				showingReward = true;
				bool wait = true;
				string type = string.Empty;
				int sid = 0;
				// Phases not listed in this switch leave type empty and sid at 0.
				switch (prog) {
				case TutorialPhase.Quest01:
					type = "tutorial_team";
					sid = 5;
					break;
				case TutorialPhase.Evolution:
					type = "tutorial_strengthen";
					sid = 5;
					break;
				case TutorialPhase.Quest02:
					type = "tutorial_evolution";
					sid = 3;
					break;
				case TutorialPhase.Brank:
					type = "tutorial_combine";
					sid = 6;
					break;
				case TutorialPhase.RodFinish:
					type = "tutorial_rod";
						sid = 5;
					break;
				}
				AbstractManager<SystemMessageManager> .GetInstance () .ShowSystemMessage (type, sid, (res) => {
					wait = false;
				},new object[]{"緋石",reward[0].Value});
				
				AbstractManager<SoundManager>.GetInstance().PlaySound(SoundManager.LinkageId._SE_ID_121_NE,SoundManager.PlayerNo.PLAYER_BACKGROUND);
				while (wait) {
					yield return 0;
				}
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				showingReward = false;
				reward = null;
			}
		}
		Finish();
	}

	public bool GoToHome() {
		// Once the stored tutorial type is End this returns false; otherwise it returns the flag
		// set by the last TutorialProgressUpdate.
		if (PlayerInfoManager.GetInstance().TutorialType == (int)TutorialPhase.End) {
			return false;
		} else {
			return goToHome;
		}
	}

	public void Destroyed()
	{
		// Coroutines are stopped first so none of them is left running against the controller that
		// OnDestroy then destroys.
		StopAllCoroutines ();
		OnDestroy ();
	}
}
