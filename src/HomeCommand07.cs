/*
 * Starts a dungeon run from the home screen, with the checks in this order: taps are ignored
 * during a swipe, a unit that can sortie is required, unit box capacity and stamina are checked,
 * and then the quest server is asked. Each asynchronous step is awaited by polling a loop flag
 * that its callback clears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeCommand07 : HomeCommandBase
{
	public override int ID
	{
		get { return ((int)HomeInnerManager.HomeTabCommand.DungeonExec); }
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		model.StartCoroutine (DungeonStartCoroutine(Finish));
	}

	IEnumerator DungeonStartCoroutine(Handler Finish)
	{
		bool loop = true;

		//エラー確認用
		int Error = 0;

		UnitInfo u_info = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo();
		//スワイプ中はスルー
		if(AbstractManager<HomeSwipeManager>.GetInstance().SwipeFlg == false){
			//クエストに出せる魚が居るか
			if(u_info.SortieCheck()){
				//出撃する為の条件
				bool DungeonStart = true;

				//魚の容量チェック
				{	
					bool ans = false;
					loop = true;
					AbstractManager<ConditionsManager>.GetInstance().IsLimitOverUnitBox(
						(bool a) =>{
							ans = a;
							loop = false;
						});
					
					while(loop){
						yield return 0;
					}
					
					if(ans){
						DungeonStart = false;
						// Passes Finish to the box-full screen. The stamina check is then skipped.
						AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, (int)HomeFactory.ExtraView.UnitMax, -1, null, false, Finish);
					}
				}

				//体力チェック
				if(DungeonStart)
				{	
					bool ans = false;
					loop = true;
					// Finish is handed to the stamina check as well; when ans is false, this
					// coroutine does not call Finish itself.
					AbstractManager<ConditionsManager>.GetInstance().CheckDungeonStamina(
						(bool a) =>{
							ans = a;
							loop = false;
						},Finish);
					
					while(loop){
						yield return 0;
					}
					
					if(!ans){
						DungeonStart = false;
					}
				}

				//出撃する場合サーバーから値の取得を行う
				if(DungeonStart == true){
					//冒険の検索
					while(true){
						// Repeats until the server accepts the run. ALREADY_ENTERED_QUEST retires
						// the earlier run first, and if that succeeds the check repeats at once.
						// Any other error goes to ErrorCheck: BackToTitle leaves without Finish,
						// None stops the loop and finishes, and any other choice retries.
						Error = 0;
						loop = true;
						int QuestMasterID = AbstractManager<QuestManager>.GetInstance().GetMasterID();
						AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();//通信中メッセージを表示する
						AbstractManager<QuestManager>.GetInstance().DungeonConnectCheck(QuestMasterID, () => { loop = false; }, (int e) => { loop = false; Error = e; });
						while(loop){
							yield return 0;
						}
						AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();//通信中メッセージを消去する

						if(Error != 0){
							//前回の冒険が終了していない場合退避させる
							if(Error == ResCodeDefine.ALREADY_ENTERED_QUEST){
								Error=0;
								loop = true;
								AbstractManager<QuestManager>.GetInstance().DungeonConnectRetire(() => { loop = false; }, (int e) => { Error = e; loop = false; });
								while(loop){
									yield return 0;
								}
							}

							if (Error != 0)
							{
								ErrorExecute retry = ErrorExecute.None;
								bool e_loop = true;
								AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(Error, (x) => { retry = x; e_loop = false; });
								while (e_loop)
								{
									yield return 0;
								}

								if (retry == ErrorExecute.BackToTitle) { yield break; }
								if (retry == ErrorExecute.None) { break; }
							}
						}else{
							//冒険出撃演出開始
							commandEvent.DungeonStartEvent();
							break;
						}
					}
					
					// Reached after a success or an ErrorExecute.None choice; on success,
					// DungeonStartEvent has already run before this.
					Finish();
				}
			}else{
				Finish();
			}
		}else{
			Finish();
		}
	}
}
