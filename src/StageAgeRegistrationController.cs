/*
 * Drives a modal dialog for entering and registering a birth year and month. StartPhase runs a
 * coroutine that steps through the AgeRegPhase state machine. It builds a dimming fade screen and
 * a board-based window, fades in, then idles while button handlers rewrite the shared phase field.
 * The year and month buttons open a numeric touch keyboard whose trimmed text is copied into the
 * view each frame. Registering validates the input against server time and posts it through
 * APIManager with a dialog-driven retry loop. Exit tears everything down and reports 1 to the
 * caller only after a successful post, otherwise 0.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 生年月日登録
/// </summary>
public class StageAgeRegistrationController : MonoBehaviour
{
    /// <summary>
    /// Z depth of the fade screen; the window wrapper is placed at this value plus 1.
    /// </summary>
    const float WindowBaseZ = -55.0f;
	// 入力フェーズ遷移
	bool PhaseUpdate = true;
	/// <summary>
	/// Set to true by StartPhase when the dialog coroutine starts, and set back to false just
	/// before the caller's finish callback runs.
	/// </summary>
	bool ButtonAddUpdate = false;
    private bool m_bExit = false;
    /// <summary>
    /// Shared between the dialog coroutine and the button handlers: handlers write it, and the
    /// coroutine acts on it in its next loop pass. It returns to None after Exit, so a later
    /// StartPhase begins again at Enter.
    /// </summary>
    private AgeRegPhase m_AgeRegPhase = AgeRegPhase.None;

    /// <summary>
    /// Registration wires the year, month and register buttons; Viewing shows the stored values,
    /// and both remaining buttons only exit.
    /// </summary>
    public enum WindowMode
    {
        Registration = 0,   //未登録
        Viewing,            //登録済み
    }

    /// <summary>
    /// 生年月日登録引数
    /// </summary>
    private enum Birth
    {
        Year = 0,
        Month = 1,
    }

    /// <summary>
    /// 生年月日登録状態管理用
    /// </summary>
    private enum AgeRegPhase
    {
        None = 0,
        Enter,
        InputWait,
        RegisterToServer,
        InputError,
        NetworkError,
        Exit,
    }

    /// <summary>
    /// Indexed by the Birth values: the year keeps at most 4 characters and the month at most 2.
    /// </summary>
    readonly int[] MaxLengths = new int[2] { 4, 2 }; //入力文字列の長さを区切る

    #region member
    int WindowCameraLayer;
    #endregion

    #region View user
    private string mBirthYear;
    private string mBirthMonth;

    HomeAgeRegistrationViewModel ViewModel;
    #endregion
    
    #region Access Method
    public string BirthYear { get { return mBirthYear; } }
    public string BirthMonth { get { return mBirthMonth; } }

    public void SetBirthYear(string s) { mBirthYear = s; }
    public void SetBirthMonth(string s) { mBirthMonth = s; }
    #endregion

	#region Unity method
	// Use this for initialization
	void Awake()
	{
		// Both the fade screen and the window are moved recursively onto this layer.
		WindowCameraLayer = LayerMask.NameToLayer( "Screen3" );
	}

	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}
	#endregion

	#region Event callback
	/// <summary>
	/// Wraps the caller's callback so ButtonAddUpdate is cleared before the result (0 or 1) is
	/// passed on.
	/// </summary>
	public void StartPhase( WindowMode mode, HandlerINT finish )
	{
		ButtonAddUpdate = true;
		this.StartCoroutine( StageAgeRegistrationCoroutine( mode, (a) =>
			{
				ButtonAddUpdate = false;
				finish( a );
			} ) );
	}

	IEnumerator StageAgeRegistrationCoroutine( WindowMode mode, HandlerINT finish )
	{
		// Stays 0 on back, input-only exits and handled errors; it is set to 1 only after the post
		// succeeds and the confirmation message closes.
		var result = 0;
		GameObject fadeScreen = null;
		FadeController fadeScreenController = null;
		float fadeStartAlpha = 0.0f;
		// The fade runs from alpha 0 to 0.75 over 8 frames, and the same range is run in reverse
		// on exit.
		float fadeEndAlpha = 0.75f;
		int fadeFrame = 8;
		
		GameObject windowObject = null;

		// Each pass handles one phase and then yields a frame, until the phase is back to None.
		// InputWait has no case, so while waiting for a button the loop just yields every frame.
		while ( true ) {
			switch ( this.m_AgeRegPhase ) {
			case AgeRegPhase.None:
				this.m_AgeRegPhase = AgeRegPhase.Enter;
				break;
			case AgeRegPhase.Enter:
				{
					// フェードスクリーン作成
					GameObject fadeScreenGo = null;
					var fadeScreenPos = new Vector3( 0f, 0f, WindowBaseZ );
					fadeScreenGo = AbstractManager<ScreenFactory>.GetInstance().CreateFadeScreen();
					AbstractManager<StageBoardFactory>.GetInstance().SetLayerRecursively( fadeScreenGo, this.WindowCameraLayer );
					fadeScreenGo.transform.position = fadeScreenPos;
					fadeScreenGo.transform.SetParent( this.transform, true );
					fadeScreenGo.name = "BattleAgeFadeScreen(Clone)";
					fadeScreen = fadeScreenGo;

					fadeScreenController = fadeScreen.GetComponent<FadeController>();

					Transform fadeBG = fadeScreen.transform.FindChild( "FadeBG" );
					fadeBG.gameObject.transform.localPosition = new Vector3( 0, 0, 0 );
					fadeBG.gameObject.AddComponent<BoxCollider>();

					// The variable is reused as the completion flag: nulling it makes the loop
					// below wait until SetupAgeRegWindow's callback hands over the built board.
					fadeScreenGo = null;

					// 生年月日登録フレーム作成
					this.SetupAgeRegWindow( mode, (obj) =>
						{
							fadeScreenGo = obj;
						} );
					while ( null == fadeScreenGo ) {
						yield return 0;
					}

					// レイヤーを移動、親子構造を作成
					AbstractManager<StageBoardFactory>.GetInstance().SetLayerRecursively( fadeScreenGo, this.WindowCameraLayer );
					// 生年月日登録フレーム
					GameObject ageFrameGo = new GameObject();

					// The board is wrapped in a new empty parent named "_" plus the board's name;
					// this wrapper becomes windowObject and is what gets shown, hidden and
					// destroyed.
					ageFrameGo.name = "_" + fadeScreenGo.name;
					fadeScreenGo.transform.SetParent( ageFrameGo.transform );
					fadeScreenGo = ageFrameGo;

					// ポジションを少し前面に移動
					fadeScreenGo.transform.position = new Vector3( 0f, 0f, WindowBaseZ + 1.0f );
					fadeScreenGo.transform.SetParent( this.transform, true );

					windowObject = fadeScreenGo;
					// 最初は非表示にしておく
					windowObject.SetActive( false );

					// HomeAgeRegistration_for_scene( .prefab ) がぶらさがっている
					fadeScreenGo = windowObject.transform.GetChild(0).FindChild( "Shop03Root" ).gameObject;

					// ViewModelセット
					var model = fadeScreenGo.GetComponent<HomeAgeRegistrationViewModel>();
					this.HomeAgeRegistrationViewController( model );
					// Registration starts with both fields empty. Viewing loads the stored values,
					// with element 0 as the year and element 1 as the month.
					if ( WindowMode.Registration == mode ) {
						this.ClearInputs();
					} else {
						var year_month = AbstractManager<PurchaseConnectionManager>.GetInstance().GetBirthYearMonth();
						this.SetBirthYear( year_month[0] );
						this.SetBirthMonth( year_month[1] );
					}
					// ViewModel must already be set here, because ViewUpdate writes straight into
					// its text fields.
					this.ViewUpdate( false, null );

					// フェードイン
					for ( int n = 0; n < fadeFrame; ++n ) {
						// Alpha steps as n times 0.75 divided by 8: n = 0 gives 0, n = 4 gives
						// 0.375, and n = 7 gives 0.65625. The loop stops before n reaches 8, so
						// 0.75 itself is never applied during the fade-in.
						float alpha = ( fadeEndAlpha - fadeStartAlpha ) * n / fadeFrame + fadeStartAlpha;

						Color color0 = new Color( 0.0f, 0.0f, 0.0f, alpha );
						tk2dSprite sprite = fadeScreenController.FadeBGObject.GetComponent<tk2dSprite>();
						sprite.color = color0;
						yield return 0;
					}

					// 入力待ち状態開始フレーム
					windowObject.SetActive( true );
					this.m_bExit = false;
					this.m_AgeRegPhase = AgeRegPhase.InputWait;
				}
				break;

			case AgeRegPhase.RegisterToServer:
				{
					// 入力チェック
					int year_num = 0;
					int month_num = 0;
					// IsError returns true on bad input; on success it also yields the parsed
					// numbers for the post.
					bool is_error = this.IsError( out year_num, out month_num );
					if ( !is_error ) {
						// Both the dim screen and the window stay hidden for the whole server
						// exchange; Exit then destroys them.
						fadeScreen.SetActive( false );
						windowObject.SetActive( false );

						// サーバに送信
						var waitConnection = true;

						DepositSetChargeRatingInfoReceived info = null;
						DepositSetChargeRatingInfoPost post = new DepositSetChargeRatingInfoPost();
						// The success callback leaves this at the 0 set before each attempt, while
						// the error callback stores its code. A nonzero value after the wait
						// therefore means the attempt failed.
						int retrycount = -1;
						waitConnection = true;

						post.SetBirthYear( year_num );
						post.SetBirthMonth( month_num );

						AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

						bool isEnd = false;
						// Repeats the post until it succeeds or the error dialog chooses to stop.
						while ( !isEnd ) {
							retrycount = 0;
							waitConnection = true;
							AbstractManager<APIManager>.GetInstance().DepositSetChargeRatingInfo( ( r ) =>
								{
									info = r;
									waitConnection = false;
								}, ( x ) =>
								{
									retrycount = x;
									waitConnection = false;
								}, post );
							while ( waitConnection ) {
								yield return 0;
							}
							if ( retrycount == 0 ) {
								break;
							}
							AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

							ErrorExecute error = ErrorExecute.None;
							bool waitErrorCheck = true;
							// The dialog's verdict decides the next step. BackToTitle ends the
							// coroutine at once, so neither Finalize nor the finish callback runs.
							// None ends registration without success. Any other value shows the
							// connection message again and retries the post.
							AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( retrycount, ( x ) =>
								{
									error = x;
									waitErrorCheck = false;
								} );

							while ( waitErrorCheck ) {
								yield return 0;
							}
							if ( error == ErrorExecute.BackToTitle ) {
								//通信の不具合が合ってもディレクトリがおかしくならないように、タイトルに戻る
								isEnd = true;
								yield break;
							} else if ( error == ErrorExecute.None ) {
								//ループしない場合は生年月日の登録を終了する
								isEnd = true;
								break;
							}
							AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
						}

						AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

						// Reached with isEnd still false only through the success break, so only
						// then is the confirmation shown and the result set to 1.
						if ( !isEnd ) {
							waitConnection = true;
							AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage( "birthday_registration", 0, ( x ) => { waitConnection = false; } );
							while ( waitConnection ) {
								yield return 0;
							}

							AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
							result = 1;
						}
						this.m_AgeRegPhase = AgeRegPhase.Exit;
					} else {
						this.m_AgeRegPhase = AgeRegPhase.InputError;
					}
				}

				break;

			// Hides the dialog to show the error message, then clears both fields so the user
			// starts over. It restores the dialog and returns to waiting for input without leaving
			// the coroutine.
			case AgeRegPhase.InputError:
				// 入力値が不正
				// 下段のエラー文を表示する
				fadeScreen.SetActive( false );
				windowObject.SetActive( false );

				var inputError = true;
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage( "birthday_incorrect_data", 0, ( x ) => { inputError = false; } );
				while ( inputError ) {
					yield return 0;
				}

				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				this.ClearInputs();
				this.ViewUpdate( false, null );

				fadeScreen.SetActive( true );
				windowObject.SetActive( true );
				this.m_AgeRegPhase = AgeRegPhase.InputWait;
				break;

			// Shows a one-button notice and then leaves through Exit with result unchanged.
			case AgeRegPhase.NetworkError:
				// なにかの拍子でエラーが発生
				// 選択ウインドウを表示する
				fadeScreen.SetActive( false );
				windowObject.SetActive( false );

				var cap = "登録通信中に\nエラーが発生しました";
				var end = true;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen( 0, cap, SimpleWindowManager.ButtonType.OK_Only, ( x ) => { end = false; } );
				while ( end ) {
					yield return 0;
				}

				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				fadeScreen.SetActive( true );
				windowObject.SetActive( true );
				this.m_AgeRegPhase = AgeRegPhase.Exit;
				break;
			case AgeRegPhase.Exit:
				// 画面を破棄
				Destroy( windowObject );
				windowObject = null;

				// The reverse fade goes from 0.75 down: n = 0 gives 0.75 and n = 7 gives 0.09375.
				for ( int n = 0; n < fadeFrame; ++n ) {
					float alpha = ( fadeStartAlpha - fadeEndAlpha ) * n / fadeFrame + fadeEndAlpha;

					Color color0 = new Color( 0.0f, 0.0f, 0.0f, alpha );
					tk2dSprite sprite = fadeScreenController.FadeBGObject.GetComponent<tk2dSprite>();
					sprite.color = color0;
					yield return 0;
				}
				// タッチが離されるまで待つ
				while ( AbstractManager<InputManager>.GetInstance().TouchInfo.Hold ) {
					yield return 0;
				}
				Destroy( fadeScreen );

				// Returning to None ends the while loop and also prepares the next StartPhase
				// call.
				this.m_AgeRegPhase = AgeRegPhase.None;
				break;
			}
			if ( this.m_AgeRegPhase == AgeRegPhase.None ) {
				break;
			}
			yield return 0;
		}
		this.Finalize();
		// 終了
		finish( result );
	}

	/// <summary>
	/// このクラスが所有しているゲームオブジェクトを破棄します
	/// </summary>
	public void Finalize()
	{
	}
	#endregion

    #region Access Method
    public void SetupAgeRegWindow(WindowMode mode, HandlerObject finish)
    {
        this.StartCoroutine(_SetupAgeRegWindowCoroutine(mode, finish));
    }
    #endregion

    /// <summary>
    /// 生年月日登録フレームを作成
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    private System.Collections.IEnumerator _SetupAgeRegWindowCoroutine(WindowMode mode, HandlerObject finish)
    {
        GameObject registrationGo = null;
        // Passes the created object back through finish only after its buttons are wired, so the
        // caller's wait loop sees a ready board.
        AbstractManager<StageBoardFactory>.GetInstance().CreateBoard(StageBoardFactory.BoardId.BattleAgeReg, (obj) =>
        {
            registrationGo = obj;
        }, -1, -1);
        while (registrationGo == null)
        {
            yield return 0;
        }

        // プレハブの最終調整
        var viewCamera = this.gameObject.transform.FindChild("StageUIScreenHexLeft(Clone)/ViewCamera3").gameObject.GetComponent<Camera>();

        var go = registrationGo;
        var hm = go.GetComponent<HomeInnerModel>();
        tk2dButton button = null;
        // button 設定
        if (WindowMode.Registration == mode)
        {
            // Button indices in HomeScreenRoots are 0 for back, 1 for register, 2 for year and 3
            // for month. The year and month inputs are wired only in Registration mode.
            button = hm.HomeScreenRoots[2].Button;
            button.ButtonDownEvent += IngameAgeRegYearInputButtonEvent;
            button.viewCamera = viewCamera;
            button = hm.HomeScreenRoots[3].Button;
            button.ButtonDownEvent += IngameAgeRegMonthInputButtonEvent;
            button.viewCamera = viewCamera;
        }
        button = hm.HomeScreenRoots[0].Button;
        button.ButtonDownEvent += IngameAgeRegBackButtonEvent;
        button.viewCamera = viewCamera;
        button = hm.HomeScreenRoots[1].Button;
        if (WindowMode.Registration == mode)
        {
            button.ButtonDownEvent += IngameAgeRegRegisterButtonEvent;
            button.viewCamera = viewCamera;
        }
        else
        {
            // 決定ボタンの処理は戻るボタンと同じにする
            button.ButtonDownEvent += IngameAgeRegBackButtonEvent;
            button.viewCamera = viewCamera;
        }
        finish(registrationGo);
    }

    /// <summary>
    /// 入力エリアをクリア
    /// </summary>
    public void ClearInputs()
    {
        SetBirthYear(string.Empty);
        SetBirthMonth(string.Empty);
    }

    /// <summary>
    /// View入力
    /// </summary>
    /// <param name="GraphicReflesh"></param>
    /// <param name="Finish"></param>
    public void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        // Both parameters are ignored; this only copies the current year and month strings into
        // the view model's text fields.
        ViewModel.BirthYearText.text = BirthYear;
        ViewModel.BirthMonthText.text = BirthMonth;
    }

    public void HomeAgeRegistrationViewController(HomeAgeRegistrationViewModel vm)
    {
        this.ViewModel = vm;
    }

    #region ボタン押下
    /// <summary>
    /// 戻るボタン
    /// </summary>
    /// <param name="button"></param>
    private void IngameAgeRegBackButtonEvent(tk2dButton button)
    {
        // The dialog coroutine sees this on its next pass and runs the teardown, leaving the
        // result at 0.
        this.m_AgeRegPhase = AgeRegPhase.Exit;
    }

    /// <summary>
    /// 決定ボタン
    /// </summary>
    /// <param name="button"></param>
    private void IngameAgeRegRegisterButtonEvent(tk2dButton button)
    {
        this.m_AgeRegPhase = AgeRegPhase.RegisterToServer;
    }

    /// <summary>
    /// 年ボタン
    /// </summary>
    /// <param name="button"></param>
    private void IngameAgeRegYearInputButtonEvent(tk2dButton button)
    {
        // The empty callback means nothing happens when keyboard input ends, apart from what
        // RegistrationCoroutine already wrote.
        InputExec((int)Birth.Year, () => { });
    }
    /// <summary>
    /// 月ボタン
    /// </summary>
    /// <param name="button"></param>
    private void IngameAgeRegMonthInputButtonEvent(tk2dButton button)
    {
        InputExec((int)Birth.Month, () => { });
    }
    #endregion

    #region コルーチン
    /// <summary>
    /// 生年月日登録のために入力を行います
    /// </summary>
    /// <param name="reg_kind"></param>
    public void InputExec(int reg_kind, Handler finish)
    {
        // Year and month start the same keyboard coroutine; any other kind calls finish at once
        // without opening a keyboard.
        switch (reg_kind)
        {
            case (int)Birth.Year:
                this.StartCoroutine(RegistrationCoroutine(reg_kind, finish));
                break;
            case (int)Birth.Month:
                this.StartCoroutine(RegistrationCoroutine(reg_kind, finish));
                break;
            default:
                finish();
                break;
        }
    }

    /// <summary>
    /// 生年月日入力を行うコルーチン
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    IEnumerator RegistrationCoroutine(int type, Handler finish)
    {
        // Each frame until the keyboard is done, its text is cut to the field's limit and written
        // into the year or month field and the view. For example, typing "19855" in the year field
        // stores "1985". The keyboard's own text is not trimmed.
        string birth = "";
        //生年月日入力用ウィンドウの表示
        TouchScreenKeyboard birthKeyboard = TouchScreenKeyboard.Open(birth, TouchScreenKeyboardType.NumberPad);
        //生年月日入力中
        while (!birthKeyboard.done)
        {
            //生年月日の入力がキャンセルされた場合
            if (birthKeyboard.wasCanceled)
            {
                // On cancel, whatever was copied in earlier frames stays in the field.
                break;
            }

            //枠ごとに入力文字数に制限をかける
            if (birthKeyboard.text.Length > MaxLengths[type])
            {
                birth = birthKeyboard.text.Substring(0, MaxLengths[type]);
            }
            else
            {
                birth = birthKeyboard.text;
            }

            //生年月日の仮文字列の文字列変更
            if (type == (int)Birth.Year)
            {
                SetBirthYear(birth);
            }
            else
            {
                SetBirthMonth(birth);
            }
            this.ViewUpdate(false, null);

            yield return 0;
        }

        finish();
    }
    #endregion

    #region Error Check
    /// <summary>
    /// 入力された生年月日にエラーがないかどうかを確認する
    /// </summary>
    /// <returns></returns>
    private bool IsError(out int year, out int month)
    {
        // Returns true when the input must be rejected. Both strings must parse as Int32, so an
        // empty field fails. The year must be 1900 or later and not after the server's current
        // year. The month must be 1 to 12, and not later than the server's month when the year
        // equals the server's year. For example, "1985" with "13" is rejected because the month is
        // over 12.
        string birthYear = this.BirthYear;
        string birthMonth = this.BirthMonth;
        year = 0;
        month = 0;

        if (!Int32.TryParse(birthYear, out year) || !Int32.TryParse(birthMonth, out month))
        {
            return true;
        }

        var currentDateTime = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
        if (year < 1900 || currentDateTime.Year < year || (currentDateTime.Year == year && currentDateTime.Month < month) || month <= 0 || month > 12)
        {
            return true;
        }

        return false;
    }
    #endregion
}
