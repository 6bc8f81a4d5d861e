/*
 * Chooses the API and download hosts, and starts each network request on its own WWWWorker
 * GameObject under a shared, switchable timeout. GET and download requests start at once and
 * return the worker's instance ID. POST requests wait one frame, then take a Bridge path with a
 * JSON body or a default path with user and signature headers and optional encryption. Awake must
 * run first, since it sets the host, enables the 15-second timeout and creates the worker parent.
 */
using System.Collections;
using System.Text;
using WWWPostData = System.Collections.Generic.Dictionary<string, string>;
using WWWHeader = System.Collections.Generic.Dictionary<string, string>;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// ゲーム内でWWWを用いた通信を管理するクラス。リクエストやタイムアウトの管理を行う。
/// </summary>
public class WWWManager : AbstractManager<WWWManager>
{
	/// <summary>
	/// WWW送受信完了を待つデフォルトのタイムアウト秒数
	/// </summary>
	public const float DefaultTimeOut = 15f;

	/// <summary>
	/// デバッグ用ホストURL（ローカル）
	/// </summary>
	private const string LocalHostURL = "http://192.168.0.100/~devuser/Staging454/";

	/// <summary>
	/// APIリクエスト用ホスト[Develop]
	/// </summary>
	private const string DevelopURL = "https://api.example/";

	/// <summary>
	/// APIリクエスト用ホスト[Staging]
	/// </summary>
	private const string StagingHostURL = "https://api.example/";

	/// <summary>
	/// APIリクエスト用ホスト[Product]
	/// </summary>
	private const string ProductURL = "https://api.example/";

	/// <summary>
	/// ダウンロード対象URLホスト[Develop]
	/// </summary>
	private const string DownloadsURLDevelop = "http://dev.assets.example/";

	/// <summary>
	/// ダウンロード対象URLホスト[Staging]
	/// </summary>
	private const string DownloadsURLStaging = "http://stg.assets.example/";

	/// <summary>
	/// ダウンロード対象URLホスト[Product]
	/// </summary>
	private const string DownloadsURLProduct = "http://assets.example/";
	//移籍して使ってた時のサーバ
	private const string ChengeDevelopURL = "https://transfer.example/"; //移行デバッグ環境
	private const string ChengeStagingHostURL = "https://transfer.example/"; //ステージング
	private const string ChengeProductURL = "https://transfer.example/"; //本番(移籍用)

    /// <summary>
    /// HOST URLの接続先情報の列挙型
    /// </summary>
    public enum eHost // HostURLで使うので列挙型の要素には数値が必要
    {
        Develop = 0,
        Staging = 1,
        Product = 2,
    };
    /// <summary>
    /// HOST URLの接続先情報の格納先
    /// </summary>
    public eHost Host;
    /// <summary>
    /// 接続先ホストURLの設定（このマシンのサーバーを指す。未設定ならeHostに応じたURL）
    /// </summary>
    public static string ServerHostURL = null;
	/// <summary>
	/// Postの通関方式
	/// (Default/Basic認証有/Bridge通関)
	/// </summary>
	public enum ePostFunctionType{
		Default = 0,
		BasicAuth,
		Bridge
	};

    /// <summary>
    /// WWW送受信のタイムアウト時間
    /// </summary>
    [SerializeField]
    private Optional<float> timeOut;

	//移籍用フラグ（デバックで送信先を変えるのに使用する）
	private bool HostURLChenge = false;

    /// <summary>
    /// WWWWorkerをまとめる親オブジェクト
    /// </summary>
    private GameObject workerParent;

    /// <summary>
    /// Awake関数
    /// </summary>
    protected override void Awake()
    {
		// The transfer-host flag starts off, so APIHostURL uses the normal hosts until
		// SetHostURLChenge is called.
		HostURLChenge = false; //今は普通に送る

        // base.Awake runs between the flag reset and the host assignment, and Host is then forced
        // to Product, overriding any inspector value.
        base.Awake();

        // ここの値を変えて接続先を変える
        Host = eHost.Product;

        // A new Optional replaces whatever timeOut was serialized, and EnableTimeOut then sets 15
        // seconds and marks it valid.
        this.timeOut = new Optional<float>();
        this.EnableTimeOut(WWWManager.DefaultTimeOut);
        this.CreateParent();
    }

    /// <summary>
    /// WWW送受信時のタイムアウトを無効にする
    /// </summary>
    public void DisableTimeOut()
    {
        this.timeOut.Invalide();
    }

    /// <summary>
    /// WWW送受信のタイムアウト時間を有効にする
    /// </summary>
    /// <param name="time">タイムアウトを秒数で指定</param>
    public void EnableTimeOut(float time = WWWManager.DefaultTimeOut)
    {
        // Example: EnableTimeOut(20f) stores 20 and marks it valid, while calling it with no
        // argument restores 15.
        this.timeOut.Value = time;
        this.timeOut.Valid();
    }

    /// <summary>
    /// HostURL取得
    /// </summary>
    /// <returns>ローカルのホストURL</returns>
    public string GetHostURL()
    {
        // Returns the local host, whatever Host is set to, unless ServerHostURL is set.
        return string.IsNullOrEmpty(ServerHostURL) ? LocalHostURL : ServerHostURL;
    }

	/// <summary>
	/// 移籍用HostURLフラグを有効にします
	/// </summary>
	public void SetHostURLChenge()
	{
		// HostURLChenge is private and only Awake clears it, so after this call APIHostURL returns
		// transfer hosts unless ServerHostURL is set.
		HostURLChenge = true;
	}

    /// <summary>
    /// APIリクエスト用ホストURL取得
    /// </summary>
    /// <returns>eHost情報に応じたURL</returns>
    public string APIHostURL()
    {
		// A non-empty ServerHostURL wins over both the transfer flag and Host; null or empty falls
		// through.
		if(!string.IsNullOrEmpty(ServerHostURL)){
			return ServerHostURL;
		}
		//移籍用送信先
		if(HostURLChenge){
			// Example: Host Staging with the flag set gives ChengeStagingHostURL, and an undefined
			// enum value falls to the develop transfer host.
			switch(this.Host)
			{
			case eHost.Staging:
				return ChengeStagingHostURL;
			case eHost.Develop:
				return ChengeDevelopURL;
			case eHost.Product:
				return ChengeProductURL;
			default:
				return ChengeDevelopURL;
			}
		}
        // Without the flag, the same mapping uses the normal API hosts, with Develop as the
        // fallback for undefined values.
        switch (this.Host)
        {
            case eHost.Staging:
                return StagingHostURL;
            case eHost.Develop:
                return DevelopURL;
            case eHost.Product:
                return ProductURL;
            default:
                return DevelopURL;
        }
    }

    /// <summary>
    /// DownloadsURL取得
    /// </summary>
    /// <returns>eHost情報に応じたURL</returns>
    public string GetDownloadsURL()
    {
        // Download hosts depend on Host only; ServerHostURL and the transfer flag are ignored
        // here.
        switch (this.Host)
        {
            case eHost.Develop:
                return DownloadsURLDevelop;
            case eHost.Staging:
                return DownloadsURLStaging;
            case eHost.Product:
                return DownloadsURLProduct;
            default:
                return DownloadsURLDevelop;
        }
    }

    /// <summary>
    /// WWWオペレータを使ってリクエストを実行
    /// </summary>
    /// <param name="wwwOperator">通信に使うオペレータ</param>
    /// <returns>リクエストを管理するインスタンスのID</returns>
    public int RequestGet(IWWWOperator wwwOperator)
    {
        GameObject worker = new GameObject("WWWWorker");
        worker.transform.parent = this.gameObject.transform;
        WWWWorker workerComponent = worker.AddComponent<WWWWorker>();
        // StartCoroutine is called on the manager, so the coroutine belongs to this component
        // rather than to the worker object.
        StartCoroutine(workerComponent.Run(wwwOperator, this.timeOut));
        worker.AdoptedChild(this.workerParent);
        // GetInstanceID is unique per live object, so callers can tell requests apart by the
        // returned ID.
        return worker.GetInstanceID();
    }

    /// <summary>
    /// バンドルをキャッシュまたはダウンロードしてからリクエスト実行
    /// </summary>
    /// <param name="wwwOperator">通信に使うオペレータ</param>
    /// <param name="version">バンドルのバージョン</param>
    /// <returns>リクエストを管理するインスタンスのID</returns>
    public int RequestDownloadOrCache(IWWWOperator wwwOperator , int version)
    {
        GameObject worker = new GameObject("WWWWorker");
        worker.transform.parent = this.gameObject.transform;
        WWWWorker workerComponent = worker.AddComponent<WWWWorker>();
        // Works like RequestGet, except that the worker runs RunDownloadOrCache with the bundle
        // version.
        StartCoroutine(workerComponent.RunDownloadOrCache(wwwOperator, version, this.timeOut));
        worker.AdoptedChild(this.workerParent);
        return worker.GetInstanceID();
    }

    /// <summary>
    /// Postを使ってリクエストを実行
    /// </summary>
    /// <param name="wwwOperator">通信に使うオペレータ</param>
    /// <param name="postData">送信するデータ</param>
    public void RequestPost(IWWWOperator wwwOperator, WWWPostBaseModel postData, bool isRetry)
    {
        StartCoroutine(WaitRequestPostOneFrame(wwwOperator, postData, isRetry));
    }

    /// <summary>
    /// 処理を1f止めて送信処理を行う
    /// </summary>
    /// <param name="wwwOperator">通信に使うオペレータ</param>
    /// <param name="postData">送信するデータ</param>
    /// <returns></returns>
    IEnumerator WaitRequestPostOneFrame(IWWWOperator wwwOperator, WWWPostBaseModel postData, bool isRetry)
    {
        //一瞬、待たないとダメっぽい。
        //１F待っておかないとInstantiateとかしても登録されてないから、
        //こいつの実装で大体１F待つのでちゃんと待つように１F待つ
        yield return 0;

        WWWForm form = new WWWForm();
        // Every PostData pair becomes a form field. The default path sends form.data, while the
        // Bridge path uses only the form's headers.
        foreach(KeyValuePair<string, string> s in postData.PostData) {
            form.AddField(s.Key, s.Value);
        }

        GameObject worker = new GameObject("WWWPostWorker");
        worker.transform.parent = this.gameObject.transform;
        WWWWorker workerComponent = worker.AddComponent<WWWWorker>();
        // Only Bridge is tested, so Default and BasicAuth both take the default path with
        // signature headers.
        if(postData.PostFunctionType == ePostFunctionType.Bridge) {
            StartCoroutineBridge(workerComponent, wwwOperator, postData, form, this.timeOut);
		}
		else {
			StartCoroutineDefault(workerComponent, wwwOperator, postData, form, this.timeOut, isRetry);
		}
    }

    /// <summary>
    /// Bridgeコルーチンを発行する
    /// </summary>
    /// <param name="worker"></param>
    /// <param name="wwwOperator"></param>
    /// <param name="postData"></param>
    /// <param name="form"></param>
    /// <param name="timeOut"></param>
    void StartCoroutineBridge(WWWWorker worker, IWWWOperator wwwOperator, WWWPostBaseModel postData, WWWForm form, Optional<float> timeOut)
    {
        // The form's headers are the starting set. The indexer replaces its Content-Type, whereas
        // Add would throw if the key were already present.
        WWWHeader headers = form.headers;

        headers["Content-Type"] = "application/json charset=utf-8";
        headers.Add("charaset", "utf8");
        headers.Add("Accept-Encoding", "gzip");

        // With no GenerateCallback, the body is the two UTF-8 bytes of "{}", and the form's fields
        // are not sent on this path.
        byte[] data = Encoding.UTF8.GetBytes("{}");

        if(postData.GenerateCallback != null)
        {
            //データの作成
            data = postData.GenerateCallback();
        }

        // Coroutine発行、指定された時間でタイムアウト
        StartCoroutine(worker.Post(wwwOperator, (string url) =>
        {
			// The WWW is created only when the worker invokes this factory with a URL; the body
			// and headers are captured from this call.
			return new WWW(url, data, headers);
        }, timeOut, headers));
    }

    /// <summary>
    /// 通常のデータ受信用のコルーチンを発行する
    /// </summary>
    /// <param name="worker">受信を行うコンポーネント</param>
    /// <param name="wwwOperator">呼び出し用のクラス</param>
    /// <param name="postData">データ内容</param>
    /// <param name="form">POST送信用のFORM</param>
    /// <param name="timeOut">タイムアウト</param>
	/// <param name="isRetry">前回送信時間を再利用するかどうか</param>
	void StartCoroutineDefault(WWWWorker worker, IWWWOperator wwwOperator, WWWPostBaseModel postData, WWWForm form, Optional<float> timeOut, bool isRetry)
	{
		// USRNO carries the user ID as a string header on every default-path POST.
		WWWHeader headers = form.headers;
		//ユーザーIDを拾う
		headers.Add("USRNO", WWWPostBaseModel.GetUserId().ToString());

		string _clientTime = string.Empty;
		// A retry reuses the stored client time so the resend carries the same time, while a fresh
		// send takes a new time and stores it for a later retry.
		if(isRetry == true)
		{
			_clientTime = APIManager.GetInstance().LastPostClientTime;
		}
		else
		{
			_clientTime = APIManager.GetInstance().GetMicrotimeForPost();
			APIManager.GetInstance().LastPostClientTime = _clientTime;
		}
		// The signature covers the unencrypted form bytes and the client time, and is computed
		// before any encryption below.
		string _signatureKey = NetworkEncryptor.CreateSignatureKey(form.data, _clientTime);
		headers.Add ("SignatureKey",_signatureKey);
		//一応暗号化をかけることが出来るようにしておく
		StartCoroutine(worker.Post(wwwOperator, (string url) =>
		                           {
			// Encryption happens when the worker builds the WWW, and if Encrypt returns false the
			// plain form bytes are sent instead.
			if (postData.IsEncrypt)
			{
				byte[] b = form.data;
				bool result = NetworkEncryptor.Encrypt(ref b);
				//暗号化に成功したら暗号化したデータを入れる
				byte[] data = (result == true)? b : form.data;
				return new WWW(url, data, headers);
			}
			else
			{
				return new WWW(url, form.data, headers);
			}
		}, timeOut, null));
		
	}
    /// <summary>
    /// リクエストを中止
    /// </summary>
    public void Cancel()
    {
        // Only WWWWorker components found beneath workerParent are cancelled.
        WWWWorker[] workers = this.workerParent.GetComponentsInChildren<WWWWorker>();
        foreach(WWWWorker worker in workers)
        {
            worker.Cancel();
        }
        // CreateParent builds a new parent only if the old one no longer exists, so workerParent
        // stays usable after a cancel.
        this.CreateParent();
    }

    /// <summary>
    /// WWWを管理するGameObjectの親を生成
    /// </summary>
    private void CreateParent()
    {
        if(this.workerParent == null)
        {
            this.workerParent = new GameObject("WorkerParent");
            this.workerParent.AdoptedChild(this.gameObject);
        }
    }
}
