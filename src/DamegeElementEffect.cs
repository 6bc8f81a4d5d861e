/*
 * Holds per-object state for short-lived battle effects: element hit pools, touch and bomb
 * flashes, attack-type markers and combo counters. Each wrapper keeps a scene object plus its
 * animator or EffectTrigger, exposes show, hide and ObjectDestroy calls, and keeps the object
 * hidden when idle. RotEffectStatus is the shared core: Play shows and rotates it, CheckTime or
 * the end-of-animation event raise OffTrigger, and OffElement hides it and clears its flags.
 * ElementEffectStatus pools several RotEffectStatus by index, and the two combo types turn a count
 * into up to two digit sprites plus an animator trigger.
 */
using UnityEngine;


/// <summary>
/// Plain data for one element hit. The Sub argument is stored in the field.
/// </summary>
public class DamegeElementEffect
{
	public DropFactory.DropColor Color;
	public int Power;
	public bool Sub;
	public DamegeElementEffect (DropFactory.DropColor color, int power, bool Sub = false)
	{
		this.Color = color;
		this.Power = power;
		this.Sub = Sub;
	}
}

/// <summary>
/// エレメントエフェクトステータスを纏める
/// </summary>
public class ElementEffectStatus
{
	//エレメントごとのエフェクトオブジェクト
	public RotEffectStatus[] ElementObjs;
	/// <summary>
	/// Slot 0 wraps the given object and each further slot wraps a clone under the same parent;
	/// ElementCount must be at least 1, or slot 0 cannot be assigned.
	/// </summary>
	public ElementEffectStatus(GameObject obj, int ElementCount)
	{
		//エフェクトの演出分だけ作成する。
		ElementObjs = new RotEffectStatus[ElementCount];
		ElementObjs [0] = new RotEffectStatus (obj);

		for (int i = 1; i < ElementObjs.Length; ++i) {
			GameObject newobj = GameObject.Instantiate (obj);
			newobj.transform.parent = obj.transform.parent;
			ElementObjs [i] = new RotEffectStatus (newobj);
		}
	}

	/// <summary>
	/// 生存しているか確認
	/// </summary>
	/// <returns>false生存していない</returns>
	public bool NullCheck()
	{
		// Only slot 0 is tested: this returns true once its object is gone (ObjectDestroy sets it
		// to null) and false while it exists.
		if (ElementObjs [0].RotObj != null) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// このエフェクトを削除する
	/// </summary>
	public void ObjectDestroy()
	{
		for (int i = 0; i < ElementObjs.Length; ++i) {
			ElementObjs[i].ObjectDestroy ();
		}
	}

	/// <summary>
	/// エフェクト再生
	/// </summary>
	/// <param name="position">位置</param>
	/// <returns>ID</returns>
	public int Play(Vector3 position)
	{//エフェクトを再生し、登録されているIDを返す
		// Takes the first slot not in use, plays it unrotated and returns its index as the ID. -1
		// means every slot is busy, and that value must not be passed to OffElement or
		// GetOffTrigger.
		int ID = -1;
		for (int i = 0; i < ElementObjs.Length; ++i) {
			if(ElementObjs[i].OnEffect == false){
				ElementObjs[i].Play(position, 0);
				ID = i;
				break;
			}
		}



		return ID;
	}

	/// <summary>
	/// このエフェクトをIDへ基づいて、敵の属性と重なった時に消すためのフラグ設置
	/// </summary>
	/// <param name="ID">I.</param>
	public void OffElement(int ID)
	{
		//エフェクトの削除フラグを立てる
		ElementObjs[ID].OffElement();
	}

	/// <summary>
	/// IDに基づいて、消さなければいけない（終了時間を過ぎているなど）場合true
	/// </summary>
	/// <returns><c>true</c>, if off trigger was gotten, <c>false</c> otherwise.</returns>
	/// <param name="ID">I.</param>
	public bool GetOffTrigger(int ID)
	{
		// Advances the slot's frame timer as a side effect, so it is meant to be called once per
		// frame. It reports true after more than 60 timer frames, or once the slot's animation has
		// signalled its end.
		ElementObjs [ID].CheckTime ();
		return ElementObjs [ID].OffTrigger;
	}
}

/// <summary>
/// タッチエフェクトひとつひとつの状態
/// </summary>
public class TouchEffectStatus
{
	//属性落とし成立時のエフェクト
	public GameObject TouchObj;
	
	//有効時のドロップの位置（Line スロットイン演出防止）
	public int Line;
	/// <summary>
	/// Both stay -1 while idle; Enable stores the drop slot and Disable resets them.
	/// </summary>
	public int Lane;

	//効果発生フラグ trueの時、エフェクト発生
	public bool TouchEnable;

	//アニメータ
	private Animator anima;
    
    public int TouchEffcetFrame = 14;
	
	/// <summary>
	/// Hides the object at once; the object must carry an Animator for RePlay.
	/// </summary>
	public TouchEffectStatus(GameObject obj)
	{
		TouchObj = obj;
        TouchObj.SetActive(false);
		TouchEnable = false;
		
		Line = -1;
		Lane = -1;
		
		anima = TouchObj.GetComponent<Animator>();
	}
	
	public void ObjectDestroy()
	{
		anima = null;
		GameObject.Destroy (TouchObj);
	}
	
	/// <summary>
	/// Shows the effect over the drop at Line and Lane, using the drop's x and y and the
	/// touch-effect depth as z.
	/// </summary>
	public void Enable(int Line, int Lane)
	{
		TouchObj.SetActive(true);
		TouchEnable = true;
		
		this.Line = Line;
		this.Lane = Lane;
		
		//位置の割り出し
		var pos = AbstractManager<DropFactory>.GetInstance().GetPosition (Line, Lane);
		pos.z = AbstractManager<DepthManager>.GetInstance ().Effect_DropTouchEffect;
		TouchObj.transform.position = pos;
	}
	
	public void RePlay()
	{
		//アニメーションを再生しなおす（連打された時に再生される）
		anima.Play (0);
	}
	
	public void Disable()
	{
		TouchObj.SetActive(false);
		TouchEnable = false;
		
		Line = -1;
		Lane = -1;
	}
}

/// <summary>
/// Bomb flash; Enable takes a world position rather than a drop slot and keeps only its x and y.
/// </summary>
public class BomberEffectStatus
{
	public GameObject BombObj;
	public bool BombEnable;
	
	//アニメータ
	private Animator anima;

    public int BombEffcetFrame = 41;
	
	public BomberEffectStatus(GameObject obj)
	{
		BombObj = obj;
		BombObj.SetActive(false);
		BombEnable = false;
		
		anima = BombObj.GetComponent<Animator>();
	}
	
	public void ObjectDestroy()
	{
		anima = null;
		GameObject.Destroy (BombObj);
	}
	
	public void Enable(Vector3 pos)
	{
		BombObj.SetActive(true);
		BombEnable = true;
		
		//位置の割り出し
		var position = pos;
		position.z = AbstractManager<DepthManager>.GetInstance ().Effect_DamegeElementDepth;
		BombObj.transform.position = position;
	}
	
	public void RePlay()
	{
		//アニメーションを再生しなおす（連打された時に再生される）
		anima.Play (0);
	}
	
	public void Disable()
	{
		BombObj.SetActive(false);
		BombEnable = false;
	}
}

/// <summary>
/// Attack-type marker: AttackTypeObj is placed directly, while the rotating part inside it is
/// handled by EffectStatus, whose OffTrigger and OnEffect flags are passed through.
/// </summary>
public class AttackTypeEffectStatus
{
	//属性落とし成立時のエフェクト
	public GameObject AttackTypeObj;
	public EffectAttackTypeElement AttackTypeElementModel;

	//Rot
	public RotEffectStatus EffectStatus;

	public int Attribute;

	public AttackTypeEffectStatus(GameObject obj, int attribute)
	{
		Attribute = attribute;

		AttackTypeObj = obj;
		AttackTypeElementModel = obj.GetComponent<EffectAttackTypeElement> ();

		anima = AttackTypeElementModel.RootObject.GetComponent<Animation>();
		
		EffectStatus = new RotEffectStatus (AttackTypeElementModel.BaseObject);
	}
	
	//アニメータ
	private Animation anima;
	
	public bool OffTrigger
	{
		get { return EffectStatus.OffTrigger;}
	}

	public bool OnEffect
	{
		get { return EffectStatus.OnEffect;}
	}

	public void ObjectDestroy()
	{
		EffectStatus.ObjectDestroy ();
	}
	
	/// <summary>
	/// Vector3 is a value type, so the outer object keeps the given z while the rotating part is
	/// placed at z 0. The animation is frozen at a time set by the combo count; ComboCount 12 with
	/// multiplier 1 at 60 frames per second samples 0.2 seconds.
	/// </summary>
	public void Play(Vector3 position, float deg, int ComboCount)
	{
		AttackTypeObj.transform.position = position;
		position.z = 0;
		EffectStatus.Play (position, deg);

		anima[anima.clip.name].time = ComboCount * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul () / Application.targetFrameRate;
		anima[anima.clip.name].speed = 0;
		anima.Play ();
	}
	
	/// <summary>
	/// Maps a damage value onto steps 1 to 36 through eight configured thresholds. The first five
	/// bands each span four steps and the last three span five; anything above the eighth threshold
	/// gives 36. With first at 1000, a value of 500 gives 500/250 + 1 = 3 and 1000 gives 5. Each
	/// gap must be at least 4 (5 for the last three), or the integer division throws.
	/// </summary>
	private float GetTimeForMaxDamege(int MaxDamege)
	{
		int first = AbstractManager<GameDefineManager>.GetInstance ().BufferDirectionRankValueFirst;
		int second = AbstractManager<GameDefineManager>.GetInstance ().BufferDirectionRankValueSecond;
		int third = AbstractManager<GameDefineManager>.GetInstance ().BufferDirectionRankValueThird;
		int fourth = AbstractManager<GameDefineManager>.GetInstance ().BufferDirectionRankValueFourth;
		int fifth = AbstractManager<GameDefineManager>.GetInstance ().BufferDirectionRankValueFifth;
		int sixth = AbstractManager<GameDefineManager>.GetInstance ().BufferDirectionRankValueSixth;
		int seventh = AbstractManager<GameDefineManager>.GetInstance ().BufferDirectionRankValueSeventh;
		int eighth = AbstractManager<GameDefineManager>.GetInstance ().BufferDirectionRankValueEighth;
		
		int time = 0;
		if (MaxDamege <= first) {
			time = (MaxDamege / (first / 4)) + 1;
		} else if (MaxDamege <= second) {
			time = ((MaxDamege - first) / ((second - first) / 4)) + 5;
		} else if (MaxDamege <= third) {
			time = ((MaxDamege - second) / ((third - second) / 4)) + 9;
		} else if (MaxDamege <= fourth) {
			time = ((MaxDamege - third) / ((fourth - third) / 4)) + 13;
		} else if (MaxDamege <= fifth) {
			time = ((MaxDamege - fourth) / ((fifth - fourth) / 4)) + 17;
		} else if (MaxDamege <= sixth) {
			time = ((MaxDamege - fifth) / ((sixth - fifth) / 5)) + 21;
		} else if (MaxDamege <= seventh) {
			time = ((MaxDamege - sixth) / ((seventh - sixth) / 5)) + 26;
		} else if (MaxDamege <= eighth) {
			time = ((MaxDamege - seventh) / ((eighth - seventh) / 5)) + 31;
		} else {
			time = 36;
		}
		return time;
	}
	/// <summary>
	/// 消えるよ。
	/// </summary>
	public void OffElement()
	{
		EffectStatus.OffElement ();
	}
}

/// <summary>
/// Wraps one rotating effect object; OnEffect marks it busy, and OffTrigger asks the owner to call
/// OffElement.
/// </summary>
public class RotEffectStatus
{
	public GameObject RotObj;
	//エフェクトの終了を監視する
	public EffectTrigger ElementTrigger;
	
	//エフェクト削除フラグ
	public bool OffTrigger = false;
	public bool OnEffect = false;

	private float FramTime;
	/// <summary>
	/// Timer limit in TimeManager.DeltaFrame units; CheckTime raises OffTrigger once the
	/// accumulated value exceeds it.
	/// </summary>
	private float EnableTime = 60;

	public RotEffectStatus(GameObject obj)
	{
		RotObj = obj;

		// Objects without an EffectTrigger can end only through the timer.
		ElementTrigger = obj.GetComponent<EffectTrigger>();
		if(ElementTrigger != null)
		{
			//終了のトリガーを引く
			ElementTrigger.AnimationFinish += EndAnimation;
		}

		//非表示に
		RotObj.SetActive(false);		
		OnEffect = false;				//演出中ではない
		OffTrigger = false;
		FramTime = 0;

	}

	public void CheckTime()
	{
		FramTime += TimeManager.DeltaFrame;
		if (FramTime > EnableTime) {
			OffTrigger = true;
		}
	}
	
	public void Play(Vector3 position, float deg)
	{
		//表示に
		RotObj.SetActive(true);
		
		RotObj.transform.position = position;
		// Only the z rotation is replaced; x and y keep their current values. Play resets the
		// timer but not OffTrigger, which only OffElement clears.
		Vector3 tmpDeg = RotObj.transform.localRotation.eulerAngles;
		tmpDeg.z = deg;
		RotObj.transform.localRotation = Quaternion.Euler(tmpDeg);
		
		OnEffect = true;				//演出中
		FramTime = 0;
	}
	
	public void OffElement()
	{
		//表示を止める
		RotObj.SetActive(false);
		OnEffect = false;				//演出中ではない
		OffTrigger = false;	
	}
	
	private void EndAnimation()
	{
		//削除フラグを立てる
		OffTrigger = true;
	}
	
	/// <summary>
	/// Sets RotObj to null, which is what ElementEffectStatus.NullCheck reads.
	/// </summary>
	public void ObjectDestroy()
	{
		ElementTrigger = null;
		if (RotObj != null) {
			GameObject.Destroy (RotObj);
			RotObj = null;
		}
	}
}

/// <summary>
/// Combo counter tied to a drop slot and an enemy; its own end-of-animation event calls Disable.
/// </summary>
public class ComboEffectStatus
{
	//表記オブジェクト
	public GameObject ComboObj;

	public int EnemyID;

	//座標
	public int Line;
	public int Lane;
	
	public AttackComboModel Model;
	//アニメータ
	public Animator anima;
	
	public EffectTrigger EffectEnd;

	public bool ComboEnable;

	public Coroutine coroutine;

	public ComboEffectStatus(GameObject obj)
	{
		ComboObj = obj;
		
		Model = ComboObj.GetComponent<AttackComboModel>();
		anima = ComboObj.GetComponent<Animator>();
		
		EffectEnd = ComboObj.GetComponent<EffectTrigger>();
		EffectEnd.AnimationFinish += Disable;
		ComboObj.SetActive(false);
		ComboEnable = false;

		Line = -1;
		Lane = -1;
	}

	public void ObjectDestroy()
	{
		Model = null;
		anima = null;
		EffectEnd = null;
		GameObject.Destroy (ComboObj);
	}
	
	/// <summary>
	/// The first call shows the counter at the drop with the combo depth and uses trigger 0. Later
	/// calls keep that position and choose trigger 1 below 10, 2 below 20 and 3 otherwise.
	/// </summary>
	public void Enable(int Line, int Lane, int Count, int EnemyID)
	{
		this.EnemyID = EnemyID;

		int anim = 0;//コンボアニメーション種類
		this.Line = Line;
		this.Lane = Lane;

		if (ComboEnable == false)
		{
			ComboObj.SetActive(true);
			Vector3 position = AbstractManager<DropFactory>.GetInstance().GetPosition(Line, Lane);
			//位置の割り出し
			position.z = AbstractManager<DepthManager>.GetInstance ().Effect_ComboCountDepth;
			ComboObj.transform.position = position;
			
			ComboEnable = true;
		}
		else if (Count < 10)
		{
			anim = 1;
		}
		else if (Count < 20)
		{
			anim = 2;
		}
		else
		{
			anim = 3;
		}

		// Only two digits are drawn: Count 27 shows 2 and 7, but for 123 the tens index would be
		// 12, so NumberSpriteName must cover every value Count/10 can reach.
		int OneRank = Count % 10;//１の位
		int TenRank = Count / 10;//１０の位

		Model.Rank1Sprite.SetSprite(Model.NumberSpriteName[OneRank]);
		if(TenRank != 0)
		{
			//表示
			Model.Rank2Sprite.gameObject.SetActive(true);
			Model.Rank2Sprite.SetSprite(Model.NumberSpriteName[TenRank]);
		}
		else
		{
			//非表示
			Model.Rank2Sprite.gameObject.SetActive(false);
		}
		//表示アニメーションの指定
		anima.SetTrigger(Model.TriggerName[anim]);
	}
	
	/// <summary>
	/// Trigger 4 is set, but the object is hidden in the same call.
	/// </summary>
	public void Disable()
	{
		//非表示アニメーション（End）の指定
		anima.SetTrigger(Model.TriggerName[4]);
		//非表示にしておく
		ComboObj.SetActive(false);
		ComboEnable = false;

		Line = -1;
		Lane = -1;
	}
}


//未来攻撃
public class FutureComboEffectStatus
{
	//表記オブジェクト
	public GameObject ComboObj;

	public AttackComboModel Model;
	//アニメータ
	public Animator anima;
	
	public EffectTrigger EffectEnd;
	
	public bool ComboEnable;

	public Vector3 position;

	public Coroutine DisableCoroutine;
    public bool DisableAnimation;

	/// <summary>
	/// Last count shown; Enable skips all work when asked for the same count, and both Disable and
	/// ActiveOff set it to 0.
	/// </summary>
	public int NowCount;

	/// <summary>
	/// Keeps pos with the player damage depth as z; Enable reuses only that z. The object is hidden
	/// only when its end animation reports back through ActiveOff.
	/// </summary>
	public FutureComboEffectStatus(GameObject obj, Vector2 pos)
	{
		NowCount = 0;
		ComboObj = obj;
		
		Model = ComboObj.GetComponent<AttackComboModel>();
		anima = ComboObj.GetComponent<Animator>();

		EffectEnd = ComboObj.GetComponent<EffectTrigger>();
		EffectEnd.AnimationFinish += ActiveOff;
		ComboObj.SetActive(false);
		
		ComboEnable = false;

		//PlayerDamegeCountDepth 手前に持ってきて、プレイヤーの画像にかぶるようにする
		position = pos;
		position.z = AbstractManager<DepthManager>.GetInstance ().PlayerDamegeCountDepth;
	}

	/// <summary>
	/// Repositions on every call, even when the count is unchanged. During an end animation, a new
	/// count restarts with trigger 0 instead of a step trigger.
	/// </summary>
	public void Enable(int Count, Vector3 pos)
	{
		pos.z = position.z;
		ComboObj.transform.position = pos;

		if (this.NowCount == Count) {
			return;
		}

		this.NowCount = Count;

		int anim = 0;//コンボアニメーション種類
		if (ComboEnable == false || DisableAnimation == true)
		{
			ComboObj.SetActive(true);
            ComboEnable = true;
            DisableAnimation = false;
		}
		else if (Count < 10)
		{
			anim = 1;
		}
		else if (Count < 20)
		{
			anim = 2;
		}
		else
		{
			anim = 3;
		}
		
		int OneRank = Count % 10;//１の位
		int TenRank = Count / 10;//１０の位

		Model.Rank1Sprite.SetSprite(Model.NumberSpriteName[OneRank]);
		if(TenRank != 0)
		{
			//表示
			Model.Rank2Sprite.gameObject.SetActive(true);
			Model.Rank2Sprite.SetSprite(Model.NumberSpriteName[TenRank]);
		}
		else
		{
			//非表示
			Model.Rank2Sprite.gameObject.SetActive(false);
        }

        //表示アニメーションの指定
		anima.SetTrigger(Model.TriggerName[anim]);
	}
	
	/// <summary>
	/// Starts the end animation but leaves the object visible until ActiveOff; resetting NowCount
	/// means any non-zero count will show again.
	/// </summary>
	public void Disable()
	{
        //非表示アニメーション（End）の指定
        anima.SetTrigger(Model.TriggerName[4]);
        DisableAnimation = true;
        NowCount = 0;
	}
    public void ActiveOff()
    {
        ComboObj.SetActive(false);
        ComboEnable = false;
        NowCount = 0;
        DisableAnimation = false;
    }
}
