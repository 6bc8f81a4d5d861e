/*
 * Plays the evolution effect for the unit shown in UnitViewManager. It loads card objects for the
 * current and evolved graphics, copies their sprites into the effect, and then destroys the cards.
 * It wires the effect's sound triggers to PlaySound and its end trigger to EffectFinishEvent, and
 * fills stars, names and the element icon. After a fade-in it starts the animators, waits for the
 * end trigger and then for a held mouse button. It fades out, removes the effect, applies the box
 * result, closes the popup, fades back in and calls Finish. EffectEndflg is the only state shared
 * between the coroutine and the event handler.
 */
using System;
using System.Collections;
using UnityEngine;

public class HomeCommand38 : HomeCommandBase
{
	private bool EffectEndflg;

	public override int ID
	{
		get
		{
			return 37;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(this.EvolutionConnect(Finish));
	}

	private IEnumerator EvolutionConnect(Handler Finish)
	{
		// The field survives between runs of this command, so it must be reset before the end
		// trigger is hooked.
		this.EffectEndflg = false;
		bool loop = true;
		bool loop2 = true;
		BoxMonsterStatusInfo Monsterinfo = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();
		df_MonsterStatus EvolMonsterStatus = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(Monsterinfo.MonsterStatus.baseStatus.EvolutionUnitMasterID);
		int StandAfterGraphicID = EvolMonsterStatus.GraphicID;
		int StandBeforeGraphicID = Monsterinfo.MonsterStatus.MonsterGraphicID;
		GameObject standAfter = null;
		GameObject standBefore = null;
		// The cards load one after another, each with its own flag. Both the success and failure
		// callbacks end the wait.
		AbstractManager<MonsterFactory>.GetInstance().CreateCard(StandAfterGraphicID, delegate(GameObject o)
		{
			standAfter = o;
			loop = false;
		}, delegate
		{
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		AbstractManager<MonsterFactory>.GetInstance().CreateCard(StandBeforeGraphicID, delegate(GameObject o)
		{
			standBefore = o;
			loop2 = false;
		}, delegate
		{
			loop2 = false;
		});
		while (loop2)
		{
			yield return 0;
		}
		tk2dSprite AfterMonsterSprite = standAfter.GetComponent<tk2dSprite>();
		tk2dSprite BeforeMonsterSprite = standBefore.GetComponent<tk2dSprite>();
		GameObject effectObject = AbstractManager<HomeEffectFactory>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.EvolutionEffect);
		HomeEvolutionEffectModel e_Model = effectObject.GetComponent<HomeEvolutionEffectModel>();
		SoundTriggerPack s_Pack = effectObject.GetComponent<SoundTriggerPack>();
		int i = 0;
		while (i < s_Pack.Triggers.Length)
		{
			s_Pack.Triggers[i].PlaySoundDirectEvent += new HandlerINT(this.PlaySound);
			i++;
		}
		// Only the sprite collection and id are copied, so the card objects can be destroyed right
		// after.
		e_Model.EvolutionAfterSprite.SetSprite(AfterMonsterSprite.Collection, AfterMonsterSprite.spriteId);
		e_Model.EvolutionBeforeSprite.SetSprite(BeforeMonsterSprite.Collection, BeforeMonsterSprite.spriteId);
		AfterMonsterSprite = null;
		BeforeMonsterSprite = null;
		UnityEngine.Object.Destroy(standAfter);
		UnityEngine.Object.Destroy(standBefore);
		e_Model.EndTrigger.AnimationFinish += new Handler(this.EffectFinishEvent);
		// StarFlg[j] is true when j is below the rarity. For rarity 4, indices 0 to 3 are true and
		// 4 and 5 are false, so NowStar_1 to NowStar_4 show and NowStar_5 and NowStar_6 hide. A
		// rarity above 6 shows all stars.
		bool[] StarFlg = new bool[6];
		int MonsterRare = Monsterinfo.MonsterStatus.baseStatus.Rare;
		int j = 0;
		while (j < 6)
		{
			if (j < MonsterRare)
			{
				StarFlg[j] = true;
			}
			else
			{
				StarFlg[j] = false;
			}
			j++;
		}
		int nowStar1 = 0;
		while (nowStar1 < e_Model.NowStar_1.Length)
		{
			e_Model.NowStar_1[nowStar1].enabled = StarFlg[0];
			nowStar1++;
		}
		int nowStar2 = 0;
		while (nowStar2 < e_Model.NowStar_2.Length)
		{
			e_Model.NowStar_2[nowStar2].enabled = StarFlg[1];
			nowStar2++;
		}
		int nowStar3 = 0;
		while (nowStar3 < e_Model.NowStar_3.Length)
		{
			e_Model.NowStar_3[nowStar3].enabled = StarFlg[2];
			nowStar3++;
		}
		int nowStar4 = 0;
		while (nowStar4 < e_Model.NowStar_4.Length)
		{
			e_Model.NowStar_4[nowStar4].enabled = StarFlg[3];
			nowStar4++;
		}
		int nowStar5 = 0;
		while (nowStar5 < e_Model.NowStar_5.Length)
		{
			e_Model.NowStar_5[nowStar5].enabled = StarFlg[4];
			nowStar5++;
		}
		int nowStar6 = 0;
		while (nowStar6 < e_Model.NowStar_6.Length)
		{
			e_Model.NowStar_6[nowStar6].enabled = StarFlg[5];
			nowStar6++;
		}
		string nowname = Monsterinfo.MonsterStatus.baseStatus.MonsterName;
		string evolname = EvolMonsterStatus.MonsterName;
		int nowNameIndex = 0;
		while (nowNameIndex < e_Model.NowNames.Length)
		{
			e_Model.NowNames[nowNameIndex].text = nowname;
			nowNameIndex++;
		}
		int evolNameIndex = 0;
		while (evolNameIndex < e_Model.EvolNames.Length)
		{
			e_Model.EvolNames[evolNameIndex].text = evolname;
			evolNameIndex++;
		}
		// The element icon uses the current unit's Attribute, not the evolved one.
		this.SetElement(e_Model.ElementModel, Monsterinfo.MonsterStatus.baseStatus.Attribute);
		// StarFlg is reused for the evolved rarity, after the current stars have been applied.
		int EvolMonsterRare = EvolMonsterStatus.Rare;
		int evolRareIndex = 0;
		while (evolRareIndex < 6)
		{
			if (evolRareIndex < EvolMonsterRare)
			{
				StarFlg[evolRareIndex] = true;
			}
			else
			{
				StarFlg[evolRareIndex] = false;
			}
			evolRareIndex++;
		}
		int evolStar1 = 0;
		while (evolStar1 < e_Model.EvolStar_1.Length)
		{
			e_Model.EvolStar_1[evolStar1].enabled = StarFlg[0];
			evolStar1++;
		}
		int evolStar2 = 0;
		while (evolStar2 < e_Model.EvolStar_2.Length)
		{
			e_Model.EvolStar_2[evolStar2].enabled = StarFlg[1];
			evolStar2++;
		}
		int evolStar3 = 0;
		while (evolStar3 < e_Model.EvolStar_3.Length)
		{
			e_Model.EvolStar_3[evolStar3].enabled = StarFlg[2];
			evolStar3++;
		}
		int evolStar4 = 0;
		while (evolStar4 < e_Model.EvolStar_4.Length)
		{
			e_Model.EvolStar_4[evolStar4].enabled = StarFlg[3];
			evolStar4++;
		}
		int evolStar5 = 0;
		while (evolStar5 < e_Model.EvolStar_5.Length)
		{
			e_Model.EvolStar_5[evolStar5].enabled = StarFlg[4];
			evolStar5++;
		}
		int evolStar6 = 0;
		while (evolStar6 < e_Model.EvolStar_6.Length)
		{
			e_Model.EvolStar_6[evolStar6].enabled = StarFlg[5];
			evolStar6++;
		}
		bool FadeLoop = true;
		FadeLoop = true;
		AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate
		{
			FadeLoop = false;
		});
		while (FadeLoop)
		{
			yield return 0;
		}
		int animatorIndex = 0;
		while (animatorIndex < e_Model.Animators.Length)
		{
			e_Model.Animators[animatorIndex].SetTrigger(e_Model.PlayTriggerName);
			animatorIndex++;
		}
		// Set by EffectFinishEvent when the end trigger raises AnimationFinish.
		while (!this.EffectEndflg)
		{
			yield return 0;
		}
		// After the animation, the effect stays on screen until the left mouse button is held
		// down.
		while (!Input.GetMouseButton(0))
		{
			yield return 0;
		}
		FadeLoop = true;
		AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, delegate
		{
			FadeLoop = false;
		});
		while (FadeLoop)
		{
			yield return 0;
		}
		loop = true;
		// Unsubscribed before the effect object is destroyed.
		e_Model.EndTrigger.AnimationFinish -= new Handler(this.EffectFinishEvent);
		UnityEngine.Object.Destroy(effectObject);
		// Runs while the screen is black, before the popup closes and the fade-in starts.
		AbstractManager<PlayerInfoManager>.GetInstance().ResultBoxMonsterReflection();
		AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(delegate
		{
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		FadeLoop = true;
		AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate
		{
			FadeLoop = false;
		});
		while (FadeLoop)
		{
			yield return 0;
		}
		Finish();
		yield break;
	}

	private void EffectFinishEvent()
	{
		this.EffectEndflg = true;
	}

	private void PlaySound(int sid)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(sid, 0);
	}

	/// <summary>
	/// Does nothing for a null model. Element -1 or 5 hides the icon. Any other value shows it and,
	/// when the sprite has a collection, uses ElementSpriteName[Element], so that value must be a
	/// valid index into that array.
	/// </summary>
	public void SetElement(ElementChengeModel model, int Element)
	{
		if (model != null)
		{
			if (Element == -1 || Element == 5)
			{
				model.Sprite.gameObject.SetActive(false);
			}
			else
			{
				model.Sprite.gameObject.SetActive(true);
				if (model.Sprite.Collection != null)
				{
					model.Sprite.SetSprite(model.ElementSpriteName[Element]);
				}
			}
		}
	}
}
