/*
 * Runs the download loading screen in two phases. InitializeScreen starts a coroutine that fades
 * to black and builds the screen from the factory, parenting it under this manager. It then sets
 * up the screen and gauge controllers, fades back in and calls the caller's handler.
 * InitializeScreen must have finished before StartDownloadScreen is called, because both
 * controllers stay null until then. StartDownloadScreen starts the screen with a callback that
 * clears it, and starts DLCoroutine to step the gauge; when the gauge is done, the screen
 * controller's finish flag is set.
 */
using UnityEngine;
using System.Collections;

// DLロード画面
public class DownloadScreenManager : AbstractManager<DownloadScreenManager> {

	/// <summary>
	/// Gauge maximum: DLCoroutine sends values 0 through 100 inclusive, which is 101 updates at 0.1
	/// s each, after a 1 s pause.
	/// </summary>
	private const int DL_COUNT = 100;

	// ローディング画面のデータ
	private DownloadScreenModel			dsModel;
	private DLDialogController			dldController;
	private DownloadScreenController	dlsController;

	// Managerの初期化を実行するかどうか
	private bool						needsInit;

	// コンストラクタ
	public DownloadScreenManager(){

	}

	// Managerの初期化
	void Awake(){

		// Managerの初期化を実行する
		needsInit = true;

	}

	// 最初の1回だけ行う初期化
	public void InitializeScreen( Handler Finish ){

		// 初期化を行うコルーチンを開始
		StartCoroutine( InitializeCoroutine(Finish) );

	}

	// 初期化を行うコルーチン
	IEnumerator InitializeCoroutine( Handler Finish ){

		// 初期化が終わるまでループフラグ
		bool loop = true;

		// 最初にフェードアウト
		AbstractManager <FadeManager> .GetInstance().StartFadeOut(
			Color.black, FadeManager.FadeSpeed.Fast,
			() =>
			{
				// The lambda captures the local flag, so clearing it here lets the wait loop below
				// exit once the fade reports completion.
				loop = false;
			});

		// フェードアウト完了を待つ
		while( loop )
		{
			yield return 0;
		}
		
		// データの作成を行う処理
		// DLロード画面インスタンスを作る
		GameObject dsScreenObject = AbstractManager <DownloadScreenFactory> .GetInstance().	CreateFirstDownloadScreenModel();
		
		// ローディングスクリーンになる親オブジェクトをMangerの子供に設定
		dsScreenObject.transform.parent = transform;
		
		// ロード画面のデータクラスの取得
		dsModel = dsScreenObject.GetComponent <DownloadScreenModel> ();

		// 画面データの取得
		dlsController = dsModel.ScreenRoot.GetComponent < DownloadScreenController > ();
		// The screen controller is set up before the gauge, and both are set up while the screen
		// is still black.
		dlsController.Initialize();
		
		 // ローディング画面のゲージの処理の取得
		dldController = dsModel.LoadingBarRoot.GetComponent < DLDialogController > ();
		// The gauge range is set to the same DL_COUNT that DLCoroutine counts up to.
		dldController.InitializeCount( DL_COUNT , false );

		// 次にフェードイン
		loop = true;
		// The flag must be set back to true before the fade-in starts; otherwise the second wait
		// loop would be skipped.
		AbstractManager <FadeManager> .GetInstance().StartFadeIn(
			Color.black, FadeManager.FadeSpeed.Normal,
			() =>
			{
				loop = false;
			});
		
		// フェードイン完了を待つ
		while( loop )
		{
			yield return 0;
		}

		// イニシャライズ終了
		needsInit = false;

		Finish();
	}

	// 質問画面の起動
	public void StartDownloadScreen( Handler Finish ){

		// 質問画面の起動
		dlsController.StartScreen(
			() => {

				// 画面を消去
				Clear();

				// 処理終了
				Finish();
				
			}
		);

		// ゲージを動かす処理
		StartCoroutine( DLCoroutine(
			new Handler(
				() => {
					// Runs only after the gauge has reached DL_COUNT, and tells the screen
					// controller that the gauge is finished.
					dlsController.SetFinishFlg( true );
				}
			)
		));

	}

	// 質問画面の初期化
	public void Clear(){

		// データがある場合だけ破棄する
		if( dsModel ){

			if( dlsController )
				dlsController = null;

			if( dldController )
				dldController = null;

			// Destroying the model's GameObject removes the whole screen instance; the references
			// are then nulled so that a second Clear does nothing.
			GameObject.Destroy( dsModel.gameObject );

			dsModel = null;
		}

		// Managerの初期化を実行する
		needsInit = true;

	}

	public void UpdateCount( int prog , int count ){
		dldController.UpdateCount( count , prog );
	}
	IEnumerator DLCoroutine( Handler Finish ){

		// 演出をみやすくするためにちょっと待つ
		yield return new WaitForSeconds( 1.0f );

		int i=0;

		while( true ) {
			yield return new WaitForSeconds(0.1f);

			// Because the test is <=, the last update sends DL_COUNT itself. When i reaches 101
			// the loop breaks and Finish runs.
			if( i <= DL_COUNT ){
				dldController.UpdateCount( i , 0 );
				i++;
			} else {
				break;
			}
		}

		Finish();

	}

}
