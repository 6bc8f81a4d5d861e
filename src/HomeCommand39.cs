/*
 * Plays the gacha result reveal as a coroutine that walks the prize list from the manager's saved
 * open index up to the prize count, saving the next index after each prize so an interrupted
 * reveal resumes there. Exec also starts a tap listener on the model; when it sees a press while
 * no effect is playing it sets the skip flag, and the reveal then shows the remaining common
 * results in skip mode. A single pull fades in, shows the result, plays the unit open effect and
 * then opens the unit detail screen. In a multi-pull only new or promoted units get the full
 * effect, and when the manager's skip flag is set the remaining prizes are marked opened without
 * display and one fade runs at the end. Afterwards the listener is stopped, a one-time tutorial
 * dialog may appear, and the result buttons are shown unless it was a single pull.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand39 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 38;
		}
	}

	/// <summary>
	/// The tap listener starts only when neither the local skip flag nor the manager's skip flag is
	/// set, and any earlier listener is stopped first, so only one handle is ever held. The
	/// reveal's finish callback resets skip before calling Finish, so the next run starts
	/// unskipped.
	/// </summary>
	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		if (!this.skip && !AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg)
		{
			if (this.CheckCoroutine != null)
			{
				model.StopCoroutine(this.CheckCoroutine);
			}
			// The callback clears the handle when the listener ends on its own, so the reveal's
			// cleanup does not try to stop a coroutine that has already finished.
			this.CheckCoroutine = model.StartCoroutine(this.InputCheckCoroutine(delegate
			{
				this.CheckCoroutine = null;
			}));
		}
		this.CoroutineObject.StartCoroutine(this.GatyaResultCoroutine(model, delegate
		{
			this.skip = false;
			Finish();
		}));
	}

	private IEnumerator GatyaResultCoroutine(HomeInnerModel model, Handler Finish)
	{
		bool loop = true;
		bool lastFade = false;
		bool showButton = true;
		int count = AbstractManager<GatyaManager>.GetInstance().GetGatyaCount();
		int start = AbstractManager<GatyaManager>.GetInstance().GatyaResultOpenIndex;
		this.PlayEffect = false;
		// The intro runs only for a fresh ten-pull: exactly 10 results, no manager skip, and
		// nothing opened yet. For example, if an earlier run stopped after three prizes, the open
		// index is 3 and the intro is not replayed.
		if (count == 10 && !AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg && AbstractManager<GatyaManager>.GetInstance().GatyaResultOpenIndex == 0)
		{
			bool fade = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate
			{
				fade = false;
				this.PlayEffect = false;
			});
			while (fade)
			{
				yield return 0;
			}
			this.commandEvent.GatyaResultShowEvent(delegate
			{
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
		}
		// After each prize is shown the saved open index is set to index + 1. With count 10 and
		// start 0, the saved index is 5 once prize 4 is done.
		int index = start;
		while (index < count)
		{
			PrizeMonsterStatus pms = AbstractManager<GatyaManager>.GetInstance().GetPrizeMonsterStatus(index);
			// This case is tested before the skip flag, so a single pull is shown in full even
			// when the manager's skip flag is set; it also turns off the result buttons at the
			// end.
			if (count == 1)
			{
				showButton = false;
				loop = true;
				AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
				loop = true;
				this.commandEvent.GatyaResultEvent(index, false, true, delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
				// The open index is saved once the result event completes, before the open effect
				// and the detail screen run.
				AbstractManager<GatyaManager>.GetInstance().SetGatyaResultOpenIndex(index + 1);
				loop = true;
				model.StartCoroutine(this.UnitOpenCoroutine(index, pms, delegate
				{
					loop = false;
				}));
				while (loop)
				{
					yield return 0;
				}
				loop = true;
				this.OpenUnitDetail(index, delegate
				{
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
			}
			else if (!AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg)
			{
				this.PlayEffect = false;
				// PlayEffect stays true until the next prize or the final fade resets it, so the
				// tap listener ignores presses for the whole new or promoted effect.
				if (pms.isNew || pms.Promotion)
				{
					this.PlayEffect = true;
					loop = true;
					this.commandEvent.GatyaResultEvent(index, false, true, delegate
					{
						loop = false;
					});
					while (loop)
					{
						yield return 0;
					}
					AbstractManager<GatyaManager>.GetInstance().SetGatyaResultOpenIndex(index + 1);
					loop = true;
					model.StartCoroutine(this.UnitOpenCoroutine(index, pms, delegate
					{
						loop = false;
					}));
					while (loop)
					{
						yield return 0;
					}
				}
				else
				{
					loop = true;
					// Common results pass the current skip value, so once the listener has fired,
					// every later common result in the loop is shown in skip mode.
					this.commandEvent.GatyaResultEvent(index, this.skip, false, delegate
					{
						loop = false;
					});
					while (loop)
					{
						yield return 0;
					}
					AbstractManager<GatyaManager>.GetInstance().SetGatyaResultOpenIndex(index + 1);
				}
			}
			else
			{
				// Skipped prizes are only marked as opened; lastFade makes a single fade run after
				// the loop rather than one per prize.
				lastFade = true;
				AbstractManager<GatyaManager>.GetInstance().SetGatyaResultOpenIndex(index + 1);
			}
			index++;
		}
		if (lastFade)
		{
			bool fade = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate
			{
				fade = false;
				this.PlayEffect = false;
			});
			while (fade)
			{
				yield return 0;
			}
		}
		// The listener is stopped and its handle cleared once the reveal is done.
		if (this.CheckCoroutine != null)
		{
			model.StopCoroutine(this.CheckCoroutine);
			this.CheckCoroutine = null;
		}
		if (showButton)
		{
			// The tutorial dialog is limited to tutorial type 1 and appears once, because
			// ShowDialog_TutorialGacha is set before the window opens. The buttons stay hidden
			// until the OK press closes the window.
			if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType == 1 && !AbstractManager<TutorialManager>.GetInstance().ShowDialog_TutorialGacha)
			{
				this.commandEvent.GatyaResultButtonShow(false);
				loop = true;
				AbstractManager<TutorialManager>.GetInstance().ShowDialog_TutorialGacha = true;
				string text = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("tutorial_gacha", 1).Text;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(1, text, SimpleWindowManager.ButtonType.OK_Only, delegate(int x)
				{
					loop = false;
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				});
				while (loop)
				{
					yield return 0;
				}
			}
			this.commandEvent.GatyaResultButtonShow(true);
		}
		Finish();
		yield break;
	}

	/// <summary>
	/// Polls every frame for a new primary press and ignores it while PlayEffect is true. The first
	/// accepted press sets skip and runs the callback. If the reveal finishes first, it stops this
	/// coroutine.
	/// </summary>
	private IEnumerator InputCheckCoroutine(Handler Finish)
	{
		for (;;)
		{
			if (Input.GetMouseButtonDown(0) && !this.PlayEffect)
			{
				break;
			}
			yield return 0;
		}
		this.skip = true;
		Finish();
		yield break;
	}

	/// <summary>
	/// Builds the unit open effect, sets its z to the effect model's Depth, and routes its sound
	/// triggers to PlaySound and its end trigger to UnitOpenEnd. It then waits for the card graphic
	/// to load, fills in the name, element, rarity, stars and fish sprites, and starts the
	/// animations. It waits until the end trigger has fired and a new press arrives, then unhooks
	/// the handlers, calls Finish, and destroys the effect object.
	/// </summary>
	private IEnumerator UnitOpenCoroutine(int index, PrizeMonsterStatus _pms, Handler Finish)
	{
		bool loop = true;
		// TouchStart is reset here, so a value left over from an earlier effect cannot let a tap
		// close this one before its end animation.
		this.TouchStart = false;
		GameObject go = AbstractManager<HomeEffectFactory>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.UnitOpenEffect);
		GatyaUnitOpenEffectModel effectModel = go.GetComponent<GatyaUnitOpenEffectModel>();
		Vector3 pos = go.transform.localPosition;
		pos.z = effectModel.Depth;
		go.transform.localPosition = pos;
		for (int i = 0; i < effectModel.SoundTriggers.Length; i++)
		{
			effectModel.SoundTriggers[i].PlaySoundDirectEvent += this.PlaySound;
		}
		loop = true;
		GameObject CardObj = null;
		// Both the success and the failure callbacks end the wait; on failure CardObj stays null
		// and the card sprite is not set.
		AbstractManager<MonsterFactory>.GetInstance().CreateCard(_pms.Defines.GraphicID, delegate(GameObject x)
		{
			CardObj = x;
			loop = false;
		}, delegate
		{
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		if (CardObj != null)
		{
			tk2dSprite cardSprite = CardObj.GetComponent<tk2dSprite>();
			// Only the card's sprite collection and sprite id are copied to the effect; the loaded
			// card object is destroyed right after.
			effectModel.UnitSprite.SetSprite(cardSprite.Collection, cardSprite.spriteId);
			Object.Destroy(CardObj);
		}
		CardObj = null;
		effectModel.UnitName.text = _pms.Defines.MonsterName;
		int attr = _pms.Defines.Attribute;
		effectModel.ElementModel.Sprite.spriteId = effectModel.ElementModel.Sprite.GetSpriteIdByName(effectModel.ElementModel.ElementSpriteName[attr]);
		int rare = _pms.Defines.Rare;
		for (int i = 0; i < effectModel.RareNames.Length; i++)
		{
			effectModel.RareNames[i].spriteId = effectModel.RareNames[i].GetSpriteIdByName(effectModel.SpriteNames[rare]);
		}
		// Star group k (1-based) is enabled when k - 1 < rare, so exactly rare groups light up,
		// capped at six. For example, rare 4 lights groups 1 to 4 and leaves 5 and 6 off.
		int count_rare = 0;
		for (int i = 0; i < effectModel.Stars_1.Length; i++)
		{
			effectModel.Stars_1[i].enabled = (count_rare < rare);
		}
		count_rare++;
		for (int i = 0; i < effectModel.Stars_2.Length; i++)
		{
			effectModel.Stars_2[i].enabled = (count_rare < rare);
		}
		count_rare++;
		for (int i = 0; i < effectModel.Stars_3.Length; i++)
		{
			effectModel.Stars_3[i].enabled = (count_rare < rare);
		}
		count_rare++;
		for (int i = 0; i < effectModel.Stars_4.Length; i++)
		{
			effectModel.Stars_4[i].enabled = (count_rare < rare);
		}
		count_rare++;
		for (int i = 0; i < effectModel.Stars_5.Length; i++)
		{
			effectModel.Stars_5[i].enabled = (count_rare < rare);
		}
		count_rare++;
		for (int i = 0; i < effectModel.Stars_6.Length; i++)
		{
			effectModel.Stars_6[i].enabled = (count_rare < rare);
		}
		effectModel.OriginAnchor.SetActive(true);
		if (_pms.Promotion)
		{
			// For a promotion, the original fish sprite comes from FishSpriteNames at rare - 2,
			// and the promoted fish comes from the prize's Fish value. For example, rare 5 uses
			// entry 3 for the original.
			effectModel.OriginFishSprite.spriteId = effectModel.OriginFishSprite.GetSpriteIdByName(effectModel.FishSpriteNames[rare - 2]);
			effectModel.PromotionFishSprite.spriteId = effectModel.PromotionFishSprite.GetSpriteIdByName(effectModel.FishSpriteNames[(int)_pms.Fish]);
		}
		else
		{
			effectModel.OriginFishSprite.spriteId = effectModel.OriginFishSprite.GetSpriteIdByName(effectModel.FishSpriteNames[(int)_pms.Fish]);
		}
		effectModel.EndTrigger.AnimationFinish += this.UnitOpenEnd;
		effectModel.LightAnimator.gameObject.SetActiveAllChilds(false);
		// Rare 4 picks light trigger 1, rare 5 or 6 picks 2, and any other rarity picks 0.
		int light_trigger = 0;
		if (rare == 4)
		{
			light_trigger = 1;
		}
		else if (rare == 5 || rare == 6)
		{
			light_trigger = 2;
		}
		else
		{
			light_trigger = 0;
		}
		if (!_pms.Promotion)
		{
			effectModel.OpenAnimator.SetTrigger(effectModel.NormalTriggerName);
			effectModel.LightAnimator.SetTrigger(effectModel.LightTriggerName[light_trigger]);
			for (int i = 0; i < effectModel.Animations.Length; i++)
			{
				effectModel.Animations[i].Play(effectModel.AnimationNames[i]);
			}
		}
		else
		{
			effectModel.OpenAnimator.ResetTrigger(effectModel.NormalTriggerName);
			effectModel.OpenAnimator.SetTrigger(effectModel.PromotionTriggerName);
			// For a promotion, the light trigger and the other animations start only after layer 0
			// of the open animator is playing the clip named PromotionAfterAnimName.
			for (;;)
			{
				AnimatorClipInfo[] clipInfo = effectModel.OpenAnimator.GetCurrentAnimatorClipInfo(0);
				if (clipInfo.Length != 0 && clipInfo[0].clip.name == effectModel.PromotionAfterAnimName)
				{
					break;
				}
				yield return 0;
			}
			effectModel.LightAnimator.SetTrigger(effectModel.LightTriggerName[light_trigger]);
			for (int i = 0; i < effectModel.Animations.Length; i++)
			{
				effectModel.Animations[i].Play(effectModel.AnimationNames[i]);
			}
		}
		// Both conditions must hold in the same frame: UnitOpenEnd must already have set
		// TouchStart, and a new press must occur. Presses made before the end trigger fires are
		// ignored.
		for (;;)
		{
			if (this.TouchStart && Input.GetMouseButtonDown(0))
			{
				break;
			}
			yield return 0;
		}
		// The handlers are removed before the effect is destroyed, so its triggers no longer call
		// into this command.
		effectModel.EndTrigger.AnimationFinish -= this.UnitOpenEnd;
		for (int i = 0; i < effectModel.SoundTriggers.Length; i++)
		{
			effectModel.SoundTriggers[i].PlaySoundDirectEvent -= this.PlaySound;
		}
		Finish();
		Object.Destroy(go);
		yield break;
	}

	/// <summary>
	/// Raised by the effect's end trigger; it allows the tap that closes the open effect.
	/// </summary>
	private void UnitOpenEnd()
	{
		this.TouchStart = true;
	}

	private void PlaySound(int sid)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(sid, 0);
	}

	/// <summary>
	/// Looks the prize up again by idx and passes on its Index, not idx, as the only element of the
	/// array. Finish goes with it, so the reveal waits for the transition to complete.
	/// </summary>
	private void OpenUnitDetail(int idx, Handler Finish)
	{
		PrizeMonsterStatus prizeMonsterStatus = AbstractManager<GatyaManager>.GetInstance().GetPrizeMonsterStatus(idx);
		this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.none, 0, 40, new int[]
		{
			prizeMonsterStatus.Index
		}, true, Finish);
	}

	/// <summary>
	/// Set by the tap listener and read by common result events; the reveal's finish callback
	/// clears it.
	/// </summary>
	private bool skip;

	/// <summary>
	/// Handle of the running tap listener, or null when none is running.
	/// </summary>
	private Coroutine CheckCoroutine;

	/// <summary>
	/// While true, the tap listener ignores presses.
	/// </summary>
	private bool PlayEffect;

	/// <summary>
	/// Set by UnitOpenEnd when the open effect's end trigger fires; the effect can be closed only
	/// after that.
	/// </summary>
	private bool TouchStart;
}
