/*
 * A scene-wide singleton that sets up the app in Awake (touch input, frame rate, resolution,
 * version text), tracks per-frame timing ratios, and drives the login sequence. LoginCheck starts
 * a coroutine that first tries a login with a provisional UUID. Otherwise it creates a new user or
 * reuses saved credentials, logs in, then obtains and possibly rotates a security key. It
 * re-encrypts saves and master data when needed and finally hands the login response to Finish.
 * The steps share the userID, authKey and UUID fields, wait on callback flags by yielding each
 * frame, and let ErrorCheck choose between retrying and returning to the title; an enemy kill
 * helper runs through externally assigned delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// かみつり
/// 
/// 他の全てのタスクを管理しているタスク
/// GameManager としてゲーム全体を管理している
/// </summary>
public class NewGameManager : AbstractManager<NewGameManager>
{
	public const int UserNameMaxLength = 10;		//ユーザー名の最大文字数

	///////////////////////////////////////////////////////////////////
	/// パブリック変数
	///////////////////////////////////////////////////////////////////

	[System.NonSerialized]
	public string Version;							//バージョン番号

	public bool BuffEffectOff = false;              //バフエフェクトの表示
	public bool HEX = false;                        //ヘックスバフ専用ON・OFFスイッチ
	public bool DOWNDROP = false;                   //ダウンドロップのON・OFFスイッチ
	public bool DOWNDROPEX = false;                 //上書きダウンドロップの設定
	public bool DOWNANGLERIGHT = false;             //下に引っ張るドロップの上書き設定
	public bool DOWNANGLLEFT = false;               //下に引っ張るドロップ上書き設定
	public bool ChengeAllCharaRareFlg = false;      //キャラレアリティIDの全チェンジ
	public int  ChengeAllCharaRareNum = 1;          //変更するレアリティ
	public bool DropLightingALL = false;            //ドロップエフェクトの全表示
	/// <summary>
	/// Upper bound in pixels for the rendered height; Awake scales the resolution down so the
	/// height stays within it and never scales up.
	/// </summary>
	public int  ScreenMaxHeight = 1230;				//描画範囲縦
	public int  ScreenMaxWidth = 720;				//描画範囲横

	//釣り処理止めるフラグ
	[HideInInspector]
	public bool FishingEffectFreeze = false;

	[HideInInspector]
	public bool AttackLineUpdate = false;

	public bool AllAttackEffectSlash;
	public bool AllAttackEffectBlow;
	public bool AllAttackEffectAssult;

	public bool LocalDBOverWrite;

	[HideInInspector]
	public bool Fever { get; set; }

	[HideInInspector]
	public bool AttackEffectFlg { get; set; }

	/// <summary>ステージのループアニメーションを止めるのに使うやつ</summary>
	public bool PauseStageAnimation { get; private set; }

	[HideInInspector]
	public bool PlayerTurnPhase { get; set; }

	[HideInInspector]
	public bool OnSkillUI { get; set; }

	/// <summary>演出が有効であることを示す</summary>
	public bool EffectEnabled { get; set; }

	/// <summary>
	/// Elapsed real frame time measured in frames at the target rate, recomputed every Update: 1
	/// means on time, and 2 means the frame took as long as two nominal frames.
	/// </summary>
	[HideInInspector]
	public float WorldFrameRate { get; private set; }

	/// <summary>
	/// Same ratio as WorldFrameRate but computed from Time.deltaTime, so it also reflects
	/// Time.timeScale; both values are written only in Update.
	/// </summary>
	[HideInInspector]
	public float WorldFrameRateScale { get; private set; }

	/// <summary>
	/// 軽減モードか否かを判定する際に使用する
	/// 軽減モードならばtrueが代入音されている
	/// </summary>
	public bool MitigationMode
	{
		get;
		set;
	}

	/// <summary>
	/// Reads through to the SaveFileManager singleton on each access instead of keeping a field
	/// here.
	/// </summary>
	public SaveFilePlayerInfoDataStatusModel SaveFilePlayerInfo
	{
		get
		{
			return AbstractManager<SaveFileManager>.GetInstance().GetSaveFilePlayerInfo();
		}
	}

	public SaveFileGraphicVersionStatusModel SaveFileGraphicVersion
	{
		get
		{
			return AbstractManager<SaveFileManager>.GetInstance().GetSaveFileGraphicVersion();
		}
	}

	/// <summary>
	/// Written during login from server responses or the save file; only this class can change it.
	/// </summary>
	public int UserID
	{
		get
		{
			return userID;
		}
	}

	public string AuthKey
	{
		get
		{
			return authKey;
		}
	}

	//UUID
	public string UUID
	{
		get;
		set;
	}

	/// <summary>
	/// 設定フレーム数に対して実環境のフレーム数は何倍か？
	/// </summary>
	public float DesignationFrameMul()
	{
		// With targetFrameRate 30 and DesignationFrameRate 60 this returns 0.5, and
		// DesignationSpeedMul returns the inverse ratio, 2.0.
		return Application.targetFrameRate / (float)DesignationFrameRate;
	}

	/// <summary>
	/// 設定フレーム数に対して実環境のフレーム数の
	/// 差分比を計算して返す
	/// </summary>
	public float DesignationSpeedMul()
	{
		return DesignationFrameRate / (float)Application.targetFrameRate;
	}


	///////////////////////////////////////////////////////////////////
	/// イベント処理
	///////////////////////////////////////////////////////////////////

	/// <summary>
	/// 最初に処理される
	/// </summary>
	void Awake()
	{
		Input.multiTouchEnabled = false;

		HeapEncryptionMasnager.DataProtector();

		Application.targetFrameRate = 60;

		//キャッシュを圧縮する
		Caching.compressionEnabled = true;

		// Example: on a 1080x1920 screen the ratio is 1230/1920 = 0.640625, giving 691x1230. On a
		// screen 1136 high the ratio exceeds 1 and is clamped, so the native size is kept.
		float ratiohw = ScreenMaxHeight / (float)Screen.height;

		if (ratiohw > 1.0f) {
			ratiohw = 1.0f;
		}

		int cvw = (int)(Screen.width * ratiohw);
		int cvh = (int)(Screen.height * ratiohw);
		    
		// The native height is recorded before the resolution is changed on the next line.
		WebviewManager.NativeScreenHeight = Screen.height;
		Screen.SetResolution(cvw, cvh, true);

		// Returns the shared gameplay flags to their idle state at startup.
		FishingEffectFreeze = false;
		PauseStageAnimation = false;
		PlayerTurnPhase = false;
		Fever = false;
		AttackEffectFlg = false;
		AttackLineUpdate = false;
		OnSkillUI = false;
		CutBool = false;

		//ネットワーク待機クラスの初期化
		AbstractManager<SimpleWindowManager>.GetInstance().Initialize(() => { } );

		//課金関連の定義管理を作成する
		DefineManager = AbstractManager<ScreenFactory>.GetInstance().CreateDefineManager();

		//FOX初期化処理
		FoxPlugin.sendConversion( "com.example.kamitsuri://" );
		FoxPlugin.sendStartSession();

        //バージョン呼び出し
        TextAsset ver = Resources.Load("Data/system_version") as TextAsset;
        // Data/system_version must exist as a TextAsset; otherwise ver is null here.
        Version = ver.text;
	}

	GameObject DefineManager;		//課金関連の定義を管理する

	GameObject DebugTextViewer;

	public void SetDebugText( string text )
	{
	}

	public static void DebugLog(System.Object message)
	{
	}

	/// <summary>
	/// 起動処理
	/// </summary>
	void Start()
	{
	}

	public float GetWorldFrameRate()
	{
		return WorldFrameRate;
	}

	public float GetWorldFrameRateScale()
	{
		return WorldFrameRateScale;
	}

	/// <summary>
	/// フレームレートを変更する
	/// </summary>
	public void FPSChange()
	{
		// Toggles between 60 and 30, and any other current value switches to 60. Unlike the
		// overload, this leaves MitigationMode unchanged.
		if (Application.targetFrameRate == 60)
		{
			Application.targetFrameRate = 30;
		}
		else
		{
			Application.targetFrameRate = 60;
		}
	}

	/// <summary>
	/// フレームレートを合わせる
	/// </summary>
	/// <param name="is_30"> true ならば 30fps、false ならば 60fps </param>
	public void FPSChange( bool is_30 )
	{
		// MitigationMode mirrors the 30fps choice, so it stays in step with the rate set here.
		MitigationMode = is_30;
		if( is_30 )
		{
			Application.targetFrameRate = 30;
		}
		else
		{
			Application.targetFrameRate = 60;
		}
	}

	/// <summary>
	/// 毎フレーム実行
	/// </summary>
	void Update()
	{
		// Dividing by one nominal frame (1/targetFrameRate) converts seconds into frames: at 60fps
		// a delta of 0.0333 gives 2.0.
		WorldFrameRateScale = Time.deltaTime / (1.0f / Application.targetFrameRate);
		WorldFrameRate = Time.unscaledDeltaTime / (1.0f / Application.targetFrameRate);

	}



	/// <summary>
	/// ユーザー名を引数の名前に変更する
	/// </summary>
	/// <param name="name"> 引数の名前に変更する </param>
	public void SetUserName(string name)
	{
		// The UserCreate request reads InputName, so the name must be set through here before a
		// new user is created; the fallback path without NameInputEvent also uses this.
		InputName = name;
		NameInputLoop = false;
	}

	private float realTime;

	/// <summary>
	/// テスト用 ログインのボタンが押されたときの処理
	/// </summary>
	public void LoginCheck(HandlerUserLoginReceive Finish, Handler HandlerAlreadyInherited)
	{
		// Finish receives the login response on success. HandlerAlreadyInherited runs when the
		// account is reported as already inherited. Paths that return to the title screen call
		// neither.
		StartCoroutine(LoginCheckCoroutine(Finish, HandlerAlreadyInherited));
	}
	/// <summary>
	/// テスト用 ログインのボタンが押されたときの処理
	/// </summary>
	private IEnumerator LoginCheckCoroutine(HandlerUserLoginReceive Finish, Handler HandlerAlreadyInherited)
	{
		// デバッグ用
		bool debug = false;

		NameInputLoop = true;

		if( debug == false )
		{
			// ログインサーバーから帰ってきたもの
			UserLoginReceived L_receive = null;
			bool inheritSuccess = false;
			// 引き継ぎが有効だったかどうか
			bool alreadyInherited = false;
			// UUIDが設定されていれば引き継ぎフローーーーーーーー
			// プロフファイルのUUID読み込み
			if( AbstractManager< SaveFileManager >.GetInstance().SaveFileProvUUIDExists() )
			{
				// Loading replaces any UUID already held by this instance.
				AbstractManager< SaveFileManager >.GetInstance().SaveFileProvUUIDLoad();
				UUID = AbstractManager< SaveFileManager >.GetInstance().GetProvUUID();
			}
			// A non-empty UUID triggers an inheritance login before the normal flow. If it fails,
			// the code falls through to the create-or-return branch below.
			if( !string.IsNullOrEmpty( UUID ) )
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);

				// 静的なUserId,AuthKeyをクリア
				WWWPostBaseModel.Initialize(0, "0");

				// ユーザ引き継ぎログイン
				yield return StartCoroutine( LoginCoroutine( (_received)=>{ 
					// 引き継ぎ成功である
					if( _received != null )
					{
						// inheritSuccess is set only when the response is non-null, so a null
						// response continues into the normal flow.
						inheritSuccess = true;

						// 引き継ぎ先アカウントでログイン
						L_receive = _received;
						userID = L_receive.UserMaster.UserMasterId;
						authKey = L_receive.UserMaster.AuthKey;
					}
				} , ()=>{
					// 引き継ぎ済み
					alreadyInherited = true;
				} ) );

				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				// 引き継ぎ成功フロー
				if( inheritSuccess == true )
				{
					// 静的なUserId,AuthKeyを引き継ぎ先の値に上書き
					WWWPostBaseModel.Initialize(userID, authKey);

					// プロフファイルのUserID,AuthKey等の保存
					SaveUserId();
				}
			}
			// プロフファイルのUUid削除
			bool uuid_loop = true;
			// The provisional UUID is deleted whether or not inheritance succeeded, and the flow
			// waits for the delete callback before going on.
			AbstractManager< SaveFileManager >.GetInstance().SaveFileProvUUIDDelete( ()=>{ uuid_loop = false; } );
			while( uuid_loop )
			{
				yield return null;
			}
			// 引き継ぎ済みである
			if( alreadyInherited == true )
			{
				// Control goes to the already-inherited handler, and Finish is not called.
				HandlerAlreadyInherited();
				yield break;
			}
			
			// 新規|復帰だった時に使う
			bool UserKeyInit = false;
			// UserKeyInit marks a newly created user and UserKeyChange a returning user read from
			// the save file. After a successful inheritance both stay false, which selects change
			// flag 0 below and skips both save re-encryption and key fixing.
			bool UserKeyChange = false;

			if( inheritSuccess == false )
			{
				// 鍵の取得
				string SharedSecurityKey = null;
				
				//プロフファイル取得
				SaveFileDataStatusModel m = AbstractManager<SaveFileManager>.GetInstance().SaveFileLoad();
				
				UserCreateReceived C_receive = null;
				
				// プロフファイルの有無で分岐
				if (m == null || m.AuthKey == null)
				{
					// *New : ユーザー新規作成
					
					{
						// ユーザー名入力
						bool loop = true;
						// Without a NameInputEvent the name falls back to a fixed value. Otherwise
						// the coroutine waits each frame until the event invokes its callback.
						if( NameInputEvent != null )
						{
							NameInputEvent( () => {

								loop = false;

							} );
							while(loop)
							{
								yield return 0;
							}
						}
						else
						{
							AbstractManager< NewGameManager >.GetInstance().SetUserName("test");
						}
					}
					
					// UUIDの発行
					UUID = UUIDGetter.UUID();
					
					// ネイティブセッションID取得
					string native_session_id = null;
					bool bWait = true;
					// The bridge session runs as its own coroutine, and this loop waits for its
					// callback. If that coroutine returns to the title instead, the callback never
					// arrives.
					GetBridgeSessionId( UUID, ( str, ssk )=>
						{
							native_session_id = str;
							SharedSecurityKey = ssk;
							bWait = false;
						});
					while(bWait)
					{
						yield return 0;
					}
					
					// ユーザー新規作成要求
					while(true)
					{
						//待機処理開始
						AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "ユーザー新規作成", true);

						// Each attempt reopens the waiting window and rebuilds the request. On
						// success the credentials are saved and the loop ends; otherwise
						// ErrorCheck decides between retrying and returning to the title.
						bool loop = true;
						int error = 0;
		
						// 送信の準備
						WWWPostBaseModel.Initialize(1, "1");
	
						UserCreatePost post = new UserCreatePost();
						post.SetUserName(InputName);
						post.SetNativeSessionId(native_session_id);
						post.SetPushToken( GetPushToken() );
						
						AbstractManager<APIManager>.GetInstance().UserCreate((UserCreateReceived receive) =>
						{
							// These credentials feed both SaveUserId and the static request
							// credentials set before the authentication login.
							userID = receive.UserMasterID;
							authKey = receive.AuthKey;
							C_receive = receive;
							loop = false;
							UserKeyInit = true;
							
						},(int err) =>
						{
							error = err;
							loop = false;
						}, post);
	
						while (loop)
						{
							yield return 0;
						}
		
						if (error == 0)
						{
							SaveUserId();
							
							//待機を消す
							AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
							break;
						}
		
						bool execute_loop = true;
						ErrorExecute execute = ErrorExecute.None;
						AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, (exec_CheckError) => 
						{ 
							execute = exec_CheckError;
							execute_loop = false;
						} );

						while(execute_loop){yield return 0;}

						// Any choice other than Retry, including None, abandons login and returns
						// to the title.
						if (execute != ErrorExecute.Retry)
						{
							AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
							yield break;
						}

					}
				}
				else
				{
					// *Return : ユーザー認証

					UserKeyChange = true;

					// For a returning user the credentials and UUID come from the save file, and
					// UserKeyChange later triggers re-encryption under a new key.
					userID = m.UserID;
					authKey = m.AuthKey;
					UUID = m.UuID;					
				}

				if (C_receive != null)
				{
					SetDebugText(C_receive.JsonCode);
				}
				
				// ユーザー認証
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);

				//変更された静的変数の値書き換え
				WWWPostBaseModel.Initialize(userID, authKey);
				// Reset so that the check below reflects only this login attempt.
				alreadyInherited = false;

				yield return StartCoroutine
				(
					LoginCoroutine
					(
						(_received)=>{ L_receive = _received; },
						()=>
						{ 
							//おかしい！
							alreadyInherited = true;
						}
					)
				);
				if( alreadyInherited )
				{
					//おかしい！
					//通信できているにも関わらずここを通る場合、バグだと思います。
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

					HandlerAlreadyInherited();
					
					yield break;
				}

				// Nullだったらタイトルへ
				if( L_receive == null )
				{
					// ERROR
					AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
					yield break;
				}
			}
			
			// The friend code is stored only once, so later logins keep the saved code; L_receive
			// is the response from whichever login branch ran.
			if( AbstractManager<SaveFileManager>.GetInstance().FriendCodeSaveExists() == false )
			{
				AbstractManager<SaveFileManager>.GetInstance().SetFriendCode( L_receive.UserStatus.OpenUniqueId );
				AbstractManager<SaveFileManager>.GetInstance().FriendCodeSave();
			}


			// *セキュリティキー
			UserSetSecurityKeyReceived r = null;

			// Requests the security key with change flag 1 for a newly created user and 0
			// otherwise. The loop repeats only when ErrorCheck chooses Retry, after the connection
			// message is shown, and r holds the successful response.
			while(true)
			{
				bool loop = true;
				int errorFlg = 0;

				// セキュリティキー取得リクエスト送信
				UserSetSecurityKeyPost post = new UserSetSecurityKeyPost();

				// 新規かどうかを見る
				if( UserKeyInit == false )
				{
					// return
					post.SetChangeFlag(0);
				}
				else
				{
					// new
					post.SetChangeFlag(1);
				}

				AbstractManager<APIManager>.GetInstance().UserSetSecurityKey( (recive) => 
				{
					//パラメータの記憶！
					r = recive;

					loop = false;
				}, (e) =>
				{
					loop = false;
					errorFlg = e;

				} , post);
				
				// ロード
				while(loop)
				{
					yield return 0;
				}

				if (errorFlg == 0)
				{
					break;
				}


				loop = true;
				ErrorExecute OneMore = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(errorFlg, (exe) =>
 				{
					OneMore = exe;
					loop = false;
				});

				while(loop)
				{
					yield return 0;
				}

				if(OneMore == ErrorExecute.Retry)
				{
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				}
				else
				{
					AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
					yield break;
				}

				// Waits one frame before sending the request again.
				yield return 0;

			}
					
			{
				bool loop = true;
				//マスターデータが最新かどうかを確認する
				AbstractManager<MasterDataManager>.GetInstance().DataBaseLoadCheck(() => 
				{
					loop = false;
				});

				while(loop)
				{
					yield return 0;
				}
			}

			//今回ダウンロードしたデータベースかどうか
			bool db_update = AbstractManager<MasterDataManager>.GetInstance().DataBaseUpdateLocal;

			//フラグ
			bool NoUpdate = false;

			// 引き継ぐログイン時だったらプロフ暗号化！
			if( UserKeyChange == true && db_update == false )
			{
				//パスワード変更
				ChiperAES.SetPassward(r.SecurityKey);

				//プロフ・その他復号化
				bool Decrypt = AbstractManager<SaveFileManager>.GetInstance().C_SaveFileAllLoad();

				//復号化・ユーザーID確認・最終読み込み時間確認
				if (Decrypt == false || AbstractManager<SaveFileManager>.GetInstance().C_SaveFileLoadSuccessCheck(userID) == false)
				{
					//もう一方のセーブファイルで読み直す
					SaveFileManager.SaveFileType t = AbstractManager<SaveFileManager>.GetInstance().GetSaveFileType();
					// Switches to the other save slot: One or None becomes Two, and any other type
					// becomes One. If decryption or the user ID check fails there too, all
					// encrypted save data is cleared and login continues.
					if (t == SaveFileManager.SaveFileType.One || t == SaveFileManager.SaveFileType.None)
					{
						t = SaveFileManager.SaveFileType.Two;
					}
					else
					{
						t = SaveFileManager.SaveFileType.One;
					}
					AbstractManager<SaveFileManager>.GetInstance().SetSaveFileType(t);

					Decrypt = AbstractManager<SaveFileManager>.GetInstance().C_SaveFileAllLoad();

					//もう一方のファイルも復号できなかた時 or エラーで停止した場合
					if (Decrypt == false || AbstractManager<SaveFileManager>.GetInstance().C_SaveFileLoadSuccessCheck(userID) == false)
					{
						AbstractManager<SaveFileManager>.GetInstance().C_SaveFileAllDateClear();
					}
				}
				
				//キーをもう一回変える
				while (true)
				{
					// Requests a changed key with flag 1, using the same retry handling as the
					// first request; r is overwritten with the new key.
					bool loop = true;
					int errorFlg = 0;

					// セキュリティキー変更リクエスト送信
					UserSetSecurityKeyPost post = new UserSetSecurityKeyPost();

					//変更フラグ(変更)
					post.SetChangeFlag(1);

					AbstractManager<APIManager>.GetInstance().UserSetSecurityKey((recive) =>
					{
						//パラメータの記憶！
						r = recive;
						loop = false;
					}, (e) =>
					{
						loop = false;
						errorFlg = e;

					}, post);

					// ロード
					while (loop)
					{
						yield return 0;
					}

					if (errorFlg == 0)
					{
						break;
					}


					loop = true;
					ErrorExecute OneMore = ErrorExecute.None;
					AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(errorFlg, (exe) =>
					{
						OneMore = exe;
						loop = false;
					});

					while (loop)
					{
						yield return 0;
					}

					if (OneMore == ErrorExecute.Retry)
					{
						AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
					}
					else
					{
						AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
						yield break;
					}

					yield return 0;

				}

				// The new key becomes the ChiperAES password before C_SaveFileAllSave runs, and
				// the slot type that call returns becomes the current one.
				ChiperAES.SetPassward(r.SecurityKey);

				//セーブ用のパラメータ変更を実行
				SaveFileManager.SaveFileType type = AbstractManager<SaveFileManager>.GetInstance().C_SaveFileAllSave(true);
				AbstractManager<SaveFileManager>.GetInstance().SetSaveFileType(type);

				//マスターデータが更新されているか
				if (db_update == false)
				{
					// Both DataBaseEncrypt passes, with arguments 0 and 1, must return something
					// other than 1; a result of 1 from either returns to the title.
					int saveerror = 0;
					//プロフ暗号化＆プロフ書き込み
					saveerror = AbstractManager<MasterDataManager>.GetInstance().DataBaseEncrypt(0);
					if (saveerror == 1)
					{
						AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
						yield break;
					}

					saveerror = AbstractManager<MasterDataManager>.GetInstance().DataBaseEncrypt(1);
					if (saveerror == 1)
					{
						AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
						yield break;
					}
				}

			}
			else
			{
				// NoUpdate means re-encryption was skipped. That happens for a new user, for a
				// successful inheritance, or for a returning user whose master data was downloaded
				// this run.
				NoUpdate = true;
			}

			//新規か引き継ぎログインなら鍵共有
			if (UserKeyInit == true || (UserKeyChange == true && db_update == false))
			{
				// Confirms the key for a new user or a re-keyed returning user. Unlike the other
				// requests, this loop resends on any error without a dialog, waiting only for each
				// response.
				while (true)
				{
					UserFixSecurityKeyPost key_post = new UserFixSecurityKeyPost();

					//フィックスがおわるまで
					bool initLoop = true;
					int initError = 0;

					APIManager.GetInstance().UserFixSecurityKey((receive) =>
					{
						initLoop = false;
					}, (e) =>
					{
						initError = e;
						initLoop = false;
					}, key_post);

					while (initLoop)
					{
						yield return 0;
					}

					if (initError == 0)
					{
						break;
					}

				}
			}

			//セーブファイルの暗号化の有無を設定し、
			//ファイル読み書きを行う
			SaveFileManager.GetInstance().SetEncryptionInfo( userID );
			SaveFileManager.GetInstance().SaveFileEncryptionSave(SaveFileManager.SaveFileType.None);

			//ここを通過する場合、キーは変更される(外部から同じキーが変更後と同じなった場合)
			if( UserKeyChange == true )
			{
				// The slot type chosen during re-encryption is persisted before the old encrypted
				// files are deleted.
				AbstractManager< SaveFileManager >.GetInstance().SaveFileTypeSave();
				// キーを変更したら前のデータ削除
				AbstractManager< SaveFileManager >.GetInstance().C_SaveFileDelete();
			}

			// この時点では暗号化IDが同じなので、今までのキーで解読可能
			if( r != null )
			{
				// Reapplies the most recent key received, whether it came from the first request
				// or from the change request.
				ChiperAES.SetPassward( r.SecurityKey );
			}
			
			//更新がなくてDLなら二回目はデータベース復号化
			if (NoUpdate == true && db_update == true)
			{
				// This runs whenever master data was downloaded this run, because NoUpdate is
				// always true in that case.
				AbstractManager<MasterDataManager>.GetInstance().DataBaseDecrypt();
			}

			// 次のシーンに
			// 待機を消す
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

			//XlsmReaderManagaerの読み込み
			AbstractManager<XlsmReaderManagaer>.GetInstance().TestXlsmRead();

			Finish(L_receive);
		}
	}
	
	/// <summary>
	/// Stores the current userID, authKey and UUID in the save model and writes it; all three must
	/// already be set, as they are after inheritance or user creation.
	/// </summary>
	void SaveUserId()
	{
		AbstractManager<SaveFileManager>.GetInstance().SetUserID( userID, authKey, UUID );
		AbstractManager<SaveFileManager>.GetInstance().SaveFileSave();
	}
	
	/// <summary>
	/// ログイン処理
	/// </summary>
	private IEnumerator LoginCoroutine( DelegateUserLoginReceived _delegateUserLoginReceived, Handler _handler )
	{
		// Gets a native session for the current UUID, then sends UserLogin until it succeeds or an
		// error ends the loop. Only on success is the response passed to the delegate and the
		// shared key from the session step installed for network encryption.
		string SharedSecurityKey = string.Empty;

		// ネイティブセッションID取得
		string native_session_id = null;
		bool bWait = true;
		GetBridgeSessionId( UUID, ( str, ssk )=>
			{
				native_session_id = str;
				SharedSecurityKey = ssk;

				bWait = false;

			});
		while(bWait)
		{
			yield return 0;
		}

		while (true)
		{
			//ログイン要求を作る
			UserLoginPost ul_post = new UserLoginPost();
			ul_post.SetNativeSessionId(native_session_id);
			ul_post.SetPushToken( GetPushToken() );

			// ログイン
			UserLoginReceived L_receive = null;
			bool loop = true;
			int errorcode = 0;
			AbstractManager<APIManager>.GetInstance().UserLogin((receive) =>
			{
				L_receive = receive;
				loop = false;
			}, (error) =>
			{
				errorcode = error;
				loop = false;
			}, ul_post);

			while (loop)
			{
				yield return 0;
			}
			
			// ログインに際して、エラーが発生したかどうか
			if( errorcode != 0 )
			{
				// 引き継ぎ済みだった
				if( errorcode == 76 )
				{
					// This error code goes straight to _handler without a dialog and ends the
					// loop, leaving the login delegate uncalled.
					if( _handler != null )
					{
						_handler();
					}
					break;
				}
				bool exec_loop = true;
				ErrorExecute exec = ErrorExecute.None;
				// BackToTitle ends the coroutine and None ends the loop, and in both cases the
				// delegate is not called; any other choice sends the login again.
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(errorcode, (exe)=>{ exec = exe; exec_loop = false;});
				
				while(exec_loop)
				{
					yield return 0;
				}
				
				// 戻る
				if( exec == ErrorExecute.BackToTitle )
				{
					yield break;
				}
				// 処理なし
				if( exec == ErrorExecute.None )
				{
					break;
				}
				// それ以外はリトライ
			}
			// エラーが発生しなかった場合
			else
			{
				if( _delegateUserLoginReceived != null && L_receive != null )
				{
					_delegateUserLoginReceived( L_receive );
				}
				NetworkEncryptor.SetSharedSecurityKey( SharedSecurityKey );
				break;
			}
		}
	}
	
	/// <summary>
	/// プレイヤー情報を保存
	/// </summary>
	public void SavePlayerInfo()
	{
		// プレイヤー情報のセーブ
		AbstractManager< SaveFileManager >.GetInstance().SetPlayerInfo( AbstractManager< FriendHelperManager >.GetInstance().GetFavoriteFriendList() );
		// The favorite friend list is set on the save model before the save call, so that the save
		// includes it.
		AbstractManager< SaveFileManager >.GetInstance().SaveFilePlayerInfoSave(SaveFileManager.SaveFileType.None);
	}

	/// <summary>
	/// グラフィック情報を保存
	/// </summary>
	public void SaveGraphicInfo()
	{
		// グラフィック情報のセーブ
		AbstractManager< SaveFileManager >.GetInstance().SetGraphicVersionInfo( AbstractManager< CacheLoadManager >.GetInstance().GetGraphicVersion() );
		// The current graphic version is set on the save model before the save call, so that the
		// save includes it.
		AbstractManager< SaveFileManager >.GetInstance().SaveFileGraphicAssetVersionSave(SaveFileManager.SaveFileType.None);
	}

	/// <summary>
	/// Enabling also clears KillUpdate, so a kill whose completion callback never arrived does not
	/// block the next one.
	/// </summary>
	public void EnemyKillFlg(bool Flg)
	{
		KillSwithFlg = Flg;
		if(Flg){
			KillUpdate = false;
		}
	}

	public void EnemyKill()
	{

		// Nothing happens unless kills are enabled, DyingEnemy is assigned, and no earlier kill is
		// still in progress; KillUpdate serves as that in-progress guard.
		if(!KillSwithFlg){
			return;
		}
		if(DyingEnemy == null){
			return;
		}

		if(KillUpdate){
			return;
		}
		KillUpdate = true;

		SetAttackUpdateFlg(false);

		int EnemyNum = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount();
		for(int i = 0; i < EnemyNum; i++)
		{
			WavEnemyManager.EnemyStatus L_enemy = AbstractManager< WavEnemyManager >.GetInstance().GetEnemyStatusByIdx( i );
			// Applies 99999999 damage to each enemy index below GetEnemyCount.
			L_enemy.AffectDamage(99999999);
		}

		SetAttackUpdateFlg(false);

		// Attack updates stay off until DyingEnemy invokes this callback, which turns them back on
		// and allows the next kill.
		DyingEnemy(() => 
		{
			SetAttackUpdateFlg(true);
			KillUpdate = false;
		}
		);
	}

	/// <summary>
	/// Optional hook for name entry during new-user creation; it must invoke the callback it
	/// receives, or the login coroutine keeps waiting.
	/// </summary>
	public HandlerHandler NameInputEvent;

	private int userID;
	private string authKey;
	private bool CutBool;
	private string InputName;
	private bool NameInputLoop;

	private bool FreezeAnimation;
	/// <summary>
	/// Assigned from outside this class. SetAttackUpdateFlg must also be set before EnemyKill runs,
	/// because it is called directly.
	/// </summary>
	public HandlerHandler DyingEnemy;
	public HandlerBoolean SetAttackUpdateFlg;

	private bool KillSwithFlg = false;
	private bool KillUpdate = false;

	private static Handler app;

	/// <summary>
	/// The frame rate that timing is designed for; DesignationFrameMul and DesignationSpeedMul
	/// compare targetFrameRate against it.
	/// </summary>
	private int DesignationFrameRate = 60;

	private delegate void DelegateUserLoginReceived( UserLoginReceived _received);
	


	public void GetBridgeSessionId(string uuid, HandlerStringString finish)
	{
		StartCoroutine(_GetBridgeSessionId(uuid, finish));
	}

	/// <summary>
	/// Makes two sequential requests: first a native token and session-creation URL, then a session
	/// create call that uses them with the UUID. Each request retries after reopening the waiting
	/// window unless ErrorCheck returns BackToTitle or None, which return to the title without
	/// calling finish.
	/// </summary>
	private IEnumerator _GetBridgeSessionId(string uuid, HandlerStringString finish)
	{
		string native_session_id = null;
		string shared_security_key = null;
		string native_token = null;
		string native_session_url = null;

		//ネイティブセッション作成URLとネイティブトークン
		while(true)
		{
			bool loop = true;
			int ntErrorNum = 0;


			UserGetNativeTokenPost ntPost = new UserGetNativeTokenPost();
			AbstractManager<APIManager>.GetInstance().UserGetNativeToken((receive) => 
			{
				native_token = receive.NativeToken.Clone() as string;
				native_session_url = receive.NativeSessionCreateUrl.Clone() as string;
				loop = false;
			}, (error) =>
			{
				ntErrorNum = error;
				loop = false;
			}, ntPost);

			while(loop)yield return 0;

			if(ntErrorNum != 0)
			{
				bool execute_loop = true;
				ErrorExecute error_exec = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(ntErrorNum, (x) => { error_exec = x; execute_loop = false; });

				while(execute_loop){yield return 0;}
				if(error_exec == ErrorExecute.BackToTitle || error_exec == ErrorExecute.None)
				{
					AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
					yield break;
				}
				else
				{
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);
					continue;
				}
			}
			
			break;
		}


		//uuidとauthkeyとnative_tokenの３つを使って
		//ネイティブセッションIDと共有秘密鍵を取得
		while(true)
		{
			bool loop = true;
			int bnErrorNum = 0;
			BridgeNativeSessionCreatePost bnPost = new BridgeNativeSessionCreatePost();
			bnPost.SetNativeToken(native_token);
			bnPost.SetURL(native_session_url);
			bnPost.SetUUID(uuid);
			
			AbstractManager<APIManager>.GetInstance().BridgeNativeSessionCreate((receive) => 
			{
				// Either field may be absent from the response and then stays null; finish still
				// receives that null.
				if(receive.SharedSecurityKey != null){shared_security_key = receive.SharedSecurityKey.Clone() as string;}
				if(receive.NativeSessionId != null){native_session_id = receive.NativeSessionId.Clone() as string;}
				loop = false;
				
			}, (error) =>
			{
				bnErrorNum = error;
				loop = false;
				
			}, bnPost);

			while(loop)yield return 0;
			
			if(bnErrorNum != 0)
			{

				bool execute_loop = true;
				ErrorExecute error_exec = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(bnErrorNum, (x) => { error_exec = x; execute_loop = false; });

				while(execute_loop){yield return 0;}
				if(error_exec == ErrorExecute.BackToTitle || error_exec == ErrorExecute.None)
				{
					AbstractManager<ScreenManager>.GetInstance().BackToRetryTitleScreen();
					yield break;
				}
				else
				{
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);
					continue;
				}
			}
			
			break;
		}

		finish(native_session_id, shared_security_key);
		
		yield break;
	}

	private string GetPushToken()
	{
		return "a";
	}
}
