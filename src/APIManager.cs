/*
 * Wraps the game's server requests and manages the master database files kept on the device. Most
 * public methods create a new API object and pass the Finish and Error callbacks and the post data
 * to its Call. The master-data flow has a required order. DownLoadDataBaseCheck stores the
 * server's version info and compares it with the local version file. DownloadGetDataBase or
 * DownloadGetDataBaseDaily then copy that info into the local record, download in a coroutine,
 * parse the bytes on a worker thread and write the version file. The class also keeps the last
 * post time and the last received server time, so that GetMicrotimeForPost can stamp requests on
 * the server's clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class APIManager : AbstractManager<APIManager> {

	/// <summary>
	/// The master file, the daily file and the version file all sit in this directory under the
	/// CACHE save location; the Make...Path helpers join the directory and the file name with a
	/// slash.
	/// </summary>
	private static readonly string FILE_MASTER_DIRECTORY_NAME = DirectoryManager.MasteBaserDirectoryPath;
	private static readonly string FILE_MASTER_FILE_NAME = "db.bin";
	/// <summary>master version のファイル名</summary>
	private static readonly string FILE_MASTER_VERSION_NAME = "version.bin";
	private static readonly string FILE_MASTER_DAILY_NAME = "db_daily.bin";
	private static readonly FileDownloader.eSaveDirectry FILE_MASTER_SAVE_DIRECTORY_TYPE = FileDownloader.eSaveDirectry.CACHE;
	/// <summary>
	/// ネイティヴ処理統合のため、NativeSessionIDのプロパティを追加
	/// 外部からはプロパティでアクセスしてください。
	/// </summary>
	public string NativeSessionId { get; set; }
	//ダウンロード用バージョン管理
	private DownloadGetDataBaseReceived.CVersionClass ServerVersionClass { get; set; }
	/// <summary>
	/// Version record read from version.bin by DownLoadDataBaseCheck. The download methods
	/// overwrite its master or daily fields with the server's values, but the coroutine writes it
	/// back to the file only after a successful parse.
	/// </summary>
	private DownloadGetDataBaseReceived.CVersionClass LocalVersionClass { get; set; }
	/// <summary>
	/// 最後にPOSTした時間の保存
	/// </summary>
	public string LastPostClientTime { get; set; }
	/// <summary>
	/// 最後に受信したサーバー時間の保存
	/// </summary>
	public string LastReceivedServerTime { get; set; }
	/// <summary>
	/// 最後に受信したクライアント時間(ticks)の保存
	/// </summary>
	public long LastReceivedClientTicks { get; set; }
	/// <summary>
	/// ユーザー作成処理
	/// </summary>
	public void UserCreate( HandlerUserCreateReceive Finish, HandlerINT Error, UserCreatePost post ) {
		// Creates a new API object for each request and hands the callbacks and post to its Call;
		// the wrappers below follow the same pattern, differing only in the API, handler and post
		// types.
		var api = new UserCreateAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユーザーログイン処理
	/// </summary>
	public void UserLogin( HandlerUserLoginReceive Finish, HandlerINT Error, UserLoginPost post ) {
		var api = new UserLoginAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユーザーのサポートフレンドプレートアイコンのセット
	/// </summary>
	public void UserSetHelperIcon( HandlerUserSetHelperIconReceive Finish, HandlerINT Error, UserSetHelperIconPost post ) {
		var api = new UserSetHelplerIconAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユーザー検索
	/// </summary>
	public void UserSearch( HandlerUserSearchReceive Finish, HandlerINT Error, UserSearchPost post ) {
		var api = new UserSearchAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユーザーチュートリアルステップ設定
	/// </summary>
	public void UserSetTutorialStep( HandlerUserSetTutorialStepReceive Finish, HandlerINT Error, UserSetTutorialStepPost post ) {
		var api = new UserSetTutorialStepAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユーザーセキュリティ設定
	/// </summary>
	public void UserSetSecurityKey( HandlerUserSetSecurityKeyReceive Finish, HandlerINT Error, UserSetSecurityKeyPost post ) {
		var api = new UserSetSecurityKeyAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ネイティヴ向けトークン取得
	/// </summary>
	public void UserGetNativeToken( HandlerUserGetNativeTokenReceive Finish, HandlerINT Error, UserGetNativeTokenPost post ) {
		var api = new UserGetNativeTokenAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユーザープロフィール設定
	/// </summary>
	public void UserSetUserProfile( HandlerUserSetUserProfileReceive Finish, HandlerINT Error, UserSetUserProfilePost post ) {
		var api = new UserSetUserProfileAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ブリッジURL取得
	/// </summary>
	public void UserGetBridgeUrl( HandlerUserGetBridgeUrlReceive Finish, HandlerINT Error, UserGetBridgeUrlPost post ) {
		var api = new UserGetBridgeUrlAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// セキュリティを元に戻す処理
	/// </summary>
	public void UserFixSecurityKey( HandlerUserFixSecurityKeyReceive Finish, HandlerINT Error, UserFixSecurityKeyPost post ) {
		var api = new UserFixSecurityKeyAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ガチャリスト取得
	/// </summary>
	public void GachaGetList( HandlerGachaGetListReceive Finish, HandlerINT Error, GachaGetListPost post ) {
		var api = new GachaGetListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ガチャ引く
	/// </summary>
	public void GachaGetPrize( HandlerGachaGetPrizeReceive Finish, HandlerINT Error, GachaGetPrizePostBase post ) {
		// Takes the base post type, so any post type derived from GachaGetPrizePostBase can be
		// passed.
		var api = new GachaGetPrizeAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ガチャ詳細取得
	/// </summary>
	public void GachaGetDetail( HandlerGachaGetDetailReceive Finish, HandlerINT Error, GachaGetDetailPost post ) {
		var api = new GachaGetDetailAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// データベースダウンロードのチェック
	/// </summary>
	public void DownLoadDataBaseCheck( HandlerBoolean4 Finish, HandlerINT Error, DownloadGetDataBasePost post ) {
		NetworkUtility.SetBaseTime();
		var api = new DownloadGetDataBaseAPI();
		api.Call(
			delegate ( DownloadGetDataBaseReceived _receive ) {
				// These defaults mean "download both, nothing usable locally". They survive
				// whenever the version file is missing, empty or fails to merge, so in those cases
				// Finish receives (true, false, true, false).
				bool resultServerUpdateMaster = true;
				bool resultServerUpdateDaily = true;
				bool resultLocalMaserExists = false;
				bool resultLocalDailyExists = false;

				// Stored for the later DownloadGetDataBase and DownloadGetDataBaseDaily calls,
				// which report error 20001 if this was never set or has been cleared.
				ServerVersionClass = _receive.VersionClass;

				// The version file is checked by existence first, then read as text and
				// deserialized as a JSON object.
				var isLoadLocalVersion = LoadFileMasterCheck( MakeVersionFilePath() );
				if ( isLoadLocalVersion ) {
					var versionData = FileIOManager.LoadFromFolderText( MakeVersionFilePath() );
					if ( !string.IsNullOrEmpty( versionData ) ) {
						var Dic = ( Dictionary<string, object> )MiniJSON.Json.Deserialize( versionData );
						LocalVersionClass = new DownloadGetDataBaseReceived.CVersionClass();
						// Both the dictionary and MergeVer must succeed before the local master
						// and daily files are even checked for existence.
						if ( Dic != null && LocalVersionClass.MergeVer( Dic ) ) {
							resultLocalMaserExists = LoadFileMasterCheck( MakeLocalFileMasterFilePath() );
							if ( resultLocalMaserExists ) {
								// A local file is kept only when its recorded version is not older
								// than the server's: local "12" against server "13" downloads,
								// "13" against "13" does not.
								if ( CheckMasterVersion( LocalVersionClass.MasterVer, _receive.MasterVer ) ) {
									resultServerUpdateMaster = true;
									Debug.Log( "ダウンロードする" );
								} else {
									resultServerUpdateMaster = false;
									Debug.Log( "ダウンロードしない" );
								}
							} else {
								// The version file exists but the master file is gone, so the
								// master is downloaded whatever the version says.
								resultServerUpdateMaster = true;
							}
							// The daily file is judged independently of the master result, using
							// its own version fields.
							resultLocalDailyExists = LoadFileMasterCheck( MakeLocalDailyFileMasterFilePath() );
							if ( resultLocalDailyExists ) {
								if ( CheckMasterVersion( LocalVersionClass.DailyVer, _receive.DailyVer ) ) {
									resultServerUpdateDaily = true;
								} else {
									resultServerUpdateDaily = false;
								}
							} else {
								resultServerUpdateDaily = true;
							}
						}
					}
				}
				// Argument order: update master, local master exists, update daily, local daily
				// exists.
				Finish.Invoke( resultServerUpdateMaster, resultLocalMaserExists, resultServerUpdateDaily, resultLocalDailyExists );

			}, Error, post );
	}

	/// <summary>
	/// ダウンロードされていた前提の，byteからデータベース統合
	/// </summary>
	public void DataBaseLoadForByte( Handler Finish, byte[] data, DownloadGetDataBaseReceived.MasterClass master_class, int parse_type = 0 ) {
		// Skips downloading and version saving; it only decodes and parses bytes already in memory
		// on a worker thread, then calls Finish.
		LoadFileMasterForByte( data, master_class, Finish, parse_type );
	}
	/// <summary>
	/// ダウンロード用マスターサーバーへ接続
	/// </summary>
	public void DownloadGetDataBase( Handler Finish, HandlerINT Error, DLDialogController bar, DownloadGetDataBaseReceived.MasterClass master_class ) {
		// Requires DownLoadDataBaseCheck to have stored the server version first. Without that, or
		// without a master URL, the error callback fires at once with 20001 and no coroutine
		// starts.
		if ( ServerVersionClass == null || string.IsNullOrEmpty( ServerVersionClass.MasterUrl ) ) {
			Error( 20001 );
			return;
		}
		// Created empty when the check found no usable local version file.
		if ( LocalVersionClass == null ) {
			LocalVersionClass = new DownloadGetDataBaseReceived.CVersionClass();
		}
		// Copied before the download starts. The coroutine saves this record only after the parse
		// finishes, so a failed download leaves version.bin at the old version.
		LocalVersionClass.MasterVer = ServerVersionClass.MasterVer;
		LocalVersionClass.MasterUrl = ServerVersionClass.MasterUrl;

		StartCoroutine( DownloadGetDataBaseCoroutine( Finish, Error, ServerVersionClass.MasterUrl, FILE_MASTER_FILE_NAME, bar, master_class ) );
	}
	/// <summary>
	/// ダウンロード用マスターサーバーへ接続
	/// </summary>
	public void DownloadGetDataBaseDaily( Handler Finish, HandlerINT Error, DLDialogController bar, DownloadGetDataBaseReceived.MasterClass master_class ) {
		// Same precondition as the master download, but it checks DailyUrl.
		if ( ServerVersionClass == null || string.IsNullOrEmpty( ServerVersionClass.DailyUrl ) ) {
			Error( 20001 );
			return;
		}
		if ( LocalVersionClass == null ) {
			LocalVersionClass = new DownloadGetDataBaseReceived.CVersionClass();
		}
		LocalVersionClass.DailyVer = ServerVersionClass.DailyVer;
		LocalVersionClass.DailyUrl = ServerVersionClass.DailyUrl;
		// parse_type 1 marks daily data for the parser; the master path uses the default 0.
		StartCoroutine( DownloadGetDataBaseCoroutine( Finish, Error, ServerVersionClass.DailyUrl, FILE_MASTER_DAILY_NAME, bar, master_class, 1 ) );
	}
	/// <summary>
	/// Downloads one file, waits for it frame by frame while updating the dialog bar, parses it on
	/// a worker thread, then saves the version record. Finish is called only after all of that
	/// succeeds; failures end in Error or in a dialog that returns to the retry title screen.
	/// </summary>
	private IEnumerator DownloadGetDataBaseCoroutine( Handler Finish, HandlerINT Error, string download_url, string save_file_name, DLDialogController bar, DownloadGetDataBaseReceived.MasterClass master_class, int parse_type = 0 ) {
		bool Encryption = false;
		// Passed only to the saving download below; the in-memory path does not use it.
		Encryption = true;
		var loop = true;
		var url = download_url;
		var sccess = false;
		FileDownloader downloader = null;
		int error_code = 0;
		byte[] l_LoadByte = null;
		bool TitleBackError = false;

		// GetMasterMsgFlg chooses the path. When true, the response bytes are kept in memory
		// through Download_NoSave; otherwise the saving download is used, and its file is later
		// read back and decrypted.
		if ( MasterDataManager.GetInstance().GetMasterMsgFlg == true ) {
			downloader = FileDownloader.Download_NoSave( url, FILE_MASTER_SAVE_DIRECTORY_TYPE, FILE_MASTER_DIRECTORY_NAME, save_file_name, false,
				( _is_success, _www, _error_code ) => {
					sccess = _is_success;
					loop = false;
					if ( _is_success ) {
						l_LoadByte = _www.bytes;
					}
					error_code = _error_code;
				}, true, 0, true, delegate () {
					// This callback only raises TitleBackError, which is acted on when no
					// downloader object comes back.
					TitleBackError = true;
				} );
		} else {
			downloader = FileDownloader.Download( url, FILE_MASTER_SAVE_DIRECTORY_TYPE, FILE_MASTER_DIRECTORY_NAME, save_file_name, false,
				( _is_success, _www, _error_code ) => {
					sccess = _is_success;
					loop = false;
					if ( _is_success ) {
						l_LoadByte = _www.bytes;
					}
					error_code = _error_code;
				}, true, 0, true, Encryption, delegate () {
					TitleBackError = true;
				} );
		}

		// Polls once per frame until the completion callback clears loop, showing progress as a
		// percentage; for example, a ProgressTime of 0.42 becomes 42.
		if ( downloader != null ) {
			while ( loop ) {
				yield return 0;
				bar.UpdateCount( ( int )( downloader.ProgressTime * 100 ) );
			}
		} else {
			// Without a downloader, both branches end the coroutine here; the retry title screen
			// is shown first only when the title-back callback has already fired.
			while ( true ) {
				if ( TitleBackError ) {
					AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
					yield break;
				} else {
					yield break;
				}
			}

		}

		//ここから解凍処理
		if ( sccess ) {

			bar.DeComplieTextOpen();
			byte[] masterByte = null;
			if ( MasterDataManager.GetInstance().GetMasterMsgFlg == true ) {
				masterByte = l_LoadByte;
			} else {
				// Saved-file path: the bytes are read back from disk and decrypted with ChiperAES
				// instead of being taken from l_LoadByte.
				masterByte = MasterDataDecrypt( MakeLocalMasterPath( save_file_name ) );
			}
			// loop is reused as the wait flag for the threaded parse; the Finish callback passed
			// to LoadFileMasterForByte clears it.
			loop = true;
			LoadFileMasterForByte( masterByte, master_class, delegate () {
				loop = false;
			}, parse_type );

			while ( loop ) {
				yield return 0;
			}

			// In-memory path only: after parsing, DataBaseEncrypt runs on another thread, and the
			// coroutine waits frame by frame until the worker stops.
			if ( MasterDataManager.GetInstance().GetMasterMsgFlg == true ) {
				// コンバート処理を別スレッドで回す
				var masterDataManager = AbstractManager<MasterDataManager>.GetInstance();
				ThreadWorker worker = new ThreadWorker(
					obj => {
						AbstractManager<MasterDataManager>.GetInstance().DataBaseEncrypt( parse_type );
					},
					null
				);
				worker.StartThread();

				// 終了まで待つ
				while ( worker.IsRunning ) {
					yield return null;
				}
			}


			masterByte = null;	//メモリ解放

			//バージョンセーブ
			int saveerror = 0;
			// The version file is written only here, after the parse and the optional encryption.
			// A return of 1 is treated as storage full: the dialog is shown, its OK button returns
			// to the retry title screen, and Finish is skipped.
			saveerror = FileIOManager.Save( LocalVersionClass.GetJsonVer(), MakeVersionFilePath() );
			if ( saveerror == 1 ) {
				AbstractManager<DialogMessageManager>.GetInstance().Message_DownloadStorageOver(
					//Okボタン
					delegate () {
						AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
					}
				);
				yield break;
			}
			bar.DeComplieTextClose();
			Finish();
		} else {
			// A storage-full download goes to the same dialog instead of the Error callback; every
			// other code reaches Error.
			if ( error_code == ClientCodeDefine.DOWNLOAD_STORAGE_OVER ) {
				AbstractManager<DialogMessageManager>.GetInstance().Message_DownloadStorageOver(
					//Okボタン
					delegate () {
						AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
					}
				);
				yield break;
			} else {
				Error( error_code );
			}
		}
		// Reached on success and on the plain Error path; the yield break branches above end the
		// coroutine before this cleanup.
		l_LoadByte = null;	//メモリ解放
		GC.Collect();
	}
	/// <summary>
	/// ダウンロード用マスターサーバーからのデータベースのダウンロード
	/// </summary>
	public void DownloadGetDataBaseWithoutDownload( HandlerDownloadGatDataBaseReceive Finish, HandlerINT Error, DownloadGetDataBasePost post ) {
		// Makes the same API call as DownLoadDataBaseCheck but passes the raw receive straight to
		// Finish. ServerVersionClass is therefore not set, and DownloadGetDataBase cannot use this
		// result.
		var api = new DownloadGetDataBaseAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ダウンロード後のクリーンナップ
	/// </summary>
	public void DownloadGetDataBaseCleanup() {
		// Once this is cleared, DownloadGetDataBase and DownloadGetDataBaseDaily report 20001
		// until DownLoadDataBaseCheck runs again.
		ServerVersionClass = null;
	}
	/// <summary>
	/// バージョンの比較(更新が必要ならtrue)
	/// </summary>
	private bool CheckMasterVersion( string currentVersion, string checkVersion ) {
		// Both strings are parsed as integers and compared numerically, so "9" against "10" asks
		// for an update, where a string comparison would not.
		var curVer = 0;
		var chkVer = 0;
		var IsCurrent = int.TryParse( currentVersion, out curVer );
		var IsCheck = int.TryParse( checkVersion, out chkVer );

		if ( IsCurrent && IsCheck ) {
			if ( curVer < chkVer ) {
				return true;
			} else {
				return false;
			}
		} else if ( IsCurrent ) {
			return false;
		} else if ( IsCheck ) {
			return true;
		}
		return true;
	}
	/// <summary>
	/// ローカルデータベースをサーバーへ送る用のバイトデータの取得(復号化なし)
	/// </summary>
	public byte[] GetDataBaseForByte_NoDecrypt() {
		// Returns the master file's bytes as stored on disk, still encrypted.
		return MasterDataNoDecrypt( MakeLocalFileMasterFilePath() );
	}
	/// <summary>
	/// ローカルデータベースをサーバーへ送る用のバイトデータの取得
	/// </summary>
	public byte[] GetDataBaseForByte() {
		return MasterDataDecrypt( MakeLocalFileMasterFilePath() );
	}
	/// <summary>
	/// ローカルデータベースデイリーをサーバーへ送る用のバイトデータの取得
	/// </summary>
	public byte[] GetDataBaseDailyForByte() {
		return MasterDataDecrypt( MakeLocalDailyFileMasterFilePath() );
	}
	/// <summary>
	/// データベースの復号
	/// </summary>
	private byte[] MasterDataDecrypt( string filePath ) {
		// Shared by the coroutine's saved-file path and the Get...ForByte methods; the whole file
		// is loaded and then decrypted.
		byte[] masterFileByte = FileIOManager.LoadFromFolderBin( filePath );
		masterFileByte = ChiperAES.Decrypt( masterFileByte );
		return masterFileByte;
	}
	/// <summary>
	/// データベースの読み込み(復号なし)
	/// </summary>
	private byte[] MasterDataNoDecrypt( string filePath ) {
		byte[] masterFileByte = FileIOManager.LoadFromFolderBin( filePath );
		return masterFileByte;
	}
	/// <summary>
	/// ローカルデータベースを暗号化して保存
	/// </summary>
	public int SetDataBaseForByte( byte[] data ) {
		// Returns FileIOManager.Save's code, the same value the coroutine treats as storage full
		// when it is 1.
		return MasterDataEncryption( MakeLocalFileMasterFilePath(), data );
	}
	/// <summary>
	/// ローカルデータベースデイリーを暗号化して保存
	/// </summary>
	public int SetDataBaseForByteDaily( byte[] data ) {
		return MasterDataEncryption( MakeLocalDailyFileMasterFilePath(), data );
	}
	/// <summary>
	/// データベースの暗号化
	/// </summary>
	private int MasterDataEncryption( string filePath, byte[] data ) {
		// Mirror of MasterDataDecrypt: encrypts first, then saves to the given path.
		byte[] masterFileByte = ChiperAES.Encrypt( data );
		return FileIOManager.Save( masterFileByte, filePath );
	}
	private void LoadFileMaster( string filePath, HandlerDownloadGatDataBaseReceive Finish ) {
	}

	//非同期でデータベース統合
	private void LoadFileMasterForByte( byte[] data, DownloadGetDataBaseReceived.MasterClass master_class, Handler Finish, int parse_type = 0 ) {
		// onFinished runs GC.Collect and then the caller's Finish. The same delegate is handed
		// both to Parse and to the ThreadWorker.
		var onFinished = new Handler( () => {
			GC.Collect();
			Finish();
		} );
		var worker = new ThreadWorker(
			obj => {
				// The bytes are decoded as UTF-8 text; decoding and Parse both run inside the
				// worker's delegate, not in the calling coroutine.
				string received_json = System.Text.Encoding.UTF8.GetString( data );
				master_class.Parse( received_json, onFinished, parse_type );
				received_json = null;
			},
			onFinished
		);
		worker.StartThread();
	}
	private bool LoadFileMasterCheck( string filePath ) {
		return FileManager.ExistsDirect( filePath );
	}
	//マスターのファイルパスを作成する
	private string MakeLocalFileMasterFilePath() {
		// For a save path P this gives "P/db.bin"; the daily and version path helpers differ only
		// in the file name.
		return string.Format( "{0}/{1}", FileDownloader.GetSavePath( FILE_MASTER_SAVE_DIRECTORY_TYPE, FILE_MASTER_DIRECTORY_NAME ), FILE_MASTER_FILE_NAME );
	}
	//デイリーマスターのファイルパスを作成する
	private string MakeLocalDailyFileMasterFilePath() {
		return string.Format( "{0}/{1}", FileDownloader.GetSavePath( FILE_MASTER_SAVE_DIRECTORY_TYPE, FILE_MASTER_DIRECTORY_NAME ), FILE_MASTER_DAILY_NAME );
	}
	//バージョンファイルパスを作成
	private string MakeVersionFilePath() {
		return string.Format( "{0}/{1}", FileDownloader.GetSavePath( FILE_MASTER_SAVE_DIRECTORY_TYPE, FILE_MASTER_DIRECTORY_NAME ), FILE_MASTER_VERSION_NAME );
	}
	//マスターパスを作成
	private string MakeLocalMasterPath( string fileName ) {
		// The coroutine calls this with the file name it downloaded to, which is either db.bin or
		// db_daily.bin.
		return string.Format( "{0}/{1}", FileDownloader.GetSavePath( FILE_MASTER_SAVE_DIRECTORY_TYPE, FILE_MASTER_DIRECTORY_NAME ), fileName );
	}
	/// <summary>
	/// クエストスタート
	/// </summary>
	public void QuestStart( HandlerQuestStartReceive Finish, HandlerINT Error, QuestStartPost post ) {
		var api = new QuestStartAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// クエストリザルト送信
	/// </summary>
	public void QuestSetResult( HandlerQuestSetResultReceive Finish, HandlerINT Error, QuestSetResultPost post ) {
		var api = new QuestSetResultAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// クエストクリア済みリスト
	/// </summary>
	public void QuestGetClearList( HandlerQuestGetClearListReceive Finish, HandlerINT Error, QuestGetClearListPost post ) {
		var api = new QuestGetClearListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// クエストサポートフレンドリスト
	/// </summary>
	public void QuestGetHelperList( HandlerQuestGetHelperListReceive Finish, HandlerINT Error, QuestGetHelperListPost post ) {
		var api = new QuestGetHelperListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// クエスト途中のものを続きで始める
	/// </summary>
	public void QuestContinue( HandlerQuestContinueReceive Finish, HandlerINT Error, QuestContinuePost post ) {
		var api = new QuestContinueAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// クエストイベントリスト
	/// </summary>
	public void QuestGetEventList( HandlerQuestGetEventListReceive Finish, HandlerINT Error, QuestGetEventListPost post ) {
		var api = new QuestGetEventListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// クエストイベントクリアリスト
	/// </summary>
	public void QuestGetEventClearList( HandlerQuestGetEventClearListReceive Finish, HandlerINT Error, QuestGetEventClearListPost post ) {
		var api = new QuestGetEventClearListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// クエスト解放
	/// </summary>
	public void QuestRelease( HandlerQuestReleaseReceive Finish, HandlerINT Error, QuestReleasePost post ) {
		var api = new QuestReleaseAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// スタミナの回復
	/// </summary>
	public void QuestRecoveryStamina( HandlerQuestRecoveryStaminaReceive Finish, HandlerINT Error, QuestRecoveryStaminaPost post ) {
		var api = new QuestRecoveryStaminaAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// クエストリタイア(続きから始めていたものをやめる)
	/// </summary>
	public void QuestRetire( HandlerQuestRetireReceive Finish, HandlerINT Error, QuestRetirePost post ) {
		var api = new QuestRetireAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// 一時フィールドクエストリスト取得
	/// </summary>
	public void QuestGetQuestTemporary( HandlerQuestGetQuestTemporaryReceive Finish, HandlerINT Error, QuestGetQuestTemporaryPost post ) {
		var api = new QuestGetQuestTemporaryAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// チームのセット
	/// </summary>
	public void TeamSetData( HandlerTeamSetDataReceive Finish, HandlerINT Error, TeamSetDataPost post ) {
		var api = new TeamSetDataAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユニット売却
	/// </summary>
	public void UnitSell( HandlerUnitSellReceive Finish, HandlerINT Error, UnitSellPost post ) {
		var api = new UnitSellAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユニット強化
	/// </summary>
	public void UnitEnhance( HandlerUnitEnhanceReceive Finish, HandlerINT Error, UnitEnhancePost post ) {
		var api = new UnitEnhanceAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユニット進化
	/// </summary>
	public void UnitEvolve( HandlerUnitEvolveReceive Finish, HandlerINT Error, UnitEvolvePost post ) {
		var api = new UnitEvolveAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユニット配合
	/// </summary>
	public void UnitCombine( HandlerUnitCombineReceive Finish, HandlerINT Error, UnitCombinePost post ) {
		var api = new UnitCombineAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// お気に入り登録
	/// </summary>
	public void UnitSetFavorite( HandlerUnitSetFavoriteReceive Finish, HandlerINT Error, UnitSetFavoritePost post ) {
		var api = new UnitSetFavoriteAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ボックス　拡張
	/// </summary>
	public void UnitExpandBox( HandlerUnitExpandBoxReceive Finish, HandlerINT Error, UnitExpandBoxPost post ) {
		var api = new UnitExpandBoxAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ロッドボックス拡張
	/// </summary>
	public void RodExtend( HandlerRodExtendReceive Finish, HandlerINT Error, RodExtendPost post ) {
		var api = new RodExtendAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ロッド　強化
	/// </summary>
	public void RodUpgrade( HandlerRodUpgradeReceive Finish, HandlerINT Error, RodUpgradePost post ) {
		var api = new RodUpgradeAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// フレンドリスト
	/// </summary>
	public void FriendGetList( HandlerFriendGetListReceive Finish, HandlerINT Error, FriendGetListPost post ) {
		var api = new FriendGetListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// フレンドリクエスト
	/// </summary>
	public void FriendRequest( HandlerFriendRequestReceive Finish, HandlerINT Error, FriendRequestPost post ) {
		var api = new FriendRequestAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// フレンド許可
	/// </summary>
	public void FriendPermit( HandlerFriendPermitReceive Finish, HandlerINT Error, FriendPermitPost post ) {
		var api = new FriendPermitAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// フレンド削除
	/// </summary>
	public void FriendRemove( HandlerFriendRemoveReceive Finish, HandlerINT Error, FriendRemovePost post ) {
		var api = new FriendRemoveAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// フレンドリクエスト拒否
	/// </summary>
	public void FriendRejectRequest( HandlerFriendRejectRequestReceive Finish, HandlerINT Error, FriendRejectRequestPost post ) {
		var api = new FriendRejectRequestAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// メールリスト
	/// </summary>
	public void MailGetList( HandlerMailGetListReceive Finish, HandlerINT Error, MailGetListPost post ) {
		var api = new MailGetListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// メールを開く
	/// </summary>
	public void MailOpen( HandlerMailOpenReceive Finish, HandlerINT Error, MailOpenPost post ) {
		var api = new MailOpenAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// 受け取っていないプレゼントを受け取る
	/// </summary>
	public void MailGetPresent( HandlerMailGetPresentReceive Finish, HandlerINT Error, MailGetPresentPost post ) {
		var api = new MailGetPresentAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// メール削除
	/// </summary>
	public void MailDelete( HandlerMailDeleteReceive Finish, HandlerINT Error, MailDeletePost post ) {
		var api = new MailDeleteAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// トライアルリスト
	/// </summary>
	public void TrialGetList( HandlerTrialGetListReceive Finish, HandlerINT Error, TrialGetListPost post ) {
		var api = new TrialGetListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// トライアル報酬受け取り
	/// </summary>
	public void TrialGetReward( HandlerTrialGetRewardReceive Finish, HandlerINT Error, TrialGetRewardPost post ) {
		var api = new TrialGetRewardAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// クライアント保持のデータを送る
	/// </summary>
	public void TrialSetClientData( HandlerTrialSetClientDataReceive Finish, HandlerINT Error, TrialSetClientDataPost post ) {
		var api = new TrialSetClientDataAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// トライアルリストのユニットに関して、所持チェック
	/// </summary>
	public void TrialGetHaveList( HandlerTrialGetHaveListReceive Finish, HandlerINT Error, TrialGetHaveListPost post ) {
		var api = new TrialGetHaveListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ランキングリスト
	/// </summary>
	public void RankingGetList( HandlerRankingGetListReceive Finish, HandlerINT Error, RankingGetListPost post ) {
		var api = new RankingGetListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ランキング　自己ベストの履歴
	/// </summary>
	public void RankingGetHistory( HandlerRankingGetHistoryReceive Finish, HandlerINT Error, RankingGetHistoryPost post ) {
		var api = new RankingGetHistoryAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユニット交換リスト
	/// </summary>
	public void ShopGetExchangeList( HandlerShopGetExchangeListReceive Finish, HandlerINT Error, ShopGetExchangeListPost post ) {
		var api = new ShopGetExchangeListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// アイテムと交換する
	/// </summary>
	public void ShopExchangeItem( HandlerShopExchangeItemReceive Finish, HandlerINT Error, ShopExchangeItemPost post ) {
		var api = new ShopExchangeItemAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// アルバムのリスト
	/// </summary>
	public void AlbumGetList( HandlerAlbumGetListReceive Finish, HandlerINT Error, AlbumGetListPost post ) {
		var api = new AlbumGetListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// アルバムの詳細
	/// </summary>
	public void AlbumGetDetail( HandlerAlbumGetDetailReceive Finish, HandlerINT Error, AlbumGetDetailPost post ) {
		var api = new AlbumGetDetailAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// レビュー用URL(applestore/androidいずれか)を返す
	/// </summary>
	public void LinkGetReviewUrl( HandlerLinkGetReviewUrlReceive Finish, HandlerINT Error, LinkGetReviewUrlPost post ) {
		var api = new LinkGetReviewUrlAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ゲーム内課金　課金情報送信
	/// </summary>
	public void DepositSetChargeRatingInfo( HandlerDepositSetChargeRatingInfoReceive Finish, HandlerINT Error, DepositSetChargeRatingInfoPost post ) {
		var api = new DepositSetChargeRatingInfoAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ゲーム内課金　課金情報取得
	/// </summary>
	public void DepositGetChargeInfo( HandlerDepositGetChargeInfoReceive Finish, HandlerINT Error, DepositGetChargeInfoPost post ) {
		var api = new DepositGetChargeInfoAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ゲーム内課金　課金のプロトコルを投げ会計前確認
	/// </summary>
	public void DepositChargeBegin( HandlerDepositChargeBeginReceive Finish, HandlerINT Error, DepositChargeBeginPost post ) {
		var api = new DepositChargeBeginAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ゲーム内課金　会計
	/// </summary>
	public void DepositChargeEnd( HandlerDepositChargeEndReceive Finish, HandlerINT Error, DepositChargeEndPost post ) {
		var api = new DepositChargeEndAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ゲーム内課金　商品リスト取得
	/// </summary>
	public void DepositGetProductList( HandlerDepositGetProductListReceive Finish, HandlerINT Error, DepositGetProductListPost post ) {
		var api = new DepositGetProductListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ゲーム内課金　キャンセル
	/// </summary>
	public void DepositChargeCancel( HandlerDepositChargeCancelReceive Finish, HandlerINT Error, DepositChargeCancelPost post ) {
		var api = new DepositChargeCancelAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// 　ユーザーが所持している、アイテム、ウェア、ジュエルのリストを返す
	/// </summary>
	public void EtcGetHaveList( HandlerEtcGetHaveListReceive Finish, HandlerINT Error, EtcGetHaveListPost post ) {
		var api = new EtcGetHaveListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ユーザー情報
	/// </summary>
	public void EtcGetUserInfo( HandlerEtcGetUserInfoReceive Finish, HandlerINT Error, EtcGetUserInfoPost post ) {
		var api = new EtcGetUserInfoAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// お問い合わせ先情報
	/// </summary>
	public void EtcGetInquiryInfo( HandlerEtcGetInquiryInfoReceive Finish, HandlerINT Error, EtcGetInquiryInfoPost post ) {
		var api = new EtcGetInquiryInfoAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// 使える機能リスト
	/// </summary>
	public void EtcGetEnableFunctionList( HandlerEtcGetEnableFunctionListReceive Finish, HandlerINT Error, EtcGetEnableFunctionListPost post ) {
		var api = new EtcGetEnableFunctionListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// 　クライアントのバージョンを取得する
	/// </summary>
	public void InfoGetVersion( HandlerInfoGetVersionReceive Finish, HandlerINT Error, InfoGetVersionPost post ) {
		var api = new InfoGetVersionAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// 告知情報一覧取得
	/// </summary>
	public void InfoGetInformationList( HandlerInfoGetInformationListReceive Finish, HandlerINT Error, InfoGetInformationListPost post ) {
		var api = new InfoGetInformationListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// 　バンドルの出力先となるアセットバンドルのバージョンを返す。
	/// </summary>
	public void InfoGetAssetVersion( HandlerInfoGetAssetVersionReceive Finish, HandlerINT Error, InfoGetAssetVersionPost post ) {
		var api = new InfoGetAssetVersionAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ホーム画面バナー情報リスト
	/// </summary>
	public void InfoGetHomeBannerList( HandlerInfoGetHomeBannerListReceive Finish, HandlerINT Error, InfoGetHomeBannerListPost post ) {
		var api = new InfoGetHomeBannerListAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// アセットバンドルをbasic認証つきで取得するテスト
	/// </summary>
	public void DebugBasicAuthTestBasicAuth( HandlerDebugBasicAuthTestBasicAuthReceive Finish, HandlerINT Error, DebugBasicAuthTestBasicAuthPost post ) {
		var api = new DebugBasicAuthTestBasicAuthAPI();
		api.Call( Finish, Error, post );
	}
	/// <summary>
	/// ブリッジを開く(ネイティヴセッション生成)
	/// </summary>
	public void BridgeNativeSessionCreate( HandlerBridgeNativeSessionCreateReceive Finish, HandlerINT Error, BridgeNativeSessionCreatePost post ) {
		var api = new BridgeNativeSessionCreateAPI();
		api.Call( Finish, Error, post );
	}

	public void OverwriteMasters( Action _onEnd ) {
		StartCoroutine( OverwriteMastersImpl( _onEnd ) );
	}
	private IEnumerator OverwriteMastersImpl( Action _onEnd ) {
		while ( true ) {
			yield return null;
		}
	}

	/// <summary>
	/// Builds a post timestamp as a microsecond string with a dot before the last six digits,
	/// following the server's clock when a previous server time is known.
	/// </summary>
	public string GetMicrotimeForPost() {
		string microTime = string.Empty;
		long ticks = Eclair.UnixTime.NowTicks();
		// Until both a post time and a received server time exist, the local clock is used
		// directly.
		if ( string.IsNullOrEmpty( LastPostClientTime ) || string.IsNullOrEmpty( LastReceivedServerTime ) ) {
			microTime = TicksToMicrotimeForPost( ticks );
		} else {
			long serverTicks = -1;
			// Server time "1000.000000" loses its dot and becomes 1000000000 microseconds;
			// multiplying by 10 gives ticks. The client ticks elapsed since that response are then
			// added, so 5000000 ticks (half a second) give 10005000000.
			long.TryParse( LastReceivedServerTime.Replace( ".", string.Empty ), out serverTicks );
			serverTicks *= 10L;
			serverTicks += ticks - LastReceivedClientTicks;
			// Converted back to "1000.500000".
			microTime = TicksToMicrotimeForPost( serverTicks );
		}
		return microTime;
	}
	/// <summary>
	/// Treats ticks as tenths of a microsecond: divides by 10, then inserts a dot before the last
	/// six digits, so 10005000000 becomes 1000500000 and then "1000.500000". The value needs at
	/// least six digits, or Insert receives a negative index and throws.
	/// </summary>
	private string TicksToMicrotimeForPost( long ticks ) {
		string microTime = string.Empty;
		ticks /= 10L;
		string stringTicks = ticks.ToString();
		if ( !string.IsNullOrEmpty( stringTicks ) ) {
			microTime = stringTicks.Insert( stringTicks.Length - 6, "." );
		}
		return microTime;
	}

	/// <summary>
	/// Tells whether a received server time is strictly later than the stored one. Empty input is
	/// never new, and any non-empty input is new when nothing is stored yet.
	/// </summary>
	public bool IsReceivedNewMicrotime( string receivedMicrotime ) {
		if ( string.IsNullOrEmpty( receivedMicrotime ) ) {
			return false;
		}
		if ( string.IsNullOrEmpty( LastReceivedServerTime ) ) {
			return true;
		}
		long l0 = 0L;
		long l1 = 0L;
		bool isInteger = false;
		// Dots are removed so both values compare as integer microseconds; for example,
		// "1000.500001" (1000500001) beats "1000.500000". False is returned only when neither
		// string parses.
		isInteger |= long.TryParse( receivedMicrotime.Replace( ".", string.Empty ), out l0 );
		isInteger |= long.TryParse( LastReceivedServerTime.Replace( ".", string.Empty ), out l1 );
		if ( !isInteger ) {
			return false;
		}
		return ( l0 > l1 );
	}
}
