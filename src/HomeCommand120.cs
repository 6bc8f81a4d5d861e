/*
 * Opens the monster details view in the Team screen for the unit at the current SelectIndex. If no
 * unit info is found or its BoxID is -1, Finish runs immediately. Otherwise a sound plays, the
 * monster becomes the unit view's target, and a coroutine waits for the transition's callback
 * before calling Finish.
 */
using System.Collections;

/// <summary>
/// モンスター編集画面に遷移
/// </summary>
public class HomeCommand120 : HomeCommandBase
{
	public override int ID { get { return 119; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
		HomeInnerkeepInfo nInfo = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowInfo();
		int SelectIndex = nInfo.SelectIndex;
		// A negative SelectIndex, such as -1, falls back to the first unit.
		if (SelectIndex < 0) {
			SelectIndex = 0;
		}

		BoxMonsterStatusInfo BoxInfo = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfoForSelectNum (SelectIndex);

		if (BoxInfo != null) {

			if (BoxInfo.BoxID != -1) {

				AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(2, 0);

				CoroutineObject.StartCoroutine (ExecCoroutine (BoxInfo, type, StateID, Finish));

			} else {
				Finish.Invoke ();
			}

		} else {
			Finish.Invoke ();
		}
	}

	private IEnumerator ExecCoroutine(BoxMonsterStatusInfo BoxInfo, HomeFactory.HomeScreenType type, int StateID, Handler Finish){
		bool loop = true;

		AbstractManager<UnitViewManager>.GetInstance().SetViewMonster01Info (BoxInfo.BoxID);

		//各種チームからのモンスターの編集
		commandEvent.HomeInnerTransEvent (null, HomeFactory.HomeScreenType.Team, (int)HomeFactory.TeamStateViewType.MonsterDetailsView, -1, null, true, new Handler (() => {
			loop = false;
		}));

		while (loop) {
			yield return 0;
		}

		while (loop) {
			yield return 0;
		}

		Finish.Invoke ();
	}

}
