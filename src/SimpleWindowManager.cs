/*
 * Builds one shared simple dialog through WindowFactory and shows it either as a plain message or
 * with OK, Yes/No or No/Yes buttons. Initialize must run, and its Finish must fire, before any
 * other member is used. The controller and the three button models are only assigned at the end of
 * InitializeCoroutine. Every button press goes to YesButtonEvent or NoButtonEvent, which only
 * write ReturnValue. The waiting coroutine started by the button overload of SimpleWindowOpen
 * polls that field each frame, and openCount ties each press to the most recent such open.
 */
using System.Collections;
using UnityEngine;

public class SimpleWindowManager : AbstractManager<SimpleWindowManager>
{
    // プライベート.
    private GameObject SimpleWidnowObj;
    private SimpleWindowController simpleWindowController;
    private SimpleWindowButtonModel s_model;
    private SimpleWindowButtonModel d_model;
    private SimpleWindowButtonModel d_ny_model;
    /// <summary>
    /// -1 while a button window waits for input, 1 after a Yes/OK press and 0 after a No press; it
    /// is shared by every open, so only one answer is pending at a time.
    /// </summary>
    private int ReturnValue;
    /// <summary>
    /// Counts button-window opens so that only the latest waiting coroutine reports a press.
    /// </summary>
    private int openCount;

    public enum ButtonType
    {
        /// <summary>
        /// OK_Only starts at 2, so Yes_No is 3 and No_Yes is 4; no member has the value 0 or 1.
        /// </summary>
        OK_Only = 2,
        Yes_No,
        No_Yes,
    };

    public SimpleWindowManager()
    {
    }

    public bool IsActiveWindow
    {
        get
        {
            // Reads the controller assigned in InitializeCoroutine, so calling this before
            // Initialize has finished throws a NullReferenceException.
            return simpleWindowController.gameObject.activeSelf;
        }
    }

    private void Awake()
    {
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    public void Initialize(Handler Finish)
    {
        StartCoroutine(InitializeCoroutine(Finish));
    }

    /// <summary>
    /// 初期化 コルーチン.
    /// </summary>
    /// <returns>コルーチン用.</returns>
    private IEnumerator InitializeCoroutine(Handler Finish)
    {
        // バンドル読み込み待ち.
        bool loop = true;
        // The factory reports the created window through this callback; the loop below yields one
        // frame at a time until it has run, so the rest may resume on a later frame.
        AbstractManager<WindowFactory>.GetInstance().CreateSimpleWindow(new HandlerObject((GameObject o) =>
            {
                SimpleWidnowObj = o;
                loop = false;
            })
        );
        // 読み込み終わるの待機.
        while (loop == true)
        {
            yield return 0;
        }

        simpleWindowController = SimpleWidnowObj.GetComponent<SimpleWindowController>();
        // 各ボタン関連付け.
        s_model = simpleWindowController.SingleButtonRoot.GetComponent<SimpleWindowButtonModel>();
        d_model = simpleWindowController.DoubleButtonRoot.GetComponent<SimpleWindowButtonModel>();
        // Index 0 of each double-button model is wired to Yes and index 1 to No below, including
        // the No/Yes layout.
        d_ny_model = simpleWindowController.DoubleButtonRoot_NoYes.GetComponent<SimpleWindowButtonModel>();

        // リスナーに登録.
        s_model.Buttons[0].ButtonDownEvent += YesButtonEvent;
        // リスナーに登録.
        d_model.Buttons[0].ButtonDownEvent += YesButtonEvent;
        // リスナーに登録.
        d_model.Buttons[1].ButtonDownEvent += NoButtonEvent;
        // リスナーに登録.
        d_ny_model.Buttons[0].ButtonDownEvent += YesButtonEvent;
        // リスナーに登録.
        d_ny_model.Buttons[1].ButtonDownEvent += NoButtonEvent;

        // カメラリセット.
        CameraReset();

        // 非表示に.
        simpleWindowController.gameObject.SetActive(false);
        // Finish runs only after the listeners are attached and the window is hidden.
        Finish();
    }

    private void CameraReset()
    {
        // Every open repeats this assignment, so each of the five buttons uses whatever
        // InnerCamera the controller holds at that moment.
        s_model.Buttons[0].viewCamera = simpleWindowController.InnerCamera;
        d_model.Buttons[0].viewCamera = simpleWindowController.InnerCamera;
        d_model.Buttons[1].viewCamera = simpleWindowController.InnerCamera;
        d_ny_model.Buttons[0].viewCamera = simpleWindowController.InnerCamera;
        d_ny_model.Buttons[1].viewCamera = simpleWindowController.InnerCamera;
    }

    ////////////////////////////////////////////////////////////////////////////
    // シンプルウィンドウオープン(閉じる系 Buttonなし).

    /// <summary>
    /// シンプルウィンドウ開く
    /// </summary>
    public void SimpleWindowOpen(int size, string text)
    {
        // Text-only form: the text goes to MidleText and all three button roots are hidden, so no
        // press can answer and the window stays up until SimpleWindowClose.
        CameraReset();
        // サイズを決定.
        simpleWindowController.SelectWindowSize(size, false);
        // 表示.
        simpleWindowController.gameObject.SetActive(true);
        SetText(text, false);
        simpleWindowController.DoubleButtonRoot.SetActive(false);
        simpleWindowController.SingleButtonRoot.SetActive(false);
        simpleWindowController.DoubleButtonRoot_NoYes.SetActive(false);
    }

    /// <summary>
    /// シンプルウィンドウ開く (詳細指定)
    /// </summary>
    public void SimpleWindowOpen(int size, string text, bool ConnectIcon)
    {
        CameraReset();
        // サイズを決定.
        simpleWindowController.SelectWindowSize(size, ConnectIcon);
        // 表示.
        simpleWindowController.gameObject.SetActive(true);
        SetText(text, false);
        simpleWindowController.DoubleButtonRoot.SetActive(false);
        simpleWindowController.SingleButtonRoot.SetActive(false);
        simpleWindowController.DoubleButtonRoot_NoYes.SetActive(false);
    }

    public void SimpleWindowClose()
    {
        simpleWindowController.gameObject.SetActive(false);
    }

    ////////////////////////////////////////////////////////////////////////////
    // シンプルウィンドウと決定ボタン.

    public void SimpleWindowOpen(int size, string text, SimpleWindowManager.ButtonType type, HandlerINT Finish)
    {
        s_model.Buttons[0].transform.localScale = Vector3.one;
        d_model.Buttons[0].transform.localScale = Vector3.one;
        d_model.Buttons[1].transform.localScale = Vector3.one;
        CameraReset();
        // Marks the answer as pending; a value left from an earlier press is discarded here,
        // before the new waiter starts.
        ReturnValue = -1;
        // 表示.
        simpleWindowController.gameObject.SetActive(true);
        SetText(text, true);

        // サイズを決定.
        simpleWindowController.SelectWindowSize(size, false);
        // タイプを設定.
        simpleWindowController.SingleButtonRoot.SetActive(type == ButtonType.OK_Only);
        // Exactly one root is active for each of the three enum members; any other value hides all
        // three, so no press can set ReturnValue and the waiter only ends on a later open.
        simpleWindowController.DoubleButtonRoot.SetActive(type == ButtonType.Yes_No);
        simpleWindowController.DoubleButtonRoot_NoYes.SetActive(type == ButtonType.No_Yes);

        // Each call starts a new waiting coroutine. An earlier waiter ends without firing once a
        // newer window is opened.
        openCount++;
        StartCoroutine(SimpleWindowOpenCoroutine(Finish));
    }

    /// <summary>
    /// テキスト表示先設定.
    /// </summary>
    /// <param name="text">テキスト.</param>
    /// <param name="Button">True: ボタン付き False: ボタンなし.</param>
    private void SetText(string text, bool Button)
    {
        simpleWindowController.UpText.gameObject.SetActive(Button);
        // Exactly one of UpText (button layouts) and MidleText (text-only) is active, and only the
        // active one receives the new text.
        if (Button == true)
        {
            simpleWindowController.UpText.text = text;
        }

        simpleWindowController.MidleText.gameObject.SetActive(!Button);
        if (Button == false)
        {
            simpleWindowController.MidleText.text = text;
        }
    }

    private IEnumerator SimpleWindowOpenCoroutine(HandlerINT Finish)
    {
        // Example: a first open sets openCount to 1 and this waiter keeps id 1; a second open
        // before any press makes it 2, so this loop exits, Finish is skipped, and waiter 2 reports
        // the next press.
        int id = openCount;
        while (ReturnValue == -1 && id == openCount)
        {
            yield return 0;
        }
        if (id == openCount)
        {
            // The window stays shown after Finish; only SimpleWindowClose hides it.
            Finish(ReturnValue);
        }
    }

    private void YesButtonEvent(tk2dButton button)
    {
        // An int argument resolves to SoundManager's int PlaySound overload, which maps the id
        // through SoundFileFactory before playing.
        AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);

        ReturnValue = 1;
    }

    private void NoButtonEvent(tk2dButton button)
    {
        AbstractManager<SoundManager>.GetInstance().PlaySound(4, 0);

        ReturnValue = 0;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
