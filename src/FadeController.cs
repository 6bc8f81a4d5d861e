/*
 * Drives a full-screen fade by changing only the alpha and colour of a tk2dSprite on the linked
 * object. FadeOn and FadeOff snap straight to opaque or clear. StartFadeIn and StartFadeOut
 * instead run a coroutine that steps the alpha every frame and then calls the caller's handler.
 * FadeAction marks a running coroutine, and nowFadeAlpha mirrors the sprite alpha so a fade
 * already at its target can be skipped. Awake must run first because it fetches the sprite the
 * other methods write to.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェード制御
/// </summary>
public class FadeController : MonoBehaviour {

	//フェード用オブジェクト
	public GameObject FadeBGObject;

	//フェード用のスプライト
	tk2dSprite FadeSprite;

	//フェードのアクション中かどうかのフラグ
	[HideInInspector]
	public bool		FadeAction;

	//現在のフェードのアルファ値
	public float	NowFadeAlpha{
		get{return nowFadeAlpha;}
	}
	private float	nowFadeAlpha;

	/// <summary>
	/// Fetches the sprite before any colour is written, and starts fully clear so NowFadeAlpha
	/// begins at 0.
	/// </summary>
	void Awake(){
		//状態の初期化
		FadeAction	= false;

		//スプライト取得
		FadeSprite	= FadeBGObject.GetComponent<tk2dSprite>();

		//フェードを消しておく
		SetFadeAlpha( 0.0f );
	}
	// Use this for initialization
	void	Start () {}
	// Update is called once per frame
	void	Update () {}

	//色の設定
	void SetFadeColor( Color color ){
		// Keeps the current alpha and replaces only RGB, so colour and opacity can be set
		// independently.
		Color col = FadeSprite.color;

		col.r = color.r;
		col.g = color.g;
		col.b = color.b;

		FadeSprite.color = col;
	}
	//アルファ値の設定
	void SetFadeAlpha( float a ){
		Color col = FadeSprite.color;

		col.a = a;

		FadeSprite.color	= col;
		// Cached so NowFadeAlpha reports the last written alpha without reading the sprite back.
		nowFadeAlpha		= a;
	}
	//フェードオン
	public void FadeOn( Color FadeColor ){
		// Stopping the coroutine cancels a running fade, and its Finish handler is then never
		// called.
		if( FadeAction ){
			//フェード中
			StopAllCoroutines();
			FadeAction	= false;
		}
		SetFadeColor( FadeColor );
		SetFadeAlpha( 1.0f );
	}
	//フェードオフ
	public void FadeOff(){
		if( FadeAction ){
			//フェード中
			StopAllCoroutines();
			FadeAction	= false;
		}
		//アルファを設定
		SetFadeAlpha( 0.0f );
	}
	public void StartFadeIn( Color FadeColor, float time, Handler Finish ){
		if( FadeAction ){
			//フェード中
			StopAllCoroutines();
		}
		
		// Fades from opaque to clear; if the alpha is already 0, the handler runs at once and no
		// coroutine starts.
		if ( NowFadeAlpha != 0.0f ) {
			//フェード中フラグを立てる
			FadeAction	= true;
			
			//アニメーションコールバック登録
			StartCoroutine( StartFadeCoroutine( FadeColor, time,
			                                            new Handler( () => {
																			// The flag is cleared before the caller's handler,
																			// so the handler can start another fade.
																			FadeAction	= false;
																			Finish();
																		}
															),
                                             true ) );
		} else {
			//終了処理実行
			Finish();
		}
	}
	public void StartFadeOut( Color FadeColor, float time, Handler Finish ){
		if( FadeAction ){
			//フェード中
			StopAllCoroutines();
		}
		
		// An alpha already at 1 needs no fade-out, so the handler runs immediately.
		if ( NowFadeAlpha != 1.0f ) {
			//フェード中フラグを立てる
			FadeAction	= true;
			
			//アニメーションコールバック登録
			StartCoroutine( StartFadeCoroutine( FadeColor, time,
			                                            new Handler( () => {
																			FadeAction	= false;
																			Finish();
																		}
															),
                                             false ) );
		} else {
			//終了処理実行
			Finish();
		}
	}

	IEnumerator StartFadeCoroutine( Color FadeColor, float time, Handler Finish, bool IN ){
		float alpha = 0.0f;
		// With targetFrameRate 60 and time 0.5: loop = 30 and Speed ≈ 0.0333. Each step adds the
		// world frame-rate factor r to i and Speed*r to alpha. With r = 1 that is 30 frames
		// totalling 1.0.
		int count = Application.targetFrameRate;
		float loop = count * time;
		float Speed = 1.0f / time / count;

		//色指定
		SetFadeColor( FadeColor );

		//カラーの設定 In or Out
		float lastAlpha;
		if( IN ){
			alpha = 1.0f;
			Speed *= -1;
			lastAlpha = 0.0f;
		} else {
			alpha = 0.0f;
			lastAlpha = 1.0f;
		}

		//指定カラーの設定
		SetFadeAlpha( alpha );
		
		for(float i = 0; i < loop ; i+=NewGameManager.GetInstance().GetWorldFrameRate()){
			alpha += Speed * NewGameManager.GetInstance().GetWorldFrameRate();
			SetFadeAlpha( alpha );
			yield return null;
		}

		// Snaps to the exact end value, since the summed steps can land slightly off.
		SetFadeAlpha( lastAlpha );

		//終了のコールバックよんでおｋ
		Finish();
	}
}
