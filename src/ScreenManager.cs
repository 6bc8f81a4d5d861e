/*
 * Switches the game between whole screens (title, home, stage, login bonus, debug and others),
 * keeping the one active screen object and its camera in this class's fields. Every change goes
 * through StartUpScreen, which on the next frame runs DeleteScreen to unhook and destroy the
 * current screen, then starts StartUpMainCoroutine to create the new one through ScreenFactory and
 * run that type's setup steps. Each asynchronous step reports completion through a callback that
 * clears a local bool, and the coroutine polls that flag every frame, so the steps run strictly in
 * order. Controller events wired during setup (title login, stage exit, home start, back to title,
 * login bonus) call back into this class to request the next screen, and DeleteScreen removes the
 * same subscriptions. The title login chain runs terms acceptance, a server version check, and
 * login with data download and resumption of a saved quest before it picks the first menu screen.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using SocialClient;
/// <summary>
/// Holds exactly one active screen in NowScreenStatus. Its private handlers are attached to
/// controller events in StartUpMainCoroutine and detached in DeleteScreen, so both switches must be
/// kept in step whenever a subscription is added or removed.
/// </summary>
public class ScreenManager : AbstractManager<ScreenManager>
{
    /// <summary>
    /// 画面の種類
    /// </summary>
    public enum ScreenType
    {
        Title,        // タイトル画面
        Home,         // ホーム画面
        Stage,        //戦闘画面
        DebugMenu,     // デバッグメニュー
        Loading,     //ロード画面
        TutorialDungeon, //チュートリアルダンジョン
        Adventure, //アドベンチャー
        LoginBonus,//ログインボーナス
        /// <summary>
        /// Builds the same title controller as Title, but StartUpMainCoroutine then records the
        /// type as Title. DeleteScreen therefore tears it down with the Title branch.
        /// </summary>
        RetryTitle,//復帰用Title
		/// <summary>
		/// Only fades in and opens a web view. DeleteScreen has no branch for this type, so leaving
		/// it just destroys the screen object.
		/// </summary>
		WebViewDebug, //WebView
    }


    /// <summary>
    /// 画面状態構造体
    /// </summary>
    public struct ScreenStatus
    {
        /// <summary>
        /// Set from ScreenFactory's CreateScreen callback. It is null before the first screen and
        /// between DeleteScreen and the next creation, and StartUpScreenCoroutine checks that null
        /// to decide whether any teardown is needed.
        /// </summary>
        public GameObject NowScreenObj;
        /// <summary>
        /// Written before the per-type setup runs. DeleteScreen switches on it, and after
        /// destroying the object it reads it again to decide whether quest results must be loaded.
        /// </summary>
        public ScreenType NowScreenType;
    }

    /// <summary>
    /// 始動時に開く画面
    /// </summary>
    public ScreenType StartUpType = ScreenType.Title;

    /// <summary>
    /// デモ用スキップ
    /// </summary>
    public bool AllDropColorFire = false;

    /// <summary>
    ///  ログインボーナススキップ
    /// </summary>
    public bool SkipLoginBonus = false;
    
    
    /// <summary>
    /// 現在の画面
    /// </summary>
    private ScreenStatus NowScreenStatus;


    /// <summary>
    /// 戦闘すクリーンへいどうするときにのみ使用
    /// </summary>
    private QuestInfo PlayStageInfo;

    /// <summary>
    /// ホーム画面遷移のみ使用
    /// </summary>
    private int HomeResultID;


    /// <summary>
    /// ホーム画面遷移のみ使用(StateID)
    /// </summary>
    private int HomeStateID = 0;

    /// <summary>
    /// Set to 702 in Awake, and no shown code changes it afterwards. When Home is left,
    /// DeleteScreen stops the sound with this ID unless the value is -1.
    /// </summary>
    private int SoundID;
    
    /// <summary>
    /// 実行中のメインコルーチン
    /// </summary>
    private Coroutine MainCoroutine = null;

    /// <summary>
    /// カメラ
    /// </summary>
    private Camera nowScreenCamera = null;

    /// <summary>
    /// カメラ取得
    /// </summary>
    public Camera NowScreenCamera
    {
        // Null while no screen is active, because teardown and StartUpScreenCoroutine both clear
        // it. Only the Title, RetryTitle, Stage and Home setups assign it from their controller,
        // so on other screens it stays null.
        get { return nowScreenCamera; }
    }

    /// <summary>
    /// ホーム画面
    /// </summary>
    private bool HomeFirst = false;

    /// <summary>
    /// タイトル起動かどうか
    /// </summary>
    private bool AwakeTitle = false;

    /// <summary>
    /// タイトルに戻っているときは複数動かさないようにする
    /// </summary>
    private bool ExecutingBackToTitle = false;

    /// <summary>
    /// 起動してから1回目の時呼び出すか？
    /// </summary>
    private bool FristPerformanceOpenFlg = false;

    #region Get/Set
    /// <summary>
    /// Reports Title while a RetryTitle screen is showing, because StartUpMainCoroutine rewrites
    /// the type before that screen's setup.
    /// </summary>
    public ScreenType NowScreenType
    {
        get
        {
            return this.NowScreenStatus.NowScreenType;
        }
    }
    #endregion

    /// <summary>
    /// Awakeメソッド
    /// </summary>
    void Awake()
    {
        this.FristPerformanceOpenFlg = false;
        // HomeResultID 1 and HomeStateID 0 are what ChengeHomeScreen receives when Home opens
        // without a result from a stage. StartHomeScreen overwrites both values when a stage ends.
        this.HomeResultID = 1;
        this.HomeStateID = 0;
        this.SoundID = 702;
        this.NowScreenStatus = new ScreenStatus();

        //クエスト初期化
        AbstractManager<QuestManager>.GetInstance().Initialize();

        this.HomeFirst = false;
        // HomeFirst is true only when the app starts directly on Home. In that case
        // HomeScreenStandUp loads master monster and player data once, and the Home branch clears
        // the flag so later visits skip the load.
        if (StartUpType == ScreenType.Home)
        {
            HomeFirst = true;
        }

        // While AwakeTitle is set, StartUpMainCoroutine shows no loading message around screen
        // creation and closes no window afterwards. The first Title or RetryTitle setup clears the
        // flag.
        this.AwakeTitle = true;
        this.MainCoroutine = null;
        this.ExecutingBackToTitle = false;
        // The first screen is not built inside Awake. The startup coroutine yields one frame
        // before it chooses the screen.
        StartCoroutine(this.StartUpCoroutine());
    }

    /// <summary>
    /// Screen起動コルーチン
    /// </summary>
    /// <returns></returns>
    IEnumerator StartUpCoroutine()
    {
        yield return 0;
        // A Stage start passes false, so no fade-out runs, since nothing is on screen yet. It
        // still goes through SetOpenStageInfomation, which supplies the quest info the stage setup
        // needs.
        if (StartUpType == ScreenType.Stage)
        {
            StartCoroutine(this.StartStage(false));
        }
        else
        {            
            // The debug menu comes after the title's login, which loads what its stage needs.
            this.StartUpScreen(StartUpType == ScreenType.DebugMenu ? ScreenType.Title : StartUpType);
        }
    }

    /// <summary>
    /// ゲームスタート前やっておく準備
    /// </summary>
    public void SetOpenStageInfomation(Handler Finish)
    {
        // Copies the current quest info into PlayStageInfo. The Stage branch of
        // StartUpMainCoroutine passes that value to GameScreenPreparation and checks its
        // ExistAdventure, so this method must run before StartUpScreen(Stage).
        this.PlayStageInfo = AbstractManager<QuestManager>.GetInstance().GetQuestInfo();


        // With the demo flag set, SetBornStoneColor is called with true followed by four false
        // values. This happens before Finish runs.
        if (AllDropColorFire)
        {
            PlayStageInfo.SetBornStoneColor(true, false, false, false, false);
        }
        // Finish is called synchronously. As a result, the second wait loop in StartStage is
        // already released the first time it checks the flag.
        Finish();
        return;
    }

    /// <summary>
    /// The single entry point for every screen change. It only starts a coroutine, so the caller
    /// returns before any teardown or creation has begun.
    /// </summary>
    private void StartUpScreen(ScreenType type)
    {
        StartCoroutine(this.StartUpScreenCoroutine(type));
    }

    /// <summary>
    /// Screen切り替えコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartUpScreenCoroutine(ScreenType type)
    {
        // Because of the one-frame yield, teardown starts on the next frame, after the calling
        // event handler or fade callback has returned.
        yield return 0;
        // On the very first transition NowScreenObj is still null, so creation starts directly
        // with no teardown.
        if (this.NowScreenStatus.NowScreenObj != null)
        {
            // DeleteScreen runs as its own coroutine and may itself wait on the home controller
            // and on quest result loading. This coroutine polls the flag each frame until
            // DeleteScreen's Finish callback fires.
            bool loop = true;
            //Screen破棄
            StartCoroutine(this.DeleteScreen(delegate()
            {
                loop = false;
            }));
            while (loop)
            {
                yield return 0;
            }

            this.nowScreenCamera = null;
        }  
        // The handle is kept so that the next DeleteScreen can stop a setup that has not finished.
        // It is cleared only when StartUpMainCoroutine reaches its last line.
        this.MainCoroutine = StartCoroutine(this.StartUpMainCoroutine(type));
    }

    /// <summary>
    /// 起動メインコルーチン
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private IEnumerator StartUpMainCoroutine(ScreenType type)
    {
        bool loop = true;
        // Apart from the first title startup, a loading message covers screen creation and is
        // closed by SimpleWindowClose once the object exists.
        if (!this.AwakeTitle)
        {
            AbstractManager<DialogMessageManager>.GetInstance().Message_Loading();
        }
        // CreateScreen hands back the new GameObject through its callback. NowScreenObj is set
        // there, and the loop below polls each frame until that has happened.
        AbstractManager<ScreenFactory>.GetInstance().CreateScreen(type,
        delegate(GameObject obj)
        {
            this.NowScreenStatus.NowScreenObj = obj;
            loop = false;
        });
        while (loop) { yield return 0; }

        if (!this.AwakeTitle)
        {
            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
        }

        // The type is recorded before the per-type setup runs. If a later transition stops this
        // coroutine partway through, DeleteScreen still tears down using the new type.
        this.NowScreenStatus.NowScreenType = type;
        // Each branch fetches its controller from NowScreenObj, wires handlers, and awaits each
        // asynchronous step in order. Most branches finish with a fade-in from black, but
        // LoginBonus fades out and TutorialDungeon and Adventure use no fade.
        switch (type)
        {
            //復帰用タイトル画面
            case ScreenType.RetryTitle:

                // From here on, the branch performs the same steps as the Title branch. Only the
                // recorded type differs.
                this.NowScreenStatus.NowScreenType = ScreenType.Title;

                // The title controller raises StartGame to begin login, and TitleScreenLogin
                // handles it. DeleteScreen's Title branch removes this subscription, which covers
                // retry titles too because of the type rewrite above.
                TitleScreenController retryController = this.NowScreenStatus.NowScreenObj.GetComponent<TitleScreenController>();

                //ゲーム開始イベント
                retryController.StartGame += this.TitleScreenLogin;

                //タイトル作成
                loop = true;
                retryController.TitleScreenCreate(() =>
                {
                    loop = false;
                });
                while (loop)
                {
                    yield return 0;
                }

                //カメラ設定
                this.nowScreenCamera = retryController.ViewCamera;

                //フェード
                loop = true;
                AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal,
                delegate()
                {
                    loop = false;
                    // TitleStart runs only after the fade-in finishes, and ExecutingBackToTitle is
                    // released here as well. A back-to-title request therefore stays blocked from
                    // its start until the new title is fully visible.
                    retryController.TitleStart();

                    this.ExecutingBackToTitle = false;
                });
                while (loop)
                {
                    yield return 0;
                }

                //初期設定
                this.HomeResultID = 1;
                // Once AwakeTitle is cleared, later transitions show the loading message around
                // screen creation.
                this.AwakeTitle = false;

                break;
            //タイトル画面
            case ScreenType.Title:

                // Same sequence as the retry branch: subscribe to login, build the title, take its
                // ViewCamera, fade in, then call TitleStart inside the fade callback.
                TitleScreenController nowController = this.NowScreenStatus.NowScreenObj.GetComponent<TitleScreenController>();

                //ゲーム開始イベント
                nowController.StartGame += this.TitleScreenLogin;

                //タイトル作成
                loop = true;
                nowController.TitleScreenCreate(() =>
                {
                    loop = false;
                });
                while (loop)
                {
                    yield return 0;
                }

                //カメラ設定
                this.nowScreenCamera = nowController.ViewCamera;

                //フェード
                loop = true;
                AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal,
                delegate()
                {
                    loop = false;
                    nowController.TitleStart();

                    this.ExecutingBackToTitle = false;
                });
                while (loop)
                {
                    yield return 0;
                }

                //初期設定
                this.HomeResultID = 1;
                this.AwakeTitle = false;

                break;
            //戦闘画面
            case ScreenType.Stage:


                //ゲーム準備
                if(AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnit() == null)
                { }

                loop = true;
                // The stage returns control through two events. StartHomeScreen carries a result
                // ID and a state ID to the Home setup, and StartLoginBonusScreen opens the login
                // bonus screen.
                StageGameController StageController = this.NowScreenStatus.NowScreenObj.GetComponent<StageGameController>();
                StageController.StartHomeScreen += this.StartHomeScreen;
                StageController.StartLoginBonusScreen += this.StartLoginBonus;
                // The camera is read and the controller is registered with GameReturnSaveManager
                // before this coroutine waits for GameScreenPreparation's callback.
                StageController.GameScreenPreparation(PlayStageInfo,
                delegate()
                {
                    loop = false;
                });

                this.nowScreenCamera = StageController.GetScreenCamera();

                AbstractManager<GameReturnSaveManager>.GetInstance().SetGameController(StageController);

                while (loop) { yield return 0; }

                //ステータス取得
                loop = true;
                // The connection message stays open only while SetMonsterInfo runs, and it is
                // closed right after.
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                StageController.SetMonsterInfo(
                delegate()
                {
                    loop = false;
                });
                while (loop) { yield return 0; }
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                //初期化
                AbstractManager<EffectPlayerMonsterManager>.GetInstance().SetUnitPosition(StageController.GetMonsterController());
               
                // DLStart is called after the monster info and unit positions are set, and before
                // the adventure and asset loads that follow.
                StageController.DLStart();

                //アドベンチャー取得
                loop = true;
                // Adventure assets load only for quests that have an adventure. In the first
                // dungeon, LoadAsset receives zeros instead of the current quest type, chapter,
                // area and stage number.
                if (PlayStageInfo.ExistAdventure)
                {
                    AbstractManager<DialogMessageManager>.GetInstance().Message_Download();
                    loop = true;
                    AbstractManager<AdvScriptManager>.GetInstance().CreateController();
                    //チュートリアルダンジョン中ならデータをロードしない。
                    if (AbstractManager<PlayerInfoManager>.GetInstance().FirstDungeon)
                    {
                        AbstractManager<AdvScriptManager>.GetInstance().LoadAsset(0, 0, 0, 0
                            , delegate()
                            {
                                loop = false;
                            });
                    }
                    else
                    {
                        AbstractManager<AdvScriptManager>.GetInstance().LoadAsset(
                            (int)AbstractManager<QuestManager>.GetInstance().NowQuestType,
                            AbstractManager<QuestManager>.GetInstance().NowChapterID,
                            AbstractManager<QuestManager>.GetInstance().NowAreaID,
                            AbstractManager<QuestManager>.GetInstance().NowStageNumber()
                            , delegate()
                            {
                                loop = false;
                            });
                    }
                    while (loop) { yield return 0; }
                }

                //AssetLoadはできるだけ最後に。ダウンロード＆ダウンロード終了のチェックを行う為
                loop = true;
                AbstractManager<DialogMessageManager>.GetInstance().Message_Loading();
                AbstractManager<AssetsLoadManager>.GetInstance().LoadStart(delegate()
                {
                    loop = false;
                });
                while (loop) { yield return 0; }
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                // A second loading message opens right after the asset load closes. It stays up
                // until PlayerMonsterInit reports completion.
                AbstractManager<DialogMessageManager>.GetInstance().Message_Loading();

    
                // Enemies are disabled and player status is prepared first, because the puzzle's
                // player monster initialization comes next.
                StageController.EnemyDisable();
                AbstractManager<StagePlayerManager>.GetInstance().SetupPlayerStatus();

                //パズルの初期化
                loop = true;
                StageController.PlayerMonsterInit(() =>
                {
                    loop = false;
                });
                while (loop) { yield return 0; }

                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                AbstractManager<StagePlayerMonsterManager>.GetInstance().Initialize2();
               
                // When the quest is being resumed (ReturnQuestFlg), no fade-in runs here.
                // Otherwise the stage waits for a fade-in from black before GameStart.
                if (!AbstractManager<QuestManager>.GetInstance().ReturnQuestFlg)
                {
                    //フェード
                    loop = true;
                    AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate()
                    {
                        loop = false;
                    });
                    while (loop)
                    {
                        yield return 0;
                    }
                }


                // This is the last step. From here the stage controller drives play until it
                // raises one of its two exit events.
                StageController.GameStart();

                break;
            case ScreenType.DebugMenu:
                //デバッグメニュー
                DebugMenuController debugController = this.NowScreenStatus.NowScreenObj.GetComponent<DebugMenuController>();

                //スタートイベント
                debugController.StartStage += this.DebugMenuStartStage;

                //フェード
                loop = true;
                AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal,
                delegate()
                {
                    loop = false;
                    // The menu's UpdateButtonFlg is set to true only after the fade-in completes.
                    // DebugMenuStartStage sets it back to false before the stage starts.
                    debugController.UpdateButtonFlg = true;
                });
                while (loop)
                {
                    yield return 0;
                }
                break;
            //ホーム画面
            case ScreenType.Home:

                //WindowLoad
                AbstractManager<HomeInnerScreenManager>.GetInstance().SetViewUpdate(true);
                AbstractManager<SoundManager>.GetInstance().PlaySound("BGM_ZIP_002", 0);
                loop = true;
                // DeleteScreen's Home branch destroys these window objects again with
                // DestroyWindowObject.
                AbstractManager<WindowManager>.GetInstance().LoadWindowObject();
                //キャラクター試験サーバーデータDL
                this.HomeScreenStandUp(HomeFirst, () =>
                {
                    loop = false;
                });
                // HomeFirst is cleared right after the call. Only the first Home setup after a
                // Home startup runs MonsterDataLoad.
                this.HomeFirst = false;
                while (loop) { yield return 0; }

                //ホーム画面取得
                loop = true;
                AbstractManager<DialogMessageManager>.GetInstance().Message_Loading();
                HomeScreenController screenController = this.NowScreenStatus.NowScreenObj.GetComponent<HomeScreenController>();

                // These three subscriptions, together with PlayerStatusViewUpdate and the cameras
                // set further down, are exactly what DeleteScreen's Home branch undoes.
                screenController.StartStage += this.HomeScreenStartStage;
                screenController.BackToTitleHandler += this.BackToTitleScreen;
                AbstractManager<HomeInnerScreenManager>.GetInstance().Event.TransitionLoginBonusScreen += this.StartLoginBonus;
                loop = true;

                //エフェクト
                AbstractManager<HomeEffectFactory>.GetInstance().PrefabLoad(
                    () =>
                    {
                        loop = false;
                    }
                );

                // Effect prefabs, item thumbnails and rod thumbnails load one after another, each
                // awaited before the next starts. Only after all of them does HomeScreenCreate
                // run.
                while (loop)
                {
                    yield return 0;
                }

                //inventory 
                loop = true;
                AbstractManager<ItemGraphicFactory>.GetInstance().LoadThumbnailPrefab(
                    () =>
                    {
                        loop = false;
                    }
                );
                while (loop)
                {
                    yield return 0;
                }

                loop = true;
                AbstractManager<RodFactory>.GetInstance().LoadThumbnailPrefab(
                    () =>
                    {
                        loop = false;
                    }
                );
                while (loop)
                {
                    yield return 0;
                }

                loop = true;
                screenController.HomeScreenCreate(
                    () =>
                    {
                        loop = false;
                    }
                );
                while (loop)
                {
                    yield return 0;
                }
                // Closes the loading message that was opened before the home controller was
                // fetched.
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                //カメラ設定
                this.nowScreenCamera = screenController.GetBaseCamera();
                AbstractManager<HomeInnerScreenManager>.GetInstance().PlayerStatusViewUpdate += screenController.PlayerStatusViewUpdate;
                // The four cameras are passed as over, base, second base, second over.
                // DeleteScreen clears them by passing null for all four.
                AbstractManager<HomeInnerScreenManager>.GetInstance().SetCamera(
                    screenController.GetOverCamera(),
                    this.nowScreenCamera,
                    screenController.GetBase2Camera(),
                    screenController.GetOver2Camera()
                );

                //フェード
                loop = true;
                yield return 0;
                // HomeResultID is cast to HomeFactory.HomeScreenType. Example: leaving LoginBonus,
                // the fade callback schedules Home and then sets HomeResultID to 1; because
                // StartUpScreen only starts a coroutine, 1 is in place by the time this line reads
                // it.
                screenController.ChengeHomeScreen((HomeFactory.HomeScreenType)this.HomeResultID, this.HomeStateID,
                delegate()
                {
                    loop = false;
                }, true);
                while (loop)
                {
                    yield return 0;
                }

                yield return 0;
                loop = true;
                AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal,
                delegate()
                {
                    loop = false;
                    //ホーム画面が見えるまで駒は動かさない
                    screenController.HomeScreenStart();
                });
                while (loop)
                {
                    yield return 0;
                }

                break;
            //チュートリアル
            case ScreenType.TutorialDungeon:
                {
                    // Type -1 goes to DungeonConnectCheck. Whichever of its two callbacks fires,
                    // the branch then calls HomeScreenStartStage, which fades out and opens the
                    // Stage screen.
                    int Type = -1;
                    
                    //通信チェック
                    bool loop2 = true;
                    int eNum = -1;
                    AbstractManager<QuestManager>.GetInstance().DungeonConnectCheck(Type,
                    delegate()
                    {
                        loop2 = false;
                    },
                    delegate(int e)
                    {
                        loop2 = false;
                        eNum = e;
                    });
                    while (loop2)
                    {
                        yield return 0;
                    }

                    this.HomeScreenStartStage();
                }

                break;
            //アドベンチャー
            case ScreenType.Adventure:
                {
                    loop = true;
                    loop = true;
                    // StartAdventure is called with 1, -1 and true. The branch waits for its
                    // completion callback and then ends without requesting another screen.
                    AbstractManager<AdvScriptManager>.GetInstance().CreateController();
                    AbstractManager<AdvScriptManager>.GetInstance().StartAdventure(1, -1,
                    delegate()
                    {
                        loop = false;
                    },
                    true);
                    while (loop)
                    {
                        yield return 0;
                    }


                }
                break;
            //手動ログインボーナス
            case ScreenType.LoginBonus:
                {
                    // The loading message covers LoginBonusScreenCreate and is closed before
                    // ExecLoginBonusScreen starts.
                    AbstractManager<DialogMessageManager>.GetInstance().Message_Loading();

                    loop = true;
                    LoginBonusScreenController LoginBonusController =
                        this.NowScreenStatus.NowScreenObj.GetComponent<LoginBonusScreenController>();
                    LoginBonusController.LoginBonusScreenCreate(
                        () =>
                        {
                            loop = false;
                        }
                    );

                    while (loop)
                    {
                        yield return 0;
                    }
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                    loop = true;
                    LoginBonusController.ExecLoginBonusScreen(
                        () =>
                        {
                            loop = false;
                        }
                    );
                    while (loop)
                    {
                        yield return 0;
                    }

                    //フェードアウト
                    AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast,
                    delegate()
                    {
                        // The fade-out is not awaited, so this coroutine ends first and Home is
                        // opened from the fade callback. HomeResultID is reset to 1 because the
                        // login bonus teardown never sets it, while a prior Home teardown sets it
                        // to 0.
                        this.StartUpScreen(ScreenType.Home);
                        this.HomeResultID = 1;
                    });
                }
                break;

			//DEBUG :WebView
            case ScreenType.WebViewDebug:
				// Fades in from black first, then waits until CreateWebScreen reports completion.
				loop = true;
				AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal,
				                                                       delegate()
				                                                       {
					loop = false;
				});
				while (loop)
				{
                	yield return 0;
				}
				loop = true;
				AbstractManager<WebviewManager>.GetInstance().CreateWebScreen(
					"https://www.google.com",
					delegate()
					{
						loop=false;
					});
				while (loop)
				{
					yield return 0;
				}

				break;

        }

        // Reached only on normal completion. A coroutine stopped by DeleteScreen never gets here,
        // and the next StartUpScreenCoroutine overwrites the handle in any case.
        this.MainCoroutine = null;
    }

    /// <summary>
    /// 画面破棄コルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator DeleteScreen(Handler Finish)
    {
        // Stops a setup that is still running, so its remaining steps do not act on the screen
        // being destroyed.
        if (this.MainCoroutine != null)
        {
            StopCoroutine(this.MainCoroutine);
        }

        // Teardown is chosen by the recorded type. Types without a branch here (Loading,
        // TutorialDungeon, Adventure, WebViewDebug) go straight to destroying the object.
        switch (this.NowScreenStatus.NowScreenType)
        {
            //タイトル画面
            case ScreenType.Title:
                {
                    // Besides unhooking StartGame, the title teardown stops the title BGM by the
                    // controller's BGMSoundID. It also clears monster, banner, item and rod
                    // graphics, releases sound banks, and drops the added asset download list.
                    TitleScreenController controller = this.NowScreenStatus.NowScreenObj.GetComponent<TitleScreenController>();
                    controller.StartGame -= this.TitleScreenLogin;
                    controller.DestroyEvent();
                    this.nowScreenCamera = null;

                    //モンスター
                    AbstractManager<MonsterFactory>.GetInstance().PlaneDestroy();
                    AbstractManager<MonsterFactory>.GetInstance().BodyDestroy();
                    AbstractManager<MonsterFactory>.GetInstance().CardDestroy();
                    AbstractManager<MonsterFactory>.GetInstance().DestroyEvent();
                    AbstractManager<BannerFactory>.GetInstance().Clear();
                    AbstractManager<SoundManager>.GetInstance().StopSound(controller.BGMSoundID, 0);
                }
                AbstractManager<SoundManager>.GetInstance().ReleaseSoundBanks();
                AbstractManager<ItemGraphicFactory>.GetInstance().ItemDestroy();
                AbstractManager<RodFactory>.GetInstance().RodDestroy();
                AbstractManager<DownloadManager>.GetInstance().AddAssetDownloadListDelete();
                AbstractManager<AssetsLoadManager>.GetInstance().DestroyEvent();
                break;
            //デバッグメニュー
            case ScreenType.DebugMenu:
                {
                    DebugMenuController controller = this.NowScreenStatus.NowScreenObj.GetComponent<DebugMenuController>();
                    controller.StartStage -= this.DebugMenuStartStage;
                    controller.DestroyEvent();
                }
                this.nowScreenCamera = null;
                break;
            //戦闘画面
            case ScreenType.Stage:
                // The stage teardown unhooks both stage exit events. It also destroys cut-ins,
                // adventure, stage player, effect, needle and monster objects, and releases sound
                // banks.
                AbstractManager<StageObjectAnimationSpeedManager>.GetInstance().DestroyEvent();
                {
                    StageGameController controller = this.NowScreenStatus.NowScreenObj.GetComponent<StageGameController>();
                    controller.StartHomeScreen -= this.StartHomeScreen;
                    controller.StartLoginBonusScreen -= this.StartLoginBonus;
                    controller.DestroyEvent();
                }
                this.nowScreenCamera = null;
                AbstractManager<Stage3DCutInManager>.GetInstance().CutInDestroy();
                AbstractManager<AdvScriptManager>.GetInstance().DestroyEvent();
                // FinalStagePlayer is given an empty callback, so the teardown does not wait for
                // it to finish.
                AbstractManager<StagePlayerManager>.GetInstance().FinalStagePlayer(delegate()
                {
                });
                AbstractManager<StageDamegeEffectManager>.GetInstance().EffectDestroy();
                AbstractManager<BufferDirectionEffectManager>.GetInstance().EffectDestroy();
                AbstractManager<RodFactory>.GetInstance().NeedleUnload();

                //モンスター
                AbstractManager<MonsterFactory>.GetInstance().PlaneDestroy();
                AbstractManager<MonsterFactory>.GetInstance().BodyDestroy();
                AbstractManager<MonsterFactory>.GetInstance().CardDestroy();
                AbstractManager<MonsterFactory>.GetInstance().DestroyEvent();
                AbstractManager<SoundManager>.GetInstance().ReleaseSoundBanks();
                AbstractManager<AssetsLoadManager>.GetInstance().DestroyEvent();
                break;
            //ホーム画面
            case ScreenType.Home:
                // Home is the only branch that waits before the object is destroyed: the
                // controller's DestroyEvent reports completion through a callback, which the loop
                // below awaits.
                HomeScreenController screenController = this.NowScreenStatus.NowScreenObj.GetComponent<HomeScreenController>();
                AbstractManager<HomeInnerScreenManager>.GetInstance().PlayerStatusViewUpdate -= screenController.PlayerStatusViewUpdate;
                AbstractManager<HomeInnerScreenManager>.GetInstance().SetCamera(null, null, null, null);
                screenController.StartStage -= this.HomeScreenStartStage;
                screenController.BackToTitleHandler -= this.BackToTitleScreen;
                this.nowScreenCamera = null;
                AbstractManager<HomeInnerScreenManager>.GetInstance().Event.TransitionLoginBonusScreen -= this.StartLoginBonus;

                bool loop = true;
                screenController.DestroyEvent(delegate()
                {
                    loop = false;
                });
                while (loop)
                {
                    yield return 0;
                }

                // Because both IDs are reset here, every path back to Home sets HomeResultID
                // again, through StartHomeScreen, the login bonus callback or a title setup.
                this.HomeResultID = 0;
                this.HomeStateID = 0;
                // A value of -1 skips the stop. Awake sets 702, and no shown code changes it
                // afterwards.
                if (this.SoundID != -1)
                {
                    AbstractManager<SoundManager>.GetInstance().StopSoundZSID(this.SoundID, 0);
                }

                //モンスター
                AbstractManager<MonsterFactory>.GetInstance().PlaneDestroy();
                AbstractManager<MonsterFactory>.GetInstance().BodyDestroy();
                AbstractManager<MonsterFactory>.GetInstance().CardDestroy();
                AbstractManager<MonsterFactory>.GetInstance().DestroyEvent();
                AbstractManager<BannerFactory>.GetInstance().Clear();
                AbstractManager<SoundManager>.GetInstance().ReleaseSoundBanks();
                AbstractManager<WindowManager>.GetInstance().DestroyWindowObject();
                AbstractManager<HomeEffectFactory>.GetInstance().ObjectDestroy();
                AbstractManager<AssetsLoadManager>.GetInstance().DestroyEvent();
                AbstractManager<FriendHelperManager>.GetInstance().DestroyEvent();
                break;
            //ログインボーナス
            case ScreenType.LoginBonus:
                {
                    LoginBonusScreenController controller = this.NowScreenStatus.NowScreenObj.GetComponent<LoginBonusScreenController>();
                    controller.DestroyController();
                }
                AbstractManager<SoundManager>.GetInstance().ReleaseSoundBanks();
                AbstractManager<AssetsLoadManager>.GetInstance().DestroyEvent();
                break;
        }

        // After the type-specific cleanup, the object is destroyed and unused assets are unloaded
        // and collected. The one-frame yield below lets Unity complete the deferred Destroy before
        // anything continues.
        Destroy(this.NowScreenStatus.NowScreenObj);
        this.NowScreenStatus.NowScreenObj = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        yield return 0;

        //戦闘画面の場合はリザルト読み込み
        if (this.NowScreenStatus.NowScreenType == ScreenType.Stage)
        {
            // NowScreenType still holds the old type here, because only StartUpMainCoroutine
            // updates it. Leaving a Stage therefore waits for QuestResultLoadData before Finish
            // allows the next screen to be created.
            bool resultLoop = true;
            AbstractManager<QuestManager>.GetInstance().QuestResultLoadData(delegate()
            {
                resultLoop = false;
            });
            while (resultLoop)
            {
                yield return 0;
            }
        }

        // Finish is the callback from StartUpScreenCoroutine, and it releases that coroutine's
        // wait loop.
        Finish();
    }

    /// <summary>
    /// バックグラウンド起動時の挙動
    /// </summary>
    public void PerformanceOpen()
    {
        // Runs the social sign-in at most once per launch, and only while SaveFileGoogleLoginExist
        // is false. If Login reports failure, SaveFileGoogleLogin is called; success and a failed
        // Initialize do nothing further.
        if (!AbstractManager<SaveFileManager>.GetInstance().SaveFileGoogleLoginExist() && !FristPerformanceOpenFlg)
        {
            AbstractManager<SocialAPIManager>.GetInstance().Initialize(delegate(bool Success)
                {
                    if (Success)
                    {
                        AbstractManager<SocialAPIManager>.GetInstance().Login(
                            delegate(bool result)
                            {
                                if (result)
                                {
                                }
                                else
                                {
                                    AbstractManager<SaveFileManager>.GetInstance().SaveFileGoogleLogin();
                                }
                            }
                        );
                        
                    }
                    else
                    {
                    }
                }
            );
            // Set synchronously right after Initialize is started. Any further call during the
            // asynchronous sign-in is therefore ignored.
            FristPerformanceOpenFlg = true;
        }
    }

    private void DebugMenuStartStage()
    {
        // The menu buttons are disabled first, so repeated taps cannot start a second load. Master
        // monster and player data are then loaded, and the stage starts with a fade-out.
        DebugMenuController debugController = this.NowScreenStatus.NowScreenObj.GetComponent<DebugMenuController>();
        debugController.UpdateButtonFlg = false;
        StartCoroutine(this.MonsterDataLoad(() =>
        {
            StartCoroutine(this.StartStage(true));
        }));
    }

    /// <summary>
    /// ホーム画面のスタートアップ
    /// </summary>
    private void HomeScreenStandUp(bool First, Handler Finish)
    {
        // Only the first Home opening after a Home startup loads data. Otherwise Finish is called
        // at once, within the caller's frame.
        if (First)
        {
            StartCoroutine(this.MonsterDataLoad(Finish));
        }
        else
        {
            Finish();
        }
    }

    /// <summary>
    /// ゲームマスタ―とサーバー情報１回だけ取得する用
    /// </summary>
    /// <returns></returns>
    private IEnumerator MonsterDataLoad(Handler Finish)
    {
        // Player info is reset and TestXlsmRead runs synchronously, before the asynchronous master
        // monster load starts.
        AbstractManager<PlayerInfoManager>.GetInstance().InitPlayerInfo();

        AbstractManager<XlsmReaderManagaer>.GetInstance().TestXlsmRead();
        //マスタ―モンスター
        bool loop = true;

        // InitStatus and SetMyMonsterInfo run inside MonsterDataLoad's callback. Either of
        // SetMyMonsterInfo's two callbacks ends the wait, so a failure there also lets Finish run.
        AbstractManager<MonsterDefineManager>.GetInstance().MonsterDataLoad(delegate()
        {
            AbstractManager<PlayerInfoManager>.GetInstance().InitStatus(null);
            AbstractManager<PlayerInfoManager>.GetInstance().SetMyMonsterInfo(
            delegate()
            {
                loop = false;
            },
            delegate()
            {
                loop = false;
            });
        });

        while (loop) { yield return 0; }
        Finish();
    }

    private void HomeScreenStartStage()
    {
        StartCoroutine(this.StartStage(true));
    }

    private IEnumerator StartStage(bool FadeOut)
    {
        bool loop = true;
        // True fades to black first. The startup path passes false because nothing is on screen
        // yet.
        if (FadeOut)
        {
            AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, delegate()
            {
                loop = false;
            });
            while (loop)
            {
                yield return 0;
            }
        }
        loop = true;

        // Finish runs synchronously and schedules the Stage screen. The wait loop below therefore
        // exits without yielding.
        this.SetOpenStageInfomation(delegate()
        {
            StartUpScreen(ScreenType.Stage);
            loop = false;
        });

        while (loop)
        {
            yield return 0;
        }
    }

    private void StartHomeScreen(int ResultID, int StateID)
    {
        // These two values survive the Stage teardown, which does not touch them. The Home setup
        // then reads them in ChengeHomeScreen.
        this.HomeResultID = ResultID;
        this.HomeStateID = StateID;
        this.StartUpScreen(ScreenType.Home);
    }

    private void BackToTitleScreen()
    {
        // The guard stays true through the fade-out, the teardown and the title setup. It is
        // cleared only in the title's fade-in callback.
        if (!this.ExecutingBackToTitle)
        {
            this.ExecutingBackToTitle = true;

            //チュートリアル
            AbstractManager<TutorialManager>.GetInstance().Destroyed();
            
            StartCoroutine(this.BackToTitleCoroutine());
        }
    }

    /// <summary>
    /// 復帰クエスト用のタイトル駒破棄
    /// </summary>
    public void BackToRetryTitleScreen()
    {
        // Shares the same guard as BackToTitleScreen. Besides being public, it is called from the
        // login flow when the player declines the download.
        if (!this.ExecutingBackToTitle)
        {
            //Home画面が破棄されないので、タップの無効化。
            if (AbstractManager<HomeInnerScreenManager>.GetInstance() != null)
            {
                // The null check lets this run even when HomeInnerScreenManager has no instance.
                AbstractManager<HomeInnerScreenManager>.GetInstance().SetViewUpdate(false);
            }
            
            this.ExecutingBackToTitle = true;

            //チュートリアル
            AbstractManager<TutorialManager>.GetInstance().Destroyed();
            // Tutorial, cache load and monster objects are destroyed immediately, before the
            // fade-out and before DeleteScreen's own cleanup runs.
            AbstractManager<CacheLoadManager>.GetInstance().DestoryEvent();

            //モンスター
            AbstractManager<MonsterFactory>.GetInstance().PlaneDestroy();
            AbstractManager<MonsterFactory>.GetInstance().BodyDestroy();
            AbstractManager<MonsterFactory>.GetInstance().CardDestroy();
            AbstractManager<MonsterFactory>.GetInstance().DestroyEvent();

            StartCoroutine(this.BackToReTitleCoroutine());
        }
    }


    /// <summary>
    /// タイトルに戻るコルーチン
    /// </summary>
    /// <returns></returns>
    private IEnumerator BackToTitleCoroutine()
    {
        bool loop = true;
        // A fast fade to black is awaited before StartUpScreen, so the teardown of the old screen
        // happens behind the black screen.
        AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, delegate()
        {
            loop = false;
        });

        while (loop)
        {
            yield return 0;
        }

        this.StartUpScreen(ScreenType.Title);
    }

    /// <summary>
    /// 復帰クエスト用のタイトル
    /// </summary>
    /// <returns></returns>
    private IEnumerator BackToReTitleCoroutine()
    {
        bool loop = true;
        // Identical to BackToTitleCoroutine, except that it opens RetryTitle.
        AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, delegate()
        {
            loop = false;
        });

        while (loop)
        {
            yield return 0;
        }

        this.StartUpScreen(ScreenType.RetryTitle);
    }

    private void StartLoginBonus()
    {
        // Called by the stage's StartLoginBonusScreen event and by the home inner screen's
        // TransitionLoginBonusScreen event.
        this.StartUpScreen(ScreenType.LoginBonus);
    }

    /// <summary>
    /// バックグラウンドでの起動を想定しているため、処理が重複しないことを確認。
    /// </summary>
    private void TitleScreenLogin()
    {
        // セーブデータが無い場合のみ規約への同意を求める
        if(AbstractManager<SaveFileManager>.GetInstance().SaveFileExists())
        {
            // With a save file, login goes straight to the version check. Without one, the terms
            // screen comes first and leads to the same check only if accepted.
            StartCoroutine(TitleScreenVersionCheckCoroutine());
        }
        else
        {
            StartCoroutine(this.AgreementCheckCoroutine());
        }
    }

    private IEnumerator AgreementCheckCoroutine()
    {
        bool wait = true;
        TermsOfServiceController controller = null;
        bool agree = false;
        // This expects the active screen to be the title, because the terms screen is initialized
        // with the title controller's ViewCamera. The terms screen is created outside the normal
        // screen switching.
        TitleScreenController now_screen_cont = this.NowScreenStatus.NowScreenObj.GetComponent<TitleScreenController>();
        GameObject screen = AbstractManager<ScreenFactory>.GetInstance().CreateTermsOfService();
        controller = screen.GetComponent<TermsOfServiceController>();

        controller.InitializeController(now_screen_cont.ViewCamera);
        // StartScreen reports the player's choice as a bool through its callback, which also ends
        // the wait.
        controller.StartScreen((x) => { agree = x; wait = false; });
        while (wait == true) { yield return 0; }

        controller.FinalizeController();
        Destroy(screen);
        screen = null;
        controller = null;

        // The terms screen is finalized and destroyed before the choice is acted on, whichever way
        // it went.
        if (agree == true)
        {
            StartCoroutine(TitleScreenVersionCheckCoroutine());
        }
        else
        {
            // 起動すると次回はアグリーメントがスキップされてしまうので無効化する
            now_screen_cont.SetUpdateFlg();
        }
        yield break;
    }


    private IEnumerator TitleScreenVersionCheckCoroutine()
    {
        bool loop = true;
        int returnCode = 0;
        bool versionCheckSuccess = true;
        string clientVersion = AbstractManager<NewGameManager>.GetInstance().Version;
        string applicationVersion = string.Empty;
        string urlToAstore        = string.Empty;
        int versionClient = 0;
        int versionApplication = 0;
        bool isUpdated = false;

        // Repeats until it leaves with a store redirect, a hand-off to TitleScreenLoginCoroutine,
        // or an error outcome that stops. Each pass opens the communicating window and requests
        // the server version again.
        while (true)
        {
            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);

            //バージョンデータ取得
            loop = true;
            returnCode = 0;
            InfoGetVersionPost post = new InfoGetVersionPost();
            AbstractManager<APIManager>.GetInstance().InfoGetVersion(
                delegate(InfoGetVersionReceived _received)
                {
                    // On the first pass, a null response leaves applicationVersion empty. The
                    // parse below then fails and the mismatch path is taken.
                    if (null != _received)
                    {
                        applicationVersion = _received.Version;
                        urlToAstore        = _received.Url;
                        // isUpdated is true only when ApplicationFlag equals 1. It matters only
                        // when the client version is newer than the server's.
                        isUpdated          = (1 == _received.ApplicationFlag);
                    }
                    loop = false;
                },
                delegate(int _error)
                {
                    returnCode = _error;
                    loop = false;
                },
                post);
            while (loop) { yield return null; }

            //通信成功の場合
            if (0 == returnCode)
            {
                versionCheckSuccess = false;

                // Versions are compared as integers with the dots removed, and both strings must
                // parse. Example: client "1.2.3" becomes 123 and server "1.3.0" becomes 130, so
                // 123 < 130 leads to the update prompt.
                if (true == int.TryParse(clientVersion.Replace (".", string.Empty), out versionClient) &&
                    true == int.TryParse(applicationVersion.Replace(".", string.Empty), out versionApplication))
                {
                    versionCheckSuccess = true;
                }
            }
            else
            {
                versionCheckSuccess = false;
            }

            //整合性が取れている場合
            if (versionCheckSuccess)
            {
                // When the client is older, the version error message is shown, the store URL from
                // the response is opened, and the title is put into its update state. Login ends
                // there.
                if (versionClient < versionApplication)
                {
                    // アップデート更新
                    loop = true;
                    AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage(
                        "versioncheck_error",
                        1,
                        delegate(int x)
                        {
                            loop = false;
                        }
                    );
                    while (loop) { yield return 0; }

                    yield return null;

                    // ストアへ遷移
                    Application.OpenURL(urlToAstore);
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                    TitleScreenController updateController =
                        this.NowScreenStatus.NowScreenObj.GetComponent<TitleScreenController>();
                    updateController.SetUpdateFlg(true);
                    yield break;
                }
                else
                {
                    // If the client is newer and the flag is set, SetHostURLChenge is called
                    // before login. Equal versions go straight on to login unchanged.
                    if((versionClient > versionApplication) && (true == isUpdated))
                    {
                        AbstractManager<WWWManager>.GetInstance().SetHostURLChenge();
                    }

                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                    StartCoroutine(this.TitleScreenLoginCoroutine());

                    yield break;
                }
            }
            //整合性が取れていない場合
            else
            {
                // finished acts as the wait flag here: the dialog callback sets it to false.
                bool finished = true;
                ErrorExecute errorExecute = ErrorExecute.None;

                // A successful request with versions that cannot be parsed shows the version error
                // message. A network error instead goes through ErrorCheck, which also decides
                // whether to retry.
                if (0 == returnCode)
                {
                    AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage(
                        "versioncheck_error",
                        0,
                        delegate(int x)
                        {
                            finished = false;
                        }
                    );
                }
                else
                {
                    AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(returnCode,
                        delegate (ErrorExecute x)
                        {
                             errorExecute = x;
                             finished = false;
                        }
                    );
                }
                while (finished){ yield return 0; }

                // None (always the case after the version message) sets the title's update state
                // and stops. BackToTitle stops without setting it, and any other value loops back
                // to request again.
                if (ErrorExecute.None == errorExecute)
                {
                    TitleScreenController tController =
                        this.NowScreenStatus.NowScreenObj.GetComponent<TitleScreenController>();
                    tController.SetUpdateFlg(true);
                    yield break;
                }
                else if (ErrorExecute.BackToTitle == errorExecute)
                {
                    yield break;
                }

                // リトライ
                yield return null;
            }
        }
    }

    /// <summary>
    /// ゲーム開始
    /// </summary>
    /// <returns></returns>
    private IEnumerator TitleScreenLoginCoroutine()
    {
        //同じユーザー番号かどうか？
        bool loop = true;
        bool alreadyInherited = false;
        UserLoginReceived L_receive = null;
        // LoginCheck either returns the login response or reports that the account was already
        // inherited. The response is kept in L_receive for PlayerInfoManager.Initialize later in
        // this method.
        AbstractManager<NewGameManager>.GetInstance().LoginCheck(
            delegate(UserLoginReceived r)
            {
                L_receive = r;
                loop = false;
            },
            delegate()
            {
                alreadyInherited = true;
                loop = false;
            }
        );
        while (loop) { yield return 0; }
        // For an inherited account, the UUID and locally created paths are cleared. Then the save
        // file and the purchase file are deleted, each awaited in turn.
        if (alreadyInherited == true)
        {

            AbstractManager<NewGameManager>.GetInstance().UUID = null;


            AbstractManager<DirectoryManager>.GetInstance().DeleteLocalCreatePath();

            //セーブファイル
            loop = true;
            AbstractManager<SaveFileManager>.GetInstance().SaveFileDelete(
                delegate()
                {
                    loop = false;
                }
            );

            while (loop)
            {
                yield return 0;
            }

            loop = true;
            AbstractManager<SaveFileManager>.GetInstance().PurchaseFileDelete(
                delegate()
                {
                    loop = false;
                }
            );

            while (loop)
            {
                yield return 0;
            }

            // Login restarts from the top, and TitleScreenLogin checks SaveFileExists again to
            // choose between the terms screen and the version check.
            this.TitleScreenLogin();

            yield break;
        }

        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "データ確認", true);

        AbstractManager<GameReturnSaveManager>.GetInstance().LoadLoginBonusSaveData();

        #region player情報
        // If no saved player info loads, an empty array is stored and saved. Otherwise
        // NewGameManager.SavePlayerInfo is called.
        AbstractManager<SaveFileManager>.GetInstance().SaveFilePlayerInfoLoad();

        if (AbstractManager<NewGameManager>.GetInstance().SaveFilePlayerInfo == null)
        {
            //初期化
            AbstractManager<SaveFileManager>.GetInstance().SetPlayerInfo(new int[0]);
            AbstractManager<SaveFileManager>.GetInstance().SaveFilePlayerInfoSave(SaveFileManager.SaveFileType.None);
        }
        //Load

        else
        {
            AbstractManager<NewGameManager>.GetInstance().SavePlayerInfo();
        }
        #endregion

        yield return 0;

        #region グラフィックバージョン
        // If no graphic version exists, one is created from null and saved. GraphicVersionInit
        // records this so SaveGraphicInfo is skipped after the cache load.
        AbstractManager<SaveFileManager>.GetInstance().SaveFileGraphicVersionLoad();
       
        bool GraphicVersionInit = false;

        if (AbstractManager<NewGameManager>.GetInstance().SaveFileGraphicVersion == null)
        {
            AbstractManager<SaveFileManager>.GetInstance().SetGraphicVersionInfo(null);
            AbstractManager<SaveFileManager>.GetInstance().SaveFileGraphicAssetVersionSave(SaveFileManager.SaveFileType.None);

            GraphicVersionInit = true;
        }
        #endregion

        yield return 0;

        //ここで展開開始。終了まで待機。
        loop = true;
        // InitAssetVersionLoad receives the graphic version read above, or the one just created
        // when none existed.
        AbstractManager<CacheLoadManager>.GetInstance().InitAssetVersionLoad(
            AbstractManager<NewGameManager>.GetInstance().SaveFileGraphicVersion,
            delegate()
            {
                loop = false;
            }
        );
        while (loop) { yield return 0; }

        if (!GraphicVersionInit)
        {
            AbstractManager<NewGameManager>.GetInstance().SaveGraphicInfo();
        }

        // Both flags are cast to bool. The local one decides whether DataBaseNoUpdateLoad runs,
        // and the server one, read after that load, decides whether the database is downloaded.
        bool dbUpdate = (bool)AbstractManager<MasterDataManager>.GetInstance().DataBaseUpdateLocal;
        //データベースの読み込み
        if (dbUpdate)
        {
            //更新する？
            loop = true;
            AbstractManager<MasterDataManager>.GetInstance().DataBaseNoUpdateLoad(
                delegate()
                {
                    loop = false;
                }
            );
            while (loop) { yield return 0; }

        }

        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

        dbUpdate = (bool)AbstractManager<MasterDataManager>.GetInstance().DataBaseUpdateServer;

        //UPDATE=falseでここにくると、DLしてはいけないアセットをキャッシュ（PATH）に書き込んでしまう。
        if (!dbUpdate)
        {//読み込んだDBのUPDATEがfalseなので、キャッシュのアセットを読み込む。ここで読み込むことでFalseでもアセットを利用できるようになる。

            loop = true;

            // This branch sets up four things from cached data: monster definitions, paths, the
            // first-download state and the monster asset check. The dbUpdate branch further down
            // runs the same four steps after saving the new database.
            AbstractManager<MonsterDefineManager>.GetInstance().MonsterDataLoad(delegate()
            {
                loop = false;
            });
            while (loop) { yield return 0; }

            AbstractManager<DirectoryManager>.GetInstance().InitPath();

            AbstractManager<DownloadManager>.GetInstance().SetFirstDonwload();

            //モンスター
            AbstractManager<MonsterFactory>.GetInstance().MonsterAssetFirstCheck();
        }

        // LastFade stays true unless the download screen runs. That path ends with its own
        // fade-out, so the final fade before the next screen is skipped.
        bool LastFade = true;
        // The download screen opens when any asset file needs downloading, or when the server says
        // the database must be updated.
        if (AbstractManager<DownloadManager>.GetInstance().CheckDownLoadFile() || dbUpdate)
        {
            // dlStart 1 means the player accepted the download, and 0 means the player declined
            // it.
            int dlStart = 1;
            loop = true;

            //通信中画面


            AbstractManager<DialogMessageManager>.GetInstance().Message_TitleDataDownloadConfirm(
                delegate()
                {
                    dlStart = 1;
                    loop = false;
                },
                delegate()
                {
                    dlStart = 0;
                    loop = false;
                }
            );

            while (loop) { yield return 0; }

            if (dlStart == 0)
            {
                // StopAllCoroutines is called first, so the coroutine that BackToRetryTitleScreen
                // starts afterwards is not stopped by it.
                this.StopAllCoroutines();
                this.BackToRetryTitleScreen();
                yield break;
            }

            TitleScreenController controller =
                this.NowScreenStatus.NowScreenObj.GetComponent<TitleScreenController>();

            // ダウンロード画面
            //フェードアウトとダウンロードスクリーン生成

            loop = true;

            AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black,
            FadeManager.FadeSpeed.Fast,
            delegate()
            {
                loop = false;
            });

            while (loop) { yield return 0; }



            // The download screen is parented under the title's DownloadScreenAnchor with zero
            // position and unit scale. The title's normal Anchor is hidden while it shows.
            GameObject dlScreen =
                AbstractManager<DownloadScreenFactory>.GetInstance().CreateFirstDownloadScreenModel();
            dlScreen.transform.parent = controller.DownloadScreenAnchor.transform;
            dlScreen.transform.transform.localPosition = Vector3.zero;
            dlScreen.transform.transform.localScale = Vector3.one;
                
            controller.Anchor.SetActive(false);
            controller.DownloadScreenAnchor.SetActive(true);

            DownloadScreenModel dlsm = dlScreen.GetComponent<DownloadScreenModel>();
            DownloadScreenController dc =
                dlsm.ScreenRoot.GetComponent<DownloadScreenController>();
            DLDialogController bar =
                dlsm.LoadingBarRoot.GetComponent<DLDialogController>();

            dc.Initialize();
            //DB更新フラグが無ければ、DLには含まれないので、そちらはSAVE後に計算する
            bar.InitializeCount(AbstractManager<MasterDataManager>.GetInstance().GetUpdateDBCount(), dbUpdate);

            //DLStartは画面操作可能となるタイミングで
            //スクリーン内のDlButtonをタップで操作可能となる
            //ダウンロードを開始すると、戻る操作ができなくなるため、ここで操作をとめる。
            bool Breakloop = true;
            // StartScreen's callback clears Breakloop. It can fire at any time, because the
            // coroutine only waits on Breakloop after the downloads have finished.
            dc.StartScreen(
                delegate()
                {
                    Breakloop = false;
                }
            );

            loop = true;
            AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black,
            FadeManager.FadeSpeed.Normal,
            delegate()
            {
                loop = false;
            });
            while (loop) { yield return 0; }

            //DB更新フラグがあるなら、第一DLと判定
            if (dbUpdate)
            {
                // On a database download error, ErrorCheck decides what happens. BackToTitle ends
                // login, None carries on as if the load were done, and any other value repeats the
                // download with a fresh count.
                int error;
                bool e_loop;
                ErrorExecute retry;
                //エラー起きた時再度ロードする
                while (true)
                {
                    //2回目があるので計算を再入力
                    bar.InitializeCount(AbstractManager<MasterDataManager>.GetInstance().GetUpdateDBCount(), dbUpdate);
                    loop = true;
                    //データベースの保存とDLフラグの変更を行う
                    error = 0;
                    // The progress bar is passed to StartDataBaseLoad so the database save can
                    // report progress on it.
                    AbstractManager<MasterDataManager>.GetInstance().StartDataBaseLoad(
                    delegate()
                    {
                        loop = false;
                    },
                    delegate(int e)
                    {
                        error = e;
                        loop = false;
                    },
                    bar);

                    while (loop) { yield return 0; }

                    //アセットダウンロードフラグ=TRUEの保存が終わってない場合↓↓を上書きで制御したい
                    if (error != 0)
                    {
                        e_loop = true;
                        retry = ErrorExecute.None;

                        AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error,
                            delegate(ErrorExecute x)
                            {
                                retry = x;
                                e_loop = false;
                            }
                        );
                        while (e_loop) { yield return 0; }
                        if (retry == ErrorExecute.BackToTitle)
                        {
                            yield break;
                        }
                        else if (retry == ErrorExecute.None)
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }


                //MonsterDefine のため+バージョン情報VERSIONに必要。
                loop = true;

                // After the new database is saved, the same setup as the cached branch runs.
                // CheckDownLoadFile is then called again so the asset count reflects the new
                // master data.
                AbstractManager<MonsterDefineManager>.GetInstance().MonsterDataLoad(delegate()
                {
                    loop = false;
                });
                while (loop) { yield return 0; }

                AbstractManager<DirectoryManager>.GetInstance().InitPath();

                AbstractManager<DownloadManager>.GetInstance().SetFirstDonwload();

                //モンスター
                AbstractManager<MonsterFactory>.GetInstance().MonsterAssetFirstCheck();

                //マスタデータ更新の場合、再度DLチェックをする
                AbstractManager<DownloadManager>.GetInstance().CheckDownLoadFile();
            }
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            // The bar is reset to the asset download count. bar.UpdateCount is passed in as the
            // per-file progress callback.
            bar.InitializeCount(AbstractManager<DownloadManager>.GetInstance().GetDLMaxCount(), dbUpdate);

            loop = true;
            AbstractManager<DownloadManager>.GetInstance().AddAssetDownloadStart(
            delegate()
            {
                loop = false;
                // DeleteDownloadAssetsSave runs inside the completion callback, so only once every
                // asset has downloaded.
                AbstractManager<SaveFileManager>.GetInstance().DeleteDownloadAssetsSave();
            }, 
            bar.UpdateCount);

            while (loop) { yield return 0; }

            // The end state is shown, and the coroutine then waits for the download screen's
            // callback to clear Breakloop before fading out.
            bar.FinishCount();

            //終了演出を見せる時用の通信中
            dc.SetFinishFlg(true);
            // 	DLFlgをFalseでSaveした後止める。
            // 	ダウンロードが無い場合は、フェードした後ここで終了する
            while (Breakloop) { yield return 0; }

            // Set to false because this fade-out replaces the one that would otherwise run before
            // the next screen.
            LastFade = false;
            //フェードアウト
            loop = true;
            AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black,
            FadeManager.FadeSpeed.Fast,
            delegate()
            {
                loop = false;
            });
            while (loop) { yield return 0; }

            dc = null;
            bar = null;
            dlsm = null;
            Destroy(dlScreen);
            dlScreen = null;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            //エフェクト始まるまで
            yield return 0;
        }


        //マスタデータ取得
        #region 01 playerinfo

        loop = true;
        // Receives the login response kept from LoginCheck. On the inherited-account path this
        // point is never reached, since that path restarts login.
        AbstractManager<PlayerInfoManager>.GetInstance().Initialize(L_receive,
        delegate()
        {
            loop = false;
        });
        while (loop) { yield return 0; }

        #endregion

        #region Return

        //InitStoryRelease
        //unitdataの取得は1st3rdしかいらねえ
        bool StageIn = false;

        loop = true;
        // A saved in-progress quest is handled only when ReturnCheck is true. A save that fails to
        // load shows the broken-save message and is discarded.
        if (AbstractManager<GameReturnSaveManager>.GetInstance().ReturnCheck())
        {
            bool SaveDelete = false;
            if (AbstractManager<GameReturnSaveManager>.GetInstance().LoadReturnSaveData())
            {
                // The saved quest type and stage master ID are confirmed with the server, with a
                // retry loop around the request.
                int type = (int)AbstractManager<GameReturnSaveManager>.GetInstance().GetReturnQuestType();
                int StageMasterID = AbstractManager<GameReturnSaveManager>.GetInstance().GettReturnStageMasterID();
                QuestStartReceived Value = null;

                // エラー対策改修
                int TemporaryErrorNum;
                {
                    bool e_loop;
                    ErrorExecute retry;
                    while (true)
                    {
                        loop = true;
                        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                        TemporaryErrorNum = 0;
                        // After an error, ErrorCheck decides: BackToTitle ends login, None leaves
                        // Value null and falls through, and any other value sends the request
                        // again.
                        AbstractManager<QuestManager>.GetInstance().CheckAlreadyStartQuest(type, StageMasterID,
                            delegate(QuestStartReceived receive)
                            {
                                Value = receive;
                                loop = false;
                            },
                            delegate(int error)
                            {
                                TemporaryErrorNum = error;
                                loop = false;
                            }
                        );
                        while (loop) { yield return 0; }
                        //エラーの場合はポーズデータを残す
                        if (TemporaryErrorNum != 0)
                        {
                            retry = ErrorExecute.None;
                            e_loop = true;
                            AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(TemporaryErrorNum,
                                delegate(ErrorExecute x)
                                {
                                    retry = x;
                                    e_loop = false;
                                }
                                );
                            while (e_loop) { yield return 0; }
                            if (retry == ErrorExecute.BackToTitle)
                            {
                                yield break;
                            }
                            else if (retry == ErrorExecute.None)
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                // Value is non-null only when the server confirmed the quest. The player is then
                // asked whether to resume, and ans 1 means yes.
                if (Value != null)
                {
                    //enemyのリストを取得
                    //ゲームに戻る？

                    // OKを押した場合ダウンロードを開始して、ゲームを開始する。
                    loop = true;
                    int ans = 0;
                    AbstractManager<DialogMessageManager>.GetInstance().Message_ReturnDataLoad(
                    delegate()
                    {
                        loop = false;
                        ans = 1;
                    },
                    delegate()
                    {
                        loop = false;
                        ans = 0;
                    });
                    while (loop) { yield return 0; }

                    //DLcheck
                    if (ans == 1)
                    {
                        //QuestInfoのアップデート
                        //DLスタート
                        bool error = false;
                        //チュートリアルの場合は事前にセットされているため、特にいらない
                        loop = true;//1個のイベント取得
                        // Main-world quests skip EventQuestInfoUpdate, while other world types
                        // refresh the event quest info first.
                        if (AbstractManager<GameReturnSaveManager>.GetInstance().GetReturnDungeonType() == QuestManager.WorldType.Main)
                        {
                            loop = false;
                        }
                        else
                        {
                            AbstractManager<QuestManager>.GetInstance().EventQuestInfoUpdate(
                                delegate()
                                {
                                    loop = false;
                                });
                        }
                        while (loop) { yield return 0; }

                        AbstractManager<GameReturnSaveManager>.GetInstance().ReturnQuestInitializeData();
                        loop = true;

                        int errornum = 0;
                        // If DungeonReturnStart succeeds, StageIn is set, which sends login
                        // straight into the stage. On failure, ErrorCheck_ReturnDataLoad is shown
                        // and the save is discarded.
                        AbstractManager<QuestManager>.GetInstance().DungeonReturnStart(
                        delegate()
                        {
                            loop = false;
                        },
                        delegate(int a)
                        {
                            loop = false;
                            error = true;
                            errornum = a;
                        });

                        while (loop) { yield return 0; }
                        if (!error)
                        {
                            StageIn = true;
                        }
                        else
                        {
                            //エラー出力用信号
                            //if error ⇒ SaveDelete
                            bool e_loop = true;
                            AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck_ReturnDataLoad(errornum,
                                delegate()
                                {
                                    e_loop = false;
                                }
                            );
                            while (e_loop) { yield return 0; }

                            SaveDelete = true;
                        }
                    }
                    else
                    {
                        //消しの場合はポーズデータ削除
                        SaveDelete = true;
                    }
                }
                else
                {
                    SaveDelete = true;
                }
            }
            else
			{
				loop = true;
				AbstractManager<DialogMessageManager>.GetInstance().Message_ReturnSaveBreak(
				delegate()
				{
					loop = false;
				});
				while (loop) { yield return 0; }

				SaveDelete = true;
			}

            // Discarding calls EndStage locally and then retires the dungeon on the server.
            // BackToTitle ends login, None gives up and continues, and other values retry with the
            // connection message reopened.
            if (SaveDelete)
            {
                //破棄
                AbstractManager<GameReturnSaveManager>.GetInstance().EndStage();
                int errornum = 0;
                bool e_loop;
                ErrorExecute retry;
                while (true)
                {
                    //dungeonretire ⇒ callback
                    loop = true;
                    errornum = 0;
                    AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                    AbstractManager<QuestManager>.GetInstance().DungeonConnectRetire(
                    delegate()
                    {
                        loop = false;
                    },
                    delegate(int e)
                    {
                        errornum = e;
                        loop = false;
                    });
                    while (loop) { yield return 0; }
                    if (errornum != 0)
                    {
                        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                        e_loop = true;
                        retry = ErrorExecute.None;
                        AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(errornum,
                            delegate(ErrorExecute x)
                            {
                                retry = x;
                                e_loop = false;
                            }
                            );
                        while (e_loop) { yield return 0; }
                        if (retry == ErrorExecute.BackToTitle)
                        {
                            yield break;
                        }
                        else if (retry == ErrorExecute.None)
                        {
                            break;
                        }
                        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                    }
                    else
                    {
                        break;
                    }
                }
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            }

            loop = true;
        }

        // When no stage is resumed, the next screen is chosen here, after the optional fade-out
        // below.
        if (!StageIn)
        {
            //フェードアウト
            if (LastFade)
            {
                // This fade-out only runs when the download screen has not already ended on one.
                loop = true;
                AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast,
                delegate()
                {
                    loop = false;
                });
                while (loop) { yield return 0; }
            }

            {
                // The debug start goes to the menu once login is complete. While FirstDungeon is
                // set, the tutorial dungeon opens instead of a menu screen.
                if (StartUpType == ScreenType.DebugMenu)
                {
                    this.StartUpScreen(ScreenType.DebugMenu);
                }
                else if (!AbstractManager<PlayerInfoManager>.GetInstance().FirstDungeon)
                {
                    //ログインボーナス
                    if (AbstractManager<PlayerInfoManager>.GetInstance().LoginBonus.LoginBonusFlg ||
                        SkipLoginBonus == false)
                    {
                        this.StartUpScreen(ScreenType.LoginBonus);
                    }
                    else
                    {
                        this.StartUpScreen(ScreenType.Home);
                    }

                }
                else
                {
                    this.StartUpScreen(ScreenType.TutorialDungeon);
                }
            }
        }
        else
        {
            // Resuming reuses HomeScreenStartStage: it fades out, runs SetOpenStageInfomation and
            // opens the Stage screen.
            this.HomeScreenStartStage();
        }

        #endregion
        yield break;
    }

	private void Update () {
	
	}
}
