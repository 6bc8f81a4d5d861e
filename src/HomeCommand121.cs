/*
 * Switches the monster detail skill tab. kind[0] is used only when kind is non-null and non-empty
 * and kind[0] is 0 to 2; otherwise the current tab is kept. The tab is stored, then a coroutine
 * refreshes the main view and calls Finish once the refresh reports back.
 */
using System.Collections;

/// <summary>
/// モンスター詳細の技タブ切り替え
/// </summary>
class HomeCommand121 : HomeCommandBase
{
	public override int ID { get { return 120; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
		SkillTabButtonType nowtype = AbstractManager<UnitViewManager>.GetInstance().NowSkillTabType;

		if (kind != null) {
			if (kind.Length > 0) {
				if (kind [0] >= 0 && kind [0] < 3) {
					nowtype = (SkillTabButtonType)kind [0];
				}
			}
		}

		AbstractManager<UnitViewManager>.GetInstance().SetNowSkillTabType (nowtype);

		CoroutineObject.StartCoroutine (ExecCoroutine (Finish));
	}


	private IEnumerator ExecCoroutine(Handler Finish){
		bool loop = true;

		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain (false, false, new Handler(()=>{loop = false;}), true);

		while(loop){
			yield return 0;
		}

		Finish.Invoke ();
	}
}
