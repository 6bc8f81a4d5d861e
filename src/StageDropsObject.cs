/*
 * Wraps one drop GameObject on the board and drives its animations. The constructor takes the
 * drop's StageDropModel, EffectTrigger and tk2dDropButton, requests emission, touch effect and
 * needle children through factory callbacks, sets the sprites and places the drop on its grid
 * cell. The class is not a MonoBehaviour, so every coroutine runs on Model. The slide coroutine
 * moves the drop along x one lane at a time while DropUpdateFlg is set and DropUpdatePause is
 * clear. The appear and break coroutines scale the sprites, and the delete animation waits for the
 * EffectTrigger to finish. Touches and trigger hits are forwarded to outside handlers with
 * StoneID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageDropsObject
{
	//外部格納変数

	//ドロップオブジェクト
	public GameObject Drop = null;

	//モデル
	public StageDropModel Model = null;

	//Mat
	public Material DropMaterial = null;

	//PanelMat
	public Material PanelMaterial = null;

	//エフェクト制御用
	public EffectTrigger effectTrigger = null;

	//エフェクト機能(エミッション)
	public GameObject Emission = null;

	//エフェクト機能(エミッション)
	public GameObject TouchEffect = null;

	//エフェクト機能(エミッションアニメーター)
	public tk2dAnimatedSprite EmissionAnimatedSprite = null;

	//石種別ID
	public int StoneID = -1;
	/// <summary>
	/// The constructor resets crntType and wallCount, and ChangeSpriteColor later overwrites them
	/// with the requested type and wall count.
	/// </summary>
	public DropFactory.StoneType crntType = DropFactory.StoneType.Normal;
	public int lockCount = 0;
	public int wallCount = 0;

	//攻撃用針オブジェクト
	public GameObject NeedleObj = null;

	//ボタンイベント
	public tk2dDropButton ThisDropButton = null;

	//イベント設定

	//ドロップタッチイベント
	public HandlerINT DropTouchEvent = null;

	//現在ドロップアニメーションフラグ
	private bool PlayingAnimation = false;

	//出現アニメーション強制終了用フラグ
	private bool CoroutineAnimationEnd = false;

	//出現・破壊アニメーション再生中フラグ
	private bool ScaleAnimationPlaying = false;

	//三個消えたときの消滅用フラグ
	private bool DropAnimationEnd = false;

	//消滅ドロップライン
	private bool Destoroy = false;

	//一つドロップ終了
	private HandlerINT OneDropEvent = null;

	//ドロップ確認
	private HandlerINT DropCheckEvent = null;

	//ドロップ速度
	private float DropSpeed;		//縦横速度

	//ドロップ時間
	private float DropDownCount;

	//ドロップ表示位置
	private Vector3 D_pos;

	//ドロップの更新フラグ
	[HideInInspector]
	public bool DropUpdateFlg = false;

	//ドロップの更新フラグの一時停止
	[HideInInspector]
	public bool DropUpdatePause = false;

	//ドロップの強制更新フラグ
	[HideInInspector]
	public bool DropForceAnimationFlg = false;

	//エフェクトトリガーイベント
	public HandlerINT OnTriggerHander = null;

	//ドロップタッチアニメーション待機フラグ
	bool AnimationWait = true;
    
    
    //エフェクトフラグ
    private bool TouchEffectFlg = false;

    //コンストラクタ
	public StageDropsObject(GameObject Drop, DropFactory.DropColor color, int la, int li, int ID, Camera ViewCamera, float DownCount, int NeedleID, DropFactory.StoneType type = DropFactory.StoneType.Normal, int nWallCount = 0)
	{
		this.Drop = Drop;

		// Subscribing here lets EffectAnimationEnd set the flag that TriggerWait polls.
		effectTrigger = this.Drop.GetComponent<EffectTrigger>();
		effectTrigger.AnimationFinish += EffectAnimationEnd;

		Model = this.Drop.GetComponent<StageDropModel>();
		Model.OnTriggerEvent += OnTriggerEvent;

		StoneID = ID;
		crntType = DropFactory.StoneType.Normal;
		lockCount = 0;
		wallCount = 0;

		ThisDropButton = this.Drop.GetComponent<tk2dDropButton>();
		ThisDropButton.ButtonDownEvent += ButtonDownEvent;
		ThisDropButton.viewCamera = ViewCamera;

		// Emission, TouchEffect and NeedleObj are assigned inside factory callbacks, which is why
		// EmissionActive, TouchEffectActiveOn and SetNeedleOn check them for null.
		AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.Emission
			, (GameObject a) =>
			{
				Emission = a;
				Emission.transform.parent = this.Drop.transform;
				Vector3 pos = Emission.transform.position;
				// Puts the emission 0.1 below the drop's own depth value; it starts hidden until
				// EmissionActive shows it.
				pos.z = AbstractManager<DepthManager>.GetInstance().MITAMADropDepth - 0.1f;
				Emission.transform.position = pos;

				EmissionAnimatedSprite = Emission.GetComponent<tk2dAnimatedSprite>();

				Emission.SetActive(false);


			}
		);

        
        AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.DropTouchEffect
            , (GameObject a) =>
            {
                TouchEffect = a;
                TouchEffect.transform.parent = this.Drop.transform;
                Vector3 pos = TouchEffect.transform.position;
                // The touch effect's z is the difference between two depth values rather than a
                // single depth.
                pos.z = AbstractManager<DepthManager>.GetInstance().Effect_DropTouchEffect - AbstractManager<DepthManager>.GetInstance().MITAMADropDepth;
                TouchEffect.transform.position = pos;

                TouchEffect.SetActive(false);
            }
        );

		AbstractManager<RodFactory>.GetInstance().CreateNeedle(NeedleID
		, (GameObject a) =>
		{
			NeedleObj = a;
			NeedleObj.transform.parent = this.Drop.transform;
			NeedleObj.transform.position = new Vector3(0f, 0f, AbstractManager<DepthManager>.GetInstance().Enemy_NeedleDepth);
			NeedleObj.SetActive(false);
		}
		, () =>
		{ }
		);

		thisColor = color;
		// The type and wall count are applied here, after the three resets above.
		ChangeSpriteColor(thisColor, type, nWallCount);

		Lane = la;
		Line = li;
		// DropSpeed is the x distance moved per frame unit at full speed. For example, a stone
		// width of 1.0 and DownCount of 10 give 0.1, so one cell takes about ten steps at frame
		// scale 1.
		DropSpeed = AbstractManager<DropFactory>.GetInstance().GetStoneWidth() / DownCount;	//縦横の移動距離の違い対応ドロップ速度を計算する
		// D_pos holds the logical drop position; CheckNowPosition compares against it and the
		// slide coroutine moves it.
		D_pos = AbstractManager<DropFactory>.GetInstance().GetPosition(Line, Lane);
		DropDownCount = DownCount;

		PlayingAnimation = false;
		// GetPosition takes line first and lane second; every call in this class keeps that order.
		this.Drop.transform.position = AbstractManager<DropFactory>.GetInstance().GetPosition(li, la);

		//追加
		Vector3 tempPos = this.Drop.transform.position;
		// After the cell position is set, z is replaced with the drop depth.
		tempPos.z = AbstractManager<DepthManager>.GetInstance().MITAMADropDepth;
		this.Drop.transform.position = tempPos;
    }
		
	//現ライン
	public  int Lane
	{
		get;
		private set;
	}
	//現ンーン
	public  int Line
	{
		get;
		private set;
	}

	//石の色
	public DropFactory.DropColor thisColor
	{
		get;
		private set;
	}

	//座標判定用
	public bool CheckNowPosition(int line , int lane)
	{
		// Compares only x and y. D_pos is set to the exact cell position on construction and on
		// each lane arrival, so this matches a drop resting on that cell.
		Vector3 temp = AbstractManager<DropFactory>.GetInstance().GetPosition(line, lane);
		if (D_pos.x == temp.x && D_pos.y == temp.y)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void TouchAnimationActive(bool active)
	{
		if (active)
		{
			// AnimationWait records which trigger was sent last, so repeated calls with the same
			// value do not fire the trigger again.
			if (AnimationWait)
			{
				AnimationWait = false;
				PlayAnimation(AnimationType.rot);
			}
		}
		else
		{
			if (!AnimationWait)
			{
				AnimationWait = true;
				PlayAnimation(AnimationType.wait);
			}
		}
	}

	//アニメーション指定呼び出し
	public void PlayAnimation(AnimationType type)
	{
		// The enum value indexes AnimationName, so that array must list trigger names in
		// AnimationType order, from 0 to 6.
		Model.Anima.SetTrigger(Model.AnimationName[(int)type]);
	}

	//アニメーション指定再生速度
	public void SetPlayAnimationSpeed(float speed)
	{
		// Clamps the speed to the range 0 to 1; for example, 1.5 becomes 1 and -0.2 becomes 0.
		if (speed > 1.0f)
		{
			speed = 1.0f;
		}
		else if (speed < 0f)
		{
			speed = 0f;
		}

		Model.Anima.speed = speed;
	}

	//アニメーション終了を待つコルーチン(機能直接作成、leanTweenが使えないから)
	public IEnumerator TriggerWait(Handler Finish)
	{
		// Polls once per frame until EffectAnimationEnd sets DropAnimationEnd, then runs Finish.
		while (!DropAnimationEnd)
		{
			yield return 0;
		}

		Finish();
	}

	//エフェクトアニメーションが終わったら
	private void EffectAnimationEnd()
	{
		DropAnimationEnd = true;
	}

	//ドロップ拡張演出
	public void DropExpansion()
    {
        Model.StartCoroutine(DropExpansionCoroutine());
    }

    IEnumerator DropExpansionCoroutine()
    {
		// After two frames the transform jumps to 1.25 times its starting scale, and after eight
		// more frames it returns to the starting scale.
		Vector3 dt = Drop.transform.localScale;
        Vector3 ndt = Drop.transform.localScale;
		Vector3 bigd = dt * 1.25f;

        int ExFrame = 2;																			//拡大するフレーム数
        int MinFrame = 8;																			//縮小するフレーム数
		float speedx = (bigd.x - dt.x) / ExFrame;
		float speedy = (bigd.x - dt.x) / ExFrame;
            
        for (int i = 0; i < ExFrame; i++)
        {
			ndt.x += speedx;
			ndt.y += speedy;
            yield return 0;
        }

		Drop.transform.localScale = bigd;


		speedx = (bigd.x - dt.x) / MinFrame;
		speedy = (bigd.x - dt.x) / MinFrame;

        for (int i = 0; i < MinFrame; i++)
        {
			ndt.x -= speedx;
			ndt.y -= speedy;
            yield return 0;
        }

		Drop.transform.localScale = dt;
    }

	//針表示角度設定
	public void SetNeedleOn(float deg)
	{
		if (NeedleObj != null)
		{
			// Only the z angle changes; the x and y rotations are kept.
			Vector3 angle = NeedleObj.transform.rotation.eulerAngles;
			angle.z = deg;

			NeedleObj.transform.rotation = Quaternion.Euler(angle);

			NeedleObj.SetActive(true);
		}
	}

	//針非表示
	public void SetNeedleOff()
	{
		if (NeedleObj != null)
		{
			NeedleObj.SetActive(false);
		}
	}

	//エフェクトトリガーイベント
	private void OnTriggerEvent(Collider other)
	{
		if (OnTriggerHander != null)
		{
			// Forwards StoneID rather than the collider, so listeners only learn which drop was
			// hit.
			OnTriggerHander(StoneID);
		}
	}

	//破棄処理
	public void Destroy()
	{
		// Setting CoroutineAnimationEnd makes a running appear or break coroutine exit at its next
		// check without calling Finish.
		if (PlayingAnimation)
		{
			CoroutineAnimationEnd = true;
		}

		// Model lives on Drop, so destroying Drop also ends the coroutines that Unity runs on it.
		UnityEngine.Object.Destroy(Drop);
		Drop = null;

		Destoroy = true;
	}

	//ボタンが押されると
	private void ButtonDownEvent(tk2dDropButton button)
	{
		if (DropTouchEvent != null)
		{
			DropTouchEvent(StoneID);
		}
	}

	//カラー更新用
	public void ChangeSpriteColor(DropFactory.DropColor color, DropFactory.StoneType type = DropFactory.StoneType.Normal, int nWallCount = 0)
	{
		thisColor = color;
		crntType = type;
		wallCount = nWallCount;

		// The sprite index is the color value minus 2, so a color whose value is 2 uses entry 0,
		// and colors below 2 have no entry.
		Model.DropGraphic.SetSprite(AbstractManager<DropFactory>.GetInstance().DropSpriteColorIDs[(int)color - 2]);

		if (type == DropFactory.StoneType.Normal)
		{
			// Normal stones show no panel.
			Model.PanelGraphic.gameObject.SetActive(false);
		}
		else
		{
			Model.PanelGraphic.gameObject.SetActive(true);
			// Panel sprite IDs are offset by DropColorCount. For example, a type entry of 3 with 5
			// drop colors gives sprite 8.
			Model.PanelGraphic.SetSprite(AbstractManager<DropFactory>.GetInstance().StoneSpriteTypeIDs[(int)type] + AbstractManager<DropFactory>.GetInstance().DropColorCount);
		}
	}
	
	//ドロップの色の基本値を変更する
	public void SetToEnable()
	{
		// Full white restores the sprite colors; the same tint goes to both drop and panel.
		Color color = new Color(1f, 1f, 1f, 1f);
		SetBaseColor(color);
	}

	//ドロップの色の基本値を変更する
	public void SetToDisable()
	{
		// The disabled look is a uniform 65% gray on both drop and panel, with alpha kept at 1.
		Color color = new Color(0.65f, 0.65f, 0.65f, 1f);
		SetBaseColor(color);
	}
	
	//ドロップの色の基本値を変更する
	private void SetBaseColor(Color color)
	{
		Model.DropGraphic.color = color;
		Model.PanelGraphic.color = color;
	}

	//掘削で選択中のドロップの色を変更する
	public void SetEnableAddColor()
	{
		SetDropAddColor(0.5f);
	}

	//掘削で選択中を解除
	public void SetDisableAddColor()
	{
		SetDropAddColor(0f);
	}

	//ドロップの色を変更する
	public void SetDropAddColor(float addColor)
	{
	}

    //ドロップアニメーションフラグ返信
    public bool AnimationCheck()
    {
        // True while a slide, appear or break coroutine started by this class has not yet reached
        // its completion callback.
        return PlayingAnimation;
    }

    //ドロップ処理追加
    public void AddHandler(HandlerINT OneDropFinish, HandlerINT DropCheck)
    {
        OneDropEvent = OneDropFinish;
        DropCheckEvent = DropCheck;
    }
    
    //ドロップ移動
    public void DropStoneNext(int StartLine, int StartLane, int NowLine, int NowLane)
    {
        // Lane and Line take the destination at once, so callers see the final cell while the drop
        // is still sliding from StartLane.
        Line = NowLine;
        Lane = NowLane;

        PlayingAnimation = true;

        // When first is false and StartCount is 0, the start delay is skipped and there is no
        // first-finish callback.
        Model.StartCoroutine(StartDropCoroutine(false, StartLine, StartLane, 0, null,
			() =>
			{
				PlayingAnimation = false;
			}
			)
		);
    }

    //最初上から ドロップ処理開始
    public void StartDropStone(int StartLine, int StartLane, int StartCount, HandlerINT FirstFinsih, Handler SoundPlay)
    {
        // Clearing DropUpdateFlg holds the coroutine until the caller sets it again.
        DropUpdateFlg = false;
        PlayingAnimation = true;

        Model.StartCoroutine(StartDropCoroutine(true, StartLine, StartLane, StartCount, 
            () =>
            {
                if (FirstFinsih != null)
                {
                    FirstFinsih(StoneID);
                }
            }, 
			() =>	//追加
			{
				// When the drop arrives, the sound handler runs and then PlayingAnimation is
				// cleared.
				SoundPlay();

				//5/15追加
				PlayingAnimation = false;
			}
			)
		);
    }

    //ドロップコルーチン
    IEnumerator StartDropCoroutine(bool first, int StartLine, int StartLane, int StartCount, Handler FirstFinish, Handler Finish)
    {
        // On a first drop, the start is pushed five stone widths against the travel direction. For
        // example, when DOWNANGLERIGHT moves x downward, a cell at x = 2 with width 1 starts at x
        // = 7.
        D_pos = AbstractManager<DropFactory>.GetInstance().GetPosition(StartLine, StartLane);

		//early
		if (first)
		{
			//ラインの初期化
			if (AbstractManager<NewGameManager>.GetInstance().DOWNANGLERIGHT)
			{
				D_pos.x += AbstractManager<DropFactory>.GetInstance().GetStoneWidth() * 5;
			}
			else
			{
				D_pos.x -= AbstractManager<DropFactory>.GetInstance().GetStoneWidth() * 5;
			}
		}

		//早送り対応
		SetDropPosition(D_pos);

		//実行待ち時間
		float count = StartCount * (DropDownCount + AbstractManager<GameDefineManager>.GetInstance().DropDownWaitFrame
			* AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()
			);

		// Delay of StartCount × (DropDownCount + DropDownWaitFrame × DesignationFrameMul) frame
		// units, advanced by the frame-rate scale per frame. For example, 2 × (10 + 5 × 1) = 30
		// frames at scale 1; frames while held or paused do not count.
		for (float i = 0; i < count; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale())
		{
			while (!DropUpdateFlg || DropUpdatePause)
			{
				if (Drop == null)
				{
					break;
				}

				yield return 0;
			}
			yield return 0;
		}


		//最初のドロップ更新終了イベント
		if (FirstFinish != null)
		{
			// Fires once the delay ends, before any movement.
			FirstFinish();
		}
        

        //ドロップ縦移動時差
		float PlusSpeed = DropSpeed / (AbstractManager<GameDefineManager>.GetInstance().DropDownAcceleFrame
			* AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()
			);
		// Starts at PlusSpeed; the acceleration step below raises NowSpeed but never above
		// DropSpeed.
		float NowSpeed = PlusSpeed;

        Vector3 NextPos = new Vector3();
        NextPos = new Vector3();

        // A first drop aims at its own start cell, because it slides in from off the cell;
        // otherwise it aims one lane ahead, or at the start cell if it is already on Lane.
        if (StartLane != Lane)
        {
            if (first)
            {
                NextPos = AbstractManager<DropFactory>.GetInstance().GetPosition(StartLine, StartLane);
            }
            else
            {
                // A later move aims at the next cell's position, one lane index along the drop direction.
                NextPos = AbstractManager<DropFactory>.GetInstance().GetPosition(StartLine, AbstractManager<NewGameManager>.GetInstance().DOWNANGLERIGHT ? StartLane - 1 : StartLane + 1);
            }
        }
        else
        {
            NextPos = AbstractManager<DropFactory>.GetInstance().GetPosition(StartLine, StartLane);
        }

        // A first drop runs at least one pass to slide onto its start cell even when StartLane
        // already equals Lane.
        while (StartLane != Lane || first)
        {
			while (!DropUpdateFlg || DropUpdatePause)
			{
				if (Drop == null)
				{
					break;
				}
				yield return 0;
			}

			// With Drop gone, the loop only yields; it stops when the coroutine is stopped with
			// Model.
			if (Drop == null)
			{
				yield return 0;
				continue;
			}

			//ドロップ移動
			if (AbstractManager<NewGameManager>.GetInstance().DOWNANGLERIGHT)
			{
				D_pos.x -= NowSpeed * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
				// On reaching NextPos the drop snaps to its cell. The lane advances except on the
				// first arrival. For example, StartLane 3 with Lane 1 snaps to lane 2, then lane
				// 1, and then the loop ends.
				if (D_pos.x <= NextPos.x)
				{
					//次に移動
					if (Drop != null)
					{
						if (!first)
						{
							StartLane--;
						}
						first = false;
						D_pos = AbstractManager<DropFactory>.GetInstance().GetPosition(StartLine, StartLane);
						if (StartLane != Lane)
						{
							NextPos = AbstractManager<DropFactory>.GetInstance().GetPosition(StartLine, StartLane - 1);
						}
                        //早送り対応
                        SetDropPosition(D_pos);
					}
					yield return 0;
					continue;
				}
			}
			else
			{
				D_pos.x += NowSpeed * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
				// Mirror of the branch above: x grows, StartLane counts up and the next target is
				// one lane higher.
				if (D_pos.x >= NextPos.x)
				{
					//次に移動
					if (Drop != null)
					{
						if (!first)
						{
							StartLane++;
						}
						first = false;
						D_pos = AbstractManager<DropFactory>.GetInstance().GetPosition(StartLine, StartLane);
						if (StartLane != Lane)
						{
							NextPos = AbstractManager<DropFactory>.GetInstance().GetPosition(StartLine, StartLane + 1);
						}
                        //早送り対応
                        SetDropPosition(D_pos);
					}
					yield return 0;
					continue;
				}
			}
          
            //縦移動
            //早送り対応
            SetDropPosition(D_pos);
			// Caps NowSpeed at DropSpeed; below the cap, the increment is scaled by the frame-rate
			// scale like the movement.
			if (NowSpeed + PlusSpeed * (AbstractManager<GameDefineManager>.GetInstance().DropDownAcceleFrame
				* AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()
				) >= DropSpeed)
            {
                NowSpeed = DropSpeed;
            }
            else
            {
				NowSpeed += PlusSpeed * (AbstractManager<GameDefineManager>.GetInstance().DropDownAcceleFrame
					* AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()
					)
					* AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
            }
			yield return 0;
        }

        // Reached only after arrival on Lane.
        Finish();
    }
    
	//早送り対応
	private void SetDropPosition(Vector2 pos)
	{
		// Only x and y are copied, so the depth set in the constructor is kept.
		Vector3 temp = Drop.transform.position;
		temp.x = pos.x;
		temp.y = pos.y;
		Drop.transform.position = temp;
	}

	////ドロップ開始
	public void StartBornAnimation(int count, Handler Finish)
    {
        // Interrupting an old scale animation this way makes the new AppearCoroutine wait until
        // the old coroutine clears the flag, so the two never scale together.
        if (ScaleAnimationPlaying)
        {
            CoroutineAnimationEnd = true;
        }

        PlayingAnimation = true;
        ScaleAnimationPlaying = true;

        Model.StartCoroutine(AppearCoroutine(count, 
			() =>
			{
				ScaleAnimationPlaying = false;
				Finish();
				PlayingAnimation = false;
			}
			)
		);
    }

	//ドロップ出現コルーチン
	IEnumerator AppearCoroutine(int count, Handler Finish)
    {
		//前アニメーション終了まで待つ
		while (CoroutineAnimationEnd)
		{
			yield return 0;
		}

        // Starts from zero scale on both sprites.
        Vector3 temp = Model.DropGraphic.scale;
        temp.x = 0f;
        temp.y = 0f;
        temp.z = 0f;
        Model.DropGraphic.scale = temp;
		Model.PanelGraphic.scale = temp;
       
		float nAppearCounter = 0;
        while (nAppearCounter < count)
        {
            // Runs a step when DropUpdateFlg or DropForceAnimationFlg is set and the drop is not
            // paused, because && binds tighter than ||.
            while (!DropUpdateFlg && !DropForceAnimationFlg || DropUpdatePause)
            {
                yield return 0;
            }
            nAppearCounter++;
            float ratio = (float)nAppearCounter / count;
            // Scale is sin(ratio × 3π/4) × √2. It peaks at about 1.414 at ratio 2/3 and ends at
            // exactly 1.0 at ratio 1; ratio 0.5 gives about 1.31. A count of 0 skips the loop and
            // leaves the scale at zero.
            float th = ratio * Mathf.PI * 3f / 4f;
            float fy = Mathf.Sin(th) * 2f / Mathf.Sqrt(2f);
            float scale = fy;
            Vector3 temp2 = Model.DropGraphic.scale;
            temp2.x = scale;
            temp2.y = scale;
            temp2.z = scale;
			Model.DropGraphic.scale = temp2;
			Model.PanelGraphic.scale = temp2;
            yield return 0;

            if (CoroutineAnimationEnd)
            {
                break;
            }
        }

        // An interrupted run clears the flag for the waiting coroutine and skips Finish, so the
        // new animation's own callback handles PlayingAnimation.
        if (!CoroutineAnimationEnd)
        {
            Finish();
        }
        else
        {
            CoroutineAnimationEnd = false;
        }
    }

    //ドロップ破壊
    public void StartDeleteAnimation(int count, Handler Finish)
    {
        if (ScaleAnimationPlaying)
        {
            CoroutineAnimationEnd = true;
        }

        PlayingAnimation = true;
        ScaleAnimationPlaying = true;
        Model.StartCoroutine(BreakCoroutine(count, 
			() =>
			{
				ScaleAnimationPlaying = false;
				Finish();
				PlayingAnimation = false;
			}
			)
		);
    }

    //ドロップ破壊コルーチン
    IEnumerator BreakCoroutine(int count, Handler Finish)
    {
        int nBreakCounter = 0;
        while (nBreakCounter < count)
        {
            nBreakCounter++;
            // Ratio runs from (count−1)/count down to 0 on the same curve, so the last frame gives
            // scale 0. For a count of 4, the scales are about 1.39, 1.31, 0.79 and 0. Unlike
            // appearing, this ignores the update and pause flags.
            float ratio = (count - nBreakCounter) / (float)count;
            float th = ratio * Mathf.PI * 3f / 4f;
            float fy = Mathf.Sin(th) * 2f / Mathf.Sqrt(2f);
            float scale = fy;
            Vector3 temp2 = Model.DropGraphic.scale;
            temp2.x = scale;
            temp2.y = scale;
            temp2.z = scale;
            Model.DropGraphic.scale = temp2;
			Model.PanelGraphic.scale = temp2;
            yield return 0;

            if (CoroutineAnimationEnd)
            {
                break;
            }
        }
        if (!CoroutineAnimationEnd)
        {
            Finish();
        }
        else
        {
            CoroutineAnimationEnd = false;
        }
    }

	//エミッションフレーム番号取得
	public int GetEmissionFrame()
	{
		// Returns 0 when no clip is playing.
		if (EmissionAnimatedSprite.Animator.CurrentClip != null)
		{
			return EmissionAnimatedSprite.Animator.CurrentFrame;
		}
		else
		{
			return 0;
		}
	}
    
	//エミッション表示
	public void EmissionActive(bool active, int Fram = -1)
	{
		if (Emission != null)
		{
			// Acts only on a state change; a frame of -1 leaves the animation position as it is.
			if (Emission.activeInHierarchy != active)
			{
				Emission.SetActive(active);
				if (Fram != -1)
				{
					EmissionAnimatedSprite.PlayFromFrame(Fram);
				}
			}
		}
	}



    //タッチアンカーの表示
    public void TouchEffectActiveOff()
    {
        // Only re-arms the effect; the visible effect is hidden by its own timer.
        TouchEffectFlg = false;
    }

	//タッチアンカーの表示
	public void TouchEffectActiveOn()
	{
		if (TouchEffect != null)
		{
            // TouchEffectFlg blocks replays until TouchEffectActiveOff is called.
            if (!TouchEffectFlg)
            {
                TouchEffectFlg = true;

                if (TouchEffect.activeInHierarchy)
                {
                    Model.StopCoroutine("WaitTouchEffectCoroutine");
                    // An already visible effect restarts its animator state from the start before
                    // a new hide timer begins.
                    TouchEffect.GetComponent<Animator>().Play(0);
                    Model.StartCoroutine(WaitTouchEffectCoroutine(14, () =>
                    {
                        TouchEffect.SetActive(false);
                    }));
                }
                else
                {
                    TouchEffect.SetActive(true);
                    Model.StartCoroutine(WaitTouchEffectCoroutine(14, () =>
                    {
                        TouchEffect.SetActive(false);
                    }));
                }
            }

           
		}
	}

    IEnumerator WaitTouchEffectCoroutine(float waitFrame, Handler Finish)
    {
        // Converts frames to seconds. For example, 14 frames × 1 ÷ 60 fps ≈ 0.23 s.
        yield return new WaitForSeconds(waitFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate);
        Finish();
    }

    //イベント削除
    public void DeleteEvent()
    {
        ThisDropButton.ButtonDownEvent -= ButtonDownEvent;
    }

    //コルーチン全終了
    public void DeleteCoroutine()
    {
        // Stops every coroutine on Model, including slides and scale animations, without running
        // their callbacks, so flags such as PlayingAnimation keep their last values.
        Model.StopAllCoroutines();
    }

	//ドロップ削除アニメーション
	public void DeleteAnimation(HandlerObj Finish)
	{
		// If Model is inactive, no coroutine starts and Finish is never called.
		if (Model.isActiveAndEnabled)
		{
			Model.StartCoroutine(DropDeleteAnimationCoroutine(
				()=>
				{
					Finish(this);
				}
				)
		    );
		}
	}

	//ドロップ削除アニメーションコルーチン
	IEnumerator DropDeleteAnimationCoroutine(Handler Finish)
	{
		bool loop = true;

		AnimationType[] randtype = {
			AnimationType.Drop_BossClear1,
			AnimationType.Drop_BossClear2,
			AnimationType.Drop_BossClear3,
			AnimationType.Drop_BossClear4
		};


		// Random.Range with integers excludes the upper bound, so one of the four clear triggers
		// is picked.
		PlayAnimation(randtype[UnityEngine.Random.Range(0, randtype.Length)]);
		// Cleared before waiting so that an earlier effect finish does not end this wait at once.
		DropAnimationEnd = false;
		Model.StartCoroutine(TriggerWait(()=>
		{
			loop = false;
		}));

		while(loop)
		{
			yield return 0;
		}

		Finish();
	}

	public enum AnimationType
	{
		wait = 0,
		rot = 1,
        reset = 2,
		Drop_BossClear1 = 3,
		Drop_BossClear2 = 4,
		Drop_BossClear3 = 5,
		Drop_BossClear4 = 6,
	}
}
