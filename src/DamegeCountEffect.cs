/*
 * Shows a floating damage number built from digit sprites and drives two kinds of timed motion for
 * it. Enable starts a count-up that steps the shown value from a minimum to a maximum over a grow
 * phase and a shrink phase. It then holds the final value, hides the object and clears EnemyID
 * through a callback; the running coroutine is kept so that a new Enable can replace it.
 * DamegeCountEffectStart instead runs a separate coroutine on the model that lifts the number
 * along an arc toward a random target. Both paths lay out the digits through SetDamegeCountCenter,
 * which also applies the attribute's animation frame or colour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DamegeCountEffect
{
	//オブジェクト
	GameObject obj=null;

	/// <summary>
	/// Supplies the digit objects, sprite names, animation name and sprite width; Coroutine fetches
	/// it again from obj.
	/// </summary>
	DamegeCountModel model;

	//コルーチン
	private Coroutine DamegeCoroutine;

	//コルーチンを起動させるオブジェクト
	MonoBehaviour CoroutineObject;

	// 表示数値
	private int NowDamege;
	/// <summary>
	/// Target value; the count-up always ends by showing exactly this, even when integer steps fall
	/// short of it.
	/// </summary>
	private int EndDamege;

	/// <summary>
	/// Frame counts of the shrink phase (4) and the grow phase (16), before they are multiplied by
	/// DesignationFrameMul.
	/// </summary>
	[SerializeField]
	private float DamegeEffectAfter = 4;

	[SerializeField]
	private float DamegeEffctBefore = 16;

	/// <summary>
	/// Scale change spread over each phase, applied only when NoScale is false; with NoScale true
	/// both per-frame increments stay 0 and the scale stays at one.
	/// </summary>
	private float AddScale = 0.5f;
	private bool NoScale = true;

	/// <summary>
	/// Set only for instances built with Future true; SetDamegeCountCenter uses it to pick the
	/// normal or rainbow root and the digit colours.
	/// </summary>
	FutureDamegeModel futureModel;
	bool future;

	/// <summary>
	/// Sprite components of the plain digit objects, cached once so the future path can tint them
	/// without calling GetComponent each time.
	/// </summary>
	List<tk2dSprite> CountMeshs;

	/// <summary>
	/// Starts hidden with EnemyID at -1; the object must carry DamegeCountModel, and also
	/// FutureDamegeModel when Future is true.
	/// </summary>
	public DamegeCountEffect(GameObject o, MonoBehaviour CoroutineObject, bool Future=false)
	{
		obj = o;
		model = o.GetComponent<DamegeCountModel>();
		obj.SetActive(false);
		EnemyID = -1;
		this.CoroutineObject = CoroutineObject;
		if(Future){
			future = true;
			futureModel = o.GetComponent<FutureDamegeModel>();
		}
		else{
			future = false;
		}
		CountMeshs = new List<tk2dSprite>();
		for(int a = 0;a<model.CountObject.Length;a++){
			CountMeshs.Add(model.CountObject[a].GetComponent<tk2dSprite>());
		}
	}
	//演出に使用しているか c#用
	public int EnemyID { get; private set; }
	/// <summary>
	/// Sets the range and starts the count-up for the given enemy. A running count-up is stopped
	/// first, so its finish callback never runs; the new coroutine's callback is the one that later
	/// sets DamegeCoroutine to null and EnemyID back to -1.
	/// </summary>
	public void Enable(int EnemyID, int MinDamege, int MaxDamege, int attribute, int Line, int Lane, PlayerAttackDefinition.Advantage advantage)
	{//最大ダメージと二番目に大きいところから
		NowDamege = MinDamege;
		EndDamege = MaxDamege;

		int dmg_diff;	//END - NOW の差
		// Only the difference is passed on; the coroutine adds it in steps to NowDamege, which
		// starts at MinDamege.
		dmg_diff = MaxDamege - MinDamege;

		if (DamegeCoroutine == null) {
			this.EnemyID = EnemyID;
			DamegeCoroutine = CoroutineObject.StartCoroutine (DamegeCountEffectCoroutine (EnemyID, dmg_diff, attribute, Line, Lane, advantage, delegate {
				DamegeCoroutine = null;
				this.EnemyID = -1;
			} ));
		} else {
			CoroutineObject.StopCoroutine (DamegeCoroutine);
			DamegeCoroutine = CoroutineObject.StartCoroutine (DamegeCountEffectCoroutine (EnemyID, dmg_diff, attribute, Line, Lane, advantage, delegate {
				DamegeCoroutine = null;
				this.EnemyID = -1;
			} ));
		}
	}
	//稼動中かどうか
	public bool ActiveCheck()
	{
		return DamegeCoroutine != null;
	}
	/// <summary>
	/// Count-up body; damege here is the max-min difference, not a total.
	/// </summary>
	private IEnumerator DamegeCountEffectCoroutine(int EnemyID, int damege, int attribute, int Line, int Lane, PlayerAttackDefinition.Advantage advantage, Handler Finish)
	{	
		//ScaleMaxでリセット
		obj.transform.localScale = Vector3.one;

		// With DesignationFrameMul at 1 these are 16 and 4; the loops below step by the world
		// frame-rate scale, so a larger scale ends each phase in fewer real frames.
		float BeforeFrameRate = DamegeEffctBefore * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul ();
		float AfterFrameRate = DamegeEffectAfter * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul ();

		float AddScaling_Be=0;
		float AddScaling_Af=0;

		// With the multiplier at 1, each phase changes the scale by 0.5, which is 0.03125 per unit
		// while growing and 0.125 while shrinking. By default both phases grow; AttrPremium makes
		// the second phase shrink back and AttrDiscount makes the first phase shrink.
		if (NoScale == false) {
			AddScaling_Be = AddScale / BeforeFrameRate;
			AddScaling_Af = AddScale / AfterFrameRate;

			if (advantage == PlayerAttackDefinition.Advantage.AttrPremium) {	//優来た攻撃表記
				AddScaling_Af *= -1;	//多加算
			} else if (advantage == PlayerAttackDefinition.Advantage.AttrDiscount) {	//劣き攻撃表記
				AddScaling_Be *= -1;	//少加算
			}
		} 
		
		Vector3 pos = AbstractManager<DropFactory>.GetInstance().GetPosition(Line, Lane);
		pos.z = AbstractManager<DepthManager>.GetInstance().Effect_DamegeCountDepth;

		// Per-unit step from integer division: a difference of 200 over 16+4 units gives 10, while
		// any difference under 20 gives 0, so the number jumps straight to EndDamege at the end.
		int AddCount = damege / (int)(BeforeFrameRate + AfterFrameRate);

		// Shows the starting value at once, so the number is visible before the first yield.
		EnableCount_Damege(NowDamege, pos, attribute);

		var ObjScale = obj.transform.localScale;
		int ViewDamege = 0;

		//拡大
		float ScaleX = ObjScale.x;
		float ScaleY = ObjScale.y;
		for(float i = 0; i < BeforeFrameRate; i+= AbstractManager<NewGameManager>.GetInstance ().GetWorldFrameRateScale ())
		{
			ObjScale.x = ScaleX + AddScaling_Be * i;
			ObjScale.y = ScaleY + AddScaling_Be * i;
			obj.transform.localScale = ObjScale;

			// For example, NowDamege 100, AddCount 10 and i 5 show 150.
			ViewDamege = NowDamege + (int)(AddCount*i);
			EnableCount_Damege(ViewDamege, pos, attribute);

			yield return 0;
		}
		
		// Carries the grow phase's total into the shrink phase: 100 + 10*16 = 260, so the second
		// loop continues counting from there.
		NowDamege += (int)(AddCount * BeforeFrameRate);

		// Scale at the end of the grow phase, used as the base of the shrink phase.
		ObjScale.x = ScaleX + AddScaling_Be * BeforeFrameRate;
		ObjScale.y = ScaleY + AddScaling_Be * BeforeFrameRate;

		//縮小
		ScaleX = ObjScale.x;
		ScaleY = ObjScale.y;
		for(float i = 0; i < AfterFrameRate; i += AbstractManager<NewGameManager>.GetInstance ().GetWorldFrameRateScale ())
		{
			ObjScale.x = ScaleX + AddScaling_Af*i;
			ObjScale.y = ScaleY + AddScaling_Af*i;
			obj.transform.localScale = ObjScale;

			ViewDamege = NowDamege + (int)(AddCount*i);
			EnableCount_Damege(ViewDamege, pos, attribute);

			yield return 0;
		}
		
		//尺を戻す
		obj.transform.localScale = Vector3.one;
		
		// Forces the exact maximum, covering the remainder lost to integer steps and to fractional
		// loop counts.
		NowDamege = EndDamege;
		EnableCount_Damege(NowDamege, pos, attribute);



		//待機時間
		float time = AbstractManager<GameDefineManager>.GetInstance ().DamegeCountEffectFrame * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul ();
		for (float i = 0; i < time;i+= AbstractManager<NewGameManager>.GetInstance ().GetWorldFrameRateScale ()) {
			yield return 0;
		}

		DisableCount();
		Finish ();
	} 
	
	/// <summary>
	/// Stops the count-up and hides the object without running the finish callback, so EnemyID
	/// keeps its last value.
	/// </summary>
	public void Disable()
	{
		if (DamegeCoroutine != null) {
			CoroutineObject.StopCoroutine (DamegeCoroutine);
			DamegeCoroutine = null;
		}

		obj.SetActive(false);
	}
	
	/// <summary>
	/// Starts the rising-number motion on the model's own coroutine runner; that coroutine is not
	/// stored in DamegeCoroutine, so Disable does not stop it. With no object, both callbacks run
	/// at once so that callers still receive them.
	/// </summary>
	public void DamegeCountEffectStart(int damege, int attribute, int Line, int Lane, PlayerAttackDefinition.Advantage adv, Handler Finish, Handler Destroy)
	{
        if(this.obj != null)
        {
		    obj.SetActive(true);

		    model.StartCoroutine(Coroutine(damege, attribute, Line, Lane, adv, Finish, Destroy));
        }
        else
        {
            Finish();
            Destroy();
        }
	}
	
	/// <summary>
	/// Moves this number under another instance's object and places it at pos in world space, with
	/// the combo depth as z.
	/// </summary>
	public void SetParent( DamegeCountEffect parrent, Vector3 pos)
	{
        if (this.obj != null && parrent.obj != null)
        {
		    obj.transform.parent = parrent.obj.transform;
		    var t = new Vector3();

		    t.x = pos.x;
		    t.y = pos.y;
		    t.z = AbstractManager<DepthManager>.GetInstance().Effect_ComboCountDepth;
		    obj.transform.position = t;
        }
	}
	
	/// <summary>
	/// Same as EnableCount_Damege except for the combo depth; all digits are hidden first because
	/// the new value may have fewer digits than the last one.
	/// </summary>
	public void EnableCount_Combo(int count, Vector3 pos, int Attribute)
	{
        if(this.obj != null)
        {
		    if(obj.activeInHierarchy == false){
			    obj.SetActive(true);
		    }
		
		    var t = new Vector3();
		    t.x = pos.x;
		    t.y = pos.y;
		    t.z = AbstractManager<DepthManager>.GetInstance().Effect_ComboCountDepth;
		    obj.transform.position = t;
		
		    //各々の番号を非表示にしておく
		    for (int i = 0; i < model.CountObject.Length; ++i)
			    model.CountObject[i].SetActive(false);	

            for (int i = 0; i < model.CountObject_Rainbow.Length; ++i)
                model.CountObject_Rainbow[i].SetActive(false);	
		
		    SetDamegeCountCenter (count, Attribute);
        }
	}

	/// <summary>
	/// ダメージ用のカウントエフェクト
	/// </summary>
	/// <param name="count">ダメージ値</param>
	/// <param name="pos">落ちたところの座標</param>
	public void EnableCount_Damege(int count, Vector3 pos, int Attribute)
	{
        // Called on every frame of the count-up, so each call re-activates the object, re-places
        // it at the drop and resets all digits before laying out the new value.
        if(this.obj != null)
        {
		    if(obj.activeInHierarchy == false){
			    obj.SetActive(true);
		    }
		
		    var t = new Vector3();
		    t.x = pos.x;
		    t.y = pos.y;
		    t.z = AbstractManager<DepthManager>.GetInstance().Effect_DamegeCountDepth;
		    obj.transform.position = t;
		
		    //各の番号を非表示にしておく
		    for (int i = 0; i < model.CountObject.Length; ++i)
			    model.CountObject[i].SetActive(false);	

            for (int i = 0; i < model.CountObject_Rainbow.Length; ++i)
                model.CountObject_Rainbow[i].SetActive(false);	
		
		    SetDamegeCountCenter (count, Attribute);
        }
	}

	public void DisableCount()
	{
        if(obj != null)
		    obj.SetActive (false);
	}

	/// <summary>
	/// Rising-number motion: lays out the value once, places it at the drop of Line and Lane, and
	/// picks a random target. It then moves one step per frame for the scaled
	/// DamegeCountEffectFrame count before calling Destroy.
	/// </summary>
	private IEnumerator Coroutine(int damege, int attribute, int Line, int Lane, PlayerAttackDefinition.Advantage advantage, Handler Finish, Handler Destroy) {
		//待機時間
		float time = AbstractManager<GameDefineManager>.GetInstance ().DamegeCountEffectFrame * AbstractManager<NewGameManager>.GetInstance ().DesignationFrameMul ();

		model = obj.GetComponent<DamegeCountModel>();
		//各の番号を非表示にしておく
		for (int i = 0; i < model.CountObject.Length; ++i)
			model.CountObject[i].SetActive(false);	

		for (int i = 0; i < model.CountObject_Rainbow.Length; ++i)
			model.CountObject_Rainbow[i].SetActive(false);	

		//もし途中で変わるなら中央は書き換える必要あり
		SetDamegeCountCenter (damege, attribute);

		// 表示座標は Start()時点で確定している必要あり
		Vector3 dpos = AbstractManager<DropFactory>.GetInstance ().GetPosition (Line, Lane);
		dpos.z = AbstractManager<DepthManager>.GetInstance ().Effect_DamegeCountDepth;
		model.transform.position = dpos;

		//目標座標決定
		Vector3 TarghtPos = new Vector3(dpos.x, dpos.y, dpos.z);

		int rate = AbstractManager<GameDefineManager>.GetInstance ().DamegeCountTargetPosWidthRate;
		float wid = AbstractManager<GameDefineManager>.GetInstance ().DamegeCountTargetPosWidth;
		// Random.Range with ints excludes rate, so with rate 10 the offset is (0..9 - 5)/5, from
		// -1 to 0.8 times the width.
		TarghtPos.x += (float)((Random.Range (0, rate)-rate/2) / (float)(rate/2)) * wid;


		//y座標
		int rateMin = AbstractManager<GameDefineManager>.GetInstance ().DamegeCountTargetPosHeightRateMin;
		int rateMax = AbstractManager<GameDefineManager>.GetInstance ().DamegeCountTargetPosHeightRateMax;
		float Hei = AbstractManager<GameDefineManager>.GetInstance ().DamegeCountTargetPosHeight;
		// Only AttrDiscount and AttrPremium move the target vertically, down or up. With rateMin 5
		// and rateMax 10 the shift is 0.5 to 0.9 of the height, since rateMax itself is never
		// drawn.
		switch(advantage)
		{
		case PlayerAttackDefinition.Advantage.AttrDiscount://攻撃力軽減方向
			TarghtPos.y -= (float)UnityEngine.Random.Range (rateMin, rateMax) / rateMax * Hei;
			break;
		case PlayerAttackDefinition.Advantage.AttrPremium://攻撃力追加方向
			TarghtPos.y += (float)UnityEngine.Random.Range (rateMin, rateMax) / rateMax * Hei;
			break;
		default://普通
			break;
		}

		// Per-frame straight-line step: the gap divided by the frame count.
		Vector3 Speed = TarghtPos - dpos;

		float count = time;

		if (Speed.x != 0) {
			Speed.x /= count;
		}

		float Plusy = 0;
		float Minusy = 0;

		if (Speed.y != 0) {
			Speed.y /= count;
		} 

		// Adds a vertical term that falls by Minusy each frame, which bends the path into an arc.
		// With count 20, Plusy starts at 0.02 and drops by 0.002 per frame; this lifts the number
		// about 0.11 above the straight path by frame 10 and ends within 0.02 of it.
		Plusy = 0.4f / count;
		Minusy = 0.4f /  count / ( count/2 );

        // Finish runs once the number is placed and before the motion starts; Destroy runs only
        // after the last frame.
        Finish();	//消されていなければ破棄装置を解除

        // A fractional count rounds up, so 20.5 gives 21 steps.
        for(int i = 0; i < count; i++)
        {
			dpos.x += Speed.x;
			dpos.y += (Speed.y + Plusy);
			Plusy -= Minusy;

			this.model.transform.position = dpos;

			yield return 0;
		}

		Destroy();
	}

	/// <summary>
	/// Lays out a non-negative value as digit sprites centred on the object; a negative value
	/// returns early and leaves the digits as they were. CountObject needs one entry per digit, so
	/// the value can have at most that many digits.
	/// </summary>
	private void SetDamegeCountCenter(int damege, int attri)
	{
		if (damege < 0) {
			return;
		}
		int num = damege;
		
			
		//１０で割った数をリストに入れる。（１０°、１°、１０る・・・）
		
		//初期設定
		List<int> list = new List<int>();
			
		//リストに分子を入れていく　割り切ったら終わる
		do {
			list.Add(num % 10);
			num /= 10;
		}
		while(num > 0);
			
		
		//真ん中から左と右に広がっていく
		int NumberCount = list.Count/2;

		bool add = false;
		if((list.Count % 2) == 0){
			add = true;
		}
        if (future == false)
        {
            // Freezes the model's animation at a time set by the attribute; for example, attribute
            // 3 with multiplier 1 at 60 frames per second samples 0.05 seconds.
            this.model.gameObject.GetComponent<UnityEngine.Animation>()[model.AnimationName].speed = 0;
            this.model.gameObject.GetComponent<UnityEngine.Animation>()[model.AnimationName].time = attri * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / UnityEngine.Application.targetFrameRate;
            this.model.gameObject.GetComponent<UnityEngine.Animation>().Play();
        }

		for (int i=0; i<list.Count; ++i)
		{
			model.CountObject[i].SetActive(true);
			model.CountObject[i].GetComponent<tk2dSprite>().SetSprite(model.NumberSpriteName[list[i]]);

			// Rainbow copies are laid out only for digits that have a rainbow slot.
			if(model.CountObject_Rainbow.Length > i)
			{
				model.CountObject_Rainbow[i].SetActive(true);
				model.CountObject_Rainbow[i].GetComponent<tk2dSprite>().SetSprite(model.NumberSpriteName[list[i]]);
			}
			
			if(add == true){
				model.CountObject[i].transform.localPosition = new Vector3(model.SpriteLength / 2 * -(i - NumberCount+0.5f),0,0);
				if(model.CountObject_Rainbow.Length > i)
				{
					model.CountObject_Rainbow[i].transform.localPosition = new Vector3(model.SpriteLength / 2 * -(i - NumberCount+0.5f),0,0);
				}
			}
			else{
				model.CountObject[i].transform.localPosition = new Vector3(model.SpriteLength / 2 * -(i - NumberCount),0,0);
				if(model.CountObject_Rainbow.Length > i)
				{
					model.CountObject_Rainbow[i].transform.localPosition = new Vector3(model.SpriteLength / 2 * -(i - NumberCount),0,0);
				}
			}
		}
		if(future){
            // Attributes below 7 use the normal root, the clear trigger and a rank colour; 7 and
            // above use the rainbow root and the eight trigger, and leave the digit colours
            // unchanged.
            if (attri < 7)
            {
				futureModel.RainbowRoot.SetActive(false);
				futureModel.NormalRoot.SetActive(true);
				futureModel.ColorChangeAnimator.SetTrigger(futureModel.ClearTrigger);
				futureModel.ColorChangeAnimator.ResetTrigger(futureModel.EightTrigger);
			}
			else{
				futureModel.RainbowRoot.SetActive(true);
				futureModel.NormalRoot.SetActive(false);
				futureModel.ColorChangeAnimator.ResetTrigger(futureModel.ClearTrigger);
				futureModel.ColorChangeAnimator.SetTrigger(futureModel.EightTrigger);
			}
            if (attri < 7)
            {
				int AttributeColors = 0;
				// Maps attributes 0 to 6 onto configurable indexes into RankColors; any other
				// value below 7 keeps index 0.
				switch (attri)
				{
					case 0:
						AttributeColors = futureModel.FirstNum;
						break;
					case 1:
						AttributeColors = futureModel.SecondNum;
						break;
					case 2:
						AttributeColors = futureModel.ThirdNum;
						break;
					case 3:
						AttributeColors = futureModel.FourthNum;
						break;
					case 4:
						AttributeColors = futureModel.FifthNum;
						break;
					case 5:
						AttributeColors = futureModel.SixthNum;
						break;
					case 6:
						AttributeColors = futureModel.SeventhNum;
						break;
				}
				for (int i = 0; i < CountMeshs.Count; i++)
				{
					CountMeshs[i].color = futureModel.RankColors[AttributeColors];
				}
			}
		}
	}

	/// <summary>
	/// Stops the count-up, destroys the number object and drops the references; the rising motion
	/// runs on the model, so destroying the object also ends it.
	/// </summary>
	public void ThisDestroy()
	{
		if (DamegeCoroutine != null) {
			CoroutineObject.StopCoroutine (DamegeCoroutine);
		}

		model = null;
		GameObject.Destroy(obj);
		CoroutineObject = null;
	}
}
