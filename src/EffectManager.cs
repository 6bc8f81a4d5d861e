/*
 * Spawns one-shot slash effects. The factory builds an effect in the given colour, which is placed
 * at the given x and y with a fixed depth. It plays the animation chosen by the enum, and a
 * coroutine polls until the animation stops, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class EffectManager : AbstractManager <EffectManager> {
	
	#region 宣言部
	
	// エフェクトの情報
	public enum BulletAnimationName{
		Slash_1,	// 斬撃１
		Slash_2,	// 斬撃２
		Slash_3,	// 斬撃３
	}
	/// <summary>
	/// Indexed by (int)BulletAnimationName, so entries must stay in the same order as the enum
	/// values.
	/// </summary>
	private string[] animeName = new string[]{
		"Slash_1",
		"Slash_2",
		"Slash_3"
	};

	private float EffectDepth = -8.0f;	// エフェクトの深度
	private float EffectYUp = 2;		// 親指が本体を隠さないように少し上に上げる

	#endregion

	#region 公開メソッド

	//============================================================
	public EffectManager( ){

	}
	
	//============================================================
	void Start( ){
	}

	//============================================================
	void Update( ){

	}

	// 弾エフェクトの生成
	public void CreateBulletAnimation( BulletAnimationName Name , Vector3 pos , Color color ){

		GameObject effect = AbstractManager<EffectFactory>.GetInstance().CreateBulletEffect( color );
		// Only x and y come from the caller; z is always replaced with EffectDepth (-8).
		effect.transform.position = new Vector3( pos.x , pos.y , EffectDepth );

		BulletController anima = effect.GetComponent<BulletController>();
		anima.PlayAnime( animeName[(int)Name] );
		StartCoroutine( AnimationSurveillance( anima.animation , 
		() => {
			anima = null;
			GameObject.Destroy( effect );
		}));

	}

	// アニメーションの監視を行うコルーチン
	IEnumerator AnimationSurveillance( Animation anima , Handler Finish ){

		// The coroutine waits one frame first, so the first isPlaying check comes a frame after
		// PlayAnime.
		yield return 0;

		// アニメーションが終わったら終了
		while( anima.isPlaying ){
			yield return 0;
		}

		Finish();

	}
	#endregion

}
