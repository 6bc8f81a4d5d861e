/*
 * Runs the hold-to-level-up effect for the monster in the unit view. While the mouse button is
 * held and no button-up has fired, a percentage fills each frame. Each time it passes 100, the
 * monster levels up, money is charged, the view refreshes and filling speeds up. Holding stops at
 * max level or when projected money would go negative. Then the end event fires, the sound stops,
 * the button-up handler is removed and Finish runs.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// モンスターの強化（経験値ブースト）
/// </summary>
public class HomeCommand15 : HomeCommandBase
{
	/// <summary>
	/// Set by the ButtonUpEvent handler and reset on each Exec; the inner loop polls it to end the
	/// hold.
	/// </summary>
	private Boolean ButtonUp;

	public override int ID { get { return 14; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
		this.ButtonUp = false;
		CallButton.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate (ButtonUP);

		int SelectBoxID = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info().BoxID;

		CoroutineObject.StartCoroutine (StrengtheningEffectCoroutine (CallButton, SelectBoxID, new Handler(()=>{
			CallButton.ButtonUpEvent -= new tk2dButton.ButtonHandlerDelegate (ButtonUP);
			Finish.Invoke();
		})));

	}

	IEnumerator StrengtheningEffectCoroutine(tk2dButton CallButton, Int32 SelectBoxID, Handler Finish){
		MonsterStatusInfo info = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID (SelectBoxID).MonsterStatus;

		Int32 NextEXP = AbstractManager<PlayerInfoManager>.GetInstance().GetNextMonsterEXP (info.baseStatus.ExpTableID, info.Level);
		Int32 NowEXP = 0;
		Int32 Money = AbstractManager<PlayerInfoManager>.GetInstance().MyMoney;
		Int32 NowMoney = 0;
		Int32 NowLevel = info.Level;
		Int32 MaxLevel = info.baseStatus.MaxLevel;

		float FirstAcceleFrame = 72;
		float SecondAcceleFrame = 36;
		Boolean GlowEndFlg = false;	//グロー終了

		float parcent = 0;
		Boolean NoMoney = false;	//お金がなくなった

		// At speed multiplier 1 the first level fills in 72 frames, about 1.39 percent per frame.
		// After each level-up the rate is set from 36 frames, about 2.78 percent per frame.
		float OneFrameParcentPlus = ((100.0f / FirstAcceleFrame)) * AbstractManager<NewGameManager>.GetInstance().DesignationSpeedMul ();

		//強化サウンド再生
		int snd_id = AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(32);

		while (!GlowEndFlg) {

			while (Input.GetMouseButton (0)) {

				if (this.ButtonUp) {
					break;
				}

				parcent += OneFrameParcentPlus * TimeManager.DeltaFrame;

				if(parcent > 100.0f){

					Int32 upATK;
					Int32 upREC;
					Int32 upHP;
					Int32 useMoney;
					info.LevelUP(out upATK, out upREC, out upHP, out useMoney);

					//グロー演出エフェクト上昇
					if(commandEvent.GlowEffectOnEvent != null){

						commandEvent.GlowEffectOnEvent(upATK, upREC, upHP);

					}

					AbstractManager<PlayerInfoManager>.GetInstance().UseMyMoney (useMoney);
					NowLevel = info.Level;

					NextEXP = AbstractManager<PlayerInfoManager>.GetInstance().GetNextMonsterEXP (info.baseStatus.ExpTableID, info.Level);
					Money = AbstractManager<PlayerInfoManager>.GetInstance().MyMoney;

					AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);

					parcent = 0;

					OneFrameParcentPlus = ((100.0f / SecondAcceleFrame)) * AbstractManager<NewGameManager>.GetInstance().DesignationSpeedMul ();

				}

				if (NowLevel >= MaxLevel) {
					
					//以上上昇不可能
					AbstractManager<HomeEffectManager>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.LevelUpMaxEffect);
					break;

				}

				// Example: NextEXP 1000 at 25 percent gives NowEXP 750 + 1 = 751. NowMoney then
				// deducts the 249 already filled from the money, so the out-of-money check tracks
				// the filled amount.
				NowEXP = (Int32)(NextEXP * ((100.0f - parcent) / 100)) + 1;
				NowMoney = Money - (NextEXP - NowEXP);

				if (NowMoney < 0) {

					// お金がなくなった
					NoMoney = true;
					break;

				}



				if(commandEvent.GlowEffectUpdateEvent != null){

					commandEvent.GlowEffectUpdateEvent(NowEXP,NowMoney,NowLevel, MaxLevel,parcent, !this.ButtonUp);

				}

				yield return 0;
			}

			if (NoMoney) {

				//サウンド停止
				if (snd_id != -1) {
					AbstractManager<SoundManager>.GetInstance().StopSound(snd_id);
					snd_id = -1;
				}

					// After money runs out, waits for the mouse button to be released before
					// ending.
					while (Input.GetMouseButton(0)) {
						yield return 0;
					}
					
			}

			yield return 0;

			GlowEndFlg = true;
		}

		//演出終了
		commandEvent.GlowEffectEndEvent();

		if (snd_id != -1) {
			AbstractManager<SoundManager>.GetInstance().StopSound(snd_id);
		}

		Finish.Invoke ();

	}



	/// <summary>
	/// ボタンを話したらアクションフラグを変更する
	/// </summary>
	/// <param name="button">Button.</param>
	void ButtonUP(tk2dButton button){
		ButtonUp = true;
	}

}
