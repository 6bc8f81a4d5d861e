/*
 * Runs the stage game-over sequence and, separately, the continue (rebirth) sequence. StartPhase
 * builds the game-over board, and a coroutine plays the death animation, waits, then steps a small
 * state machine of dialogs: continue for stones, a not-enough-stones notice leading to the stone
 * shop, a retire confirmation, tips, and a continue request to the server. Each dialog runs as its
 * own coroutine and reports back through a callback that clears a local wait flag, so the state
 * machine polls once per frame. The caller receives 1 when the continue went through and 0 after
 * retiring. StartContinuePhase then plays the rebirth effect, and FinalizeContinuePhase removes
 * it.
 */
using UnityEngine;
using System.Collections;

public class StageGameOverController : MonoBehaviour
{
	bool PhaseUpdate = true;
	bool ButtonAddUpdate;
	/// <summary>
	/// Phases of the game-over dialog flow; None both starts and ends the loop, so it is back on
	/// None at exit and a later run starts again from QuestionContinue.
	/// </summary>
	enum ContinuePhase
	{
		None = 0,
		QuestionContinue,
		QuestionRetireSure,
		TipsMessage,
		CostNotEnough,
		WaitNetwork1,
		WaitNetwork2,
	};
	/// <summary>
	/// Durations below are in frames; the coroutines turn them into seconds by multiplying with
	/// DesignationFrameMul and dividing by Application.targetFrameRate.
	/// </summary>
	public int PreWaitTime = 30;
	public int EffectSmokeTime = 150;
	GameObject m_EffectSmokeGO;
	public int YORIHIMEDeathTime = 90;
	public int YORIHIMERebirthTime = 45;
	public int TouchWaitTime = 300;
	GameObject m_BoardGO;
	ContinuePhase m_continuePhase;
	GameObject m_EffectContinueGO;
	void Awake(){}

	void Start(){}

	void Update(){}

	/// <summary>
	/// Reads the stone price of one continue from the constant master data.
	/// </summary>
	int GetCostHStoneCount()
	{
		int ret=0;
		ConstantMasters retdata = AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters();
		ret = retdata.SpendStoneContinue;
		return ret;
	}
	/// <summary>
	/// Sum of MyStone_Toll and MyStone_Free; compared with GetCostHStoneCount to choose between the
	/// server request and the not-enough dialog.
	/// </summary>
	int GetCurrentHStoneCount()
	{
		int ret=0;
		ret = AbstractManager<PlayerInfoManager>.GetInstance().MyStone_Toll + AbstractManager<PlayerInfoManager>.GetInstance().MyStone_Free;
		return ret;
	}
	public void StartPhase(HandlerINT Finish)
	{
		GameObject go=null;
		// go is used right after CreateBoard returns, so this needs the board callback to have run
		// before then; ButtonAddUpdate stays true until the coroutine reports its result.
		AbstractManager<StageBoardFactory>.GetInstance().CreateBoard(StageBoardFactory.BoardId.GameOver,
			(GameObject obj)=>
			{
				go = obj;
			}
		,-1,-1);
		// SetParent with true keeps the board's world position; the board stays hidden until the
		// coroutine activates it.
		go.transform.SetParent(this.transform,true);
		m_BoardGO = go;
		m_BoardGO.gameObject.SetActive(false);
		ButtonAddUpdate = true;
		StartCoroutine(StageGameOverCoroutine(new HandlerINT((int a)=>
		{
			ButtonAddUpdate = false;
			Finish(a);
		})));

	}
	IEnumerator StageGameOverCoroutine(HandlerINT Finish)
	{
		{// ユリヒメの行動アニメIN

			AbstractManager<StagePlayerManager>.GetInstance().StartYORIHIMEDeathAnimation();
		}
		m_BoardGO.SetActive(true);// ボードのアニメスタート

		// For example, TouchWaitTime 300 with a multiplier of 1 at 60 fps waits 5 seconds before
		// the first dialog.
		yield return new WaitForSeconds((TouchWaitTime* AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul())/Application.targetFrameRate);// ユーザーのタッチを待つ

		int result=0;
		// PhaseUpdate is never cleared here, so the loop only ends through the None check after
		// the switch.
		for(;PhaseUpdate;)
		{
			switch(m_continuePhase)
			{
			case ContinuePhase.None:
				// The phase is now QuestionContinue, so the exit check below does not fire on the
				// first pass.
				m_continuePhase = ContinuePhase.QuestionContinue;
				break;
			case ContinuePhase.QuestionContinue:
			{
				int ret=-1;
				bool loop=true;
				// The stone counts are read fresh each time, so they reflect stones bought in the
				// shop phase.
				StartContinueDialog(GetCostHStoneCount(),GetCurrentHStoneCount(),
					(int r)=>{
						loop = false;
						ret = r;
					});
				for(;loop;)
					yield return 0;
				if(ret == (int)SystemMessageManager.Result.OK)
				{
					// The balance is checked again after OK: with a cost of 5 and 3 stones held,
					// the flow goes to CostNotEnough instead of the server request.
					if(GetCurrentHStoneCount()>=GetCostHStoneCount())
					m_continuePhase = ContinuePhase.WaitNetwork1;
					else
					m_continuePhase = ContinuePhase.CostNotEnough;
				}
				else
				{
					m_continuePhase = ContinuePhase.QuestionRetireSure;
				}
			}
			break;
			case ContinuePhase.CostNotEnough:
			{
				int ret=-1;
				bool loop=true;
				StartCostNotEnoughDialog(GetCostHStoneCount(),GetCurrentHStoneCount(),
					(int r)=>{
						loop = false;
						ret = r;
					});
				for(;loop;)
					yield return 0;
				if(ret == (int)SystemMessageManager.Result.OK)
				{
					// OK opens the stone shop; cancel returns to the continue question.
					m_continuePhase = ContinuePhase.WaitNetwork2;
				}
				else
				{
					m_continuePhase = ContinuePhase.QuestionContinue;
				}
			}
			break;
			case ContinuePhase.QuestionRetireSure:
			{
				int ret=-1;
				bool loop=true;
				StartRetireDialog(
					(int r)=>{
						loop = false;
						ret = r;
					});
				for(;loop;)
					yield return 0;
				if(ret == (int)SystemMessageManager.Result.OK)
				{
					m_continuePhase = ContinuePhase.TipsMessage;
				}
				else
				{
					m_continuePhase = ContinuePhase.QuestionContinue;
				}
			}
			break;
			case ContinuePhase.TipsMessage:
			{
				int ret=-1;
				bool loop=true;
				StartTipsDialog(
					(int r)=>{
						loop = false;
						ret = r;
					});
				for(;loop;)
					yield return 0;
				// Retiring ends the loop with result 0.
				result = 0;
				m_continuePhase = ContinuePhase.None;
			}
			break;
			case ContinuePhase.WaitNetwork1:
			{
				int ret=-1;
				bool loop=true;
				StartWaitNetwork1Dialog(
					(int r)=>{
						loop = false;
						ret = r;
					});
				for(;loop;)
					yield return 0;
				// Only 1 from WaitNetwork1Coroutine counts as a successful continue; its negative
				// codes send the player back to the continue question.
				if(ret == 1)
				{
					result = 1;
					m_continuePhase = ContinuePhase.None;
				}else
				{
					m_continuePhase = ContinuePhase.QuestionContinue;
				}
			}
			break;
			case ContinuePhase.WaitNetwork2:
			{
				int ret=-1;
				bool loop=true;
				ret = 1;
				// Needs a StageStoneShopController on the same GameObject.
				StageStoneShopController shopController = this.gameObject.GetComponent<StageStoneShopController>();
				shopController.StartPhase(
					(int r)=>{
						ret = r;
						loop = false;
					});
				for(;loop;)
					yield return 0;
				// Whatever the shop returns, the flow goes back to the continue question, which
				// re-reads the stone count.
				m_continuePhase = ContinuePhase.QuestionContinue;
			}
			break;
			}
			if(m_continuePhase == ContinuePhase.None)
			break;
			yield return 0;
		}


		// The board is destroyed before the callback, so the caller gets the result with the board
		// already gone.
		Finalize();
		Finish(result);yield break;
	}
	public void Finalize()
	{
		Destroy(m_BoardGO);
		m_BoardGO = null;
	}
	/// <summary>
	/// Plays the rebirth after a continue; FinalizeContinuePhase has to be called afterwards to
	/// destroy the effect it leaves active.
	/// </summary>
	public void StartContinuePhase(Handler Finish)
	{
		ButtonAddUpdate = true;
		StartCoroutine(StageContinuePhaseCoroutine(new Handler(()=>{
			ButtonAddUpdate = false;
			Finish();
		})));
	}
	IEnumerator StageContinuePhaseCoroutine(Handler Finish)
	{
		yield return new WaitForSeconds((PreWaitTime * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul())/Application.targetFrameRate);
		GameObject go=null;
		AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.PlayerContinueRebirth,
			(GameObject obj)=>
			{
				go = obj;
			}
		);
		// The effect may arrive on a later frame, so the coroutine polls until the callback has
		// set go.
		for(;go == null;)
			yield return 0;
		m_EffectContinueGO = go;
		m_EffectContinueGO.SetActive(true);

		// ユリヒメの行動アニメIN
		AbstractManager<StagePlayerManager>.GetInstance().StartYORIHIMEContinueAnimation();
		// Finish runs after the rebirth wait; the effect stays active until FinalizeContinuePhase.
		yield return new WaitForSeconds((YORIHIMERebirthTime* AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul())/Application.targetFrameRate);
		Finish();
	}
	public void FinalizeContinuePhase()
	{
		Destroy(m_EffectContinueGO);
		m_EffectContinueGO = null;

	}

	void ButtonDown(int type,int id)
	{

	}
	public void StartContinueDialog(int cost,int crnt,HandlerINT Finish)
	{
		StartCoroutine(ContinueDialogCoroutine(cost,crnt, Finish));
	}

	/// <summary>
	/// Shows the "ingame_continue" message with cost and current count as its two arguments, waits
	/// for its callback, closes the window and passes the button result on; the other dialog
	/// coroutines follow the same pattern.
	/// </summary>
	IEnumerator ContinueDialogCoroutine(int cost,int crnt,HandlerINT Finish)
	{
		int result=-1;
		bool loop=true;
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("ingame_continue",0,new HandlerINT((int x)=>{loop=false;result=x;}),cost.ToString(),crnt.ToString());
		for(;loop;)
			yield return 0;
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		Finish(result);
	}

	public void StartCostNotEnoughDialog(int cost,int crnt,HandlerINT Finish)
	{
		StartCoroutine(CostNotEnoughDialogCoroutine(cost,crnt, Finish));
	}

	IEnumerator CostNotEnoughDialogCoroutine(int cost,int crnt,HandlerINT Finish)
	{
		int result=-1;
		bool loop=true;
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("hiishi_missing_ingame",0,new HandlerINT((int x)=>{loop=false;result=x;}));
		for(;loop;)
			yield return 0;
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		Finish(result);
	}
	public void StartRetireDialog(HandlerINT Finish)
	{
		StartCoroutine(RetireDialogCoroutine(Finish));
	}
	
	IEnumerator RetireDialogCoroutine(HandlerINT Finish)
	{
		int result = -1;
		bool loop = true;

		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("ingame_retire", 0,new HandlerINT(delegate(int x){loop = false; result=x; }) );

		for(;loop;)
			yield return 0;
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		Finish(result);
	}
	public void StartTipsDialog(HandlerINT Finish)
	{
		StartCoroutine(TipsDialogCoroutine(Finish));
	}
	
	IEnumerator TipsDialogCoroutine(HandlerINT Finish)
	{
		// Needs a StageGameController on the same GameObject for the stage tips text.
		StageGameController sgc= this.GetComponent<StageGameController>();
		string tipsText = sgc.GetStageTipsText ();
		int result = -1;
		bool loop = true;

		SystemMessage msg = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("ingame_tips", 0);
		int wsize = 1;
		SimpleWindowManager.ButtonType btype = SimpleWindowManager.ButtonType.OK_Only;
		// Without an "ingame_tips" message the raw tips text is shown in window size 1 with an OK
		// button; otherwise the message text is a format string whose first placeholder receives
		// the tips text.
		if(msg != null)
		{
			wsize = msg.WindowSize;
			btype = (SimpleWindowManager.ButtonType)msg.ButtonType;
			tipsText = string.Format(msg.Text,tipsText);
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(wsize, tipsText, btype, new HandlerINT(delegate(int x){loop = false; result=x; }) );

		for(;loop;)
			yield return 0;
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		Finish(result);
	}


	public void StartWaitNetwork1Dialog(HandlerINT Finish)
	{
		StartCoroutine(WaitNetwork1Coroutine(Finish));
	}
	
	/// <summary>
	/// Reports 1 when the server answered with user stones, -2 when the answer had none, and -1 on
	/// a request error.
	/// </summary>
	IEnumerator WaitNetwork1Coroutine(HandlerINT Finish)
	{
		int result = 0;
		int errorNo = 0;
		bool loop = true;
		QuestContinuePost post = new QuestContinuePost();
		QuestContinueReceived received=null;
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);
		// The save manager's turn data is set to PhaseContinue before the request and set back to
		// PhaseGameOver in the error callback.
		AbstractManager<GameReturnSaveManager>.GetInstance().SetTurnData(StageGameController.GamePhase.PhaseContinue);

		AbstractManager<APIManager>.GetInstance().QuestContinue(
			(QuestContinueReceived rcvd)=>{
				received = rcvd;
				loop = false;
				if(received.UserStone == null)
				{
				  result = -2;
				}
				else
				result = 1;
			},
		(int x)=>{
				AbstractManager<GameReturnSaveManager>.GetInstance().SetTurnData(StageGameController.GamePhase.PhaseGameOver);
				loop = false;errorNo = x;result = -1;}
		,post);
		for(;loop;)
			yield return 0;
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		if(result > 0)
		{
			if(received.UserStone != null)
			{
				// The returned stone record replaces the local stone counts through
				// InitializeStone.
				CUserStone userStone = received.UserStone;
				AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone(userStone);
			}
		}else
		if(result <0)
		{
			// Both negative results pass through the error check, and for -2 errorNo is still 0;
			// the coroutine waits for the error handling to finish before closing the window and
			// reporting.
			bool e_loop=true;
			AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck
			(errorNo, (ErrorExecute x)=>{e_loop=false;});
			for(;e_loop;)
				yield return 0;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		Finish(result);
	}
}
