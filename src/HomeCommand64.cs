/*
 * Switches the quest screen between world types. With StateID 0 it sets the event world and
 * transitions straight to the event quest screen. Otherwise it flips the world type and runs two
 * connection checks. It then closes the current popup and opens the chosen quest state before
 * calling Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeCommand64 : HomeCommandBase
{
	public override int ID { get { return 63; } }
	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int LoadStateID = 0;

		QuestManager.WorldType GoBackManagerType = AbstractManager<QuestManager>.GetInstance().GetNowDugeonType();


		// When StateID is 0 no exchange coroutine runs, and Finish is handed to the transition,
		// which becomes responsible for calling it.
		if(StateID == 0)
		{
			AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Event);
			commandEvent.HomeInnerTransEvent.Invoke(null, HomeFactory.HomeScreenType.Quest, (int)HomeEventQuestModel.StateID.General,-1, null, true, Finish);
		}
		else
		{

			// Main goes to Event, while Event and Technical both go back to Main. Any other world
			// type leaves the type unchanged and LoadStateID at 0.
			switch(GoBackManagerType)
			{
			case QuestManager.WorldType.Main:
				AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Event);
				LoadStateID = (int)HomeEventQuestModel.StateID.General;
				break;
			case QuestManager.WorldType.Event:
				AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Main);
				LoadStateID = (int)HomeEventQuestModel.StateID.Normal;
				break;

			case QuestManager.WorldType.Technical:
				AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Main);		
				LoadStateID = (int)HomeEventQuestModel.StateID.Normal;
				break;
			}
		
			CoroutineObject.StartCoroutine(ExchangeCoroutine(StateID ,LoadStateID, Finish));
		}
	}


	IEnumerator ExchangeCoroutine( int now_stateId,int next_stateId, Handler Finish)
	{
		bool loop = false;
		int error = 0;
		
		loop = true;
		error = 0;
		// This first check has no error callback and is not retried. The coroutine only waits for
		// it to complete.
		AbstractManager<HomeConnectManager>.GetInstance().HomeConnectCheck(
		false,
		HomeFactory.HomeScreenType.Quest,
		now_stateId,
		HomeFactory.HomeScreenType.Quest,
		next_stateId,
		null,
		delegate()
		{
			loop = false;
		});

		while(loop)
		{
			yield return 0;
		}

		while(true)
		{
			loop = true;
			error = 0;

			AbstractManager<HomeConnectManager>.GetInstance().HomeConnectCheck_SpecialEnd(
				false,
				HomeFactory.HomeScreenType.Quest,
				now_stateId,
				HomeFactory.HomeScreenType.Quest,
				next_stateId,
				null,
				delegate()
				{
					loop = false;
				},
				delegate(int e)
				{
					error = e;
					loop = false;
				});			
			
			while(loop)
			{
				yield return 0;
			}

			// On error the dialog decides what happens. BackToTitle ends the coroutine without
			// Finish. Cancel leaves the loop and goes on to close the popup. Any other choice
			// retries the special-end check after one more frame.
			if(error != 0)
			{
				
				loop = true;
				ErrorExecute OneMore = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, delegate(ErrorExecute x)
				{
					OneMore = x;
					loop = false;	
				});
				
				while(loop)
				{
					yield return 0;
				}
				
				if(OneMore == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				if(OneMore == ErrorExecute.Cancel)
				{
					break;
				}
			}
			else
			{
				break;
			}
			yield return 0;
		}

		loop = true;
		AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(delegate(){
			loop = false;
		});
		while(loop)
		{
			yield return 0;
		}

		// The next state is opened only when it differs from the none value. Finish runs in either
		// case.
		if(next_stateId != (int)HomeGeneralQuestModel.StateID.none)
		{
			loop = true;
			AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowOpen(HomeFactory.HomeScreenType.Quest,next_stateId, delegate(){
				loop = false;
			});
			while(loop)
			{
				yield return 0;
			}
		}
		
		Finish.Invoke();
	}

}
