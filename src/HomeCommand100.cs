/*
 * Unlocks a weekday quest area for a stone payment once the player confirms. Exec takes the area
 * ID from kind[0] and starts QuestReleaseCoroutine on the model. The coroutine asks for
 * confirmation, checks the stone balance, sends the release request with retries, refreshes the
 * main view and then calls Finish. GetTimeText formats a TimeSpan as hour and minute text.
 */
using System;
using System.Collections;
using System.Text;

public class HomeCommand100 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 99;
		}
	}

	public HomeCommand100()
	{
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int weekday_area_id = kind[0];
		model.StartCoroutine(this.QuestReleaseCoroutine(weekday_area_id, Finish));
	}

	private IEnumerator QuestReleaseCoroutine(int weekday_area_id, Handler Finish)
	{
		bool loop = true;
		QuestReleaseReceived received = null;
		QuestReleasePost post = new QuestReleasePost();
		int error = 0;
		int answer = 0;
		int consume = AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters().WeekdayQuestOpenSpendStoneValue;
		long open_limit = AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters().WeekdayQuestOpenLimitSeconds;
		AreaInfo weeday_area = AbstractManager<QuestManager>.GetInstance().GetEventAreaInfo(6, weekday_area_id);
		// The confirmation text receives the stone cost, the Hours component of the open limit and
		// the area name. Hours runs from 0 to 23, so 7200 seconds gives 2.
		TimeSpan ts = TimeSpan.FromSeconds(open_limit);
		loop = true;
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("quest_unlock", 0, delegate(int x)
		{
			loop = false;
			answer = x;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}, new object[]
		{
			consume,
			ts.Hours,
			weeday_area.AreaName
		});
		while (loop)
		{
			yield return 0;
		}
		bool callFinish = true;
		// Only an answer of 1 goes ahead; any other answer skips straight to the final Finish.
		if (answer == 1)
		{
			bool suffice = false;
			loop = true;
			// Finish is also handed to CanPaymentStone. When the balance is short, callFinish is
			// cleared so this coroutine does not call Finish itself.
			AbstractManager<ConditionsManager>.GetInstance().CanPaymentStone(true, consume, delegate(bool x)
			{
				suffice = x;
				loop = false;
			}, Finish);
			while (loop)
			{
				yield return 0;
			}
			if (suffice)
			{
				for (;;)
				{
					loop = true;
					error = 0;
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
					post.SetWeekdayQuestAreaMastersId(weekday_area_id);
					AbstractManager<APIManager>.GetInstance().QuestRelease(delegate(QuestReleaseReceived r)
					{
						received = r;
						loop = false;
					}, delegate(int x)
					{
						error = x;
						loop = false;
					}, post);
					while (loop)
					{
						yield return 0;
					}
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
					// Success needs both a zero error and a response. The new stone count and the
					// area's limit time from the response are then stored.
					if (error == 0 && received != null)
					{
						AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone(received.UserStone);
						AbstractManager<QuestManager>.GetInstance().ReleaseWeekdayArea(weekday_area_id, received.UserWeekdayQuestOpenLimitManager.LimitDatetime);
						break;
					}
					bool e_loop = true;
					ErrorExecute retry = ErrorExecute.None;
					AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, delegate(ErrorExecute x)
					{
						retry = x;
						e_loop = false;
					});
					while (e_loop)
					{
						yield return 0;
					}
					// BackToTitle ends the coroutine without calling Finish. Abort leaves the loop
					// and still refreshes the view, and anything else retries the request.
					if (retry == ErrorExecute.BackToTitle)
					{
						yield break;
					}
					if (retry == ErrorExecute.Abort)
					{
						break;
					}
				}
				AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, null, true);
			}
			else
			{
				callFinish = false;
			}
		}
		yield return 0;
		if (callFinish)
		{
			Finish();
		}
		yield break;
	}

	/// <summary>
	/// Hours and then minutes are appended only when positive, so a span under one minute gives an
	/// empty string. Whole days are not included.
	/// </summary>
	private string GetTimeText(TimeSpan time_span)
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (time_span.Hours > 0)
		{
			stringBuilder.Append(time_span.Hours + "時間");
		}
		if (time_span.Minutes > 0)
		{
			stringBuilder.Append(time_span.Minutes + "分");
		}
		return stringBuilder.ToString();
	}
}
