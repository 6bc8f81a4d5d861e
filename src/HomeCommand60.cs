/*
 * Plays the rod evolution effect, then switches the rod view to the evolved rod. The coroutine
 * builds one icon per material of the target rod and creates the effect object with its sound and
 * end hooks. It places the icons and the before and after rod models on the effect's anchors,
 * fades in and starts the animators. After the effect's end event and a press, it fades out,
 * destroys everything it created, closes the popup, fades back in and calls Finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeCommand60 : HomeCommandBase
{
	/// <summary>
	/// Set only by EffectFinishEvent when the effect's end trigger fires; the coroutine waits on it
	/// after starting the animation.
	/// </summary>
	private bool EffectEndflg;

    public HomeCommand60()
    {

    }

	public override int ID
	{
		get
		{
			return (59);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(EvolutionConnect(Finish));
	}

	private IEnumerator EvolutionConnect(Handler Finish)
	{
		RodBoxInfo NowRodInfo = AbstractManager<RodViewManager>.GetInstance().GetViewRodInfo();
		RodBoxInfo EvolRodInfo = AbstractManager<RodViewManager>.GetInstance().GetEvolRodInfo();
		RodStatus.PowerUpMaterialStatus[] MaterialStatus = EvolRodInfo.BaseStatus.MaterialMasterIDs;
		List<ItemInfoModelBase> MaterialList = new List<ItemInfoModelBase>();

		// Material ids from the evolved rod's status are resolved to item models in order, so icon
		// i later lands on anchor i.
		for (int i = 0; i < MaterialStatus.Length; i++)
		{
			ItemInfoModelBase model = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(7, MaterialStatus[i].MaterialID);
			MaterialList.Add(model);
		}

		bool loop = true;

		// 素材アイコン保管.
		List<GameObject> MaterialIcons = new List<GameObject>();

		for (int i = 0; i < MaterialList.Count; i++)
		{
			loop = true;

			// アイテムサムネ.
			GameObject Thumbnail = null;

			// アイテムフレーム.
			GameObject Frame = null;

			// アイコンの親.
			GameObject IconObj = new GameObject();

			// Each graphic is created asynchronously. The failure callback also clears loop, so a
			// missing graphic leaves Thumbnail null instead of stalling the coroutine.
			AbstractManager<ItemGraphicFactory>.GetInstance().CreateThumbnail
			(
				MaterialList[i].GraphicID,
				x => { Thumbnail = x; loop = false; },
				() => { loop = false; }
			);

			while (loop) { yield return 0; }

			loop = true;

			AbstractManager<ItemGraphicFactory>.GetInstance().CreateItemFrame(x => { Frame = x; loop = false; });

			while (loop) { yield return 0; }


			// アイテムフレーム.
			ItemFrameModel ItemFrame = null;

			// フレーム格納.
			if (Frame != null)
			{
				Frame.transform.parent = IconObj.transform;
				Frame.transform.localPosition = Vector3.zero;
				Frame.transform.localScale = Vector3.one;
				ItemFrame = Frame.GetComponent<ItemFrameModel>();
			}

			// サムネイル格納.
			if (Thumbnail != null)
			{
				// With a frame, the thumbnail sits in the frame's ThumbAnchor; without one, it
				// goes directly under the icon parent so the icon still shows.
				if (ItemFrame != null)
				{// フレームのItemAncharにサムネイル格納.
					Thumbnail.transform.parent = ItemFrame.ThumbAnchor.transform;
				}
				else
				{
					Thumbnail.transform.parent = IconObj.transform;
				}

				Thumbnail.transform.localPosition = Vector3.zero;
				Thumbnail.transform.localScale = Vector3.one;
			}

			// The icon parent is added even when both parts failed, so the list length stays equal
			// to the material count.
			MaterialIcons.Add(IconObj);
		}

		bool FadeLoop = true;
		bool loop1 = true;
		bool loop2 = true;

		GameObject obj1 = null;
		GameObject obj2 = null;

		GameObject effectObj = AbstractManager<HomeEffectFactory>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.RodEvolutionEffect);

		HomeRodEvolutionEffectModel RodEvolModel = effectObj.GetComponent<HomeRodEvolutionEffectModel>();

		SoundTriggerPack s_Pack = effectObj.GetComponent<SoundTriggerPack>();
		for (int i = 0; i < s_Pack.Triggers.Length; i++)
		{
			// PlaySound forwards each trigger's sound id to the sound manager.
			s_Pack.Triggers[i].PlaySoundDirectEvent += PlaySound;
		}

		if (RodEvolModel != null)
		{
			RodEvolModel.EndTrigger.AnimationFinish += EffectFinishEvent;
		}

		for (int i = 0; i < MaterialIcons.Count; i++)
		{
			if (MaterialIcons[i] != null)
			{
				MaterialIcons[i].transform.parent = RodEvolModel.MaterialAnchor[i].transform;
				// Each icon takes its anchor's layer so it renders on the same layer as that part
				// of the effect.
				MaterialIcons[i].transform.gameObject.ChangeLayer(RodEvolModel.MaterialAnchor[i].layer);
				MaterialIcons[i].transform.localPosition = Vector3.zero;
				MaterialIcons[i].transform.localScale = Vector3.one;
			}
		}

		// ロッドモデルを生成( 進化前 ).
		AbstractManager<RodFactory>.GetInstance().CreateRodModel
		(
			NowRodInfo.BaseStatus.RodMasterID,
			obj =>
			{
				obj1 = obj;
				loop1 = false;
			},
			() => { loop1 = false; }
		);

		while (loop1) { yield return 0; }

		// ロッドモデルを生成（進化後）.
		AbstractManager<RodFactory>.GetInstance().CreateRodModel
		(
			EvolRodInfo.BaseStatus.RodMasterID,
			obj =>
			{
				obj2 = obj;
				loop2 = false;
			},
			() => { loop2 = false; }
		);

		while (loop2) { yield return 0; }

		if (obj1 != null)
		{
			obj1.transform.parent = RodEvolModel.BeforeAnchor.transform;
			obj1.transform.gameObject.ChangeLayer(RodEvolModel.BeforeAnchor.layer);
			obj1.transform.localPosition = Vector3.zero;
			obj1.transform.localScale = Vector3.one;
			obj1.GetComponent<Animator>().SetTrigger("Rod");
		}

		if (obj2 != null)
		{
			obj2.GetComponent<Animator>().SetTrigger("Rod");
			obj2.transform.parent = RodEvolModel.AfterAnchor.transform;
			obj2.transform.gameObject.ChangeLayer(RodEvolModel.BeforeAnchor.layer);
			obj2.transform.localPosition = Vector3.zero;
			obj2.transform.localScale = Vector3.one;
		}

		FadeLoop = true;

		AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, () =>
		{
			FadeLoop = false;
		});

		while (FadeLoop) { yield return 0; }

		if (RodEvolModel != null)
		{
			for (int i = 0; i < RodEvolModel.Animators.Length; i++)
			{
				RodEvolModel.Animators[i].SetTrigger(RodEvolModel.PlayTriggerName);
			}

			for (int i = 0; i < RodEvolModel.EvolutionRodAnima.Length; i++)
			{
				// The pattern trigger is picked by material count; for example, three materials
				// use PatternTriggerName[2].
				RodEvolModel.EvolutionRodAnima[i].SetTrigger(RodEvolModel.PatternTriggerName[MaterialIcons.Count - 1]);
			}
		}

		while (EffectEndflg == false) { yield return 0; }

		// After the effect ends, the result stays on screen until the primary mouse button is
		// down.
		while (true)
		{
			if (Input.GetMouseButton(0))
			{
				break;
			}
			yield return 0;
		}

		FadeLoop = true;

		// 画面を黒くする.
		AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, () =>
		{
			FadeLoop = false;
		});

		while (FadeLoop) { yield return 0; }

		// Everything created here is destroyed behind the black screen, before the popup closes
		// and the fade-in reveals the view again.
		if (obj1 != null)
		{
			UnityEngine.Object.Destroy((obj1));
		}

		if (obj2 != null)
		{
			UnityEngine.Object.Destroy((obj2));
		}

		if (effectObj != null)
		{
			RodEvolModel = null;
			UnityEngine.Object.Destroy((effectObj));
		}

		for (int i = 0; i < MaterialIcons.Count; i++)
		{
			if (MaterialIcons[i] != null)
			{
				UnityEngine.Object.Destroy((MaterialIcons[i]));
			}
		}

		// The evolved rod becomes the viewed rod, so later rod commands act on it.
		AbstractManager<RodViewManager>.GetInstance().SetViewRodInfo(AbstractManager<RodViewManager>.GetInstance().GetEvolRodInfo());

		loop1 = true;

		// ポップアップ閉じる.
		AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(() =>
		{
			loop1 = false;
		});

		while (loop1) { yield return 0; }

		FadeLoop = true;

		AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, () =>
		{
			FadeLoop = false;
		});

		while (FadeLoop) { yield return 0; }

		Finish();
	}

	private void EffectFinishEvent()
	{
		EffectEndflg = true;
	}

	private void PlaySound(int sid)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(sid, 0);
	}
}
