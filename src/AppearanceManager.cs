/*
 * Fetches album detail for the monster being viewed and builds the list of open stages where it
 * appears. InitializeConnect's coroutine calls the album API, retrying through the error dialog,
 * and refreshes event quest data. It then filters the returned quests into AppearanceStageInfoList
 * before storing the response and calling Finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppearanceManager : AbstractManager<AppearanceManager> {

	public AlbumGetDetailReceived ConnectReceive{get;private set;}
	private List<StageInfo> AppearanceStageInfoList;

	public AppearanceManager(){}


	//必要な情報をAPIから取得する
	public void InitializeConnect(Handler Finish)
	{
		StartCoroutine(InitializeCoroutine(Finish));
	}

	private IEnumerator InitializeCoroutine(Handler Finish)
	{
		AlbumGetDetailPost post = new AlbumGetDetailPost();
		AlbumGetDetailReceived r = null;
		// The request uses the first unique monster ID of the viewed monster's album entry, so
		// monsters sharing an entry send the same ID.
		int AlbumID = AbstractManager<UnitViewManager>.GetInstance().GetViewMonsterInfo().baseStatus.PictureBookID;
		int MonsterID = AbstractManager<MonsterDefineManager>.GetInstance().GetAlbumInfo(AlbumID).UniqueMonsterIDs[0];
		post.SetUnitMastersId(MonsterID);

		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

		bool loop = true;
		int error;
		bool e_loop;
		ErrorExecute retry;

		while(true)
		{
			loop = true;
			error = 0;
			AbstractManager<APIManager>.GetInstance().AlbumGetDetail(
				(AlbumGetDetailReceived receive)=>{
					r = receive;
					loop = false;
				}, (int e)=>{
					error = e;
					loop = false;
				}, post);
			// Each attempt polls once per frame until either callback clears loop; error stays 0
			// when the success callback fires.
			while(loop)
			{
				yield return 0;
			}

			if(error != 0)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				e_loop = true;
				retry = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, (ErrorExecute x)=>{

					retry = x;
					e_loop = false;
				});

				while(e_loop)
				{
					yield return 0;
				}
				// Returning to title ends the coroutine without calling Finish, so the caller's
				// handler never runs in that case.
				if(retry == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if(retry == ErrorExecute.None)
				{
					// None ends the retry loop with r still null, and SetAppearanceStageInfoList
					// then leaves the list empty.
					break;
				}
				else
				{
					// Any other choice shows the connection message again and repeats the request.
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				}
			}
			else
			{
				break;
			}
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		loop = true;
		AbstractManager<QuestManager>.GetInstance().EventQuestInfoUpdate(()=>{loop = false;});
		while(loop)
		{
			yield return 0;
		}
		SetAppearanceStageInfoList(r);
		ConnectReceive = r;
		Finish();
		yield break;
	}

	//出現場所リストセット
	private void SetAppearanceStageInfoList(AlbumGetDetailReceived receive)
	{
		// The list is reused across calls and emptied first, so a null response leaves it empty
		// rather than null.
		if(AppearanceStageInfoList != null)
		{
			AppearanceStageInfoList.Clear();
		}
		else
		{
			AppearanceStageInfoList = new List<StageInfo>();
		}

		if(receive == null)
		{
			return;
		}

		//開けてるクエストエリアをセット
		if(receive.UserXxxQuestProgresses != null)
		{
			AbstractManager<QuestManager>.GetInstance().SetOpenQuestInfos(receive.UserXxxQuestProgresses);
		}

		if(receive.XxxQuestList != null)
		{
			for(int i = 0; i < receive.XxxQuestList.Length; ++i)
			{
				int QuestType = receive.XxxQuestList[i].QuestType;
				int StageMasterId = receive.XxxQuestList[i].XxxQuestStageMastersId;

				// Quest type 1 is looked up as a regular stage; every other value is treated as an
				// event type and passed to the event lookups.
				if(QuestType == 1)
				{
					StageInfo info = AbstractManager<QuestManager>.GetInstance().GetStageInfo(StageMasterId);

					if(info != null)
					{
						if(info.OpenFlg)
						{
							AppearanceStageInfoList.Add(info);
						}
					}
					else
					{
					}
				}
				//イベントだった場合
				else
				{
					//イベントは難易度ごとにIDが分かれているので
					//難易度はノーマル（1〜）に統一して入力
					//stageInfoは指定の難易度（異なる難易度かもしれない）で入力
					StageInfo stageInfo = AbstractManager<QuestManager>.GetInstance().GetEventStageInfo(QuestType, StageMasterId);
					// Stages not known locally are skipped.
					if(stageInfo == null)
					{
						continue;
					}
					AreaInfo areaInfo = AbstractManager<QuestManager>.GetInstance().GetEventAreaInfo(QuestType, stageInfo.AreaMasterID);
					//イベントの難易度取得
					int[] eventIds = areaInfo.GetID(QuestType);
					//ノーマル（1ワールドごとに3ステージ）
					StageInfo nStageInfo = AbstractManager<QuestManager>.GetInstance().GetEventStageInfo(QuestType, eventIds[0]);

					//エリアが開いているかどうか
					if(nStageInfo != null && nStageInfo.OpenFlg)
					{
						//ステージが開いているかどうか
						if(stageInfo != null && stageInfo.OpenFlg)
						{
							AppearanceStageInfoList.Add(stageInfo);
						}
					}
					else
					{
					}
				}
			}
		}
	}

	public StageInfo[] GetAppearanceStageInfoList()
	{
		// Returns a new array copy, so callers can't change the stored list; null only before the
		// list has first been built.
		if(AppearanceStageInfoList != null)
		{
			return AppearanceStageInfoList.ToArray();
		}
		return null;
	}

	/// <summary>
	/// 受け取ったデータをクリアする（図鑑から帰還するとき用）
	/// </summary>
	private void ReceiveDataClear()
	{
		ConnectReceive = null;
		AppearanceStageInfoList.Clear();
	}

}
