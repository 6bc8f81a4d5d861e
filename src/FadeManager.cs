/*
 * Wraps one fade controller that Awake creates through the screen factory and parents under this
 * manager. The public fade calls forward to that controller. Each fade comes in two forms: a
 * FadeSpeed enum looked up in FadeSpeedNum, or a frame count scaled by the game's frame multiplier
 * and the target frame rate. The completion handler is passed straight through.
 */
using UnityEngine;

public class FadeManager : AbstractManager <FadeManager> {

	//============================================================
	public enum FadeSpeed{
		Slow,
		Normal,
		Fast,
	}

	//============================================================
	GameObject			FadeObject;
	FadeController	Controller;

	/// <summary>
	/// Indexed by (int)FadeSpeed, so Slow maps to 0.8, Normal to 0.26 and Fast to 0.13; the order
	/// must match the enum.
	/// </summary>
	float[] FadeSpeedNum = new float[]{
		0.8f , 0.26f , 0.13f
	};

	//============================================================
	void Awake( ){
		
		// フェード画面を生成
		FadeObject = AbstractManager <ScreenFactory> .GetInstance().CreateFadeScreen();
		
		// 親子関係を設定
		FadeObject.transform.parent = gameObject.transform;
		
		// 取得コンポーネント
		Controller = FadeObject.GetComponent <FadeController> ();
		
	}

	/// <summary>
	/// Reports the controller's FadeAction flag, which the caller can poll instead of passing a
	/// handler.
	/// </summary>
	public bool GetFadeActionFlg(){
		return Controller.FadeAction;
	}

	public void FadeOn( Color color ){
		Controller.FadeOn( color );
	}

	public void FadeOff( ){
		Controller.FadeOff( );
	}

	/// <summary>
	/// Converts frames to the controller's value as Frame * DesignationFrameMul() /
	/// targetFrameRate. For example, 30 frames with a multiplier of 1 at 60 fps gives 0.5.
	/// </summary>
	public void StartFadeIn( Color FadeColor, float Frame, Handler Finish ) {

		// ベースフレーム秒数のフレーム数で行えるように変更
		Controller.StartFadeIn( FadeColor , Frame * AbstractManager <NewGameManager> .GetInstance().DesignationFrameMul() / Application.targetFrameRate , Finish );
	}
	public void StartFadeIn( Color FadeColor, FadeSpeed Speed, Handler Finish ) {
		Controller.StartFadeIn(FadeColor, FadeSpeedNum[(int)Speed], Finish );
	}

	public void StartFadeOut( Color FadeColor, float Frame, Handler Finish ) {
		
		// Uses the same frame conversion as StartFadeIn.
		Controller.StartFadeOut( FadeColor , Frame * AbstractManager <NewGameManager> .GetInstance().DesignationFrameMul() / Application.targetFrameRate , Finish );
	}
	public void StartFadeOut( Color FadeColor, FadeSpeed Speed, Handler Finish ) {
		
		Controller.StartFadeOut(FadeColor, FadeSpeedNum[(int)Speed], Finish );
	}

	//============================================================
	void Start( ){
	}
	
	//============================================================
	void Update( ){
	}

}
