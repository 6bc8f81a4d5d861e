/*
 * Sends one POST request and routes its result to caller-supplied callbacks. WWWPost stores the
 * operator, post model, icon flag and delay in fields, reads whether the dialog manager is
 * currently set to Retry, and passes everything to __WWWPost, which may show the communicating
 * icon and hands the request to WWWManager. OnReceivedPostResult takes the transaction and parsed
 * response, records server time on HTTP success, then calls Success or Failed. Retry resends from
 * the stored fields, so WWWPost must run first.
 */
using System.Diagnostics;

public class ConnectionClient
{
    /// <summary>
    /// Set by WWWPost and reused unchanged by Retry; both are null until WWWPost has been called.
    /// </summary>
    private IWWWOperator operation;
    private WWWPostBaseModel post;

    public System.Action<WWWReceivedBaseModel> OnSuccessEvent;
    public System.Action OnRetryEvent;
    public System.Action<WWWReceivedBaseModel> OnCancelEvent;
    public System.Action<WWWReceivedBaseModel> OnFailedEvent;

	/// <summary>
	/// リトライ処理を行わない。
	/// </summary>
    public bool IsDontRetry = true;

	/// <summary>
	/// 送信中のキャンセルを禁止する
	/// </summary>
	public bool IsDontCancel = false;

	/// <summary>
	/// クライアントとサーバーのマスターバージョンチェックを行わない
	/// </summary>
	public bool DontCheckMasterVersion = false;

    // 通信中アイコンを表示しているか.デフォルトは表示
    private bool isShowConnection = true;

    // Connection表示の遅延
    private float delay = 1.0f;


    public ConnectionClient()
    {
    }

    /// <summary>
    /// 指定URLにメッセージPOSTを送信する
    /// </summary>
    /// <param name="operation"></param>
    /// <param name="post"></param>
    public void WWWPost(IWWWOperator operation, WWWPostBaseModel post, bool isShowConnection = true, float delay = 1.0f)
    {
        this.operation = operation;
        this.post = post;
        this.isShowConnection = isShowConnection;
        this.delay = delay;

		// 送信時にリトライ指定があるかどうか
		System.Boolean isRetry = (AbstractManager<DialogMessageManager>.GetInstance().Execution == ErrorExecute.Retry);

        // Sends from the fields just stored, so a later Retry resends exactly the same request,
        // icon setting and delay.
        __WWWPost(this.operation, this.post, this.isShowConnection, this.delay, isRetry);
    }
    // 内部クラス用のWWWPOST処理
    private void __WWWPost(IWWWOperator operation, WWWPostBaseModel post, bool isShowConnection, float delay, bool isRetry)
    {
        // The delay goes to the icon call, so a request that finishes quickly may never show the
        // icon.
        if (isShowConnection) {
            // 通信中アイコン表示
            NetworkUtility.ShowCommunicatingIcon(delay);
        }

        // 投げる
		AbstractManager<WWWManager>.GetInstance().RequestPost(operation, post, isRetry);
    }

    /// <summary>
    /// WWW通信結果
    /// </summary>
    /// <param name="received"></param>
    public virtual void OnReceivedPostResult(HttpTransaction transaction, WWWReceivedBaseModel received)
    {
        // A null response returns here, so no success or failure callback fires.
        if(received == null){
            return;
        }

        // サーバ時間取得
        if(transaction.State == eHttpState.Success){
            // A servertime of 0 counts as absent and keeps the previously stored server time.
            if(received.Header.servertime != 0){
                AbstractManager<TimeManager>.GetInstance().ServerTime = received.Header.servertime;
            }
        }

		// 時刻
		if (transaction.State == eHttpState.Success) {
			if (!string.IsNullOrEmpty(received.Header.microtime)) {
				AbstractManager<APIManager>.GetInstance().LastReceivedServerTime = received.Header.microtime;
				// The client tick count is stored in the same step as the server microtime, so the
				// two values describe the same response.
				AbstractManager<APIManager>.GetInstance().LastReceivedClientTicks = Eclair.UnixTime.NowTicks();
			}
		}

        // Both conditions must hold: a Success transaction with res 3 goes to Failed, and so does
        // a failed transaction with res 0.
        if (received.Header.res == 0 && transaction.State == eHttpState.Success)
        {
			Success(received);

        } else {
        	Failed(received);
        }
    }

    protected void Success(WWWReceivedBaseModel received){
        if(OnSuccessEvent != null){
            OnSuccessEvent(received);
        }
    }

    /// <summary>
    /// A registered OnRetryEvent replaces the automatic resend entirely; the request is then sent
    /// again only if the handler does it.
    /// </summary>
    protected void Retry()
    {
        if (OnRetryEvent != null)
        {
            OnRetryEvent();
        }
        else
        {
            // Passes isRetry as true no matter what the dialog manager said on the first send.
            __WWWPost(this.operation, this.post, this.isShowConnection, this.delay, true);
        }
    }

    /// <summary>
    /// With no OnCancelEvent registered, cancelling has no effect at all.
    /// </summary>
    protected void Cancel(WWWReceivedBaseModel received)
    {
        if (OnCancelEvent != null)
        {
            OnCancelEvent(received);
        }
    }

    protected void Failed(WWWReceivedBaseModel received)
    {
        if (OnFailedEvent != null)
        {
            OnFailedEvent(received);
        }
    }

    private System.Action mOnOfflineEvent;

    /// <summary>
    /// APIサーバに接続できなかった時に呼ばれるイベント定義
    /// 主に自動テスト向け
    /// </summary>
    [Conditional("DEBUG")]
    public void SetOfflineEvent(System.Action offlineEvent)
    {
        mOnOfflineEvent = offlineEvent;
    }

    /// <summary>
    /// Because of Conditional("DEBUG"), calls to Offline and SetOfflineEvent are dropped from
    /// builds without the DEBUG symbol.
    /// </summary>
    [Conditional("DEBUG")]
    protected void Offline()
    {
        if (mOnOfflineEvent != null)
        {
            mOnOfflineEvent();
        }
    }

    /// <summary>
    /// エラー表示
    /// </summary>
    /// <param name="_received"></param>
    protected void ShowError(WWWReceivedBaseModel _received)
    {
    }
}
