/*
 * Keeps the client's list of trials fetched from the server, sorts it into tabs, claims rewards,
 * and tracks trials whose progress is counted on the device before it is reported back.
 * TrialInitialize must run first, since it creates the lists the other methods read. Each server
 * exchange runs in a coroutine that shows the connection message, waits on callback flags, and
 * lets the error dialog choose whether to resend, give up or go back to the title. Apart from
 * TrialInitialize, SetUpdateTrail is the one place the trial list is replaced, and it also adds
 * local tracking entries that SetTrialLocalData advances and CheckTrialLocalData reports and
 * removes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class TrialManager : AbstractManager<TrialManager> {

	/// <summary>
	/// Device-side progress records, at most one per trial id, tab type id and unique id; filled by
	/// AddTrialLocalData and by SetSaveInfo from save data.
	/// </summary>
	List<TrialLocalSaveInfo>	TrialLocalData;				// トライアルローカルデータ
	/// <summary>
	/// Server trial list, null until TrialInitialize, which is why the getters check for null.
	/// </summary>
	List<CMergeTrialMasters>	TrilaList;					// 受け取ったお題のリスト
	TabType						NowTabType;					// 現在表示中のタブ

	/// <summary>
	/// トライアルのお題リストを返す
	/// </summary>
	/// <returns></returns>
	public CMergeTrialMasters[] GetTrialList() {
		if(TrilaList != null) {
			return TrilaList.ToArray();
		}
		return null;
	}

	/// <summary>
	/// Set true after a reward claim succeeds and false after one fails; TrialInitialize clears it.
	/// </summary>
	public bool TrialGetRewardFlg { get; private set; }

	/// <summary>
	/// タブに対応したリストを返す
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public CMergeTrialMasters[] GetNowTabTypeTrialList( TabType type ) {
		// Result order is cleared-but-unclaimed trials of the tab first, in list order, then
		// uncleared ones. TrialAcceptance indexes into this same order, so changing it changes
		// which trial a tab index claims.
		List<CMergeTrialMasters>				list = new List<CMergeTrialMasters>();
		List<CMergeTrialMasters>				dushbox = new List<CMergeTrialMasters>();
		// For the Indefinite tab, maps master Type to the GroupIds already taken, so only the
		// first uncleared trial of each (Type, GroupId) pair is shown; two uncleared trials of
		// Type 5, GroupId 2 give one entry.
		Dictionary<int,List<int>>				againg = new Dictionary<int, List<int>>();
		if(TrilaList != null) {
			for(int i = 0;i < TrilaList.Count;i++) {
				if(TrilaList[i].TrialTypeMastersId == (int)type) {
					// Claimed trials (cleared with ReceiptFlag 1) fall through and are left out
					// entirely.
					if(TrilaList[i].SuccessFlag == 1) {
						if(TrilaList[i].ReceiptFlag != 1) {
							list.Add(TrilaList[i]);
						}
					}else{
						TrialMasters	masters = AbstractManager<TrialDefineManager>.GetInstance().GetTrialMaster(TrilaList[i].TrialMastersId);
						if(type == TabType.Indefinite) {
							if(againg.ContainsKey(masters.Type) == false) {
								againg.Add(masters.Type,new List<int>());
							}
							if(againg[masters.Type].Contains(masters.GroupId) == false) {
								againg[masters.Type].Add(masters.GroupId);
								dushbox.Add(TrilaList[i]);
							}
						}else{
							dushbox.Add(TrilaList[i]);
						}
					}
				}
			}
		}

		for(int i = 0;i < dushbox.Count;i++) {
			list.Add(dushbox[i]);
		}

		return list.ToArray();
	}

	/// <summary>
	/// 現在のタブに合った達成したお題を返す
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public CMergeTrialMasters[] GetNowTabTypeTrialClearList( TabType type ) {
		// Same first half as GetNowTabTypeTrialList: cleared (SuccessFlag 1) and not yet claimed,
		// in list order.
		List<CMergeTrialMasters>				list = new List<CMergeTrialMasters>();
		if(TrilaList != null) {
			for(int i = 0;i < TrilaList.Count;i++) {
				if(TrilaList[i].TrialTypeMastersId == (int)type) {
					if(TrilaList[i].SuccessFlag == 1) {
						if(TrilaList[i].ReceiptFlag != 1) {
							list.Add(TrilaList[i]);
						}
					}
				}
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// 現在のタブに合った達成したお題があるか
	/// </summary>
	/// <param name="type"></param>
	public bool GetNowTabTypeAchievementFlg( TabType type ) {
		// Returns at the first cleared, unclaimed trial of the tab; false also when the list is
		// null.
		if(TrilaList != null) {
			for(int i = 0;i < TrilaList.Count;i++) {
				if(TrilaList[i].TrialTypeMastersId == (int)type) {
					if(TrilaList[i].SuccessFlag == 1) {
						if(TrilaList[i].ReceiptFlag != 1) {
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// タブを設定する
	/// </summary>
	/// <param name="type"></param>
	public void SetTab(TabType type) {
		// Only stores the tab; lists are filtered on request, not here.
		NowTabType = type;
	}

	/// <summary>
	/// 現在表示しているタブを取得
	/// </summary>
	/// <returns></returns>
	public TabType GetNowTab() {
		return NowTabType;
	}

	//ローカルタイプ
	public enum LocalTrialType {
		/// <summary>
		/// Stored as TrialClassID from the trial master's Type and compared with it again, so these
		/// values must match the master data.
		/// </summary>
		Revue	= 3,		//宝物図
		TouchCount	= 13,	//画面タッチ回数
	}
	//宝物図の状態 (SetTrialLocalData's kind for Revue, compared with the trial's Args02)
	public enum RevueState {
		None	= 0,
		Read	= 1,
	}

	//タブ切り替え時のタイプ
	public enum TabType {
		/// <summary>
		/// Each value is cast to int and compared with a trial's TrialTypeMastersId.
		/// </summary>
		none = 0,
		Indefinite,
		Dayly,
		weekly,
		Event
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void TrialInitialize( Handler Finish ) {

		// Replaces any previous lists and local progress, so save data applied by SetSaveInfo
		// before this call is lost.
		TrilaList = new List<CMergeTrialMasters>();				// お題リスト
		TrialLocalData = new List<TrialLocalSaveInfo>();		// ローカルお題リスト
		NowTabType = TabType.Dayly;								// デイリーがデフォルトで表示
		TrialGetRewardFlg = false;
		// Finish runs when the first fetch ends, unless the error dialog sends the player back to
		// the title, in which case it is never called.
		StartCoroutine(UpdateCoroutine(Finish));
	}

	/// <summary>
	/// 更新
	/// </summary>
	/// <param name="Finish"></param>
	public void TrialUpdate( Handler Finish ) {
		// Same fetch as at start-up, without resetting tab, flag or local data.
		StartCoroutine(UpdateCoroutine(Finish));
	}

	/// <summary>
	/// 通信更新(内部処理)
	/// </summary>
	/// <returns></returns>
	IEnumerator UpdateCoroutine( Handler Finish ) {
		bool								loop = true;
		TrialGetListPost					post = new TrialGetListPost();
		TrialGetListReceived				value = null;
		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
		while(true) {
			int								error = 0;

			loop = true;
			// Either callback clears loop, so the wait below ends on success or error; value stays
			// null on error.
			AbstractManager<APIManager>.GetInstance().TrialGetList(new HandlerTrialGetListReceive((TrialGetListReceived receive) => {
				value = receive;
				loop = false;
			}),
			new HandlerINT((int e)=> {
				error = e;
				loop = false;
			}),
			post);
			while(loop) {yield return 0;}
			
			if(error != 0) {
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				bool						e_loop = true;
				ErrorExecute				retry = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error,new HandlerError((ErrorExecute x) => {
					retry = x;
					e_loop = false;
				}));

				while(e_loop){yield return 0;}

				// BackToTitle ends the coroutine without calling Finish; None gives up and keeps
				// the old list; any other choice shows the message again and resends the same
				// request.
				if(retry == ErrorExecute.BackToTitle) {
					yield break;
				}else if(retry == ErrorExecute.None) {
					break;
				}
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}else{					
				break;
			}
		}

		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		// value is null only after giving up, and then the list is left as it was.
		if(value != null) {
			SetUpdateTrail(value.MergeTrialMasters);
		}

		Finish();
	}

	/// <summary>
	/// Clears and refills the list in the server's order. For trials whose master has ClientFlag 1,
	/// a local progress entry is added with the master Type as its class; a trial with no master
	/// gets none.
	/// </summary>
	void SetUpdateTrail( CMergeTrialMasters[] Masters ) {
		TrilaList.Clear();
		for(int i = 0;i < Masters.Length;i++) {
			CMergeTrialMasters				c = Masters[i];
			TrilaList.Add(c);
			TrialMasters					masters = AbstractManager<TrialDefineManager>.GetInstance().GetTrialMaster(c.TrialMastersId);
			if(masters != null) {
				if(masters.ClientFlag == 1) {
					AddTrialLocalData(c,masters.Type);
				}
			}
		}
	}

	/// <summary>
	/// 指定されたトライアルを受け取る
	/// </summary>
	/// <param name="Number"></param>
	/// <param name="Finish"></param>
	public void TrialAcceptance( TabType Type,int Number,Handler Finish ) {
		// Number indexes GetNowTabTypeTrialList for that tab; the none tab or an index at or past
		// the list's length returns without a request and without calling Finish.
		if(Type == TabType.none)
			return;
		CMergeTrialMasters[]				tmlist = GetNowTabTypeTrialList(Type);
		if(tmlist.Length > Number) {
			CMergeTrialMasters				tm = tmlist[Number];
			TrialAcceptance(tm,Finish);
		}
	}

	/// <summary>
	/// トライアルイベントカウント取得
	/// </summary>
	public int GetTrialEventCount() {
		int			count = 0;
		// Sums cleared, unclaimed trials over every TabType value, none included, so trials whose
		// type id is 0 count too.
		foreach(int type in System.Enum.GetValues(typeof(TabType))) {
			CMergeTrialMasters[]	tmlist = GetNowTabTypeTrialClearList((TabType)type);
			count += tmlist.Length;
		}
		return count;
	}

	/// <summary>
	/// トライアル受け取り
	/// </summary>
	/// <param name="Finish"></param>
	void TrialAcceptance( CMergeTrialMasters TrialMaster,Handler Finish ) {
		StartCoroutine(TrialAcceptanceCoroutine(TrialMaster,Finish));
	}
	
	/// <summary>
	/// Claims the reward for one trial, identified to the server by its tab type id and unique id.
	/// </summary>
	IEnumerator TrialAcceptanceCoroutine( CMergeTrialMasters TrialMaster,Handler Finish ) {
		bool							loop = true;
		TrialGetRewardPost				post = new TrialGetRewardPost();
		TrialGetRewardReceived			r = null;
		post.SetTrialTypeMastersId(TrialMaster.TrialTypeMastersId);
		post.SetXxxTrialMastersId(TrialMaster.XxxTrialMastersId);

		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
		while(true) {
			int							error = 0;

			loop = true;
			AbstractManager<APIManager>.GetInstance().TrialGetReward(new HandlerTrialGetRewardReceive((TrialGetRewardReceived receive) => {
				r = receive;
				loop = false;
			}),
			new HandlerINT((int e)=> {
				error = e;
				loop = false;
			}),
			post);
			while(loop) {yield return 0;}

			if(error != 0) {
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				bool						e_loop = true;
				ErrorExecute				retry = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error,new HandlerError((ErrorExecute x) => {
					retry = x;
					e_loop = false;
				}));

				while(e_loop){yield return 0;}

				// Same retry rules as UpdateCoroutine; giving up leaves r null and leads to the
				// refresh below.
				if(retry == ErrorExecute.BackToTitle) {
					yield break;
				}else if(retry == ErrorExecute.None) {
					break;
				}
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}else{					
				break;
			}
		}

		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		if(r != null) {
			// A successful claim returns the new trial list and the player's stone and status,
			// which replace the held values.
			SetUpdateTrail(r.MergeTrialMasters);
			// お金と魔石の所持数を+
			AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone(r.UserStone);
			AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(r.UserStatus);
			TrialGetRewardFlg = true;

			AbstractManager<SoundManager>.GetInstance().PlaySound(5, 0);
			// Shows one clear dialog per rewarded item, waiting for each to close before the next,
			// and only then calls Finish.
			for(int i = 0;i < r.ItemList.Length;i++) {
				loop = true;
				AbstractManager<DialogMessageManager>.GetInstance().Message_TrialClear(AbstractManager<ItemDefineManager>.GetInstance().GetItemName(r.ItemList[i].ItemCategoryTypeMastersId,r.ItemList[i].MastersId),r.ItemList[i].Value,
					new Handler(()=> {loop = false;}));
				while(loop) {yield return 0;}
			}
		}else{
			loop = true;
			// After giving up, refetches the whole list and waits for it before calling Finish.
			TrialGetRewardFlg = false;
			// 失敗しているので再取得
			TrialUpdate(new Handler(()=> {
				loop = false;
			}));
			while(loop) {yield return 0;}
		}
		Finish();
	}


	/// <summary>
	/// トライアル画面を閉じる際に呼び出される
	/// </summary>
	/// <param name="Finish"></param>
	public void TrialCloseConnect( Handler Finish ) {
		StartCoroutine(TrialCloseConnectCoroutine(Finish));
	}
	
	/// <summary>
	/// Refetches the player's held materials and units and reinitializes the item and box managers
	/// with them; the trial list is untouched.
	/// </summary>
	IEnumerator TrialCloseConnectCoroutine( Handler Finish ) {
		TrialGetHaveListReceived		hr = null;
		TrialGetHaveListPost			hpost = new TrialGetHaveListPost();

		bool							loop = true;
		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

		while(true) {
			int							error = 0;

			loop = true;
			AbstractManager<APIManager>.GetInstance().TrialGetHaveList(new HandlerTrialGetHaveListReceive((TrialGetHaveListReceived Receive) => {
				hr = Receive;
				loop = false;
			}),
			new HandlerINT((int e)=> {
				error = e;
				loop = false;
			}),
			hpost);
			while(loop) {yield return 0;}
			
			if(error != 0) {
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				bool						e_loop = true;
				ErrorExecute				retry = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error,new HandlerError((ErrorExecute x) => {
					retry = x;
					e_loop = false;
				}));

				while(e_loop){yield return 0;}

				if(retry == ErrorExecute.BackToTitle) {
					yield break;
				}else if(retry == ErrorExecute.None) {
					break;
				}
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}else{					
				break;
			}
		}

		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		// Giving up leaves hr null and the held data unchanged.
		if (hr != null) {
			AbstractManager<ItemPossessionManager>.GetInstance().Initialize(hr.MergeUserRodMaterials);
			AbstractManager<PlayerInfoManager>.GetInstance().InitializeBoxMonster(hr.UserUnits);
		}

		Finish();
	}

	/// <summary>
	/// トライアルデータを追加する
	/// </summary>
	/// <param name="m"></param>
	/// <param name="TrialClass"></param>
	void AddTrialLocalData( CMergeTrialMasters m, int TrialClass ) {
		// An entry counts as a duplicate when trial id, tab type id and unique id all match, so
		// refetching the list never resets progress already stored.
		bool AddCheck = true;		
		for (int i = 0;i < TrialLocalData.Count;i++) {	
			if(TrialLocalData[i].TrialID == m.TrialMastersId && TrialLocalData[i].TrialType ==  m.TrialTypeMastersId && TrialLocalData[i].TrialUniqueID ==  m.XxxTrialMastersId) {
				AddCheck = false;
				break;
			}
		}

		if(AddCheck == true) {	
			TrialLocalSaveInfo			InsertInfo = new TrialLocalSaveInfo();
			InsertInfo.TrialClassID = TrialClass;
			InsertInfo.TrialID = m.TrialMastersId;
			InsertInfo.TrialType = m.TrialTypeMastersId;
			InsertInfo.TrialUniqueID = m.XxxTrialMastersId;
			
			TrialLocalData.Add(InsertInfo);
		}
	}

	/// <summary>
	/// 保存するデータをローカルデータから取得
	/// </summary>
	/// <returns></returns>
	public TrialLocalSaveInfo[] GetSaveInfo() {

		// Created on demand so callers always get an array, empty before any trial is tracked.
		if (TrialLocalData == null) {
			TrialLocalData = new List<TrialLocalSaveInfo>();
		}

		return TrialLocalData.ToArray();
	}

	/// <summary>
	/// セーブデータから再設定
	/// </summary>
	public void SetSaveInfo( TrialLocalSaveInfo[] Info ) {

		// Copies Info into a new list; Info must not be null, since the List constructor throws on
		// null.
		if (TrialLocalData != null) {
			TrialLocalData.Clear();
			TrialLocalData = new List<TrialLocalSaveInfo>(Info);
		}else{
			TrialLocalData = new List<TrialLocalSaveInfo>(Info);
		}
	}

	/// <summary>
	/// トライアルローカルデータ更新(ローカル側)
	/// </summary>
	/// <param name="type"></param>
	/// <param name="kind"></param>	
	public void SetTrialLocalData( LocalTrialType type,int kind,Handler Finish) {
		// Only entries whose class matches type change. Revue sets progress to 1 when kind equals
		// the trial's Args02 parsed as an int, and an unparsable Args02 never matches; TouchCount
		// adds kind, so progress 7 plus kind 3 gives 10. The check and report follow in every
		// case.
		for (int i = 0; i < TrialLocalData.Count;i++) {
			if (TrialLocalData[i].TrialClassID == (int)type) {
				switch(type) {
					case LocalTrialType.Revue:
					{
						TrialMasters				tm = AbstractManager<TrialDefineManager>.GetInstance().GetTrialMaster(TrialLocalData[i].TrialID);
						int							revue = 0;
						if(int.TryParse(tm.Args02, out revue)) {
							if(kind == revue) {
								TrialLocalData[i].progress = 1;
							}
						}
					}
					break;
					case LocalTrialType.TouchCount:
					{
						TrialLocalData[i].progress += kind;
					}
					break;
				}
			}
		}

		StartCoroutine(CheckTrialLocalData(Finish));
	}

	/// <summary>
	/// Collects entries that reached their goal, reports each to the server and removes it once
	/// accepted; Finish, if given, runs at the end.
	/// </summary>
	public IEnumerator CheckTrialLocalData( Handler Finish ) {
		List<int>					ClearNumberList = new List<int>();
		for (int i = 0;i < TrialLocalData.Count;i++) {
			TrialMasters			m = AbstractManager<TrialDefineManager>.GetInstance().GetTrialMaster(TrialLocalData[i].TrialID);
			// The master's Type selects the rule: Revue is done at progress 1, TouchCount once
			// progress reaches Args01, e.g. Args01 10 with progress 10; other types are never
			// reported.
			switch((LocalTrialType)m.Type) {
			case LocalTrialType.Revue:
				{
					if (TrialLocalData[i].progress == 1) {
						ClearNumberList.Add(i);
					}
				}
				break;
			case LocalTrialType.TouchCount:
				{
					if (TrialLocalData[i].progress >= m.Args01) {
						ClearNumberList.Add(i);
					}
				}
				break;
			default:
				break;
			}
		}

		TrialSetClientDataReceived		value = null;

		if (ClearNumberList.Count > 0) {

			// Walks the cleared indices from last to first so each RemoveAt leaves the smaller
			// indices still to be sent pointing at the same entries.
			int count = ClearNumberList.Count - 1;

			while (count >= 0) {
				bool loop = true;

				TrialSetClientDataPost ClearInfoPost = new TrialSetClientDataPost();
				ClearInfoPost.SetProgress(TrialLocalData[ClearNumberList[count]].progress);
				ClearInfoPost.SetXxxTrialMastersId(TrialLocalData[ClearNumberList[count]].TrialUniqueID);
				ClearInfoPost.SetTrialTypeMastersId(TrialLocalData[ClearNumberList[count]].TrialType);
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

				while (true) {
					loop = true;

					int error = 0;
					AbstractManager<APIManager>.GetInstance().TrialSetClientData(new HandlerTrialSetClientDataReceive((TrialSetClientDataReceived receive) => {
							value = receive;
							loop = false;
						}),
						new HandlerINT((int e) => {
							error = e;
							loop = false;
						}),
						ClearInfoPost
					);
					
					while (loop) {
						yield return 0;
					}
					// An entry is removed only after the server accepts it; an abandoned report
					// leaves it in place to be sent again at the next check.
					if (error == 0) {
						TrialLocalData.RemoveAt(ClearNumberList[count]);
						break;
					}else {
						loop = true;
						ErrorExecute OneMore = ErrorExecute.None;
						AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error,
							new HandlerError((ErrorExecute x) => {
								OneMore = x;
								loop = false;
							}));
						while (loop) {
							yield return 0;
						}
						// Unlike the other requests, only Retry resends; any other choice,
						// back-to-title included, abandons this entry and moves on to the next.
						if (OneMore == ErrorExecute.Retry) {
							AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
						} else {
							break;
						}
					}
				}

				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				count--;
			}
		}

		// value holds the last accepted response, whose trial list replaces the current one once
		// after all reports.
		if (value != null) {
			SetUpdateTrail(value.MergeTrialMasters);
		}

		if (Finish != null) {
			Finish();
		}
	}

}


/// <summary>
/// トライアルローカル用データ
/// </summary>
public class TrialLocalSaveInfo {
	/// <summary>
	/// Trial master id, used to look up the master.
	/// </summary>
	public int					TrialID;
	/// <summary>
	/// The master's Type, matched against LocalTrialType.
	/// </summary>
	public int					TrialClassID;
	/// <summary>
	/// Tab type id, sent back with the report.
	/// </summary>
	public int					TrialType;
	/// <summary>
	/// Unique trial id, sent back with the report.
	/// </summary>
	public int					TrialUniqueID;
	public int					progress;							//ローカル更新用回数記録
}
