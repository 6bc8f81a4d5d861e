/*
 * Handles a tapped unit slot, with kind[0] as the slot number, on the team exchange state or the
 * friend helper monster list. The path depends on the kept HomeInnerkeepInfo. A set SelectBoxID
 * passes the slot number on. A set SelectIndex resolves the earlier and tapped slots into a
 * monster change or a highlight move. With neither set, only the highlight and the selected number
 * change. Paths that refresh the main view wait for it before Finish.
 */
using System;
using System.Collections;

/// <summary>
/// ボックスモンスターの選択（チーム関係で使われる）
/// </summary>
public class HomeCommand17 : HomeCommandBase
{

	public override int ID { get { return 16; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(ExecCoroutine(kind, type, StateID, Finish));
	}

	private IEnumerator ExecCoroutine(int[] kind, HomeFactory.HomeScreenType type, int StateID, Handler Finish){

		// The kept info is read once. SelectBoxID is checked before SelectIndex, so a box
		// selection wins when both are set.
		HomeInnerkeepInfo nInfo = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowInfo ();

		int SelectNum = kind [0];

		if (type == HomeFactory.HomeScreenType.Team && StateID == (int)HomeFactory.TeamStateViewType.TeamExchenge) {
			//チーム変更(ユニットのモンスター選択を)押した場合　

			if (nInfo.SelectBoxID != -1) {
				//チームから来た場合

				//操作中箇所変更
				commandEvent.SelectBoxIDSetUnitMonsterNumber(SelectNum);

				Boolean loop = true;
				//refresh
				AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain (false, true, new Handler(()=>{
					loop = false;
				}), false);
				while (loop) {
					yield return 0;
				}

			} else if (nInfo.SelectIndex != -1) {
				//ユニット変更から来た場合

				BoxMonsterStatusInfo before_Info = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfoForSelectNum (nInfo.SelectIndex);

				if (before_Info != null) {

					// The tapped slot's unit decides the action. If it has a BoxID, that ID goes
					// to OrganizationIDEvent. If the slot is empty, the selected number is cleared
					// to -1, and the earlier slot's BoxID goes to SetHelperMonsterIDEvent along
					// with the tapped slot number.
					BoxMonsterStatusInfo Info = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfoForSelectNum (SelectNum);

					Int32 BoxID = -1;
					if (Info != null) {
						BoxID = Info.BoxID;
					}

					if (BoxID != -1) {

						//スワイプでよってきた場合 は通らない
						//メインチームモンスター変更
						commandEvent.OrganizationIDEvent (BoxID);

					} else {

						//スワイプで飛んできた場合はこっちを通る
						//ヒットしたモンスターＩＤが帰って来ないとエラー番号を再設定

						//なにもない場所を指定したので編集中の部分ない
						//操作中箇所変更
						if (commandEvent.SelectUnitMonsterNumberChenge != null) {
							commandEvent.SelectUnitMonsterNumberChenge (-1);
						}

						//ユニットのモンスターを指定してないので厳選しなくていい

						BoxMonsterStatusInfo s_Info = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfoForSelectNum (nInfo.SelectIndex);

						if (s_Info != null) {
							if (s_Info.BoxID != -1) {

								//メインチームモンスターの変更
								commandEvent.SetHelperMonsterIDEvent (s_Info.BoxID);
								//操作中箇所変更
								commandEvent.SelectBoxIDSetUnitMonsterNumber (SelectNum);

							}
						}
					}



					commandEvent.OrganizationShineOffEvent ();

				} else {
					//モンスターじゃない場合

					//エネミーかも知れないのでもしかしたら捨てる必要があるかも
					commandEvent.OrganizationShineOffEvent ();

					//操作中箇所変更(厳選モンスターは行わない)
					if (commandEvent.OrganizationShineOnEvent != null) {
						commandEvent.OrganizationShineOnEvent (SelectNum);
					}

					if (commandEvent.SelectUnitMonsterNumberChenge != null) {
						commandEvent.SelectUnitMonsterNumberChenge (SelectNum);
					}

				}

				Boolean loop = true;
				AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain (false, true, new Handler(()=>{
					loop = false;
				}), false);
				while (loop) {
					yield return 0;
				}

			} else if(kind.Length > 0){

				//操作中箇所変更
				if (commandEvent.OrganizationShineOnEvent != null) {
					commandEvent.OrganizationShineOnEvent (SelectNum);
				}

				if (commandEvent.SelectUnitMonsterNumberChenge != null) {
					commandEvent.SelectUnitMonsterNumberChenge (SelectNum);
				}

			}

		} else if (type == HomeFactory.HomeScreenType.Other && StateID == (int)HomeFactory.OtherStateViewType.FriendSetHelperMonsterListView) {

			//フレンドメイラヘルパーのモンスター変更
			if (nInfo.SelectBoxID != -1) {
				//チームから来た場合

				//操作中箇所変更
				commandEvent.SetHelperMonsterUnitNumEvent(SelectNum);

				Boolean loop = true;
				//refresh
				AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain (false, true, new Handler(()=>{
					loop = false;
				}), false);
				while (loop) {
					yield return 0;
				}

			} else if (nInfo.SelectIndex != -1) {
				//ユニット変更から来た場合

				Int32 BoxID = -1;

				// Only slots 0 and 1 map to a BoxID, the main and sub helper monsters. Any other
				// slot leaves -1, which clears the selected number instead.
				if (SelectNum == 0) {
					BoxID = AbstractManager<PlayerInfoManager>.GetInstance().MyHelperMonsterBoxID_Main;
				} else if (SelectNum == 1) {
					BoxID = AbstractManager<PlayerInfoManager>.GetInstance().MyHelperMonsterBoxID_Sub;
				}

				if (BoxID != -1) {
					//メインチームモンスター変更
					commandEvent.SetHelperMonsterIDEvent (BoxID);     //　アクションを変更

				} else {
					if (commandEvent.SelectUnitMonsterNumberChenge != null) {
						commandEvent.SelectUnitMonsterNumberChenge (-1);     //　状態の更新（セレクトNUMを再設定）
					}
				}

				commandEvent.OrganizationShineOffEvent ();

				Boolean loop = true;
				AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain (false, true, new Handler(()=>{
					loop = false;
				}), false);
				while (loop) {
					yield return 0;
				}

			} else if(kind.Length > 0){

				//操作中箇所変更
				if (commandEvent.OrganizationShineOnEvent != null) {
					commandEvent.OrganizationShineOnEvent (SelectNum);
				}

				if (commandEvent.SelectUnitMonsterNumberChenge != null) {
					commandEvent.SelectUnitMonsterNumberChenge (SelectNum);
				}
			}

		}

		// When neither screen and state pair matches, nothing changes and Finish runs at once.
		Finish.Invoke ();
	}
}
