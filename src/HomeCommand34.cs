/*
 * Runs a gacha draw. Exec takes the draw count and stone type either from GatyaManager (when
 * kind[0] is 0, with type 0) or from kind[1] and kind[2], then starts ConfirmSelection as a
 * coroutine. Outside tutorial type 1, ConfirmSelection stops on an expired gacha, asks for
 * confirmation through DrawCofirm, checks stones and unit box room, starts the draw, fades out,
 * moves to the gacha screen or back home, and fades in. Each wait sets a local loop flag that a
 * callback clears, while the coroutine yields once per frame. DrawCofirm must run before the stone
 * check because it fills consume_stone.
 */
using System;
using System.Collections;
using UnityEngine;

public class HomeCommand34 : HomeCommandBase
{
	private enum Transition
	{
		Gacha,
		Shop,
		SaleOrExtend
	}

	private HomeCommand34.Transition trans;

	private int confirm_type;

	private int lottery_count;

	private int use_stone_type;

	/// <summary>
	/// Stone cost of the pending draw. DrawCofirm writes it and ConfirmSelection reads it for
	/// CanPaymentStone, so it is stale or zero until DrawCofirm has run.
	/// </summary>
	private int consume_stone;

	private readonly string ConfirmText = "緋石を{0}個\n消費しますが、よろしいですか\n\n所持情報\n有償：{1}個\n無償：{2}個";

	private readonly string RetryText = "もう一度行いますか？";

	public override int ID
	{
		get
		{
			return 33;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		this.confirm_type = kind[0];
		if (this.confirm_type == 0)
		{
			CoroutineObject.StartCoroutine(this.ConfirmSelection(model, AbstractManager<GatyaManager>.GetInstance().GetGatyaCount(), 0, Finish));
		}
		else
		{
			// A nonzero kind[0] needs at least three entries in kind.
			this.lottery_count = kind[1];
			this.use_stone_type = kind[2];
			CoroutineObject.StartCoroutine(this.ConfirmSelection(model, this.lottery_count, this.use_stone_type, Finish));
		}
	}

	private IEnumerator ConfirmSelection(HomeInnerModel model, int count, int type, Handler Finish)
	{
		bool result = false;
		// Stays true on paths that pass Finish to no callback, so the tail calls it; it is cleared
		// wherever Finish is handed on.
		bool FinishFlg = true;
		GachaMasters master = AbstractManager<GatyaManager>.GetInstance().GetDrawGachaMaster();
		// Tutorial type 1 skips the expiry, confirmation, stone and box checks and starts the draw
		// at once.
		if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType != 1)
		{
			if (this.CloseGachaCheck(master))
			{
				bool loop = true;
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("gatya_expiration", 0, delegate(int x)
				{
					loop = false;
				}, new object[0]);
				while (loop)
				{
					yield return 0;
				}
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}
			else
			{
				bool loop = true;
				model.StartCoroutine(this.DrawCofirm(type, count, delegate(bool x)
				{
					result = x;
					loop = false;
				}));
				while (loop)
				{
					yield return 0;
				}
				if (result)
				{
					loop = true;
					bool suffice = false;
					AbstractManager<ConditionsManager>.GetInstance().CanPaymentStone(type == 0, this.consume_stone, delegate(bool x)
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
						loop = true;
						bool isOver = false;
						// If count new units would exceed the box limit, isOver is true, FinishFlg
						// stays true and the tail calls Finish.
						AbstractManager<ConditionsManager>.GetInstance().IsPermissionLimitOverUnitBox("gatya_unit_box_max", 0, count, delegate(bool x)
						{
							isOver = x;
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
						if (!isOver)
						{
							if (this.commandEvent.GatyaResultButtonShow != null)
							{
								this.commandEvent.GatyaResultButtonShow(false);
							}
							// Finish is passed to StartFadeIn below, so the tail must not call it
							// again.
							FinishFlg = false;
							bool success = false;
							loop = true;
							AbstractManager<GatyaManager>.GetInstance().GatyaStart(count, type, delegate
							{
								success = true;
								loop = false;
							}, delegate
							{
								success = false;
								loop = false;
							});
							while (loop)
							{
								yield return 0;
							}
							loop = true;
							AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Normal, delegate
							{
								loop = false;
							});
							while (loop)
							{
								yield return 0;
							}
							loop = true;
							// The screen is already black here; success opens the gacha screen in
							// state 3, and failure returns to the Home base screen.
							if (success)
							{
								this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Gatya, 3, -1, null, false, delegate
								{
									loop = false;
								});
							}
							else
							{
								this.commandEvent.HomeBaseTransEvent(HomeFactory.HomeScreenType.Home, 0, delegate
								{
									loop = false;
								}, false);
							}
							while (loop)
							{
								yield return 0;
							}
							loop = true;
							AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, Finish);
						}
					}
					else
					{
						// The tail skips Finish here because Finish was already handed to
						// CanPaymentStone.
						FinishFlg = false;
					}
				}
			}
		}
		else
		{
			// Finish runs from the success callback, or directly from the failure callback.
			FinishFlg = false;
			AbstractManager<GatyaManager>.GetInstance().GatyaStart(count, type, delegate
			{
				this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Gatya, 3, -1, null, false, Finish);
			}, delegate
			{
				Finish();
			});
		}
		if (FinishFlg)
		{
			Finish();
		}
		yield break;
	}

	/// <summary>
	/// True when the close time is at or before the server time, so a gacha whose close time equals
	/// the current server time counts as closed.
	/// </summary>
	private bool CloseGachaCheck(GachaMasters gacha_master)
	{
		DateTime serverTimeToDateTime = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
		return gacha_master.CloseDatetime <= serverTimeToDateTime;
	}

	private IEnumerator DrawCofirm(int type, int count, HandlerBoolean Result)
	{
		string mes = string.Empty;
		this.consume_stone = 0;
		int toll = AbstractManager<PlayerInfoManager>.GetInstance().MyStone_Toll;
		int free = AbstractManager<PlayerInfoManager>.GetInstance().MyStone_Free;
		// Stone type 0 prices by count: 1 uses GetDrawSpendValue(false) and any other count uses
		// GetDrawSpendValue(true). Any other type costs a fixed 10.
		if (type == 0)
		{
			if (count == 1)
			{
				mes = "gatya_once";
				this.consume_stone = AbstractManager<GatyaManager>.GetInstance().GetDrawSpendValue(false);
			}
			else
			{
				mes = "gatya_ten_times";
				this.consume_stone = AbstractManager<GatyaManager>.GetInstance().GetDrawSpendValue(true);
			}
		}
		else
		{
			mes = "gatya_once_limited";
			this.consume_stone = 10;
		}
		int result = 0;
		bool loop = true;
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage(mes, 0, delegate(int x)
		{
			loop = false;
			result = x;
		}, new object[]
		{
			this.consume_stone,
			toll,
			free
		});
		while (loop)
		{
			yield return 0;
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		// Only a button result of 1 counts as confirmation; any other value reports false.
		Result(result == 1);
		yield break;
	}
}
