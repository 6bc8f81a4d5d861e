/*
 * Fetches the home banner list from the server, stores it in reverse of the received order, and
 * turns the banner at Index into screen transitions. GetHomeBanner must have succeeded before
 * Transition runs, because Transition reads the stored entry directly. Both public methods start
 * coroutines that poll callback flags once per frame and report back through Finish or Error.
 */
using System;
using System.Collections;

using UnityEngine;


public class HomeBannerManager : AbstractManager<HomeBannerManager>
{
	/// <summary>
	/// TransitionType values. Numbering starts at 1, so a type of 0 or anything above 4 matches no
	/// case, and Transition just calls Finish.
	/// </summary>
	enum HomeTransState
	{
		Information = 1,
		Event,
		Gacha,
		Shop,

	}

	/// <summary>
	/// TransitionId values for Gacha, and in the next enum for Shop. Top or any unlisted id moves
	/// only to the base screen.
	/// </summary>
	enum GachaTransDetail
	{
		Top = 0,
		Special,
		FirstChapter,
	}

	enum ShopTransDetail
	{
		Top = 0,
		Stone,
		BoxExtend,
		Priesstess,
		Bonds
	}

	/// <summary>
	/// Null until the first successful fetch.
	/// </summary>
	private CHomeBannerList[] homeBannerList;

	private int mIndex;
	public int Index
	{
		get { return mIndex; }
		// Wraps by one step only. With 5 banners, 5 becomes 0 and -1 becomes 4, but 7 becomes 0
		// rather than 2.
		set
		{
			mIndex = value;

			if (mIndex >= HomeBannerListCount)
			{
				mIndex = 0;
			}
			else if (mIndex < 0)
			{
				mIndex = HomeBannerListCount - 1;
			}
		}
	}

	public int HomeBannerListCount
	{
		get
		{
			if (homeBannerList != null)
			{
				return homeBannerList.Length;
			}

			return 0;
		}
	}

	public string HomeBannerName(int idx)
	{
		if (homeBannerList != null && homeBannerList.Length > 0)
		{
			return homeBannerList[idx].BannerReferenceFileName;
		}

		return string.Empty;
	}

	public void GetHomeBanner(Handler Finish, HandlerINT Error)
	{
		StartCoroutine(this.GetHomeBannerCoroutine(Finish, Error));
	}

	/// <summary>
	/// Retries until a request succeeds or the error dialog decides otherwise. errorCode and loop
	/// are reset on every attempt so that a previous try cannot end the wait early.
	/// </summary>
	private IEnumerator GetHomeBannerCoroutine(Handler Finish, HandlerINT Error)
	{
		var loop = false;

		var errorCode = 0;
		InfoGetHomeBannerListReceived received = null;

		while (true)
		{
			errorCode = 0;

			loop = true;

			AbstractManager<APIManager>.GetInstance().InfoGetHomeBannerList(
				new HandlerInfoGetHomeBannerListReceive((r) =>
				{
					received = r;
					loop = false;
				}),
				new HandlerINT((x) =>
				{
					errorCode = x;
					loop = false;
				}),
				new InfoGetHomeBannerListPost()
			);

			while (loop) { yield return 0; }

			if (errorCode != 0)
			{
				var e_loop = true;
				var retry = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(errorCode, new HandlerError((ErrorExecute x) =>
				{
					retry = x;
					e_loop = false;
				}));

				while (e_loop) { yield return 0; }

				// Going back to title ends the coroutine with neither Finish nor Error called.
				if (retry == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if (retry == ErrorExecute.None)
				{
					// Giving up leaves received null, so Error is called below with the last code.
					break;
				}
				else
				{
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				}
			}
			else
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				break;
			}
		}

		if (received != null)
		{
			homeBannerList = received.HomeBannerList;
			// Reversed in place, so the last banner the server sends becomes index 0.
			Array.Reverse(homeBannerList);
			Finish();
		}
		else
		{
			Error(errorCode);
		}
	}

	#region Transition

	public void Transition(Handler Finish)
	{
		StartCoroutine(this.TransitionCoroutine(Finish));
	}

	/// <summary>
	/// Maps the banner's type and id to an optional base screen and an optional inner transition,
	/// and runs them between a fade to black and a fade back. For example, type 4 with id 2 (Shop,
	/// BoxExtend) moves to the Shop base screen, then to ExtraView state 29 with commandId -1 and
	/// no args.
	/// </summary>
	private IEnumerator TransitionCoroutine(Handler Finish)
	{
		bool finish = true;
		bool baseOnly = false;
		HomeFactory.HomeScreenType baseScreen = HomeFactory.HomeScreenType.none;
		HomeFactory.HomeScreenType screenType = HomeFactory.HomeScreenType.none;
		int stateID = -1;
		int commandId = -1;
		int[] args = new int[0];

		int main_type = homeBannerList[Index].TransitionType;
		int sub_type = homeBannerList[Index].TransitionId;

		bool trans = false;

		bool wait = false;

		switch ((HomeTransState)main_type)
		{
			case HomeTransState.Information:
				wait = true;

				var _index = 0;
				// When no information entry matches, trans stays false and nothing moves.
				if (AbstractManager<InformationManager>.GetInstance().ExistInformation(sub_type, out _index) == true)
				{
					trans = true;
					screenType = HomeFactory.HomeScreenType.ExtraView;
					stateID = 33;
					commandId = 47;
					args = new int[] { _index };
				}
				break;

			case HomeTransState.Event:
				baseScreen = HomeFactory.HomeScreenType.Quest;
				screenType = HomeFactory.HomeScreenType.none;
				stateID = -1;

				commandId = 63;

				trans = true;
				break;

			case HomeTransState.Gacha:
				trans = true;

				baseScreen = HomeFactory.HomeScreenType.Gatya;

				if ((GachaTransDetail)sub_type == GachaTransDetail.Special)
				{
					screenType = HomeFactory.HomeScreenType.none;
					stateID = -1;

					commandId = 105;
					args = new int[] { 3, 2 };

				}
				else if ((GachaTransDetail)sub_type == GachaTransDetail.FirstChapter)
				{
					screenType = HomeFactory.HomeScreenType.none;
					stateID = -1;

					commandId = 105;
					args = new int[] { 4, 5 };
				}
				else
				{
					baseOnly = true;
				}

				break;

			case HomeTransState.Shop:
				trans = true;
				baseScreen = HomeFactory.HomeScreenType.Shop;

				// Stone keeps screenType none and stateID -1, so only commandId 89 is passed.
				if ((ShopTransDetail)sub_type == ShopTransDetail.Stone)
				{
					commandId = 89;
				}
				else if ((ShopTransDetail)sub_type == ShopTransDetail.BoxExtend)
				{
					screenType = HomeFactory.HomeScreenType.ExtraView;
					stateID = 29;
				}
				else if ((ShopTransDetail)sub_type == ShopTransDetail.Priesstess)
				{
					screenType = HomeFactory.HomeScreenType.Shop;
					stateID = 5;
				}
				else if ((ShopTransDetail)sub_type == ShopTransDetail.Bonds)
				{
					screenType = HomeFactory.HomeScreenType.Shop;
					stateID = 2;
				}
				else
				{
					baseOnly = true;
				}
				break;
		}

		// Without a registered screen event, or with trans false, the fades and transitions are
		// skipped and Finish is called at once.
		if (AbstractManager<HomeInnerScreenManager>.GetInstance().Event != null && trans)
		{
			bool fade = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Normal, new Handler(() => { fade = false; }));
			while (fade) { yield return 0; }

			if (baseScreen != HomeFactory.HomeScreenType.none)
			{
				finish = false;

				AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeBaseTransEvent.Invoke(
					baseScreen,
					0,
					new Handler(() => { finish = true; }),
					true
				);

				while (finish == false) { yield return 0; }
			}

			if (!baseOnly)
			{
				finish = false;

				AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransEvent.Invoke(null,
					screenType,
					stateID,
					commandId,
					args,
					true,
					new Handler(() => { finish = true; })
				);

				while (finish == false) { yield return 0; }
			}

			fade = true;

			AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, new Handler(() => { fade = false; }));

			while (fade) { yield return 0; }
		}

		Finish();
	}

	#endregion
}
