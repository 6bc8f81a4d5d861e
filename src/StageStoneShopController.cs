/*
 * Runs an in-battle stone store as one phase machine inside a coroutine started by StartPhase. The
 * coroutine fetches the product list through PurchaseConnectionManager and shows a dialog for each
 * failure code. On success it builds a fade screen and the store board, then polls each frame
 * while button handlers change m_StoneStorePhase. The item, settlement-method and age-registration
 * buttons act only in InStore; each sets its phase and starts a helper coroutine that sets the
 * phase back to InStore, or to Exit after a successful purchase. Exit tears the screens down and
 * returns to None, which ends the loop and hands nResult to the caller.
 */
using UnityEngine;
using System.Collections;

public class StageStoneShopController : MonoBehaviour 
{
	/// <summary>
	/// World z of the fade screen, set when it is created in Enter.
	/// </summary>
	private const float FadeWindowBaseZ = -56f;
	/// <summary>
	/// World z of the store window's wrapper while it is shown normally.
	/// </summary>
	private const float NormalWindowZ = -25f;
	/// <summary>
	/// World z the wrapper moves to while a simple dialog is open during a purchase.
	/// </summary>
	private const float UnderSimpleZ = 19f;

	/// <summary>
	/// Child names of the board's six product slots. A slot's index is also the product index and
	/// the button TagID sent with a purchase.
	/// </summary>
	private string[] m_itemSlotNames = {
		"StonePlateRoot1",
		"StonePlateRoot2",
		"StonePlateRoot3",
		"StonePlateRoot4",
		"StonePlateRoot5",
		"StonePlateRoot6"
	};
	
	/// <summary>
	/// True from StartPhase until the finish callback runs.
	/// </summary>
	private bool ButtonAddUpdate;
	private bool PhaseUpdate = true;

	private bool m_bExit;

	private enum StoneStorePhase
	{
		None,
		Enter,

		ProductListGet,

		ProductListBirthYearMonthError,
		ProductListLimitError,
		ProductListNoItem,
		ProductListNetworkError,
		
		InStore,
		ItemSelected,
		ViewSettlementMethod,
		ViewAgeRegistration,
		
		Exit
	}

	/// <summary>
	/// Shared by the main coroutine and all button handlers and helper coroutines. It starts as
	/// None, which is also the value that ends a session.
	/// </summary>
	private StoneStorePhase m_StoneStorePhase;

	private int WindowCameraLayer;
	private int SimpleCameraLayer;
	/// <summary>
	/// True while the store window is moved onto the simple-window layer behind an open dialog.
	/// </summary>
	private bool bUnderSimpleWindow;

	private void Awake()
	{
		// Layers are resolved once; NameToLayer returns -1 for a name that does not exist.
		WindowCameraLayer = LayerMask.NameToLayer("Screen3");
		SimpleCameraLayer = LayerMask.NameToLayer("SimpleWindow");
	}

	/// <summary>
	/// アイテム画面を開始する
	/// </summary>
	private void Start()
	{
	}
	
	/// <summary>
	/// アイテム画面をきめるアップデート
	/// </summary>
	private void Update()
	{
	}

    public void StartPhase(HandlerINT finish)
    {
        // The wrapped callback clears the flag before it passes the result on.
        ButtonAddUpdate = true;
        StartCoroutine(StageStoneShopCoroutine(
            delegate(int a)
            {
                ButtonAddUpdate = false;
                finish(a);
            }
        ));
    }

    // コルーチン
    private IEnumerator StageStoneShopCoroutine(HandlerINT finish)
    {
        // Never changed from 0, so the finish callback always receives 0.
        int nResult = 0;

        // Window表示演出時に使用
        GameObject m_fadeObject = null;
        FadeController fadeController = null;
        // Both fade alphas are 0, so each fade step computes (0 - 0) * f / 8 + 0 = 0 and the
        // background stays fully transparent.
        float fadeAlpha_s = 0.0f;
        float fadeAlpha_e = 0.0f;
        // Number of frames a fade in or fade out takes.
        int fade_frame = 8;
        
        // ウィンドウGameObject
        GameObject m_WindowGo = null;

		bool loop = false;
		// Creates the connection manager if none exists yet, so the request below has an instance.
		if(AbstractManager<PurchaseConnectionManager>.GetInstance()==null){
			PurchaseConnectionManager.Startup();
		}
		
        PurchaseConnectionManager purchaseConnection = AbstractManager<PurchaseConnectionManager>.GetInstance();
	
		int arResult = 0;

        while (true)
        {
            switch (m_StoneStorePhase)
            {
                // The first pass turns the initial None into ProductListGet. The None check that
                // ends the loop runs only after the switch, so the session does not end at once.
                case StoneStorePhase.None:

                    // 販売商品一覧取得へ
                    m_StoneStorePhase = StoneStorePhase.ProductListGet;
                    break;
                    
                // Webサーバから販売商品一覧を取得する
                case StoneStorePhase.ProductListGet:
                    
                    // A busy dialog stays open until the request is no longer busy.
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);
                    
                    // 販売商品一覧要求
                    purchaseConnection.RequestGetProductList();
                    
                    // 購入画面が現在通信を行ってないかを取得する
                    while (purchaseConnection.IsBusy()) {
                        // Waits one frame at a time until the request completes.
                        yield return 0;
                    }
                    
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                    
                    // 販売商品一覧要求結果を返す
                    
                    // 0 ：販売商品一覧要求成功
                    // 1 ：誕生年月未登録エラー
                    // 2 ：購入上限回数エラー
                    // 9 ：基本エラー
                    // 10：ネットワークエラー
					PurchaseConnectionManager.ResultCode resultCode = purchaseConnection.GetResultCode();

                    // Each result code picks the next phase. A fatal error shows the same message
                    // as an empty list. Any other code leaves the phase at ProductListGet, so the
                    // request is sent again on the next pass.
                    switch(resultCode)
                    {
                        case PurchaseConnectionManager.ResultCode.ProductListGet_Success:
                        {
                            // 販売商品一覧取得
                            CProductList[] productList = purchaseConnection.GetProductList();
                            
                            // 販売商品が無い
                            if ( productList == null || productList.Length == 0 ){
                                
                                // 販売商品無しへ
                                m_StoneStorePhase = StoneStorePhase.ProductListNoItem;
                            
                            }else{
                                
                                // 入店へ
                                m_StoneStorePhase = StoneStorePhase.Enter;
                            
                            }
                            
                            // A null or empty list goes to ProductListNoItem, so Enter and
                            // _SetupShopWindowCoroutine only run with at least one product.
                            break;
                        }
                        case PurchaseConnectionManager.ResultCode.ProductListGet_BirthYearMonthError:
                        {
                            m_StoneStorePhase = StoneStorePhase.ProductListBirthYearMonthError;
                            break;
                        }
                        case PurchaseConnectionManager.ResultCode.ProductListGet_PurchaseLimitError:
                        {
                            m_StoneStorePhase = StoneStorePhase.ProductListLimitError;
                            break;
                        }
                        case PurchaseConnectionManager.ResultCode.ProductListGet_FatalError:
                        {
                            m_StoneStorePhase = StoneStorePhase.ProductListNoItem;
                            break;
                        }
                        case PurchaseConnectionManager.ResultCode.ProductListGet_NetworkError:
                        {
                            m_StoneStorePhase = StoneStorePhase.ProductListNetworkError;
                            break;
                        }
                        default:
                        {
                            
                            // No phase change, so the next pass repeats the request.
                            break;
                        }
                    }
                    
                    break;

                // 誕生年月未登録エラーの場合
                // 誕生年月を登録して販売商品一覧取得にやり直す
                case StoneStorePhase.ProductListBirthYearMonthError:
                    
                    // loop is reused by every dialog; each dialog's button callback clears it to
                    // end the wait.
                    loop = true;
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "誕生年月が未登録です", SimpleWindowManager.ButtonType.OK_Only, delegate(int x) { loop = false; });
                    while(loop){
                        yield return 0;
                    }
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                    // The age-registration controller is expected on the same GameObject.
                    StageAgeRegistrationController sarc = GetComponent<StageAgeRegistrationController>();
                    
                    arResult = 0;
                    loop = true;
                    sarc.StartPhase(StageAgeRegistrationController.WindowMode.Registration, delegate(int r){ arResult = r; loop = false; });
                    while (loop)
                    {
                        yield return 0;
                    }

                    // 誕生年月登録が終わったら再度通信
                    if (arResult == 1)
                    {
                        // A result of 1 means registration finished, so the list is fetched again
                        // with the new data.
                        m_StoneStorePhase = StoneStorePhase.ProductListGet;
                    }
                    // 誕生年月登録をキャンセルしたら決済画面表示を完了する
                    else
                    {
                        // Any other result ends the session.
                        m_StoneStorePhase = StoneStorePhase.None;
                    }
                    break;
                    
                // 購入上限回数エラーの場合
                // エラー表示のあと決済画面に移る
                case StoneStorePhase.ProductListLimitError:
                    
                    loop = true;
                    // The message is looked up by the text ID "billing_limit"; the callback runs
                    // after the message window has closed.
                    AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage(
                        "billing_limit",                                                 // SYSTEM_MESSAGE の TXTID
                        0,                                                 // 第二引数
                        delegate (int x) { loop = false; }               // 自ウインドウを閉じてから呼ばれるコールバック
                        );
                    
                    while(loop) {
                        yield return 0;
                    }
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                    // After every error dialog the phase returns to None, which ends the session
                    // at the bottom of the loop.
                    m_StoneStorePhase = StoneStorePhase.None;
                    break;

                // 通信に失敗した場合
                // エラー表示して決済画面に移る
                case StoneStorePhase.ProductListNetworkError:
                    
                    loop = true;
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(
                        0,
                        "通信に失敗しました",
                        SimpleWindowManager.ButtonType.OK_Only,
                        delegate (int x) { loop = false; });

                    while(loop){
                        yield return 0;
                    }

                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                    m_StoneStorePhase = StoneStorePhase.None;
                    break;
                    
                // ストーン販売品が存在しない場合
                // エラー表示して決済画面に移る
                case StoneStorePhase.ProductListNoItem:
                    
                    loop = true;
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "現在、購入できるものはありません", SimpleWindowManager.ButtonType.OK_Only, delegate(int x) { loop = false; });
                    while(loop){
                        yield return 0;
                    }
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                    m_StoneStorePhase = StoneStorePhase.None;
                    break;                                  
                    
                case StoneStorePhase.Enter:
                    GameObject go = null;

                    // 後ろにファイド処理のデータを作る
                    Vector3 posZ = new Vector3(0.0f, 0.0f, StageStoneShopController.FadeWindowBaseZ);
                    
                    // フェードスクリーンの生成
                    go = AbstractManager<ScreenFactory>.GetInstance().CreateFadeScreen();

                    // The fade screen is moved onto the Screen3 layer so the window camera draws
                    // it.
                    AbstractManager<StageBoardFactory>.GetInstance().SetLayerRecursively(go, WindowCameraLayer);
                    go.transform.position = posZ;
                    go.transform.parent = this.transform;
                    go.name = "BattleShopFadeScreen(Clone)";
                    m_fadeObject = go;
                    fadeController = m_fadeObject.GetComponent<FadeController>();
                    GameObject fadeBg = m_fadeObject.transform.FindChild("FadeBG").gameObject;
                    fadeBg.transform.localPosition = new Vector3(0, 0, 0);
                    // The added collider lets touches on the fade background register, so taps
                    // there do not reach what lies behind it.
                    BoxCollider boxCol = fadeBg.AddComponent<BoxCollider>();
                   
                    // ショップウィンドウの生成
                    go = null;
                    // The board is built asynchronously; the callback fills go and the loop below
                    // waits for it.
                    SetupShopWindow(
                        delegate(GameObject obj) {
                            go = obj;
                        }
                    );

                    while (go == null) {
                        yield return 0;
                    }

					// The board is wrapped in a new parent named "_" plus its own name. The
					// wrapper is what gets moved between NormalWindowZ and UnderSimpleZ, and
					// GetChild(0) later reaches the board inside it.
					GameObject parentGo = new GameObject();
					parentGo.name = "_" + go.name;
					go.transform.parent = parentGo.transform;
					go = parentGo;

                    go.transform.position = new Vector3 (0.0f, 0.0f, StageStoneShopController.NormalWindowZ);
                    go.transform.parent = this.transform;

                    m_WindowGo = go;
                    // Kept hidden during the fade-in and shown once the fade is done.
                    m_WindowGo.SetActive(false);

                    for (int f = 0; f < fade_frame; ++f)
                    {
                        // Linear blend from the start alpha to the end alpha over fade_frame
                        // frames, one step per frame.
                        float fadeAlpha = (fadeAlpha_e - fadeAlpha_s) * f / fade_frame + fadeAlpha_s;
                        Color fadeColor = new Color(0, 0, 0, fadeAlpha);
                        tk2dSprite fadeSpr = fadeController.FadeBGObject.GetComponent<tk2dSprite>();
                        fadeSpr.color = fadeColor;
                        yield return 0;
                    }
                    
                    m_WindowGo.SetActive(true);
                    m_bExit = false;
                    m_StoneStorePhase = StoneStorePhase.InStore;
                    break;
                    
                case StoneStorePhase.InStore:
                    
                    // Shows the window again after ViewAgeRegistration hid it.
                    if( m_WindowGo.activeSelf == false ){
                        m_WindowGo.SetActive(true);
                    }

                    // Undoes the under-dialog setup if a purchase ended while a dialog was open.
                    if (bUnderSimpleWindow == true)
                    {
                        go = m_WindowGo;
                        go.transform.position = new Vector3(0.0f, 0.0f, StageStoneShopController.NormalWindowZ);
                        go = m_WindowGo.transform.GetChild(0).gameObject;
                        AbstractManager<StageBoardFactory>.GetInstance().SetLayerRecursively(go, WindowCameraLayer);
                        m_fadeObject.SetActive(true);

                        bUnderSimpleWindow = false;
                    }
                    break;
                    
                case StoneStorePhase.ItemSelected:
                    
                    // During a purchase the phase polls for the simple dialog every frame. When
                    // the dialog closes, the window goes back to NormalWindowZ and the Screen3
                    // layer and the fade returns.
                    if (bUnderSimpleWindow == true)
                    {
                        if(IsViewSimpleWindow() == false){
                            go = m_WindowGo;
                            go.transform.position = new Vector3(0.0f, 0.0f, StageStoneShopController.NormalWindowZ);
                            go = m_WindowGo.transform.GetChild(0).gameObject;
                            AbstractManager<StageBoardFactory>.GetInstance().SetLayerRecursively(go, WindowCameraLayer);
                            m_fadeObject.SetActive(true);

                            bUnderSimpleWindow = false;
                        }
                    }
                    else
                    {   
                        // When a dialog appears, the window moves to UnderSimpleZ and onto the
                        // SimpleWindow layer, and the fade screen is hidden, so the window is
                        // drawn by the dialog's camera behind the dialog.
                        if(IsViewSimpleWindow()){
                            go = m_WindowGo;
                            go.transform.position = new Vector3(0.0f, 0.0f, StageStoneShopController.UnderSimpleZ);
                            go = m_WindowGo.transform.GetChild(0).gameObject;
                            AbstractManager<StageBoardFactory>.GetInstance().SetLayerRecursively(go, SimpleCameraLayer);
                            m_fadeObject.SetActive(false);
                            bUnderSimpleWindow = true;
                        }
                    }
                    break;
                    
                case StoneStorePhase.ViewSettlementMethod:
                    // Nothing to do here; the web-screen coroutine sets InStore when it finishes.
                    break;
                    
                case StoneStorePhase.ViewAgeRegistration:
                    // Hidden while the age-registration screen is up; InStore shows the window
                    // again.
                    if(m_WindowGo.activeSelf == true){
                        m_WindowGo.SetActive(false);
                    }
                    break;
                    
                case StoneStorePhase.Exit:

                    if (m_WindowGo != null)
                    {
                        // The board is destroyed at once; the fade screen stays for the fade-out
                        // below.
                        Destroy(m_WindowGo);
                        m_WindowGo = null;
                    }

                    if (m_fadeObject != null)
                    {
                        for (int f = 0; f < fade_frame; ++f)
                        {
                            float fadeAlpha = (fadeAlpha_s - fadeAlpha_e) * f / fade_frame + fadeAlpha_e;
                            Color fadeColor = new Color(0, 0, 0, fadeAlpha);
                            tk2dSprite fadeSpr = fadeController.FadeBGObject.GetComponent<tk2dSprite>();
                            fadeSpr.color = fadeColor;
                            yield return 0;
                        }
                        // Waits until no touch is held before the fade screen and its collider are
                        // removed.
                        while (AbstractManager<InputManager>.GetInstance().TouchInfo.Hold) {
                            yield return 0;
                        }
                        Destroy(m_fadeObject);
                        m_fadeObject = null;
                    }

                    // Returning to None ends the loop on this same pass.
                    m_StoneStorePhase = StoneStorePhase.None;
                    break;
            }

            if (m_StoneStorePhase == StoneStorePhase.None) {
                break;
            }
            // One frame per pass, so a phase change made by a handler is picked up on the next
            // frame.
            yield return 0;
        }

        Finalize();
        finish(nResult);
    }

	public void Finalize()
	{
	}

    // ショップウィンドウを作る
    public void SetupShopWindow(HandlerObject finish)
    {
        StartCoroutine(_SetupShopWindowCoroutine(finish));
    }
    
    IEnumerator _SetupShopWindowCoroutine(HandlerObject finish)
    {
        PurchaseConnectionManager purchaseConnection = AbstractManager<PurchaseConnectionManager>.GetInstance();
        // Uses the list from the last successful fetch.
        CProductList[] pList = purchaseConnection.GetProductList();

        // ストーンストアボード生成
        GameObject storeGo = null;
        AbstractManager<StageBoardFactory>.GetInstance().CreateBoard(
            StageBoardFactory.BoardId.BattleStoneStore,
            delegate(GameObject obj){
                storeGo = obj;
            }
        );

        while (storeGo == null) {
            yield return 0;
        }

        // ストーン商品を並べる矩形GameObjectと、並び方をベースにグラフィックを作っていく

        GameObject itemRootGo = storeGo.transform.FindChild("ScreenRoot/Window/Root").gameObject;
        // The camera is found under this GameObject by path and given to every button, so their
        // taps are tested against that camera.
        Camera aViewCamera = gameObject.transform.FindChild( "StageUIScreenHexLeft(Clone)/ViewCamera3" ).gameObject.GetComponent<Camera>();
        for ( int i = 0; i < m_itemSlotNames.Length; ++i ){
            GameObject itemGo = itemRootGo.transform.FindChild( m_itemSlotNames[i] ).gameObject;
            GameObject stonePlate = itemGo.transform.FindChild("StonePlateBase(Clone)").gameObject;
            HomeStonePlateModel model = stonePlate.GetComponent<HomeStonePlateModel>();
            
            // Slots past the end of the list are hidden. With more than six products, only the
            // first six are shown.
            if( i < pList.Length ){
                model.ProductName.text = pList[i].Name;

                // A non-empty Tips shows the bonus plate and puts the same text in every detail
                // field.
                if(pList[i].Tips != string.Empty){
                    model.BonusPlate.SetActive(true);
                    for(int j = 0; j < model.ProductDetail.Length; ++j)
                        model.ProductDetail[j].text = pList[i].Tips;
                }else{
                    model.BonusPlate.SetActive(false);
                }

                model.PliceText.text = ( "￥" + pList[i].Price );
                // The stone image is chosen by slot index, not by the product.
                model.StoneSprite.SetSprite( model.SpriteNames[i] );

                tk2dButton button = model.Button;
                // TagID carries the slot index to the purchase coroutine.
                button.TagID = i;
                button.ButtonDownEvent += this.IngameStoreItemButtonEvent;
                button.viewCamera = aViewCamera;
            }else{
                // 現在表示できる商品以外は非表示にする
                stonePlate.SetActive( false );
            }
        }

        // ストーンストアで使用するボタンにイベントを設定する
        itemRootGo = storeGo.transform.FindChild("ScreenRoot/Window/Root").gameObject;

        // 戻るボタン
        tk2dButton baseButton = itemRootGo.transform.FindChild("CloseButton").GetComponent<tk2dButton>();
        // Every control button also gets the shared view camera.
        baseButton.ButtonDownEvent += this.IngameStoreBackButtonEvent;
        baseButton.viewCamera = aViewCamera;

        // 決済手段ボタン
        baseButton = itemRootGo.transform.FindChild("SettlementMethod").GetComponent<tk2dButton>();
        baseButton.ButtonDownEvent += this.IngameStoreSettlementMethodButtonEvent;
        baseButton.viewCamera = aViewCamera;
        
        // 誕生年月変更ボタン
        baseButton = itemRootGo.transform.FindChild("AgeRegistration").GetComponent<tk2dButton>();
        baseButton.ButtonDownEvent += this.IngameStoreAgeRegistrationButtonEvent;
        baseButton.viewCamera = aViewCamera;
        
        // Passes the board root itself; the caller wraps it in a new parent.
        finish(storeGo);
    }
    
    private void IngameStoreBackButtonEvent(tk2dButton button)
    {
        // The back button works only in InStore, so it is ignored during a purchase, the web
        // screen or age registration.
        if (m_StoneStorePhase == StoneStorePhase.InStore)
        {
            m_StoneStorePhase = StoneStorePhase.Exit;
        }
    }
    
    private void IngameStoreItemButtonEvent(tk2dButton button)
    {
        // The InStore check keeps a second tap from starting another purchase while one is
        // running.
        if (m_StoneStorePhase == StoneStorePhase.InStore)
        {
            // Reset here so ItemSelected starts with the window in its normal position.
            bUnderSimpleWindow = false;
            m_StoneStorePhase = StoneStorePhase.ItemSelected;
            StartCoroutine(_IngameStorePurchaseCoroutine(button));
        }
    }
    
    private IEnumerator _IngameStorePurchaseCoroutine(tk2dButton button)
    {
        HomeCommand103 hm103 = new HomeCommand103();
        // A temporary HomeInnerModel is added for the command and removed once its callback has
        // fired.
        HomeInnerModel model = gameObject.AddComponent<HomeInnerModel>();
        // The slot index becomes the command's only argument.
        int[] args = { button.TagID };
        bool bWait = true;
        hm103.Exec(model, args, HomeFactory.HomeScreenType.none, 0,button, delegate()
        {
            bWait = false;
        });
        while(bWait)
        {
            yield return 0;
        }
        Destroy(model);
        hm103 = null;

        args = null;
        
        // Reads the manager's latest result code after the command has completed.
        PurchaseConnectionManager.ResultCode resultCode = AbstractManager<PurchaseConnectionManager>.GetInstance().GetResultCode();
        // 購入リクエストが成功した場合
        if (resultCode == PurchaseConnectionManager.ResultCode.PurchaseRequest_Success ) {
            
            // A successful request ends the session through Exit.
            m_StoneStorePhase = StoneStorePhase.Exit;
        } 
        // 購入リクエストに失敗した場合は画面を残したままにする
        else {
            
            // Any other result returns to the store with the window still open.
            m_StoneStorePhase = StoneStorePhase.InStore;
        }
    }
    
    private void IngameStoreSettlementMethodButtonEvent(tk2dButton button)
    { 
        if (m_StoneStorePhase == StoneStorePhase.InStore) {
            
            // Reset so the window is treated as being in its normal position when this phase
            // starts.
            bUnderSimpleWindow = false;
            m_StoneStorePhase = StoneStorePhase.ViewSettlementMethod;
            StartCoroutine( _IngameStoreSettlementMethodCoroutine() );
        }
    }
    
    private IEnumerator _IngameStoreSettlementMethodCoroutine()
    {
        bool bWait = true;

		AbstractManager<WebviewManager>.GetInstance().CreateWebScreen(7, delegate()
		{
            bWait = false;
        });

        while(bWait)
        {
            yield return 0;
        }
        // Returns to the store once the web screen reports that it has closed.
        m_StoneStorePhase = StoneStorePhase.InStore;
    }

    private void IngameStoreAgeRegistrationButtonEvent(tk2dButton button)
    {
        if (m_StoneStorePhase == StoneStorePhase.InStore)
        {
            // Reset so InStore does not try to undo an under-dialog setup after registration.
            bUnderSimpleWindow = false;
            m_StoneStorePhase = StoneStorePhase.ViewAgeRegistration;
            StartCoroutine(_IngameStoreAgeRegistrationCoroutine(button));
        }
    }
    
    private IEnumerator _IngameStoreAgeRegistrationCoroutine(tk2dButton button)
    {
        bool loop = true;

        StageAgeRegistrationController sarc = GetComponent<StageAgeRegistrationController>();

        int arResult = 0;
        loop = true;
        // Opens registration in viewing mode; the result is stored but not read.
        sarc.StartPhase(StageAgeRegistrationController.WindowMode.Viewing, delegate(int r){ arResult = r; loop = false; });
    
        while (loop)
        {
            yield return 0;
        }

        // Back to InStore, which shows the window that ViewAgeRegistration hid.
        m_StoneStorePhase = StoneStorePhase.InStore;
    }

    private bool IsViewSimpleWindow()
    {
        bool res = false;
        
        // Looks up a root object with this exact name and reports whether it is active; if none is
        // found, the result is false.
        GameObject go = GameObject.Find("/SimpleWindow(Clone)");
        
        if (go != null)
        {
            res = go.activeSelf;
        }
        
        return(res);
    }
}
