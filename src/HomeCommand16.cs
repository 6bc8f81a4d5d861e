/*
 * Handles a tapped box monster, with kind[0] as its BoxID. On the team exchange state it is set
 * into the main team. On the team home it is toggled in the sale list while selling is on, and its
 * details open otherwise. On the sale selection list it is toggled in the sale list, and on the
 * friend helper list it becomes the helper monster. The refresh branches wait for their callback
 * before Finish runs at the end.
 */
using System;
using System.Collections;

/// <summary>
/// モンスターのチーム処理変更
/// </summary>
public class HomeCommand16 : HomeCommandBase
{
	public override int ID { get { return 15; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine (ExecCoroutine (kind, type, StateID, Finish));
	}

	private IEnumerator ExecCoroutine(int[] kind, HomeFactory.HomeScreenType type, int StateID, Handler Finish){

		int BoxID = kind [0];

		if (type == HomeFactory.HomeScreenType.Team && StateID == (int)HomeFactory.TeamStateViewType.TeamExchenge) {

			//メインチームモンスター変更
			commandEvent.OrganizationIDEvent (BoxID);
			commandEvent.OrganizationShineOffEvent ();

			Boolean loop = true;
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain (false, true, new Handler (()=>{
				loop = false;
			}), false);
			while (loop) {
				yield return 0;
			}

		} else if (type == HomeFactory.HomeScreenType.Team && StateID == (int)HomeFactory.TeamStateViewType.TeamHome) {

			// SaleFlg decides whether a tap in the team home edits the sale list or opens the
			// monster's details view.
			if (AbstractManager<SaleManager>.GetInstance().SaleFlg) {

				//売却リストに追加(または削除)
				AbstractManager<SaleManager>.GetInstance().AddSaleMonster (BoxID);

				Boolean loop = true;
				//ビュー通知
				AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain (false, false, new Handler (()=>{
					loop = false;
				}), false);
				while (loop) {
					yield return 0;
				}

			} else {   //通常の動作時

				AbstractManager<UnitViewManager>.GetInstance().SetViewMonster01Info (BoxID);
				commandEvent.HomeInnerTransEvent (null, HomeFactory.HomeScreenType.Team, (int)HomeFactory.TeamStateViewType.MonsterDetailsView, -1, null, true, Finish);

			}

		} else if (type == HomeFactory.HomeScreenType.ExtraScreen && StateID == (int)HomeFactory.ExtraScreenStateViewType.SaleSelectMonsterListView) {
			//売却リストに追加(または削除)
			AbstractManager<SaleManager>.GetInstance().AddSaleMonster (BoxID);

			Boolean loop = true;
			//ビュー通知
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain (false, false, new Handler (()=>{
				loop = false;
			}), true);
			while (loop) {
				yield return 0;
			}

		} else if (type == HomeFactory.HomeScreenType.Other && StateID == (int)HomeFactory.OtherStateViewType.FriendSetHelperMonsterListView) {
			//フレンドおてチェンジ(おてのモンスターのリスト)から来た場合
			//おてつだいモンスター変更
			commandEvent.SetHelperMonsterIDEvent (BoxID);
			commandEvent.OrganizationShineOffEvent ();

			Boolean loop = true;
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain (false, true, new Handler (()=>{
				loop = false;
			}), false);
			while (loop) {
				yield return 0;
			}

		}

		// Any type and state pair matching no branch reaches here directly, so Finish runs with
		// nothing changed.
		Finish.Invoke ();
	}

}
