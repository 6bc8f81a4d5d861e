/*
 * Runs the gacha draw presentation. ExecCoroutine does one of two things: when the manager reports
 * an error it returns to the gacha base screen, and otherwise it hooks the animation-end and sound
 * events and starts MainCoroutine. MainCoroutine runs the promotion and cut-in lottery, spawns the
 * fish, particles and player model, and plays the cut-in if one was chosen. It then waits for the
 * three-step touch gesture, plays either the full or the skip animation, and fades into the result
 * screen. Each step reports back through a Handler callback that clears a local loop flag. The
 * shared EffectEndFlg is cleared before each wait, and EffectEnd sets it when a hooked animation
 * finishes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HomeCommand05 : HomeCommandBase
{
	//昇進確率
	const int PromotionProbability = 30;
	//昇進からの決定演出確率
	const int ConfirmProbability = 50;

	/// <summary>
	/// Spawned player model and its info component. Both are set in CreateModelCoroutine and
	/// released in Clear. RodAnima may be null, so every trigger sent to it is null-checked.
	/// </summary>
	GameObject YorihimeObj;
	YORIHIMEInfoModel YorihimeInfo;
	/// <summary>
	/// Fish and particle objects spawned per prize; Clear destroys every entry and empties both
	/// lists.
	/// </summary>
	List<GameObject> FishModels;
	List<GameObject> ParticleModels;
	/// <summary>
	/// Skip on/off indicators taken from the model in ExecCoroutine. SetSkipButton needs them set,
	/// and Clear sets them back to null.
	/// </summary>
	GameObject SkipOnObj;
	GameObject SkipOffObj;

	/// <summary>
	/// ガチャ演出の種類
	/// </summary>
	enum TriggerType
	{
		Simple_3 = 0,
		Simple_4 = 1,
		Simple_5 = 2,
		Trans_3_4 = 3,
		Trans_4_5 = 4,
		Trans_3_4_5 = 5,
	}
	/// <summary>
	/// プレイヤーアニメーション
	/// </summary>
	enum YorihimeAction
	{
		/// <summary>
		/// Values are used as indexes into YorihimeActionTriggerNames, so their order must match
		/// that array.
		/// </summary>
		Start = 0,
		GatyaSkip = 1,
		Gatya01 = 2,
		Gatya02 = 3,
	}
	/// <summary>
	/// ガチャの決定演出表示
	/// </summary>
	enum Confirm
	{
		/// <summary>
		/// Chosen in LotteryGatyaEffect. It decides whether PlayConfirmEffectCoroutine runs, which
		/// stars and words it shows, the rare trigger, and the fish colour of promoted ☆5 and ☆6
		/// prizes.
		/// </summary>
		None = 0,		//なし
		Confirm4_Over,	//特別演出(4昇進 以上)
		Confirm5,		//✯5
		Confirm5_Over,	//✯✯✯✯★(5昇進以上)
		Confirm6,		//✯✯✯✯✯✯(6)
	}

	public override int ID
	{
		get { return (int)HomeInnerManager.HomeTabCommand.GatyaExec; }
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		// Starts on CoroutineObject; the main presentation later runs on the model's own
		// MonoBehaviour.
		CoroutineObject.StartCoroutine(ExecCoroutine(model, kind, type, StateID, CallButton, Finish));
	}

	IEnumerator ExecCoroutine(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		// Both are instance fields, so values left by an earlier run are reset here before
		// anything reads them.
		EffectEndFlg = false;
		confirmEffect = Confirm.None;

		// On a gacha error the screen moves to the gacha base state, the coroutine waits for that
		// move, and the command ends without any presentation.
		if(AbstractManager<GatyaManager>.GetInstance().GachaError){
			if(commandEvent.HomeInnerTransEvent != null){
				bool loop = true;
				commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Gatya, (int)HomeCommandFactory.HomeStateId.GATYA_BASE, -1, null, true, new Handler(() => { loop = false;}));
				while(loop){
					yield return 0;
				}
			}
			Clear ();
			Finish();
		}else{
			GatyaSpecialCommandModel GM = model.gameObject.GetComponent<GatyaSpecialCommandModel>();

			EffectTrigger trigger = GM.TriggerObj.gameObject.GetComponent<EffectTrigger>();
			// This trigger sets EffectEndFlg when the main gacha animation ends; MainCoroutine
			// waits on it after setting the slide trigger.
			trigger.AnimationFinish += new Handler(EffectEnd);

			for(int i = 0; i < GM.SoundTriggers.Length; i++){
				GM.SoundTriggers[i].PlaySoundDirectEvent += new HandlerINT(PlaySound);
			}

			AbstractManager<GatyaManager>.GetInstance().SetGatyaResultOpenIndex(0);

			SkipOnObj = GM.SkipOn;
			SkipOffObj = GM.SkipOff;
			// Each press flips the manager's GatyaSkipFlg. The flag is read only after the touch
			// gesture, so its state at that moment picks the full or the skip animation.
			GM.SkipButton.ButtonDownEvent += PushSkipButton;

			model.StartCoroutine (MainCoroutine (GM, Finish));
		}
	}

	void EffectEnd()
	{
		EffectEndFlg = true;
	}

	IEnumerator MainCoroutine(GatyaSpecialCommandModel GM, Handler Finish)
	{
		bool loop;

		// Must run before CreateModelCoroutine, because fish colour and rare triggers read
		// confirmEffect and Promotion. gatyaCount is set from the current prizes in here, and
		// CreateModelCoroutine sets it again afterwards.
		LotteryGatyaEffect ();

		loop = true;
		// Each sub-coroutine is awaited by polling a loop flag that its callback clears, checking
		// once per frame.
		GM.StartCoroutine (CreateModelCoroutine (GM, () => {loop = false;}));
		while(loop){
			yield return 0;
		}

		// The cut-in plays only when the lottery chose one; with Confirm.None the run goes
		// straight to the touch gesture.
		if(confirmEffect != Confirm.None){
			loop = true;
			GM.StartCoroutine (PlayConfirmEffectCoroutine(() => {loop = false;}));
			while(loop){
				yield return 0;
			}
		}

		loop = true;
		GM.StartCoroutine (ConnectWaitCoroutine (GM, () => { loop = false;}));
		while(loop){
			yield return 0;
		}

		// Cleared so that a flag left set by the cut-in or by the touch effect does not end the
		// wait below at once.
		EffectEndFlg = false;

		if(AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg == false){
			//演出
			//ガチャ演出位置設定
			Vector3 pos = GM.YorihimeAnchor.transform.localPosition;
			// Only the Y of the player anchor changes, to the configured value, before the
			// animation starts.
			pos.y = GM.YorihimeAnchor_Y;
			GM.YorihimeAnchor.transform.localPosition = pos;

			// One prize uses overflow trigger 0 and the Gatya01 action; any other count, including
			// 0, uses trigger 1 and Gatya02.
			if(gatyaCount == 1){
				//回数1
				GM.GatyaEffectAnimatior.SetTrigger(GM.GatyaOverflowTriggerNames[0]);
				YorihimeInfo.YorihimeAnima.SetTrigger(GM.YorihimeActionTriggerNames[(int)YorihimeAction.Gatya01]);
				if(YorihimeInfo.RodAnima != null)YorihimeInfo.RodAnima.SetTrigger(GM.YorihimeActionTriggerNames[(int)YorihimeAction.Gatya01]);
			}else{
				//回数2
				GM.GatyaEffectAnimatior.SetTrigger(GM.GatyaOverflowTriggerNames[1]);
				YorihimeInfo.YorihimeAnima.SetTrigger(GM.YorihimeActionTriggerNames[(int)YorihimeAction.Gatya02]);
				if(YorihimeInfo.RodAnima != null)YorihimeInfo.RodAnima.SetTrigger(GM.YorihimeActionTriggerNames[(int)YorihimeAction.Gatya02]);
			}
			GM.GatyaEffectAnimatior.SetTrigger(GM.GatyaSlideTriggerName);

			while(EffectEndFlg == false){
				yield return 0;
			}
		}else{
			//スキップ
			//レアトリガーの解除を処理
			for(int i = 0; i < GM.GatyaRareTriggerNames.Length; i++){
				// The rare triggers set in CreateModelCoroutine are reset so the skip path plays
				// no rare effect.
				GM.GatyaEffectAnimatior.ResetTrigger(GM.GatyaRareTriggerNames[i]);
			}
			GM.GatyaEffectAnimatior.SetTrigger(GM.GatyaSlideTriggerName);
			YorihimeInfo.YorihimeAnima.SetTrigger(GM.YorihimeActionTriggerNames[(int)YorihimeAction.GatyaSkip]);
			if(YorihimeInfo.RodAnima != null)YorihimeInfo.RodAnima.SetTrigger(GM.YorihimeActionTriggerNames[(int)YorihimeAction.GatyaSkip]);

			AnimatorClipInfo[] clipInfo;
			// Polls until layer 0 of the effect animator is playing the clip named
			// SkipAnimationName; an empty clip list keeps it waiting.
			while(true){
				clipInfo = GM.GatyaEffectAnimatior.GetCurrentAnimatorClipInfo (0);
				if(clipInfo.Length > 0 && clipInfo[0].clip.name == GM.SkipAnimationName){
					break;
				}
				yield return 0;
			}
		}

		// Both branches fade to black, then move to state 1 of the gacha screen and wait for that
		// move. Only the multi-prize branch checks HomeInnerTransEvent for null first.
		if(gatyaCount != 1){
			bool fade = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeOut (Color.black, FadeManager.FadeSpeed.Fast, () => {fade = false;});
			while(fade){
				yield return 0;
			}

			//結果の遷移
			if(commandEvent.HomeInnerTransEvent != null){
				loop = true;
				commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Gatya, 1, -1, null, true, new Handler(() => { loop = false;}));
				while(loop){
					yield return 0;
				}
			}
		}else{
			bool fade = true;
			AbstractManager<FadeManager>.GetInstance().StartFadeOut (Color.black, FadeManager.FadeSpeed.Fast, () => {fade = false;});
			while(fade){
				yield return 0;
			}

			loop = true;
			commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Gatya, 1, -1, null, true, new Handler(() => { loop = false;}));
			while(loop){
				yield return 0;
			}
		}

		// Spawned objects are destroyed before Finish hands control back.
		Clear();
		Finish();
		yield break;
	}

	IEnumerator CreateModelCoroutine(GatyaSpecialCommandModel model, Handler Finish)
	{
		bool loop1 = true;
		bool loop2 = true;

		//魚モデルの生成
		FishModels = new List<GameObject> ();
		ParticleModels = new List<GameObject> ();

		//扉スプライト
		int spriteId = 0;
		// Door sprite by gacha type: Normal uses name index 1, Story and Tutorial index 0, and
		// Special index 3. Any other type leaves the sprite id at 0, because spriteId is declared
		// outside the loop and set only in those cases.
		for(int i = 0; i < model.DoorSprites.Length; i++){
			switch(AbstractManager<GatyaManager>.GetInstance ().GetGatyaType){
			case GatyaManager.GatyaType.Normal:
				spriteId = model.DoorSprites[i].GetSpriteIdByName (model.DoorSpriteNames [1]);
				break;
			case GatyaManager.GatyaType.Story:
			case GatyaManager.GatyaType.Tutorial:
				spriteId = model.DoorSprites[i].GetSpriteIdByName (model.DoorSpriteNames [0]);
				break;
			case GatyaManager.GatyaType.Special:
				spriteId = model.DoorSprites[i].GetSpriteIdByName (model.DoorSpriteNames [3]);
				break;
			}

			model.DoorSprites[i].spriteId = spriteId;
		}

		//魚のモデルの生成
		List<PrizeMonsterStatus> prizes = AbstractManager<GatyaManager>.GetInstance ().GetRarityMosters (0);
		gatyaCount = prizes.Count;

		int maxRare = 0;
		// Fish tier per prize is Bronze for ☆1-2, Silver for ☆3, Gold for ☆4 and Rainbow for ☆5-6.
		// A promoted prize shows a lower tier: a ☆4 shows Silver, and a ☆5-6 shows Gold. The
		// exception is a promoted ☆5-6 without Confirm4_Over, which shows Silver when
		// Random.Range(0, 100) is below 25 (25 in 100). Rarities outside 1-6 keep their Fish
		// value.
		for(int i = 0; i < prizes.Count; i++){
			switch(prizes[i].Defines.Rare){
			case 1:	//☆×1
			case 2:	//☆×2
				prizes[i].Fish = FishModelFactory.FishModelType.Bronze;
				break;
			case 3:	//☆×3
				prizes[i].Fish = FishModelFactory.FishModelType.Silver;
				break;
			case 4:	//☆×4
				if(prizes[i].Promotion == true){
					prizes[i].Fish = FishModelFactory.FishModelType.Silver;
				}else{
					prizes[i].Fish = FishModelFactory.FishModelType.Gold;
				}
				break;
			case 5:	//☆×5
			case 6:	//☆×6
				if(prizes[i].Promotion == true){
					if(confirmEffect == Confirm.Confirm4_Over){
						prizes[i].Fish = FishModelFactory.FishModelType.Gold;
					}else{
						int rnd = UnityEngine.Random.Range(0, 100);
						if(rnd < 25){
							prizes[i].Fish = FishModelFactory.FishModelType.Silver;
						}else{
							prizes[i].Fish = FishModelFactory.FishModelType.Gold;
						}
					}
				}else{
					prizes[i].Fish = FishModelFactory.FishModelType.Rainbow;
				}
				break;
			}

			// Writes the chosen fish type back to the manager's prize record.
			AbstractManager<GatyaManager>.GetInstance ().SetPrizeMonsterStatus (prizes[i]);

			// The highest rarity found here is passed to SetGatyaEffectTrgger after the loop to
			// pick the rare trigger.
			if(prizes[i].Defines.Rare > maxRare){
				maxRare = prizes[i].Defines.Rare;
			}

			loop1 = true;
			loop2 = true;
			GameObject fish = null;
			GameObject particle = null;

			// Each object arrives through a factory callback, and a null result is skipped, so
			// FishModels can hold fewer entries than there are prizes. FishAnchor needs at least
			// as many entries as there are prizes.
			AbstractManager<FishModelFactory>.GetInstance ().CreateFishModel (prizes [i].Fish, (x) => { fish = x; loop1 = false;});
			while(loop1){
				yield return 0;
			}
			if(fish != null){
				fish.transform.parent = model.FishAnchor[i].transform;
				fish.transform.localPosition = Vector3.zero;
				fish.transform.localScale = Vector3.one;

				fish.ChangeLayer (model.FishAnchor[i].layer);
				FishModels.Add(fish);
			}

			AbstractManager<FishModelFactory>.GetInstance ().CreateFishParticle (prizes [i].Fish, (x) => { particle = x; loop2 = false;});
			while(loop2){
				yield return 0;
			}
			if(particle != null){
				// Particles go under the anchor's parent rather than the anchor itself, but take
				// the anchor's layer.
				particle.transform.parent = model.FishAnchor[i].transform.parent;
				particle.transform.localPosition = Vector3.zero;
				particle.transform.localScale = Vector3.one;

				particle.ChangeLayer (model.FishAnchor[i].layer);
				ParticleModels.Add (particle);
			}
		}

		//レア表示設定
		SetGatyaEffectTrgger(maxRare, model.GatyaEffectAnimatior, model.GatyaRareTriggerNames);

		//プレイヤーの生成
		loop1 = true;
		// The callback parents the player under YorihimeAnchor and resets its local transform. The
		// Start trigger below reads YorihimeInfo, so it must wait for this callback.
		AbstractManager<PlayerModelFactory>.GetInstance ().CreatePlayerModel (PlayerModelFactory.PlayerModelType.YORIHIME, (x) => {
			YorihimeObj = x;
			YorihimeInfo = YorihimeObj.GetComponent<YORIHIMEInfoModel>();

			YorihimeObj.transform.parent = model.YorihimeAnchor.transform;
			YorihimeObj.transform.localPosition = Vector3.zero;
			YorihimeObj.transform.localScale = Vector3.one;
			YorihimeObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
			loop1 = false;
		});
		while(loop1){
			yield return 0;
		}

		YorihimeInfo.YorihimeAnima.SetTrigger(model.YorihimeActionTriggerNames[(int)YorihimeAction.Start]);
		if(YorihimeInfo.RodAnima != null)YorihimeInfo.RodAnima.SetTrigger(model.YorihimeActionTriggerNames[(int)YorihimeAction.Start]);

		//演出表示設定
		model.GatyaActionRoot.SetActive(false);
		// The touch prompt root and the skip button stay hidden until ConnectWaitCoroutine shows
		// them.
		model.SkipButton.gameObject.SetActive(false);

		//スキップボタンの表示設定
		SetSkipButton(AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg);

		Finish();
		yield break;
	}

	/// <summary>
	/// Shared completion flag. EffectEnd sets it for any EffectTrigger hooked to it, and each
	/// waiting step clears it before its wait.
	/// </summary>
	bool EffectEndFlg = false;
	/// <summary>
	/// Number of prizes in this draw. A value of 1 selects the single-draw animation and the
	/// one-prize promotion rule.
	/// </summary>
	int gatyaCount;
	IEnumerator ConnectWaitCoroutine(GatyaSpecialCommandModel GM, Handler Finish)
	{
		GM.GatyaActionRoot.SetActive(true);
		GM.SkipButton.gameObject.SetActive(true);

		int i;

		//順番にタッチし続けると次へ進む
		int length = GM.GatyaTouchEffectCollider.Length;
		// The player must hold the pointer and pass over colliders 0, 1 and 2 in order: 1 counts
		// only after 0, and 2 only after 1. Releasing resets all progress and hides the effects
		// and lines. The exit check reads index 2, so at least three colliders are needed.
		bool[] nowHit = new bool[length];
		while(true){
			if(Input.GetMouseButton(0)){
				// Uses mouse button 0 and the mouse position, with a ray cast from the home screen
				// camera.
				Ray ray = AbstractManager<HomeInnerScreenManager>.GetInstance().ScreenCamera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;

				for(i = 0; i < length; i++){
					if(GM.GatyaTouchEffectCollider[i].Raycast(ray, out hit, Mathf.Infinity)){
						//該当タッチ時間の場合
						Animation animation = GM.TouchEffectAnimation[i].GetComponent<Animation>();

						switch(i){
						case 0:
							if(nowHit[i] == false){
								// The first hit hides the touch prompt root; releasing the pointer
								// shows it again.
								GM.GatyaActionRoot.SetActive(false);

								nowHit[i] = true;
								GM.TouchEffectAnimation[i].SetActive(true);
								animation.wrapMode = WrapMode.Once;
								animation.Play(GM.PlayAnimationName);
							}
							break;
						case 1:
							if(nowHit[(i-1)] == true && nowHit[i] == false){
								nowHit[i] = true;
								GM.TouchEffectAnimation[i].SetActive(true);
								animation.wrapMode = WrapMode.Once;
								animation.Play(GM.PlayAnimationName);
								GM.LineObj[0].SetActive(true);
							}
							break;
						case 2:
							if(nowHit[(i-1)] == true && nowHit[i] == false){
								GM.LineObj[1].SetActive(true);

								nowHit[i] = true;
								GM.TouchEffectAnimation[i].SetActive(true);
								animation.wrapMode = WrapMode.Once;
								animation.Play(GM.PlayAnimationName);

								// The last step hooks this effect's end to EffectEnd and clears
								// the flag, so the wait after the loop lasts until this touch
								// effect finishes.
								EffectTrigger trigger = GM.TouchEffectAnimation[i].GetComponent<EffectTrigger>();
								trigger.AnimationFinish += new Handler(EffectEnd);

								EffectEndFlg = false;
							}
							break;
						}
					}
				}
			}else{
				//ワンキャンセルしたら最初から
				for(i = 0; i < length; i++){
					nowHit[i] = false;
					GM.TouchEffectAnimation[i].SetActive(false);
				}
				for(i = 0; i < GM.LineObj.Length; i++){
					GM.LineObj[i].SetActive(false);
				}

				GM.GatyaActionRoot.SetActive(true);
			}

			if(nowHit[0] == true && nowHit[1] == true && nowHit[2] == true)break;

			yield return 0;
		}

		//最後まで到達したなら演出終了を待つ
		if(nowHit[(nowHit.Length-1)] == true){
			while(EffectEndFlg == false){
				yield return 0;
			}
		}

		// The skip button hides here, so the skip flag is fixed for the rest of the run.
		GM.StartEffectRoot.SetActive(false);
		GM.SkipButton.gameObject.SetActive(false);

		Finish();
		yield break;
	}

	Confirm confirmEffect;

	/// <summary>
	/// Decides first whether the draw is eligible. If it is, one prize of the highest rarity drawn
	/// is promoted with 31 chances in 100. Otherwise, with 50 in 100, a cut-in is chosen by that
	/// rarity, and some cut-in outcomes get a second 31-in-100 promotion roll. The results go to
	/// confirmEffect and to the prize's Promotion flag through SetPrizeMonsterStatus.
	/// </summary>
	void LotteryGatyaEffect()
	{
		//ガチャで出た★×4以上の魚の昇進抽選を行う
		bool promotion = false;

		GatyaManager gMgr = AbstractManager<GatyaManager>.GetInstance();
		/// <summary>
		/// ☆×4を取得
		/// </summary>
		List<PrizeMonsterStatus> star4 = gMgr.GetRarityMosters(4);
		/// <summary>
		/// ☆×5を取得
		/// </summary>
		List<PrizeMonsterStatus> star5 = gMgr.GetRarityMosters(5);
		/// <summary>
		/// ☆×6を取得
		/// </summary>
		List<PrizeMonsterStatus> star6 = gMgr.GetRarityMosters(6);
		// Matters only for ☆5 cut-ins: a value of 5 gives Confirm5, and any other value gives
		// Confirm5_Over.
		int MaxRarity = gMgr.MaxRarity;

		//最大レア度を設定する
		int NowMostRarity = 0;
		// Highest rarity present. With no ☆4 or above it is 3, which falls to Confirm.None in the
		// switch below.
		if(star6.Count > 0){
			NowMostRarity = 6;
		}
		else if(star5.Count > 0){
			NowMostRarity = 5;
		}
		else if(star4.Count > 0){
			NowMostRarity = 4;
		}
		else{
			NowMostRarity = 3;
		}

		//昇進抽選をしているかの判定
		bool IsPromotion = false;
		// gatyaCount is taken from this run's prizes here.
		gatyaCount = gMgr.GetRarityMosters(0).Count;
		// One prize is eligible if it is ☆4 or above. For several prizes in a normal gacha, at
		// least two ☆4+ prizes are needed, so a ☆4 with a ☆5 qualifies. A step-up gacha counts ☆4+
		// when AssuranceUnitRarityMastersId is 4 and ☆5+ otherwise, and needs more than
		// HighRarityAssuranceCount of them; a count of 1 needs 2.
		if(gatyaCount == 1){
			//回数1の場合は★×4以上の魚が居たら抽選の権利がある
			IsPromotion = (0 < star4.Count || 0 < star5.Count || 0 < star6.Count);
		}
		else{
			//回数2の場合は下記で抽選するか決める
			if(gMgr.IsStepupGacha == true){
				//ステップアップ
				StepUpGachaMasters stepGachaMaster = gMgr.OldStepGachaMaster;
				if(stepGachaMaster != null){
					if(stepGachaMaster.AssuranceUnitRarityMastersId == 4){
						//Nゲージ
						int isCount = star4.Count + star5.Count + star6.Count;
						IsPromotion = (stepGachaMaster.HighRarityAssuranceCount + 1) <= isCount;
					}
					else{
						//Rゲージ
						int isCount = star5.Count + star6.Count;
						IsPromotion = (stepGachaMaster.HighRarityAssuranceCount + 1) <= isCount;
					}
				}
				else{
					IsPromotion = false;
				}
			}
			else{
				//通常ガチャ
				int isCount = star4.Count + star5.Count + star6.Count;
				IsPromotion = 2 <= isCount;
			}
		}

		if(IsPromotion == true){
			//一定確率で昇進させる
			int rnd = UnityEngine.Random.Range(0, 100);
			if (rnd <= PromotionProbability)
			{
				promotion = true;
			}
			else
			{
				promotion = false;
			}

			// A prize promoted on the first roll gets no cut-in, because confirmEffect keeps the
			// None set in ExecCoroutine.
			if (promotion == false)
			{
				rnd = UnityEngine.Random.Range(0, 100);
				if (rnd < ConfirmProbability)
				{
					// ☆4 gets Confirm4_Over. ☆5 splits evenly between the ☆5 cut-in and
					// Confirm4_Over. For ☆6, k of 0-2 gives Confirm6, 3-5 gives Confirm5_Over and
					// 6-9 gives Confirm4_Over, which is 3, 3 and 4 in 10. Each Confirm4_Over for
					// ☆5 or ☆6 rolls promotion again at 31 in 100.
					switch (NowMostRarity)
					{
					case 4:
						confirmEffect = Confirm.Confirm4_Over;
						break;
					case 5:
						int j = UnityEngine.Random.Range(0, 2);
						if (j == 0)
						{
							confirmEffect = (MaxRarity == 5) ? Confirm.Confirm5 : Confirm.Confirm5_Over;
						}
						else
						{
							confirmEffect = Confirm.Confirm4_Over;
							if (UnityEngine.Random.Range(0, 100) <= PromotionProbability)
							{
								promotion = true;
							}
						}
						break;
					case 6:
						int k = UnityEngine.Random.Range(0, 10);
						if (k < 3)
						{
							confirmEffect = Confirm.Confirm6;
						}
						else if (k < 6)
						{
							confirmEffect = Confirm.Confirm5_Over;
						}
						else
						{
							confirmEffect = Confirm.Confirm4_Over;
							if (UnityEngine.Random.Range(0, 100) <= PromotionProbability)
							{
								promotion = true;
							}
						}
						break;
					default:
						confirmEffect = Confirm.None;
						break;
					}
				}
			}

			// Only the list of the highest rarity is used, and one random member of it is
			// promoted. With two ☆5 prizes and one ☆4, one of the two ☆5 prizes is chosen.
			if(promotion == true){
				List<PrizeMonsterStatus> old_star4 = null;
				List<PrizeMonsterStatus> old_star5 = null;
				List<PrizeMonsterStatus> old_star6 = null;
				
				switch(NowMostRarity){
					case 4 : old_star4 = star4; break;
					case 5 : old_star5 = star5; break;
					case 6 : old_star6 = star6; break;
				}
				
				if(old_star4 != null){
					rnd = UnityEngine.Random.Range(0, old_star4.Count);
					old_star4[rnd].Promotion = true;
					gMgr.SetPrizeMonsterStatus(old_star4[rnd]);
				}
				else if(old_star5 != null){
					rnd = UnityEngine.Random.Range(0, old_star5.Count);
					old_star5[rnd].Promotion = true;
					gMgr.SetPrizeMonsterStatus(old_star5[rnd]);
				}
				else if(old_star6 != null){
					rnd = UnityEngine.Random.Range(0, old_star6.Count);
					old_star6[rnd].Promotion = true;
					gMgr.SetPrizeMonsterStatus(old_star6[rnd]);
				}
			}
		}
		else
		{
			// Without eligibility there is neither a cut-in nor a promotion.
			confirmEffect = Confirm.None;
			promotion = false;
		}


	}
	
	/// <summary>
	/// ガチャの決定演出の実行
	/// </summary>
	IEnumerator PlayConfirmEffectCoroutine(Handler Finish)
	{
		bool loop = true;
		
		GameObject confirmObj = null;
		// Both effect objects are created fresh for each run and destroyed once the confirm
		// animation ends.
		confirmObj = AbstractManager<HomeEffectFactory>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.GatyaConfirmEffect);
		
		GameObject cutinObj = null;
		cutinObj = AbstractManager<HomeEffectFactory>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.GatyaCutinEffect);
		
		//モデルの取得
		GatyaConfirmCutinModel cModel = cutinObj.GetComponent<GatyaConfirmCutinModel>();
		GatyaConfirmEffectModel eModel = confirmObj.GetComponent<GatyaConfirmEffectModel>();
		
		// Only the end of the confirm effect root's animation releases the wait; the cut-in has no
		// finish hook.
		EffectTrigger trigger = eModel.Root.GetComponent<EffectTrigger>();
		trigger.AnimationFinish += new Handler(EffectEnd);
		
		for (int i = 0; i < cModel.SoundTriggers.Length; i++)
		{
			cModel.SoundTriggers[i].PlaySoundDirectEvent += new HandlerINT(PlaySound);
		}
		
		for (int i = 0; i < eModel.SoundTriggers.Length; i++)
		{
			eModel.SoundTriggers[i].PlaySoundDirectEvent += new HandlerINT(PlaySound);
		}
		
		// Confirm4_Over hides stars 4 and 5 and shows the words. Confirm5 hides star 5 and the
		// words, and Confirm5_Over hides star 5 and shows the words. Confirm6 keeps all stars and
		// hides the words. StarSprites needs at least six entries.
		switch (confirmEffect)
		{
			case Confirm.Confirm4_Over:
				eModel.StarSprites[5].enabled = false;
				eModel.StarSprites[4].enabled = false;
				for (int i = 0; i < eModel.WordObjects.Length; i++)
				{
					eModel.WordObjects[i].enabled = true;
				}
				break;
			case Confirm.Confirm5:
				eModel.StarSprites[5].enabled = false;
				for (int i = 0; i < eModel.WordObjects.Length; i++)
				{
					eModel.WordObjects[i].enabled = false;
				}
				break;
			case Confirm.Confirm5_Over:
				eModel.StarSprites[5].enabled = false;
				for (int i = 0; i < eModel.WordObjects.Length; i++)
				{
					eModel.WordObjects[i].enabled = true;
				}
				break;
			default:
				for (int i = 0; i < eModel.WordObjects.Length; i++)
				{
					eModel.WordObjects[i].enabled = false;
				}
				break;
		}
		EffectEndFlg = false;
		while(EffectEndFlg == false)
		{
			yield return 0;
		}
		// Removing with a new delegate works because delegates for the same method and target
		// compare equal.
		trigger.AnimationFinish -= new Handler(EffectEnd);
		for (int i = 0; i < cModel.SoundTriggers.Length; i++)
		{
			cModel.SoundTriggers[i].PlaySoundDirectEvent -= new HandlerINT(PlaySound);
		}
		
		for (int i = 0; i < eModel.SoundTriggers.Length; i++)
		{
			eModel.SoundTriggers[i].PlaySoundDirectEvent -= new HandlerINT(PlaySound);
		}
		
		UnityEngine.Object.Destroy(confirmObj);			
		UnityEngine.Object.Destroy(cutinObj);
		
		Finish();
		yield break;
	}
	
	/// <summary>
	/// ガチャ演出のトリガー設定
	/// </summary>
	void SetGatyaEffectTrgger(int maxRare, Animator animator, string[] triggerNames)
	{
		// Trigger 0 plays for ☆1-3, and for ☆4-6 when there is no cut-in. For ☆5-6 with a cut-in,
		// Range(0, 2) returns 0 or 1, which picks trigger 2 or trigger 5 evenly. A maxRare of 0 or
		// above 6 sets no trigger.
		switch (maxRare)
		{
			case 1://☆1
			case 2://☆2
			case 3://☆3
				animator.SetTrigger(triggerNames[0]);
				break;
			case 4://☆4
				if (confirmEffect == Confirm.None)
				{
					animator.SetTrigger(triggerNames[0]);
				}
				else
				{
					int i = UnityEngine.Random.Range(0, 1);
					if(i == 0){
						animator.SetTrigger(triggerNames[1]);
					}else{
						animator.SetTrigger(triggerNames[3]);
					}
				}
				break;
			case 5://☆5
			case 6://☆6
				if (confirmEffect == Confirm.None)
				{
					animator.SetTrigger(triggerNames[0]);
				}
				else
				{
					int i = UnityEngine.Random.Range(0, 2);
					if (i == 0)
					{
						animator.SetTrigger(triggerNames[2]);
					}
					else
					{
						if(i == 1){
							animator.SetTrigger(triggerNames[5]);
						}else{
							animator.SetTrigger(triggerNames[4]);
						}
					}
				}
				break;
		}
	}

	/// <summary>
	/// The null checks let it run after the error path, where nothing was spawned.
	/// </summary>
	void Clear()
	{
		SkipOnObj = null;
		SkipOffObj = null;

		YorihimeInfo = null;
		if(YorihimeObj != null){
			GameObject.Destroy (YorihimeObj);
			YorihimeObj = null;
		}

		if(FishModels != null){
			for(int i = 0; i < FishModels.Count; i++){
				GameObject.Destroy (FishModels[i]);
				FishModels[i] = null;
			}
			FishModels.Clear ();
		}
		if(ParticleModels != null){
			for(int i = 0; i < ParticleModels.Count; i++){
				GameObject.Destroy (ParticleModels[i]);
				ParticleModels[i] = null;
			}
			ParticleModels.Clear ();
		}
	}

	void PushSkipButton(tk2dButton button)
	{
		AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg = !AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg;
		SetSkipButton(AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg);
	}

	void SetSkipButton(bool On)
	{
		if(On){
			SkipOnObj.SetActive(true);
			SkipOffObj.SetActive(false);
		}else{
			SkipOnObj.SetActive(false);
			SkipOffObj.SetActive(true);
		}
	}

	void PlaySound(int sid)
	{
		// Every sound event from the hooked triggers plays with the IN_BATTLE flag.
		AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(sid, SoundManager.SOUNDFLAG.IN_BATTLE);
	}
}
