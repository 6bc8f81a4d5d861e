/*
 * Shows the time bonus skill description of the rod currently in view in an OK-only window, and
 * calls Finish once that window is closed.
 */
using System.Collections;
using System.Runtime.CompilerServices;

public class HomeCommand104 : HomeCommandBase
{
	public HomeCommand104()
	{
	}
	
	public override int ID
	{
		get
		{
			return 103;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(this.ExecCoroutine(Finish));
	}
	
	private IEnumerator ExecCoroutine(Handler Finish)
	{
		RodBoxInfo status = AbstractManager<RodViewManager>.GetInstance().GetViewRodInfo();
		// With skill ID 0 no window opens and Finish runs at once.
		if (status.BaseStatus.TimeBonusSkillID != 0)
		{
			string msg = AbstractManager<PlayerBonusSkillManager>.GetInstance().FindSkillData(status.BaseStatus.TimeBonusSkillID).desc;
			bool loop = true;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, msg, SimpleWindowManager.ButtonType.OK_Only, new HandlerINT(delegate(int a)
			{
				loop = false;
				return;
			}));
			while (loop)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		Finish();
		yield break;
	}
}
