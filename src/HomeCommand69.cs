/*
 * Runs the join confirmation and the server request. It checks the cost and asks for confirmation
 * when any material has rarity 3 or above. It then calls JoinConnect, fades to black, closes the
 * popup, applies the first result step and transitions to the join effect state before calling
 * Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeCommand69 : HomeCommandBase
{
	public override int ID { get { return 68; } }

	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(ExecCoroutine(Finish));
	}

	private IEnumerator ExecCoroutine(Handler Finish)
	{
		int usemoney = AbstractManager<MonsterJoinManager>.GetInstance().GetUseMoney();

		// If the cost cannot be paid, nothing else happens and Finish runs.
		if(!AbstractManager<ConditionsManager>.GetInstance().CanPaymentMoney(usemoney)){
			Finish.Invoke();
			yield break;
		}

		bool loop = true;
		bool e_Flg = false;
		bool rare3 = false;

		int[] materialID = AbstractManager<MonsterJoinManager>.GetInstance().GetJoinMaterial();
		// Scanning stops at the first material with rarity 3 or higher, because one such material
		// is enough to require the confirmation dialog.
		for(int i = 0; i < materialID.Length; i++)
		{
			BoxMonsterStatusInfo Info = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(materialID[i]);

			if(Info.MonsterStatus.baseStatus.Rare >= 3)
			{
				rare3 = true;
				break;
			}
		}
		if(rare3)
		{
			loop = true;
			AbstractManager<DialogMessageManager>.GetInstance().Message_JoinRare3Check(
				delegate(){
				loop = false;
				},
				delegate(){
				loop = false;
				// The rarity dialog's second callback sets e_Flg, which skips the join and goes
				// straight to Finish.
				e_Flg = true;
				});

			while(loop){
				yield return 0;
			}
		}
		
		if(!e_Flg)
		{
			loop = true;
			AbstractManager<MonsterJoinManager>.GetInstance().JoinConnect(
				delegate(){
				loop = false;
				},
				delegate(int e){
				e_Flg = true;
				loop = false;
				});

			while(loop){
				yield return 0;
			}
			
			// If the request fails, Finish runs without any fade.
			if(e_Flg){
				Finish.Invoke();
				yield break;
			}

			bool FadeLoop = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, delegate(){
				FadeLoop = false;
			});
			while(FadeLoop){
				yield return 0;
			}
			
			loop = true;
			BoxMonsterStatusInfo Info = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(AbstractManager<MonsterJoinManager>.GetInstance().JoinMonsterBoxID);
			int MaxAddCount = Info.MonsterStatus.GetNowAddPossiblePassiveCount();
			int AddCount = AbstractManager<MonsterJoinManager>.GetInstance().AddPassiveSkillCount();

			// The popup is closed with a different argument depending on whether the passive
			// skills to add fit within the base monster's remaining room.
			if(AddCount <= MaxAddCount)
			{
				AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(2,delegate(){loop = false;});
			}
			else
			{
				AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(3,delegate(){loop = false;});
			}
			while(loop){
				yield return 0;
			}
			
			AbstractManager<MonsterJoinManager>.GetInstance().ResultReflection1();
			
			loop = true;
			commandEvent.HomeInnerTransEvent.Invoke(null, HomeFactory.HomeScreenType.Team, (int)HomeMonsterJoinModel.StateID.Join_Effect,-1, null, true, delegate(){loop = false;});
			while(loop){
				yield return 0;
			}
		}

		Finish.Invoke();

	}
}
