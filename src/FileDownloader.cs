/*
 * Fetches a URL with Unity's WWW on its own GameObject, optionally writes the bytes (AES-encrypted
 * through ChiperAES when asked) under a directory chosen by GetSavePath, and reports the outcome
 * through an OnEnd callback. A static Download or Download_NoSave call fills the fields and starts
 * an outer coroutine that reruns DownloadImpl or DownloadImpl_NoSave after timeouts. The outer and
 * inner coroutines share their result through m_www_result, m_download_success and the retry
 * flags. A request times out after 60 seconds in total or after 10 seconds with no change in
 * progress. Once the WWW has been disposed, m_dispose lets the outer coroutine destroy the
 * GameObject.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ファイルダウンロード管理クラス.
/// </summary>
public class FileDownloader : MonoBehaviour
{
	/// <summary>
	/// Receives the success flag, the WWW and an error code: 0 on success, 20002 when WWW reported
	/// an error, 20003 on a final timeout, 20004 when saving failed. The WWW is disposed right
	/// after the callback or once it reports isDone, so read its data inside the callback and do
	/// not keep it.
	/// </summary>
	public delegate void OnEnd( bool _is_success, WWW _www, int _error_code );

	/// <summary>
	/// Receives the WWW loaded by CacheDownLoad; it is disposed as soon as the callback returns.
	/// </summary>
	public delegate void ChangeWWW(WWW _www);

	/// <summary>
	/// 進捗時間取得. 0.0f - 1.0f
	/// </summary>
	public float ProgressTime{ get; private set; }	
	/// <summary>
	/// ダウンロード済みのバイト数取得.
	/// </summary>
	public int BytesDownloaded{ get; private set; }

	//　ファイル保存ディレクトリ.
	public enum eSaveDirectry
	{
		/// <summary>
		/// NONE skips saving and gives an empty save path; CACHE and SAND_BOX put the relative path
		/// under the cache or sandbox root; UNITYCACHE uses the cache root alone and ignores the
		/// relative path.
		/// </summary>
		NONE = 0,
		CACHE,
		SAND_BOX,
		UNITYCACHE,
	}		
	
	private string m_url;
	private eSaveDirectry m_save_dir;
	private string m_save_path;
	private string m_save_name;
	private OnEnd m_on_end;
	private float m_elapsed_time;
	
	//　ダウンロード時間計測用のタイムアウト時間時間.
	private float m_time_out;
	/// <summary>
	/// Decides whether a timeout starts another attempt; the outer coroutine clears it once the
	/// attempt count reaches retry_count, so the next timeout is reported through OnEnd.
	/// </summary>
	private bool m_time_out_retry;

	//ダウンロード成功？
	private bool m_download_success;
	
	/// <summary>
	/// Set by the impl coroutine on a retryable timeout; while it is set and m_close_retry_window
	/// is not, the outer loop pauses before retrying.
	/// </summary>
	private bool m_open_retry_window = false;
	
	private bool m_close_retry_window = false;
	
	/// <summary>
	/// Outcome of the latest attempt, written by the impl coroutine and read by the outer loop to
	/// choose between stopping and retrying.
	/// </summary>
	private eWWWResult m_www_result;
	
	
	//  ダウンロード結果用のステータス.
	enum eWWWResult
	{
		SUCCESS = 0,
		FAILURE,
		TIMEOUT,
	}
	
	//  ファイルのバージョン.
	private int m_file_version;
	
	//キャッシュを消去するか
	private bool m_cache_update;
	
	/// <summary>
	/// Becomes true only after the WWW has been disposed; until then the outer coroutine idles, and
	/// afterwards it destroys the GameObject.
	/// </summary>
	private bool m_dispose; 

	private float m_time_out_ProgressOne;
    /// <summary>
    /// Extra attempts allowed after timeouts; Download sets it to 2, so a request is tried at most
    /// three times.
    /// </summary>
    private int retry_count;

	/// <summary>
	/// ファイルダウンロードクラスの生成.
	/// </summary>
	/// <returns>The download.</returns>
	/// <param name="_url">URL.</param>
	/// <param name="_save_dir">Save directory.</param>
	/// <param name="_relative_path">Relative path.</param>
	/// <param name="_save_name">Save name.</param>
	/// <param name="_on_end">On end.</param>
	public static FileDownloader Download( string _url,
	                                       eSaveDirectry _save_dir,
	                                       string _relative_path,
	                                       string _save_name,
	                                       bool _is_lock_ctrl,
	                                       OnEnd _on_end,
	                                       bool _time_out_retry = true,
	                                       int file_version = 0,
	                                       bool _cache_update = true,
	                                       bool Encryption = false,
			Handler TitleBack = null)
	{
		//ストレージのチェック
		if(StorageChacker.AvailableStorageMB(_save_dir) < 10)
		{
			// With less than 10 MB free, the download is refused: a storage dialog is shown with
			// TitleBack and null is returned, so callers must handle a null downloader.
			DialogMessageManager manager = AbstractManager<DialogMessageManager>.GetInstance();
			manager.Message_DownloadStorageOver(TitleBack);
			return null;
		}
		
		// A null URL becomes an empty string so that the Contains checks below do not throw.
		if( string.IsNullOrEmpty( _url ) )
		{
			_url = string.Empty;
		}
		// Each call makes its own GameObject, which the downloader destroys when it finishes, so
		// the returned reference ends up pointing at a destroyed object.
		GameObject obj = new GameObject("FileDownloader" );
		FileDownloader downloader = obj.AddComponent<FileDownloader>();
		// セーブ先ディレクトリの設定.
		string url = (_url.Contains("http://") || _url.Contains("https://")) ? _url : "http://" + _url;
		url = url.Contains("?ver=") ? url : url + "?ver=" + file_version;
		downloader.m_url = url;
		downloader.m_save_dir = _save_dir;
		downloader.m_save_path = GetSavePath( _save_dir, _relative_path );
		downloader.m_save_name = _save_name;
		downloader.m_on_end = _on_end;
		downloader.m_time_out = 60.0f;        // とりあえず、60秒超えたらタイムアウトと見なす.
		downloader.m_time_out_ProgressOne = 10.0f;        // 進捗が10秒止まったらタイムアウトと見なす.
		downloader.m_time_out_retry = _time_out_retry;
		downloader.m_file_version = file_version;
		downloader.m_cache_update = _cache_update;
		downloader.retry_count = 2;
		
		// The outer loop runs on this component, so stopping or destroying the GameObject ends the
		// download without an OnEnd call.
		downloader.StartCoroutine( downloader.Download(_is_lock_ctrl,Encryption));
		
		return downloader;
	}

	/// <summary>
	/// Does the same setup as Download, but the coroutine it starts never writes the bytes and has
	/// no encryption step; _save_dir still drives the storage check and the save path.
	/// </summary>
	public static FileDownloader Download_NoSave(string _url,
	                                       eSaveDirectry _save_dir,
	                                       string _relative_path,
	                                       string _save_name,
	                                       bool _is_lock_ctrl,
	                                       OnEnd _on_end,
	                                       bool _time_out_retry = true,
	                                       int file_version = 0,
	                                       bool _cache_update = true,
			Handler TitleBack = null)
	{
		//ストレージのチェック
		if(StorageChacker.AvailableStorageMB(_save_dir) < 10)
		{
			DialogMessageManager manager = AbstractManager<DialogMessageManager>.GetInstance();
			manager.Message_DownloadStorageOver(TitleBack);
			return null;
		}
		
		if( string.IsNullOrEmpty( _url ) )
		{
			_url = string.Empty;
		}
		GameObject obj = new GameObject("FileDownloader" );
		FileDownloader downloader = obj.AddComponent<FileDownloader>();
		// セーブ先ディレクトリの設定.
		string url = (_url.Contains("http://") || _url.Contains("https://")) ? _url : "http://" + _url;
		url = url.Contains("?ver=") ? url : url + "?ver=" + file_version;
		downloader.m_url = url;
		downloader.m_save_dir = _save_dir;
		downloader.m_save_path = GetSavePath( _save_dir, _relative_path );
		downloader.m_save_name = _save_name;
		downloader.m_on_end = _on_end;
		downloader.m_time_out = 60.0f;        // とりあえず、60秒超えたらタイムアウトと見なす.
		downloader.m_time_out_ProgressOne = 10.0f;        // 進捗が10秒止まったらタイムアウトと見なす.
		downloader.m_time_out_retry = _time_out_retry;
		downloader.m_file_version = file_version;
		downloader.m_cache_update = _cache_update;
		downloader.retry_count = 2;
		
		downloader.StartCoroutine( downloader.Download_NoSave(_is_lock_ctrl));
		
		return downloader;
	}

	//  ダウンロードの処理.
	private IEnumerator Download( bool _is_lock_ctrl , bool Encryption = false)
	{
		// Counts timeouts that led to a retry. With retry_count 2, timeouts on the first two
		// attempts retry, and the third attempt runs with retries turned off.
		int l_retrycount = 0;
		while(true)
		{
			if ( l_retrycount >= retry_count) 
			{
				// Turning retries off before the last attempt makes DownloadImpl report its
				// timeout through OnEnd instead of disposing the WWW silently.
				m_time_out_retry = false;
			}
			
			// These are cleared on each attempt so that flags left by an earlier timeout cannot
			// end or pause this one.
			m_download_success = false;
			m_open_retry_window = false;
			m_close_retry_window = false;
			
			// Waits for one full attempt; the impl coroutine fills in m_www_result and the flags
			// read below.
			yield return StartCoroutine( DownloadImpl( _is_lock_ctrl,Encryption ) );
			
			// Success and hard failure both end the loop, and OnEnd has already been called for
			// both.
			if( m_download_success || m_www_result == eWWWResult.FAILURE ) 
			{
				break;
			}
			else if( m_www_result == eWWWResult.TIMEOUT )
			{
				if( m_time_out_retry )
				{	
					// DownloadImpl sets both window flags together, so as the code stands this
					// wait ends on its first check.
					if( m_open_retry_window)
					{
						// 再試行フラグがＯＮになるまで待機.
						while(true)
						{
							if( m_close_retry_window)
							{
								break;
							}
							yield return null;
						}
					}
					l_retrycount ++;
					continue;
				}
				else 
				{
					break;
				}
			}
		}
		
		// Waits for the impl coroutine's disposal step, so the GameObject outlives the WWW it
		// owns.
		while(m_dispose == false) 
		{
			yield return null;
		}	
		
		Destroy( gameObject );
		yield break;
	}

	//  ダウンロードの処理.
	private IEnumerator Download_NoSave( bool _is_lock_ctrl )
	{
		// Runs the same retry loop as Download, driving DownloadImpl_NoSave.
		int l_retrycount = 0;
		while(true)
		{
			if ( l_retrycount >= retry_count) 
			{
				m_time_out_retry = false;
			}
			// m_download_success is left unchanged here; it only becomes true on success, and
			// success ends the loop.
			m_open_retry_window = false;
			m_close_retry_window = false;
			
			yield return StartCoroutine( DownloadImpl_NoSave( _is_lock_ctrl ) );
			
			if( m_download_success || m_www_result == eWWWResult.FAILURE ) 
			{
				break;
			}
			else if( m_www_result == eWWWResult.TIMEOUT )
			{
				if( m_time_out_retry )
				{
					if(m_open_retry_window)
					{
						// 再試行フラグがＯＮになるまで待機.
						while(true)
						{
							if(m_close_retry_window)
							{
								break;
							}
							yield return null;
						}
					}
					l_retrycount ++;
					continue;
				}
				else 
				{
					break;
				}
			}
		}

		while(m_dispose == false) 
		{
			yield return null;
		}	
		
		Destroy( gameObject );
		yield break;
	}

	/// <summary>
	/// Runs one attempt: it polls a new WWW each frame until the WWW is done or timed out and
	/// classifies the result. On success it saves the bytes when a save directory is set. It then
	/// either disposes the WWW silently for a retry or calls OnEnd and arranges disposal.
	/// </summary>
	private IEnumerator DownloadImpl( bool _is_lock_ctrl , bool Encryption = false)
	{

		// WWWにDLしたいURLを渡して生成.
		WWW www = new WWW( m_url );
		
		// Starts as SUCCESS; the wait loop may change it to TIMEOUT and the error check may change
		// it to FAILURE.
		m_www_result = eWWWResult.SUCCESS;
		float requestTime = TimeManager.ElapsedRealTime;

		// ダウンロードが終わるまで待つ.
		// 進捗度が0以下で、タイムアウト時間を超えていたらタイムアウト処理に移行する.
		float requestProgressTime = TimeManager.ElapsedRealTime;
		// -1 never equals a progress value, so the first frame always counts as progress and
		// restarts the stall clock.
		float beforeProgressTime  = -1;
		while( www.isDone == false )
		{
			yield return null;
			ProgressTime = www.progress;
			float elapsed = TimeManager.ElapsedRealTime - requestTime;
			// Progress is compared with exact float equality, and any change restarts the stall
			// clock. For example, progress stuck at 0.4 from 3.0 s to 13.1 s exceeds the 10-second
			// limit and times out.
			if(beforeProgressTime == ProgressTime)
			{
				float elapsedprogress= TimeManager.ElapsedRealTime - requestProgressTime;
				if( m_time_out_ProgressOne < elapsedprogress) 
				{
					m_www_result =  eWWWResult.TIMEOUT;
					break;
				}
			}
			else
			{
				requestProgressTime = TimeManager.ElapsedRealTime;
			}
			// The 60-second total limit applies even while progress keeps moving.
			if(m_time_out < elapsed)
			{
				m_www_result =  eWWWResult.TIMEOUT;
				break;
			}
			beforeProgressTime = ProgressTime;
		}

		// ダウンロード開始からの経過時間.
		m_elapsed_time = TimeManager.ElapsedRealTime - requestTime;
		
		// 通信処理に戻って、StopCoroutineで地味にストップしていても、
		// www.doneで終了していることもあり得るため.
		// 再ダウンコードを踏んでいる場合onEndが呼ばれないため、ここでは処理しない.
		if(m_www_result == eWWWResult.TIMEOUT)
		{
			
		}
		else if( www.error != null )
		{
			// A non-null WWW error marks a hard failure, which is never retried.
			m_www_result = eWWWResult.FAILURE;
		}
		
		int error_code  = 0;
		switch( m_www_result )
		{
		case eWWWResult.SUCCESS:
			// With NONE the download stays in memory only; callers reach the bytes through the WWW
			// passed to OnEnd.
			if( m_save_dir != eSaveDirectry.NONE)
			{
				int error = 0;
				if( Encryption)
				{ 
					// The encrypted bytes are what gets written, so readers of the saved file must
					// decrypt them.
					error = SaveFile( ChiperAES.Encrypt(www.bytes) );
				}
				else
				{
					error = SaveFile( www.bytes );
				}
				// Only a save result of 1 counts as failure; it turns the result into FAILURE with
				// code 20004. The success flag below is still set, so the outer loop stops.
				if( error == 1)
				{
					error_code = 20004;
					m_www_result = eWWWResult.FAILURE;
				}
				
			}			
			m_download_success = true;
			break;
		case eWWWResult.FAILURE:
			error_code = 20002;
			break;
		case eWWWResult.TIMEOUT:
			if( m_time_out_retry)
			{
				// Both flags are set together, so the outer loop does not pause before retrying.
				m_open_retry_window = true;
				m_close_retry_window = true;
			}
			error_code = 20003;
			break;
		}
		
		// タイムアウト（再試行の可能性）の場合はOnEndを返さない.
		// そのため、返さない時は必ずここで破棄する.
		if( m_www_result == eWWWResult.TIMEOUT && m_time_out_retry == true)
		{
			// リトライの場合.
			www.Dispose();
		}
		else
		{
			// Every outcome that is not retried reaches OnEnd here, including a final timeout.
			if( m_on_end != null )
			{
                m_on_end( m_www_result == eWWWResult.SUCCESS, www, error_code );
			}
		
			if( m_www_result == eWWWResult.TIMEOUT)
			{
				//　途中で再ダウンロード処理を入れたために
				//　前回のダウンロード処理の終了が遅れて
				//　再ダウンロードの読み込み処理の邪魔をする非同期処理が走ったら嫌なので
				//　終了するまで破棄処理を止める.
				www.Dispose();
				www = null;
				// Releases the outer coroutine, which then destroys the GameObject.
				m_dispose = true;
			}
			else			
			{
				// For success and failure, disposal is handed to Utility.Enumerator.CondAction
				// with an isDone condition. m_dispose is set inside that action, so the GameObject
				// lives until the action runs.
				StartCoroutine(Utility.Enumerator.CondAction( ()=>{return (www.isDone == true);},
				                                             ()=>{
						www.Dispose();
						www = null;
						m_dispose = true;
				}) );
			}
		}
	}

	/// <summary>
	/// Uses the same attempt logic as DownloadImpl but has no save step; a successful result only
	/// sets m_download_success.
	/// </summary>
	private IEnumerator DownloadImpl_NoSave( bool _is_lock_ctrl  )
	{
		
		// WWWにDLしたいURLを渡して生成.
		WWW www = new WWW( m_url );
		
		m_www_result = eWWWResult.SUCCESS;
		float requestTime = TimeManager.ElapsedRealTime;
		
		
		
		
		// ダウンロードが終わるまで待つ.
		// 進捗度が0以下で、タイムアウト時間を超えていたらタイムアウト処理に移行する.
		float requestProgressTime = TimeManager.ElapsedRealTime;
		float beforeProgressTime  = -1;
		while( www.isDone == false )
		{
			yield return null;
			ProgressTime = www.progress;
			float elapsed = TimeManager.ElapsedRealTime - requestTime;
			if(beforeProgressTime == ProgressTime)
			{
				float elapsedprogress= TimeManager.ElapsedRealTime - requestProgressTime;
				if( m_time_out_ProgressOne < elapsedprogress) 
				{
					m_www_result =  eWWWResult.TIMEOUT;
					break;
				}
			}
			else
			{
				requestProgressTime = TimeManager.ElapsedRealTime;
			}
			if(m_time_out < elapsed)
			{
				m_www_result =  eWWWResult.TIMEOUT;
				break;
			}
			beforeProgressTime = ProgressTime;
		}
		
		// ダウンロード開始からの経過時間.
		m_elapsed_time = TimeManager.ElapsedRealTime - requestTime;
		
		// 通信処理に戻って、StopCoroutineで地味にストップしていても、
		// www.doneで終了していることもあり得るため.
		// 再ダウンコードを踏んでいる場合onEndが呼ばれないため、ここでは処理しない.
		if(m_www_result == eWWWResult.TIMEOUT)
		{
			
		}
		else if( www.error != null )
		{
			m_www_result = eWWWResult.FAILURE;
		}
		
		int error_code  = 0;
		switch( m_www_result )
		{
		case eWWWResult.SUCCESS:
			// No file is written; the data reaches callers only through OnEnd.
			m_download_success = true;
			break;
		case eWWWResult.FAILURE:
			error_code = 20002;
			break;
		case eWWWResult.TIMEOUT:
			if( m_time_out_retry)
			{
				m_open_retry_window = true;
				m_close_retry_window = true;
			}
			error_code = 20003;
			break;
		}
		
		// タイムアウト（再試行の可能性）の場合はOnEndを返さない.
		// そのため、返さない時は必ずここで破棄する.
		if( m_www_result == eWWWResult.TIMEOUT && m_time_out_retry == true)
		{
			// リトライの場合.
			www.Dispose();

		}
		else
		{
			if( m_on_end != null )
			{
                m_on_end( m_www_result == eWWWResult.SUCCESS, www, error_code );
			}
			
			if( m_www_result == eWWWResult.TIMEOUT)
			{
				//　途中で再ダウンロード処理を入れたために
				//　前回のダウンロード処理の終了が遅れて
				//　再ダウンロードの読み込み処理の邪魔をする非同期処理が走ったら嫌なので
				//　終了するまで破棄処理を止める.
				www.Dispose();
				www = null;
				m_dispose = true;
			}
			else			
			{
				StartCoroutine(Utility.Enumerator.CondAction( ()=>{return (www.isDone == true);},
				                                             ()=>{
					
					
					www.Dispose();
					www = null;
					m_dispose = true;
				}) );
			}
		}
	}
	
	/// <summary>
	/// ファイルセーブ.
	/// </summary>
	/// <returns>エラーコード.</returns>
	int SaveFile(byte[] _bytes)
	{
		int error = 0;
		string l_path = string.Format( "{0}/{1}", m_save_path, m_save_name );

		// Returns FileIOManager.Save's code unchanged; DownloadImpl treats 1 as a failure.
		error = FileIOManager.Save(_bytes, l_path);
		
		return error;
	}
	
	/// <summary>
	/// ファイル削除.
	/// </summary>
	void DeleteFile()
	{
		// Builds the same path as SaveFile, so it removes the file this downloader writes.
		string l_path = string.Format( "{0}/{1}", m_save_path, m_save_name );
		FileIOManager.Delete(l_path);
	}

	/// <summary>
	/// Cache LoadからDownload
	/// </summary>
	public void CacheDownLoad( ChangeWWW Change,Handler Finish,int Version)
	{
		// Needs the save path and name that Download or Download_NoSave set. Finish is called
		// whether or not the file was found.
		StartCoroutine(CacheDownLoadCoroutine(Change,Finish,Version));
	}
	
	//  キャシュダウンロードの通信.
	private IEnumerator CacheDownLoadCoroutine( ChangeWWW Change , Handler Finish,int Version)
	{
		
        
		string full_path = "file://" + string.Format("{0}/{1}", m_save_path, m_save_name);
		
		// The check is by name only; when it fails, Change is skipped and only Finish runs.
		if(FileManager.ExistsCache(m_save_name))
		{ 
			WWW www = WWW.LoadFromCacheOrDownload(full_path,Version);
			yield return www;
			Change(www);
            
			// The WWW is disposed right after Change, so Change must not keep it.
			www.Dispose();
		}
		
		Finish();
	}
	
	
	/// <summary>
	/// URLからファイル名を取得.
	/// </summary>
	/// <returns>ファイル名.</returns>
	/// <param name="_url">URL.</param>
	private static string GetFileName( string _url )
	{
		// Takes the text after the last slash: a/b/c.bin gives c.bin, and a string with no slash
		// comes back whole.
		string[] path_list = _url.Split( '/' );
		return path_list[ path_list.Length - 1 ];
	}
	
	/// <summary>
	/// ファイルのセーブ先を取得.
	/// </summary>
	/// <returns>The save path.</returns>
	/// <param name="_save_dir">Save directory.</param>
	/// <param name="_relative_path">Relative path.</param>
	public static string GetSavePath( eSaveDirectry _save_dir, string _relative_path )
	{
		// セーブ先を設定しないパターン.
		if( _save_dir == eSaveDirectry.NONE )
		{
			return string.Empty;
		}
		
		// キャッシュに残すパターン.
		if( _save_dir == eSaveDirectry.UNITYCACHE )
		{
			// UNITYCACHE ignores _relative_path and uses the cache root itself.
			return FileManager.GetCachePath();
		}
		
		// デフォルトはキャッシュ : 削除可能な状態.
		var root_path = _save_dir == eSaveDirectry.CACHE ? FileManager.GetCachePath() : FileManager.GetSandboxRootPath();
		// Any value other than CACHE takes the sandbox root. Root and relative path are joined
		// with no separator, so _relative_path must carry its own leading slash.
		return string.Format( "{0}{1}", root_path, _relative_path );
	}
	
	/// <summary>
	/// ダウンロード済みのファイルか.
	/// </summary>
	/// <returns><c>true</c> if this instance is downloaded file; otherwise, <c>false</c>.</returns>
	/// <param name="_url">URL.</param>
	/// <param name="_save_dir">Save directory.</param>
	/// <param name="_relative_path">Relative path.</param>
	/// <param name="_save_name">Save path.</param>
	public static bool IsDownloadedFile( string _url, eSaveDirectry _save_dir, string _relative_path, string _save_name)
	{
		// Rebuilds the path the same way SaveFile does; _url takes no part in the check.
		var save_path = GetSavePath(_save_dir, _relative_path);
		var path = string.Format("{0}/{1}", save_path, _save_name );
		
		return FileManager.Exists(path);
	}
}
