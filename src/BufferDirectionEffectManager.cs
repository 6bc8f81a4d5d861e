/*
 * Runs the buff presentation during an attack. It loads four effect objects once, then for each
 * attack reads the buff sources in a BufferDirectionInfo, adds each source's power to the
 * predicted damage and plays the log, monster, circle and gauge animations while the game is
 * slowed. EffectLoad must report Finish before StartAnimation, SetActiveMonsterPosition or the
 * gauge methods use the loaded objects. SetStockModel and SetStockCountModel must run before
 * OnPowerGage, SetPowerGage or BufferLogOff touch the stock displays. Coroutines wait on bool
 * flags that AnimationFinish handlers clear, so each wait ends only when the matching animator
 * reports finishing. Power becomes a rank and fill ratio through GetPowerRank, and power past the
 * top threshold becomes a stock count drawn as two digits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Reached as a singleton through AbstractManager. Every object it creates is parented to
/// EffectAnchor and stays inactive until a presentation step turns it on.
/// </summary>
public class BufferDirectionEffectManager : AbstractManager<BufferDirectionEffectManager>
{
	//パワーゲージが動く時間
	private const int PowerGageUpFrame = 24;

	//エフェクトをつける場所
	public GameObject EffectAnchor;

	//システムログ用の変数
	private GameObject BufferDirectionObject;
	/// <summary>
	/// Holds the log plates, anchors, texts and trigger names. Its EffectEndTrigegr finish event
	/// calls EffectEnd, which ends every wait on BufferDirectionFlg.
	/// </summary>
	private BufferLogEffectModel BufferDirectionModel;

	//モンスターのエフェクト用の変数
	private GameObject BufferDirectionMonsterEffect;
	private AnimatorTriggerNameModel BufferDirectionMonsterTriggerNameModel;
	/// <summary>
	/// Its AnimationFinish is wired to MonsterEffectEnd, which clears
	/// BufferDirectionMonsterEffectFlg and lets the rank effect coroutine return.
	/// </summary>
	private EffectTrigger BufferDirectionMonsterEndTrigger;

	//パワーゲージ用の変数
	private GameObject BufferPowerGageObject;
	private BufferPowerGageModel BufferPowerGageObjectModel;

	//バッファ発動の演出板
	private GameObject BufferActiveCircleObject;
	private BufferActiveCircleModel BufferActiveCircleObjectModel;
	private EffectTrigger BufferActiveCircleEndTrigger;
	/// <summary>
	/// Cleared just before the circle's long animation starts and set by ActiveCircleEffectEnd.
	/// StartBufferDirecetion polls it once per frame.
	/// </summary>
	private bool ActiveCircleEnd;

	//ゲージのストック
	private BufferDirectionStockModel StockModel;

	//ストックのカウント表示
	private BufferStockCountModel StockCountModel;

	//パワーランクを保持
	private int NowPowerRank;
	//パワーを保持
	private int NowPower;
	//パワーの予約
	private int NextPower;
	//NowPowerに予約を加算する用コルーチン
	private Coroutine PowerUpCoroutine;
	//バフエフェクトが終わったかどうかのスイッチ
	private bool BufferDirectionFlg;
	//モンスターのエフェクトが終わったかどうかのスイッチ
	private bool BufferDirectionMonsterEffectFlg;

	//ストックのランク
	private int StockRank;

	//ストックカウント
	private int NowStockCount;

	//ストックカウント用コルーチン
	private Coroutine StockCountEffectCoroutine;

	//エフェクトの解放
	public void EffectDestroy()
	{
		// Each of the three finish handlers added in EffectLoadCoroutine is detached before its
		// object is destroyed. Each step checks for null, so calling this before loading or twice
		// in a row does nothing further.
		if (this.BufferDirectionModel != null)
		{
			this.BufferDirectionModel.EffectEndTrigegr.AnimationFinish -= new Handler(this.EffectEnd);
			this.BufferDirectionModel  = null;
		}
		if (this.BufferDirectionObject != null)
		{
			Object.Destroy(this.BufferDirectionObject);
			this.BufferDirectionObject = null;
		}
		if (this.BufferDirectionMonsterTriggerNameModel != null)
		{
			this.BufferDirectionModel  = null;
		}
		if (this.BufferDirectionMonsterEndTrigger != null)
		{
			this.BufferDirectionMonsterEndTrigger.AnimationFinish -= new Handler(this.MonsterEffectEnd);
			this.BufferDirectionModel = null;
		}
		if (this.BufferDirectionMonsterEffect != null)
		{
			Object.Destroy(this.BufferDirectionMonsterEffect);
			this.BufferDirectionMonsterEffect = null;
		}
		if (this.BufferPowerGageObjectModel != null)
		{
			this.BufferPowerGageObjectModel = null;
		}
		if (this.BufferPowerGageObject != null)
		{
			Object.Destroy(this.BufferPowerGageObject);
			this.BufferPowerGageObject = null;
		}
		if (this.StockModel != null)
		{
			this.StockModel = null;
		}

		if(this.BufferActiveCircleEndTrigger != null)
		{
			this.BufferActiveCircleEndTrigger.AnimationFinish -= new Handler(this.ActiveCircleEffectEnd);
			this.BufferActiveCircleEndTrigger  = null;
		}

		if (this.BufferActiveCircleObjectModel != null)
		{
			this.BufferActiveCircleObjectModel  = null;
		}

		if (this.BufferActiveCircleObject != null)
		{
			Object.Destroy(this.BufferActiveCircleObject);
			this.BufferActiveCircleObject = null;
		}
	}

	//バッファ発動の演出板のトリガー終了を受け取る
	private void ActiveCircleEffectEnd()
	{
		// Raised only by the circle object's EffectTrigger, which EffectLoadCoroutine subscribes.
		this.ActiveCircleEnd = true;
	}

	//バフエフェクトの読み込み
	public void EffectLoad(Handler Finish)
	{
		// Finish is called once, after all four effect objects exist. Callers should wait for it
		// before starting any presentation.
		StartCoroutine(EffectLoadCoroutine(Finish));
	}

	//バフエフェクトの読み込みコルーチン
	private IEnumerator EffectLoadCoroutine(Handler Finish)
	{
		//バフエフェクトのログのロード待ち
		bool loop = true;
		// The loads run one after another. Each CreateEffect callback clears loop, and the while
		// below yields a frame at a time until it is cleared. If the factory never calls back, the
		// coroutine keeps waiting.
		AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.BufferDirectionEffectLog,
			new HandlerObject((obj) =>
			{
				obj.transform.parent = this.EffectAnchor.transform;
				obj.transform.localPosition = Vector3.zero;
				this.BufferDirectionObject = obj;
				this.BufferDirectionModel = obj.GetComponent<BufferLogEffectModel>();
				this.BufferDirectionModel.EffectEndTrigegr.AnimationFinish += new Handler(this.EffectEnd);
				// Kept inactive until StartBufferDirecetion shows it after the circle step.
				this.BufferDirectionObject.SetActive(false);
				loop = false;
			}
			)
		);
		//バフエフェクトのログのロード完了待ち
		while (loop)
		{
			yield return 0;
		}

		//バフモンスターエフェクトのロード待ち
		loop = true;
		AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.BufferDirectionEffectMonster,
			new HandlerObject((obj) =>
			{
				obj.transform.parent = this.EffectAnchor.transform;
				obj.transform.localPosition = Vector3.zero;
				this.BufferDirectionMonsterEffect = obj;
				this.BufferDirectionMonsterTriggerNameModel = obj.GetComponent<AnimatorTriggerNameModel>();
				this.BufferDirectionMonsterEndTrigger = obj.GetComponent<EffectTrigger>();
				// MonsterEffectEnd is the only code that clears BufferDirectionMonsterEffectFlg.
				this.BufferDirectionMonsterEndTrigger.AnimationFinish += new Handler(this.MonsterEffectEnd);
				this.BufferDirectionMonsterEffect.SetActive(false);
				loop = false;
			}
			)
		);
		//バフモンスターエフェクトのロード完了待ち
		while (loop)
		{
			yield return 0;
		}

		//パワーゲージのロード待ち
		loop = true;
		AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.BufferPowerGage,
			new HandlerObject((obj) =>
			{
				obj.transform.parent = this.EffectAnchor.transform;
				obj.transform.localPosition = Vector3.zero;
				this.BufferPowerGageObject = obj;
				this.BufferPowerGageObjectModel = obj.GetComponent<BufferPowerGageModel>();
				this.BufferPowerGageObject.SetActive(false);
				loop = false;
			}
			)
		);
		//パワーゲージのロード完了待ち
		while (loop)
		{
			yield return 0;
		}

		//バッファ発動の演出板のロード
		loop = true;
		AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.BufferActiveCircle,
			new HandlerObject((obj) =>
			{
				obj.transform.parent = this.EffectAnchor.transform;
				obj.transform.localPosition = Vector3.zero;
				this.BufferActiveCircleObject = obj;
				this.BufferActiveCircleObjectModel = obj.GetComponent<BufferActiveCircleModel>();
				this.BufferActiveCircleEndTrigger = obj.GetComponent<EffectTrigger>();
				// ActiveCircleEffectEnd is the only code that sets ActiveCircleEnd.
				this.BufferActiveCircleEndTrigger.AnimationFinish += new Handler(this.ActiveCircleEffectEnd);
				this.BufferActiveCircleObject.SetActive(false);
				loop = false;
			}
			)
		);
		//バッファ発動の演出板のロード完了待ち
		while (loop)
		{
			yield return 0;
		}

		//ロード完了なので終了通知を送る
		Finish();
	}

	//バッファの情報からバッファ区域バフエフェクトの処理開始
	public void StartAnimation(BufferDirectionInfo Info, int FutureDamege, TouchColliderInfo[] TouchListArray, bool Auto, bool Fever, Handler Finish)
	{
		// Finish is reached at the end of the coroutine on every path, including when no buff
		// source is present and when effects are turned off.
		StartCoroutine(StartBufferDirecetion(Info, FutureDamege, TouchListArray, Auto, Fever, Finish));
	}

	//バフエフェクトの処理開始
	private IEnumerator StartBufferDirecetion(BufferDirectionInfo Info, int FutureDamege, TouchColliderInfo[] TouchListArray, bool Auto, bool Fever, Handler Finish)
	{
		//敵の数を取得する
		int e_count =
			AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount();
		//タッチのされた敵の敵リストを作成する
		List<int> EnemyList = new List<int>();
		// Only touch entries whose TouchType lies from 1 to 7 count as enemy touches. Their
		// TouchID values are compared with the wave enemy IDs below.
		for(int i = 0; i < TouchListArray.Length; ++i)
		{
			if((1 <= TouchListArray[i].TouchType) && (TouchListArray[i].TouchType <= 7))
			{
				EnemyList.Add(TouchListArray[i].TouchID);
			}
		}

		//タッチのされていない敵のリストを作成する
		List<int> NoTouchEnemyList = new List<int>();
		// Enemies whose IDs were not touched are gathered. They are dimmed during the effect and
		// undimmed afterwards from the same list.
		for(int i = 0; i < e_count; ++i)
		{
			int ID = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyIdByIdx(i);
			if(EnemyList.Contains(ID) == false)
			{
				NoTouchEnemyList.Add(ID);
			}
		}

		//表示したログのダメージのリストを作る
		List<int> DamegeList = new List<int>();

		//最初に全部のログを普通の親に戻しておく
		this.BufferDirectionModel.SupportObject.transform.parent =
			this.BufferDirectionModel.PlateRoot.transform;
		// All five log plates are first put back under PlateRoot. A plate placed on an anchor slot
		// by an earlier call, but unused this time, is not left there.
		this.BufferDirectionModel.ActiveSkillObject.transform.parent =
			this.BufferDirectionModel.PlateRoot.transform;
		this.BufferDirectionModel.PassiveObject.transform.parent =
			this.BufferDirectionModel.PlateRoot.transform;
		this.BufferDirectionModel.RodSkillObject.transform.parent =
			this.BufferDirectionModel.PlateRoot.transform;
		this.BufferDirectionModel.LeaderSkillObject.transform.parent =
			this.BufferDirectionModel.PlateRoot.transform;


		//バフをかける対象が0なので初期化
		int ActiveCount = 0;
		// Stays null unless supporters are present. Only then are supporter energy orbs created in
		// the long version.
		int[] SupportUnitIDs = null;

		//バフエフェクトが出るようにしておく
		if(AbstractManager<NewGameManager>.GetInstance().BuffEffectOff == false)
		{
			// Turned on here but hidden again at the end of the coroutine, whatever path is taken.
			this.BufferDirectionMonsterEffect.SetActive(true);
		}

		//補助キャラがバフをかける対象かどうかを確認する
		if(Info.SupporterInfos.Length > 0)
		{
			//バフのログを補助キャラにくっつける
			this.BufferDirectionModel.SupportObject.transform.parent = this.BufferDirectionModel.LogAnchorObject[ActiveCount].transform;
			// Each source present takes the next LogAnchorObject slot in the fixed order
			// supporter, active skill, passive, rod skill, leader skill. The anchor array
			// therefore needs as many entries as sources present, up to five.
			this.BufferDirectionModel.SupportObject.transform.localPosition = Vector3.zero;
			this.BufferDirectionModel.SupportObject.transform.localScale = Vector3.one;

			//バフのパワーを取得する
			int power = Info.GetSupportPower();
			SupportUnitIDs = Info.GetSupportUnitIDs();

			//ログのパワーをセットする
			for(int i = 0; i < this.BufferDirectionModel.SupportText.Length; ++i)
			{
				this.BufferDirectionModel.SupportText[i].text = "攻撃力＋" + power;
			}

			//アクティブになったキャラの人数を増やす
			++ActiveCount;

			//予定ダメージにバフで増えただろう値を加える
			FutureDamege += power;

			// DamegeList holds running totals, not single powers. With FutureDamege 100, supporter
			// power 20 and active-skill power 30, the list becomes 120, then 150.
			DamegeList.Add(FutureDamege);
		}

		//アクティブスキル持ちがバフをかける対象かどうかを確認する
		if(Info.ActiveSkillInfos.Length > 0)
		{
			//バフのログをアクティブスキルにくっつける
			this.BufferDirectionModel.ActiveSkillObject.transform.parent = this.BufferDirectionModel.LogAnchorObject[ActiveCount].transform;
			this.BufferDirectionModel.ActiveSkillObject.transform.localPosition = Vector3.zero;
			this.BufferDirectionModel.ActiveSkillObject.transform.localScale = Vector3.one;

			//バフのパワーを取得する
			int power = Info.GetActiveSkillPower();

			//ログのパワーをセットする
			for(int i = 0; i < this.BufferDirectionModel.ActiveSkillText.Length; ++i)
			{
				this.BufferDirectionModel.ActiveSkillText[i].text = "攻撃力＋" + power.ToString();
			}

			//アクティブになったキャラの人数を増やす
			++ActiveCount;

			//予定ダメージにバフで増えただろう値を加える
			FutureDamege += power;

			DamegeList.Add(FutureDamege);

		}

		//パッシブ持ちがバフをかける対象かどうかを確認する
		if(Info.ActivePassiveInfos.Length > 0)
		{
			//バフのログをパッシブにくっつける
			this.BufferDirectionModel.PassiveObject.transform.parent = this.BufferDirectionModel.LogAnchorObject[ActiveCount].transform;
			this.BufferDirectionModel.PassiveObject.transform.localPosition = Vector3.zero;
			this.BufferDirectionModel.PassiveObject.transform.localScale = Vector3.one;

			//バフのパワーを取得する
			int power = Info.GetActivePassivePower();

			//ログのパワーをセットする
			for(int i = 0; i < this.BufferDirectionModel.PassiveText.Length; ++i)
			{
				this.BufferDirectionModel.PassiveText[i].text = "攻撃力＋" + power.ToString();
			}

			//アクティブになったキャラの人数を増やす
			++ActiveCount;

			//予定ダメージにバフで増えただろう値を加える
			FutureDamege += power;

			DamegeList.Add(FutureDamege);
		}

		//ロッドスキル持ちがバフをかける対象かどうかを確認する
		if(Info.RodSkillInfos.Length>0)
		{
			//バフのログをロッドスキルにくっつける
			this.BufferDirectionModel.RodSkillObject.transform.parent = this.BufferDirectionModel.LogAnchorObject[ActiveCount].transform;
			this.BufferDirectionModel.RodSkillObject.transform.localPosition = Vector3.zero;
			this.BufferDirectionModel.RodSkillObject.transform.localScale = Vector3.one;

			//バフのパワーを取得する
			int power = Info.GetRodSkillPower();

			//ログのパワーをセットする
			for(int i = 0; i < this.BufferDirectionModel.RodSkillText.Length; ++i)
			{
				this.BufferDirectionModel.RodSkillText[i].text = "攻撃力＋" + power.ToString();
			}

			//アクティブになったキャラの人数を増やす
			++ActiveCount;

			//予定ダメージにバフで増えただろう値を加える
			FutureDamege += power;

			DamegeList.Add(FutureDamege);
		}

		//バフの効果があるキャラがいるかどうかを判定する
		if(Info.UnitLeaderSkillInfos.Length>0)
		{
			//バフのログをリーダースキルにくっつける
			this.BufferDirectionModel.LeaderSkillObject.transform.parent = this.BufferDirectionModel.LogAnchorObject[ActiveCount].transform;
			this.BufferDirectionModel.LeaderSkillObject.transform.localPosition = Vector3.zero;
			this.BufferDirectionModel.LeaderSkillObject.transform.localScale = Vector3.one;

			//バフのパワーを取得する
			int power = Info.GetLeaderSkillPower();

			//ログのパワーをセットする
			for(int i = 0; i < this.BufferDirectionModel.LeaderSkillText.Length; ++i)
			{
				this.BufferDirectionModel.LeaderSkillText[i].text = "攻撃力＋" + power.ToString();
			}

			//アクティブになったキャラの人数を増やす
			++ActiveCount;

			//予定ダメージにバフで増えただろう値を加える
			FutureDamege += power;

			DamegeList.Add(FutureDamege);
		}

		//攻撃対象の敵が入っているかどうかの判定
		bool EnemyConnect = false;

		//バフが発生後、次のコンボ数がいくつになるかを確認する。
		int ComboCount = 0;
		// ComboCount counts every touch that is not an enemy touch, and EnemyConnect records
		// whether any enemy touch exists. Both only feed the long-or-short choice below.
		for(int i = 0; i < TouchListArray.Length; ++i)
		{
			//タッチされたのが敵であるならば敵に入っている事を格納する
			if((1 <= TouchListArray[i].TouchType) && (TouchListArray[i].TouchType <= 7))
			{
				EnemyConnect = true;
			}
			//タッチされたのがコインまたは既に呼んでいるユニットであればインクリメントする
			else
			{
				++ComboCount;
			}
		}

		//この選択したモンスターが左半分なのか右半分なのかを判定する
		int Idx = AbstractManager<StagePlayerMonsterManager>.GetInstance().AttackUnitIdx;

		string TriggerName = string.Empty;

		//右側であれば横にずらして指定のトリガーを格納する
		if(Idx < 3)
		{
			// Attack unit indexes below 3 use RightMoveX and RightTriggerNum; every other index
			// uses the left values. The side trigger chosen here is fired later together with the
			// timing trigger.
			this.BufferDirectionObject.transform.localPosition = new Vector3(this.BufferDirectionModel.RightMoveX, 0.0f, 0.0f);
			TriggerName = this.BufferDirectionModel.StartAnimationTrigger[this.BufferDirectionModel.RightTriggerNum];
		}
		//左側であれば横にずらして指定のトリガーを格納する
		else
		{
			this.BufferDirectionObject.transform.localPosition = new Vector3(this.BufferDirectionModel.LeftMoveX, 0.0f, 0.0f);
			TriggerName = this.BufferDirectionModel.StartAnimationTrigger[this.BufferDirectionModel.LeftTriggerNum];
		}

		//バフエフェクトON/OFFがFalseなら開始アニメーションを流し込む
		if(AbstractManager<NewGameManager>.GetInstance().BuffEffectOff == false)
		{
			//退避していたモンスター演出を元の位置に戻す
			AbstractManager<StagePlayerMonsterManager>.GetInstance().ActiveEffectOff();
			//ゲームをスローにする
			AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().StopInGameBuffDirection();

			//タッチしていない敵を暗くする
			for(int i = 0; i < NoTouchEnemyList.Count; ++i)
			{
				// GetEnemyStatus must return a status for each ID gathered above. The same IDs get
				// SetDimOff after the effect.
				AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(NoTouchEnemyList[i]).Controller.SetDimOn();
			}

			//補助キャラなどがいない場合はバフは発動しない
			if(ActiveCount > 0)
			{
				//アニメション時間を長いタイプか短いタイプを選択する為の変数
				bool LongEffect = false;

				// The short timing is chosen if any one of these holds: three or fewer non-enemy
				// touches, no enemy touched, auto mode, or fever. For example, five non-enemy
				// touches plus one enemy touch, outside auto and fever, plays the long version
				// with the circle.
				string TriggerNameTime = string.Empty;

				//敵に触れていない、またはコンボ数が3以下か、オートモード中、フィーバータイムが中なら短い方を再生する
				if(ComboCount <= 3 || (EnemyConnect == false) || (Auto == true) || (Fever == true))
				{
					TriggerNameTime = this.BufferDirectionModel.StartAnimationTrigger[this.BufferDirectionModel.ShortTriggerNum];
				}
				//そうでない場合は長い方を再生する
				else
				{
					TriggerNameTime = this.BufferDirectionModel.StartAnimationTrigger[this.BufferDirectionModel.NormalTriggerNum];
					LongEffect = true;
				}

				//璧版になら演出板を出す
				if(LongEffect == true)
				{
					//板の終了フラグを折る
					this.ActiveCircleEnd = false;
					//板を出す
					this.BufferActiveCircleObject.SetActive(true);
					//板を光らせるトリガーを引く
					this.BufferActiveCircleObjectModel.AnimatorObject.SetTrigger(this.BufferActiveCircleObjectModel.LongTriggerName);

					//サポーター用のエネルギー球を作る
					if(SupportUnitIDs != null)
					{
						// Runs only in the long version, and only when supporters contributed.
						CreateSupporterEnegy(SupportUnitIDs);
					}

					//板の終了待ち
					while(this.ActiveCircleEnd == false)
					{
						// Waits for the circle animator to raise AnimationFinish. ActiveCircleEnd
						// was cleared just above, so a true value left from an earlier run cannot
						// end this wait.
						yield return 0;
					}

					//サポートの分のダメージを追加で出していたならのちに出したい分を減産しておく
					AbstractManager<StageDamegeEffectManager>.GetInstance().DisableFutureSupportDamege(); 
				}
				//でなければ現時点での保留ダメージを取り消しておく
				else
				{
					// Both branches call DisableFutureSupportDamege. In the long version it runs
					// only after the circle animation ends.
					AbstractManager<StageDamegeEffectManager>.GetInstance().DisableFutureSupportDamege();
				}

				//バフエフェクトを出す
				this.BufferDirectionObject.SetActive(true);

				//バフエフェクト開始アニメーションを入れる
				this.BufferDirectionModel.BufferLogAnimator.SetTrigger(TriggerName);
				// The side and timing triggers are both set before the count trigger below, so the
				// log animator receives all three.
				this.BufferDirectionModel.BufferLogAnimator.SetTrigger(TriggerNameTime);

				//バフを受け取るキャラ数に合わせたアニメーション変数用の変数
				TriggerName = string.Empty;
				//バフを受け取るキャラ数に合わせてアニメーション変数を指定する
				if(ActiveCount <= 1)
				{
					// Each source check adds at most one, so ActiveCount is from 1 to 5 here, and
					// each value picks its own count trigger.
					TriggerName = this.BufferDirectionModel.StartAnimationTrigger[this.BufferDirectionModel.FirstTriggerNum];
				}
				else if(ActiveCount == 2)
				{
					TriggerName = this.BufferDirectionModel.StartAnimationTrigger[this.BufferDirectionModel.SecondTriggerNum];
				}
				else if(ActiveCount == 3)
				{
					TriggerName = this.BufferDirectionModel.StartAnimationTrigger[this.BufferDirectionModel.ThirdTriggerNum];
				}
				else if(ActiveCount == 4)
				{
					TriggerName = this.BufferDirectionModel.StartAnimationTrigger[this.BufferDirectionModel.FourthTriggerNum];
				}
				else if(ActiveCount >= 5)
				{
					TriggerName = this.BufferDirectionModel.StartAnimationTrigger[this.BufferDirectionModel.FifthTriggerNum];
				}


				//バフエフェクトが再生し始めるようにスイッチを入れる
				this.BufferDirectionFlg = true;
				//バフを受け取るキャラ数に合わせたアニメーションを再生する
				this.BufferDirectionModel.BufferLogAnimator.SetTrigger(TriggerName);

				//長い演出の場合はバフが加算されるごとに表示する
				if(LongEffect == true)
				{
					//ダメージの数だけ回す(加算してバフがかかったダメージ量分のログしか保持していないので全部出す)
					for(int i = 0; i < DamegeList.Count; ++i)
					{
						//二つ目以降は弱い方の円爆発を使う
						if(i != 0)
						{
							// From the second total on, the circle is reactivated with its short
							// trigger before each step, giving one burst per running total.
							this.BufferActiveCircleObject.SetActive(true);
							this.BufferActiveCircleObjectModel.AnimatorObject.SetTrigger(this.BufferActiveCircleObjectModel.ShortTriggerName);
						}

						//ダメージの数値読み込みの終了スイッチを入れる
						bool loop = true;
						//ダメージの数値を読み込む
						this.SetBufferDirectionMonsterEffect(DamegeList[i], () =>
						{
							// Each total is shown in turn: the gauge moves to it, the sound plays
							// and the rank effect runs. The next total waits for this callback.
							loop = false;
						});
						//ダメージの数値読み込みの終了を待つ
						while(loop)
						{
							yield return 0;
						}
					}
				}
				//短いトリガーを流したので最終的な数値だけを流す
				else
				{
					//ダメージの数値読み込みの終了スイッチを入れる
					bool loop = true;
					//最終的なダメージの数値を読み込む
					this.SetBufferDirectionMonsterEffect(DamegeList[DamegeList.Count - 1], () =>
					{
						// Only the final total is shown. DamegeList is not empty here, since
						// ActiveCount above zero means at least one total was added.
						loop = false;
					});
					//ダメージの数値読み込みの終了を待つ
					while(loop)
					{
						yield return 0;
					}
				}

				//バフエフェクトが終了するのを待つ
				while(this.BufferDirectionFlg)
				{
					// BufferDirectionFlg was set just before the count trigger and is cleared by
					// EffectEnd when the log reports its animation finished.
					yield return 0;
				}
			}

			//ゲームのスローを終了
			AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().StopClearInGameBuffDirection();

			//暗くした敵を元に戻す
			for(int i = 0; i < NoTouchEnemyList.Count; ++i)
			{
				// The slowdown ends before undimming. Both happen whether or not any source was
				// present, as long as effects are on.
				AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatus(NoTouchEnemyList[i]).Controller.SetDimOff();
			}
		}
		//バフエフェクトoff設定のため、パワーゲージだけ更新する
		else
		{
			if(DamegeList.Count > 0)
			{
				// With effects off nothing is dimmed or slowed; the gauge only receives the final
				// total. With no sources, the gauge is not touched.
				SetPowerGage(DamegeList[DamegeList.Count - 1]);
			}
		}

		//表示しているバフエフェクトのログを非表示にする
		this.BufferActiveCircleObject.SetActive(false);
		// OffPowerGage resets the gauge counters only when effects are on.
		this.BufferDirectionMonsterEffect.SetActive(false);

		//パワーゲージも見えなくする
		this.OffPowerGage();

		//バフの処理終了の通知
		Finish();
	}

	//バフエフェクト終了をクリアにする用
	private void EffectEnd()
	{
		// Shared by StartBufferDirecetion and BufferLogOffCoroutine. Any AnimationFinish from the
		// log clears the flag that both of them poll.
		this.BufferDirectionFlg = false;
	}

	//バフエフェクトのログを帰すアニメーション
	private IEnumerator BufferLogOffCoroutine(Handler Finish)
	{
		//バフエフェクトのオフのアニメションを再生するのでスイッチを入れる
		this.BufferDirectionFlg = true;
		//バフエフェクトログのオフのアニメーションを再生する
		this.BufferDirectionModel.BufferLogAnimator.SetTrigger(this.BufferDirectionModel.EndTriggerName);
		//アニメーションの終了を待つ
		while(this.BufferDirectionFlg)
		{
			// The flag is raised before the end trigger is set, so this wait lasts until the log's
			// end animation reports finishing.
			yield return 0;
		}
		//終わったことを通知する
		Finish();
	}

	//バフエフェクトのログを消す処理
	public void BufferLogOff()
	{
		StartCoroutine(BufferLogOffCoroutine(() =>
		{
			// Only this deactivation waits for the end animation. StockEnd and hiding the count
			// below happen at once.
			this.BufferDirectionObject.SetActive(false);
		}));

		this.StockEnd();

		this.StockCountModel.gameObject.SetActive(false);
	}

	//敵側に出すエフェクトの位置をずらす
	public void SetActiveMonsterPosition(Vector3 pos)
	{
		// Both objects take the given x and y, with z one unit lower than the given z.
		this.BufferDirectionMonsterEffect.transform.position = new Vector3(pos.x, pos.y, pos.z - 1);
		this.BufferActiveCircleObject.transform.position = new Vector3(pos.x, pos.y, pos.z - 1);
	}

	//数値からパワーゲージのランクを計算して表示するためにほかのところに要求する
	private void SetBufferDirectionMonsterEffect(int power, Handler Finish)
	{
		//パワーからランクを取得する
		int PowerRank = this.GetPowerRank(power);

		//フレームを元に戻しておく
		AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().m_statusInfo.FlushOneFrameAnimation(
			() =>
			{

			}
		);

		//パワーゲージを更新する
		SetPowerGage(power);

		//SEを再生する
		int num =
			AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0108", 0);

		//ランクに合わせてピッチを上げていく
		float MaxRank = 8.0f;
		float MaxPitch = 1.7f;
		// Rank scales pitch from 0.5 toward MaxPitch in eighths. Rank 0 gives 0.5 + 1.2 × 1/8 =
		// 0.65. Rank 7 gives 1.7. Rank 8 gives 1.85, which the check below cuts to 1.7.
		float Pitch = 0.5f + (MaxPitch - 0.5f) * ((PowerRank + 1) / MaxRank);
		if(Pitch > MaxPitch)
		{
			Pitch = MaxPitch;
		}
		AbstractManager<SoundManager>.GetInstance().SetPitch(num,Pitch);

		//終わったらコールバックを返すようにして指定のランクのアニメーションを再生するように期待
		StartActiveBufferDirectionMonsterEffect(PowerRank, () =>
		{
			// Finish is called only after the rank effect reports its end through
			// MonsterEffectEnd.
			Finish();
		});
	}

	//パワーをゲージのランクに変換する
	public int GetPowerRank(int power)
	{
		float RemainingParcent;
		int SurplusPower = 0;
		// Wraps the three-result overload and drops the fill ratio and surplus.
		int Result = this.GetPowerRank(power, out RemainingParcent, out SurplusPower);
		return Result;
	}

	//パワーをゲージのランクに変換してついでに超えているパワーの割合も計算する
	private int GetPowerRank(int power, out float RemainingParcent, out int SurplusPower)
	{
		//リミットパワーが何％まで来ているか計算して返してもらう
		RemainingParcent = 0.0f;
		SurplusPower = 0;

		//ゲームデータからそれぞれのランクのリミットパワー値が何かを持ってくる
		int RankStart = AbstractManager<GameDefineManager>.GetInstance().BufferDirectionRankValueFirst;
		// The eight values are read as ascending rank limits. The comparison chain below relies on
		// each being larger than the one before, or a band's span can be zero or negative.
		int RankFirst = AbstractManager<GameDefineManager>.GetInstance().BufferDirectionRankValueSecond;
		int RankSecond = AbstractManager<GameDefineManager>.GetInstance().BufferDirectionRankValueThird;
		int RankThird = AbstractManager<GameDefineManager>.GetInstance().BufferDirectionRankValueFourth;
		int RankFourth = AbstractManager<GameDefineManager>.GetInstance().BufferDirectionRankValueFifth;
		int RankFifth = AbstractManager<GameDefineManager>.GetInstance().BufferDirectionRankValueSixth;
		int RankSixth = AbstractManager<GameDefineManager>.GetInstance().BufferDirectionRankValueSeventh;
		int RankSeventh = AbstractManager<GameDefineManager>.GetInstance().BufferDirectionRankValueEighth;

		//パワーランクを一時的に保持する
		int PowerRank = 0;

		//残りパワーとその分母のリミットパワーの変数
		float fPower = 1.0f;
		float RemainPower = 1.0f;

		//それぞれのランクリミットのパワーを比較して何番目のパワーランクなのか計算する(ついでにそのランクの最高パワーも計算しておく)
		if(power <= RankStart)
		{
			// Each band yields the power inside the band and the band's width. With limits 100 and
			// 250, power 180 gives rank 1, fPower 80 and RemainPower 150, so the ratio is about
			// 0.53. Power at or below zero stays in rank 0 with a ratio of zero or below.
			PowerRank = 0;
			fPower = power;
			RemainPower = RankStart;
		}
		else if(power <= RankFirst)
		{
			PowerRank = 1;
			fPower = power - RankStart;
			RemainPower = RankFirst - RankStart;
		}
		else if(power <= RankSecond)
		{
			PowerRank = 2;
			fPower = power - RankFirst;
			RemainPower = RankSecond - RankFirst;
		}
		else if(power <= RankThird)
		{
			PowerRank = 3;
			fPower = power - RankSecond;
			RemainPower = RankThird - RankSecond;
		}
		else if(power <= RankFourth)
		{
			PowerRank = 4;
			fPower = power - RankThird;
			RemainPower = RankFourth - RankThird;
		}
		else if(power <= RankFifth)
		{
			PowerRank = 5;
			fPower = power - RankFourth;
			RemainPower = RankFifth - RankFourth;
		}
		else if(power <= RankSixth)
		{
			PowerRank = 6;
			fPower = power - RankFifth;
			RemainPower = RankSixth - RankFifth;
		}
		else if(power <= RankSeventh)
		{
			PowerRank = 7;
			fPower = power - RankSixth;
			RemainPower = RankSeventh - RankSixth;
		}
		else
		{
			PowerRank = 8;
			// Past the top limit, the span between the top two limits repeats. With limits 700 and
			// 800, power 1050 leaves 250 over: fPower is 50, SurplusPower is 2 and the ratio is
			// 0.5. If the top two limits were equal, the integer division would throw.
			fPower = (power - RankSeventh) % (float)(RankSeventh - RankSixth);
			RemainPower = RankSeventh - RankSixth;
			//アニメーションの余りの計算へ移行
			SurplusPower =
				(power - RankSeventh) / (RankSeventh - RankSixth);
		}
		//リミットパワーまで何＃パワーが残っているのか計算する
		RemainingParcent = fPower / RemainPower;

		// The result is 0 to 8, and only rank 8 carries a surplus.
		return PowerRank;
	}

	//バフランクに合わせてバフをかけた敵のエフェクトを再生指定する
	public void StartActiveBufferDirectionMonsterEffect(int Rank, Handler Finish)
	{
		StartCoroutine(StartActiveBufferDirectionMonsterEffectCoroutine(Rank, Finish));
	}

	//バフランクに合わせてバフをかけた敵のエフェクトの再生コルーチン
	private IEnumerator StartActiveBufferDirectionMonsterEffectCoroutine(int Rank, Handler Finish)
	{
		// One frame passes before the flag is raised and the trigger is set.
		yield return 0;
		//エフェクト再生が始まるように終了フラグを立てる
		this.BufferDirectionMonsterEffectFlg = true;
		//決められた画像の範囲よりランクが大きければ最高画像の番号になるようにする
		if(BufferDirectionMonsterTriggerNameModel.TriggerNames.Length <= Rank)
		{
			// Ranks beyond the trigger list use its last entry. With five trigger names, rank 8
			// plays index 4.
			Rank = BufferDirectionMonsterTriggerNameModel.TriggerNames.Length - 1;
		}

		//ランクにあったエフェクトを再生する
		BufferDirectionMonsterTriggerNameModel.SetAnimatorObject.SetTrigger(BufferDirectionMonsterTriggerNameModel.TriggerNames[Rank]);
		//エフェクトが終わるまで回す
		while(BufferDirectionMonsterEffectFlg)
		{
			// Cleared only by MonsterEffectEnd. If the effect never reports finishing, Finish is
			// never called.
			yield return 0;
		}

		//終わったのでコールバックを返す
		Finish();
	}

	//モンスターのエフェクト終了を受け取る
	private void MonsterEffectEnd()
	{
		this.BufferDirectionMonsterEffectFlg = false;
	}

	//バフパワーゲージオン
	public void OnPowerGage()
	{
		// With effects off, the gauge stays hidden and its counters keep their old values, but
		// StockInit still runs.
		if(AbstractManager<NewGameManager>.GetInstance().BuffEffectOff == false)
		{
			//モンスターの座標に合わせる
			Vector3 v = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().GetUnitPos();
			if (this.BufferPowerGageObject != null)
			{
				// z is forced to 0, so only the unit's x and y are used.
				this.BufferPowerGageObject.transform.position = new Vector3(v.x, v.y, 0.0f);
			}

			//ついでに同じゲージのストックも持ってくる
			NowPowerRank = 0;
			NowPower = 0;
			NextPower = 0;
			NowStockCount = 0;
			// Clearing NextPower lets the first SetPowerGage of a new attack animate up from zero.
			this.BufferPowerGageObject.SetActive(true);
		}

		//ストックの初期化
		this.StockInit();
	}

	//バフパワーゲージオフ
	public void OffPowerGage()
	{
		if(AbstractManager<NewGameManager>.GetInstance().BuffEffectOff == false)
		{
			//変数を一応リセット
			NowPowerRank = 0;
			NowPower = 0;
			NextPower = 0;

			//ゲージのスプライトをゲージが見えなくするために透明画像に変更する
			this.BufferPowerGageObjectModel.Sprite.SetSprite(this.BufferPowerGageObjectModel.DefaultSpriteName);
			// The sprite reset and hiding happen only when effects are on, matching OnPowerGage,
			// which shows the gauge only then.
			this.BufferPowerGageObject.SetActive(false);
		}
	}

	//今のパワーのゲージ計算
	public void SetPowerGage(int power)
	{
		//予約されているパワーより大きい場合はアニメーションさせながら増やす
		if(NextPower < power)
		{
			//パワーを書き換える
			NextPower = power;
			//パワーゲージを進める為にコルーチンを回す
			if(this.PowerUpCoroutine!=null)
			{
				// The new climb starts from NowPower, which SetPowerGageSprite keeps at the shown
				// value. A larger target therefore continues from the current fill instead of
				// jumping.
				StopCoroutine(this.PowerUpCoroutine);
				this.PowerUpCoroutine = null;
			}
			// With NowPower 60 and a new target of 300, the gauge climbs (300 − 60) / 24 = 10 per
			// scaled frame over 24 scaled frames.
			this.PowerUpCoroutine = StartCoroutine(this.PowerGageUpCoroutine(NowPower, NextPower, PowerGageUpFrame, () =>
			{
				//予約多重化に耐えれるように初期化しておく
				this.PowerUpCoroutine = null;
			}));
		}
		//予約されているパワー以下だった場合すぐに書き換える
		else
		{
			//進めているコルーチンがあるならそれを停止させる
			if(this.PowerUpCoroutine!=null)
			{
				// A target not above the reserved one is applied at once and cancels any climb in
				// progress, so the gauge can drop immediately.
				StopCoroutine(this.PowerUpCoroutine);
				this.PowerUpCoroutine = null;
			}
			//ゲージのスプライトを更新する
			SetPowerGageSprite(power);
			//予約状態をリセットしておく
			NextPower = power;
		}
	}

	//現在のゲージのパワーを予約に向けてアニメーションさせるコルーチン
	private IEnumerator PowerGageUpCoroutine(int initpower, int lastpower, float Frame, Handler Finish)
	{
		//予約状態に向けて増加させる量を計算しておく
		float f_NowPower = initpower;
		// The step per unit of scaled time. With Frame 24, going from 0 to 240 adds 10 per unit.
		float addPower = (lastpower - (float)initpower) / Frame;

		//完了するまでフレーム分ループする
		for(float i = 0; i < Frame; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale())
		{
			//予定している変数に加算して変更し、ゲージのスプライトを更新する
			f_NowPower += addPower * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			// The step and the loop counter both use the world frame-rate scale, so the climb
			// covers about Frame units of scaled time. A scale of 2 halves the number of yields,
			// and a scale of 0 would keep the loop from ending.
			NowPower = (int)f_NowPower;
			SetPowerGageSprite(NowPower);
			yield return 0;
		}
		//指定フレーム終了後に確実に予約状態の最後のパワーになるようにゲージのスプライトを更新する
		SetPowerGageSprite(lastpower);

		//終了のコールバックを返す
		Finish();
	}

	//ゲージ画像の更新
	private void SetPowerGageSprite(int power)
	{
		//今のパワーに書き換える
		NowPower = power;

		//残りパワーの比率
		float RemainingParcent = 0.0f;
		//最高ランクを超えた分のパワー
		int SurplusPower = 0;

		//ゲージの開始アニメーションの為のランク情報取得
		int Rank = GetPowerRank(power, out RemainingParcent, out SurplusPower);

		//パワーランクのストックを進める
		SetStockRank(Rank);
		//超えた分のストック数を進める
		SetStockCount(SurplusPower);

		//現在のランクが更新前のランクより高いなら
		if(NowPowerRank < Rank)
		{
			// NowPowerRank only rises here, so the flush trigger fires once per new rank until
			// OnPowerGage or OffPowerGage resets it to 0.
			NowPowerRank = Rank;

			//ゲージが溜まった際のアニメーターを適応するようにトリガーを引く
			BufferPowerGageObjectModel.PowerGageFlushAnimator.SetTrigger(BufferPowerGageObjectModel.PowerGageFlushTriggerName);
		}

		//残りパワーの比率だけゲージを表示する
		BufferPowerGageObjectModel.SpriteKeys.SetClipRegion(RemainingParcent, 1.0f);

		//最大ランク前ならランクごとの色にする
		if(Rank < 7)
		{
			// Ranks 0 to 6 take a color from GageColors on the default sprite. Ranks 7 and 8
			// switch to the white top-rank sprite. At rank 8 the clip set above shows the
			// remainder inside the repeating top span.
			BufferPowerGageObjectModel.Sprite.color = GetPowerColor(Rank);
			BufferPowerGageObjectModel.Sprite.SetSprite(BufferPowerGageObjectModel.DefaultSpriteName);
		}
		//最大ランクなら最大表示用の画像に変更する
		else
		{
			BufferPowerGageObjectModel.Sprite.color = Color.white;
			BufferPowerGageObjectModel.Sprite.SetSprite(BufferPowerGageObjectModel.GageEighthSpriteName);
		}
	}

	//ランクに合わせたゲージの色を取得する
	private Color GetPowerColor(int Rank)
	{
		//モデルに設定されている色の番号
		int ColorNum = 0;
		// A rank without a case leaves ColorNum at 0. SetPowerGageSprite only passes ranks below
		// 7.
		switch(Rank)
		{
			case 0:
				ColorNum = BufferPowerGageObjectModel.GageColorFirstNum;
				break;
			case 1:
				ColorNum = BufferPowerGageObjectModel.GageColorSecondNum;
				break;
			case 2:
				ColorNum = BufferPowerGageObjectModel.GageColorThirdNum;
				break;
			case 3:
				ColorNum = BufferPowerGageObjectModel.GageColorFourthNum;
				break;
			case 4:
				ColorNum = BufferPowerGageObjectModel.GageColorFifthNum;
				break;
			case 5:
				ColorNum = BufferPowerGageObjectModel.GageColorSixthNum;
				break;
			case 6:
				ColorNum = BufferPowerGageObjectModel.GageColorSeventhNum;
				break;
		}
		// GageColors must hold an entry for every configured color number.
		return BufferPowerGageObjectModel.GageColors[ColorNum];
	}

	//ストックモデルの設定
	public void SetStockModel(BufferDirectionStockModel model)
	{
		//このクラスで使えるように保持しておく
		StockModel = model;
	}

	//現在のセット数の設定
	public void SetStockCountModel(BufferStockCountModel model)
	{
		//このクラスで使えるように保持しておく
		StockCountModel = model;

		// The count display starts hidden. SetStockCount shows it once a surplus above zero
		// appears.
		this.StockCountModel.gameObject.SetActive(false);
	}

	//ストックの初期化
	private void StockInit()
	{
		//ランクを初期値にしておく
		StockRank = 0;
		//表示をしていないように終了のトリガーを引いておく
		for(int i = 0; i < StockModel.GageAnimators.Length; ++i)
		{
			// ResetTrigger clears a pending End trigger on each stock animator; it does not fire
			// one.
			StockModel.GageAnimators[i].ResetTrigger(StockModel.EndTriggerName);
		}
	}

	//ストックランクの設定
	private void SetStockRank(int Rank)
	{
		//現在のランクより大きければ増加分のストック演出を行う
		if(StockRank < Rank)
		{
			for(int i = 0; i < StockModel.GageAnimators.Length; ++i)
			{
				//今のランクなら変化演出
				if((StockRank - 1 < i) && (i <= Rank - 1))
				{
					// Rising from rank 1 to rank 3 fires Change on indexes 1 and 2, the newly
					// filled stocks, and Flush on every other index.
					StockModel.GageAnimators[i].SetTrigger(StockModel.ChangeTriggerName);
				}
				//そうでなければ標準状態
				else
				{
					StockModel.GageAnimators[i].SetTrigger(StockModel.FlushTriggerName);
				}
			}
			//現在のランクに切り替え
			StockRank = Rank;
		}
		//現在のランクより小さければ減少分のストック演出を行う
		else if(StockRank > Rank)
		{
			// Falling from rank 3 to rank 1 fires End on indexes 2 and 1. The bounds check skips
			// indexes the animator array does not have.
			for(int i = StockRank - 1; i > Rank - 1; --i)
			{
				//現在のランク未コるならエンド演出
				if(0 <= i && i < StockModel.GageAnimators.Length)
				{
					StockModel.GageAnimators[i].SetTrigger(StockModel.EndTriggerName);
				}
			}
			//現在のランクに切り替え
			StockRank = Rank;
		}
	}

	//最後に表示していたストックのエンド演出
	public void StockEnd()
	{
		//現在が半透明になるようなアニメーションをいれる
		for(int i = 0; i < StockModel.GageAnimators.Length; ++i)
		{
			StockModel.GageAnimators[i].ResetTrigger(StockModel.ChangeTriggerName);
			// Any pending Change is cleared before End, so a change queued in the same frame
			// cannot play after the end.
			StockModel.GageAnimators[i].SetTrigger(StockModel.EndTriggerName);
		}
	}

	//ストックのカウントを増やす
	private void SetStockCount(int count)
	{
		//数値が0以下なら終了
		if(count <= 0)
		{
			//もし、表示用のコルーチンが動いているなら終了させる
			if(this.StockCountEffectCoroutine != null)
			{
				// A surplus of zero or below stops any count animation and hides the display. An
				// unchanged positive count does nothing.
				StopCoroutine(StockCountEffectCoroutine);
				this.StockCountEffectCoroutine = null;
			}
			//オブジェクト自体を非表示にする
			StockCountModel.gameObject.SetActive(false);
		}
		//現在の数値とは違う数値なら
		else if(this.NowStockCount != count)
		{
			//オブジェクト自体は最初に表示しておく
			StockCountModel.gameObject.SetActive(true);

			//増加だった場合増加演出を流していく
			if(this.NowStockCount < count)
			{
				//もし、表示用のコルーチンが動いているならいったん終了させる
				//この後、もう一度表示用のコルーチンを回すので終了チェックは不要
				//たまにバグ起こすので念のため
				if(this.StockCountEffectCoroutine != null)
				{
					// The running animation is replaced by one that starts from the previous
					// NowStockCount, which is updated only after this new coroutine starts.
					StopCoroutine(StockCountEffectCoroutine);
				}

				//数値表示用のコルーチンを動かす
				this.StockCountEffectCoroutine =
					StartCoroutine(SetStockCountCoroutine(NowStockCount, count, 8.0f, () =>
					{
						//もしもこのままコルーチンが走っているなら消しておく
						this.StockCountEffectCoroutine = null;
					}));

				//現在の数値を更新しておく
				this.NowStockCount = count;
			}
			//数値が減少した場合は演出をいれずに瞬時に変更する
			else if(this.NowStockCount > count)
			{
				//もし、表示用のコルーチンが動いているならいったん終了させる
				if(this.StockCountEffectCoroutine != null)
				{
					// A falling count skips the jump and is drawn at once at height 0.
					StopCoroutine(StockCountEffectCoroutine);
					//もしもこのままコルーチンが走っているなら消しておく
					this.StockCountEffectCoroutine = null;
				}

				//数値を更新して非表示の位置にして表示する
				SetStockCountModel(count, 0);

				//現在の数値を更新しておく
				this.NowStockCount = count;
			}
		}
	}

	//数値を増やす際のアニメーションを出すコルーチン
	private IEnumerator SetStockCountCoroutine(int NowCount, int NextCount, float frame, Handler Finish)
	{
		//フレームの半分の値を格納
		float harfFrame = frame / 2.0f;

		//初期値を前の数値に設定
		SetStockCountModel(NowCount, 0);

		//ジャンプする高さ
		float jumpY = 0.1f;

		// With frame 8 the digit rises along half a sine wave, peaking at 0.1 at the midpoint. The
		// shown number switches from the old count to the new one once the counter passes 4.
		for(float i = 0; i < frame; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale())
		{
			//フレーム全体から割合を計算し、サイン波を計算に用いて高さを出す
			float y = jumpY * Mathf.Sin((i / frame) * 3.1415927f);

			//半分までは前の数値
			if(harfFrame < i)
			{
				//半分をすぎたらジャンプが後半に行くので後ろの数値に切り替える
				SetStockCountModel(NextCount, y);
			}
			//半分過ぎてなければ前の数値
			else
			{
				SetStockCountModel(NowCount, y);
			}

			// The counter advances by the world frame-rate scale, so the jump lasts about eight
			// scaled frames.
			yield return 0;
		}

		//終了位置を確実に指定
		SetStockCountModel(NextCount, 0);

		//終了のコールバックを返す
		Finish();
	}

	//ストックの数値を表示用のスプライトに設定する
	private void SetStockCountModel(int count, float y)
	{
		//2桁までしか表示できないので上限を設ける
		if(count >= 100)
		{
			// Counts above 99 are shown as 99, because only two digit sprites exist.
			count = 99;
		}

		//1の位と10の位に分ける
		int FirstNum = count % 10;
		// A count of 37 gives FirstNum 7 and SecondNum 3. Both index SpriteNames, so it needs
		// entries for 0 through 9.
		int SecondNum = count / 10;

		//1の位は常に表示する
		StockCountModel.FirstCount.gameObject.SetActive(true);
		StockCountModel.FirstCount.SetSprite(StockCountModel.SpriteNames[FirstNum]);
		Vector3 pos = StockCountModel.FirstCount.gameObject.transform.localPosition;
		pos.y = y;
		StockCountModel.FirstCount.gameObject.transform.localPosition = pos;

		//10の位は値がある時だけ表示する
		if(SecondNum > 0)
		{
			StockCountModel.SecondCount.gameObject.SetActive(true);
			StockCountModel.SecondCount.SetSprite(StockCountModel.SpriteNames[SecondNum]);
			pos = StockCountModel.SecondCount.gameObject.transform.localPosition;
			pos.y = y;
			StockCountModel.SecondCount.gameObject.transform.localPosition = pos;
		}
		else
		{
			StockCountModel.SecondCount.gameObject.SetActive(false);
		}
	}

	//サポーター対象を倒したときにサポーター用のエネルギー球を作る
	private void CreateSupporterEnegy(int[] UnitIDs)
	{
		for(int i = 0; i < UnitIDs.Length; ++i)
		{
			StagePlayerMonsterManager.MonsterStatus Sta =
				AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonsterByUnitID(UnitIDs[i]);
			Vector3 pos = Sta.Object.transform.position;
			DropFactory.DropColor DCol =
				AbstractManager<StagePlayerManager>.GetInstance().ConvertAttributeToDropColor(Sta.mainParam.attr);
		}
	}
}
