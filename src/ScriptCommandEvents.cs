/**
 * パーツ ( セリフ等一単位 ) を描画していく担当
 *
 */
public class ScriptCommandEvents
{
	/// <summary>
	/// These are delegate slots that script commands invoke, for example CommandViewText calling
	/// the normal or full-screen text slot. Each slot a command uses must be assigned first, since
	/// invoking a null delegate throws.
	/// </summary>
	public TextWindowHandler	NomalScreenTextEvents;					// 通常テキストウィンドウの描画
	public TextWindowHandler	UnderScreenTextEvents;					// 下地図枠テキストウィンドウの描画
	public TextWindowHandler	FullScreenTextEvents;					// 全画面テキストウィンドウの描画
	public HandlerINT	HideTextWindowEvents;					// テキストウィンドウの非表示化
	public ShowBustupHandler	ShowBustupEvents;						// BUSTUPの表示
	public HideBustupHandler	HideBustupEvents;						// BUSTUPの非表示化
	public ShakeCameraHandler	ShakeCameraEvents;						// 振動
	public EmotionalIconHandler	EmontionalIconEvents;					// 吹き出しアイコン
	/// <summary>
	/// CommandViewFilter passes value -2, pos -1 and no wait, then removes it through
	/// DeleteBGEvents with -2.
	/// </summary>
	public ShowGraphicHandler	CreateBGEvents;							// 背景画像表示
	public HandlerINT	DeleteBGEvents;							// 背景画像削除
	public PlayAnimationHandler	PlayAnimEvents;							// アニメーション再生
	public FinishAnimationHandler FinAnimEvents;						// アニメーション終了
	public TutorialSpecialEvents	TutorialEvents;							// チュートリアル処理用

	/// <summary>
	/// Unlike the slots above, these events may stay empty; the callbacks below check for null.
	/// </summary>
	public event Handler		OnStartCommand;
	public event Handler		OnFinishCommand;

	public void OnStartCommandCallback()
	{
		if( OnStartCommand != null ) OnStartCommand();
	}

	public void OnFinishCommandCallback()
	{
		if( OnFinishCommand != null ) OnFinishCommand();
	}


	/// <summary>
	/// Handler arguments are callbacks the receiver invokes when done, and CommandViewText resumes
	/// through one.
	/// </summary>
	public delegate void TextWindowHandler( int pos, string text, Handler finish );
	public delegate void ShowBustupHandler( int who, int pose, int pos, Handler Finish );
	public delegate void HideBustupHandler( int pos, Handler Finish );
	public delegate void OnCrossFadeStart( Handler finish );
	public delegate void ShakeCameraHandler( int type, int pow, float frame, Handler Finish );
	public delegate void EmotionalIconHandler( int  pos, int kind );
	/// <summary>
	/// Finish defaults to null, so callers may omit it.
	/// </summary>
	public delegate void ShowGraphicHandler( int value, int pos, bool wait, Handler Finish = null );
	public delegate void PlayAnimationHandler( int value, bool loop, int pos, Handler Finish );
	public delegate void FinishAnimationHandler( int value, int pos, Handler Finish );
	public delegate void TutorialSpecialEvents( int type, Handler Finish );
}
