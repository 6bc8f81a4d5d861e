/*
 * Runs the in-battle pause menu as one coroutine-driven state machine. StartPhase starts
 * StageMenuCoroutine, which fades in a dark backdrop and asks _SetupMenuWindowCoroutine to build
 * and fill the menu board with stage title, wave count, coins, enemy drops and missions. It then
 * hooks the back and retire buttons and loops one frame at a time on m_menuPhase. The button
 * handlers only set m_bExit or m_menuPhase, and the coroutine reacts on its next pass; the retire
 * path runs the retire and tips dialogs of StageGameOverController. When the phase returns to None
 * the loop ends and the caller's callback receives the reply.
 */
using UnityEngine;

#pragma warning disable 0649 // 使っていないフィールド警告抑止


public class StageMenuController : MonoBehaviour
{
    /// <summary>
    /// Values the caller passes in for the menu header: the two texts form the title and the wave
    /// pair forms the counter, e.g. currentWav 2 and totalWav 5 display as "2/5".
    /// </summary>
    public class MenuStageInfo
    {
        public string areaText;
        public string stageText;
        public int totalWav;
        public int currentWav;
    }

    /// <summary>
    /// Z of the fade backdrop in world space; the menu board itself is later placed at z 5.
    /// </summary>
    private const float WindowBaseZ = -30f;

    private bool PhaseUpdate = true;
    private bool ButtonAddUpdate = false;

    /// <summary>
    /// Sprite names for dropped units, indexed by the drop's m_rarity minus one, so unit drops need
    /// m_rarity in 1..6.
    /// </summary>
    private string[] m_unitIconNames = {
        "Gatya_f4_seidou",										// Ｓ
        "Gatya_f4_seidou",										// 聖堂標準
        "Gatya_f3_gin",											// Ａ
        "Gatya_f2_kin",											// Ｂ
        "Gatya_f1_niji",										// Ｃ
        "Gatya_f1_niji",										// ドロップ並み
    };

    /// <summary>
    /// The three item tables are indexed the same way, by m_rarity minus one, so item drops need
    /// m_rarity in 1..4; icon, plate and frame for one rarity sit at the same index.
    /// </summary>
    private string[] m_itemIconNames = {
        "ItemBox1",												// ノーマル
        "ItemBox2",												// レア
        "ItemBox3",												// ハイパーレア
        "ItemBox4",												// スーパーレア
    };

    private string[] m_itemIconPlateNames = {
        "ItemFlame6",											// ノーマル
        "ItemFlame8",											// レア
        "ItemFlame2",											// ハイパーレア
        "ItemFlame4",											// スーパーレア
    };

    private string[] m_itemIconFrameNames = {
        "ItemFlame3",											// ノーマル
        "ItemFlame7",											// レア
        "ItemFlame1",											// ハイパーレア
        "ItemFlame5",											// スーパーレア
    };

    /// <summary>
    /// Child names of the three mission rows, indexed by the idx given to SetMissionInfo (0..2);
    /// MissionOrderTextGoName is matched to this array entry for entry.
    /// </summary>
    private string[] MissionOrderTopGoName = {
        "Order1",
        "Order2",
        "Order3"
    };

    private string[] MissionOrderTextGoName = {
        "OrderText1",
        "OrderText2",
        "OrderText3",
    };

    // 画面種別
    private enum MenuPhase
    {
        /// <summary>
        /// None is both the starting value and the end signal: the coroutine moves None to Enter on
        /// its first pass and stops once a later phase sets None again.
        /// </summary>
        None,
		Enter,
        InMenu,
        QuestionRetireSure,	// 本当にやめますか？
		TipsMessage,
        Exit,
    }

    /// <summary>
    /// Layer index of "Screen3"; the backdrop and each dropped-item frame are moved onto it
    /// recursively.
    /// </summary>
    private int WindowCameraLayer;

    // メニュー画面表示内容
    private bool m_bExit;
    /// <summary>
    /// m_bExit and m_menuPhase are written by the button handlers and read by the coroutine, so a
    /// press takes effect on the coroutine's next iteration.
    /// </summary>
    private MenuPhase m_menuPhase;

    private void Awake()
    {
        WindowCameraLayer = LayerMask.NameToLayer("Screen3");

    }

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Sets ButtonAddUpdate while the menu runs and clears it just before forwarding the reply, so
    /// it is already false when finish sees the result. finish receives 1 after the retire and tips
    /// dialogs, otherwise 0.
    /// </summary>
    public void StartPhase(MenuStageInfo stageInfo, HandlerINT finish)
    {
        ButtonAddUpdate = true;
        StartCoroutine(StageMenuCoroutine(stageInfo, (int a) => {
            ButtonAddUpdate = false;
            finish(a);
        }));
    }

    /// <summary>
    /// Each loop pass handles the current phase and then yields one frame, except that a phase left
    /// as None breaks out; the Enter, retire and tips phases also yield internally while they wait
    /// on callbacks.
    /// </summary>
    private System.Collections.IEnumerator StageMenuCoroutine(MenuStageInfo stageInfo, HandlerINT finish)
    {
        int reply = 0;

        GameObject window = null;
        GameObject fadeScreen = null;
        FadeController fade = null;
        GameObject dialog = null;
        float MinAlpha = 0f;
        // The fades run over Step frames between these two alphas.
        float MaxAlpha = 0.75f;
        int Step = 8;

        while (true)
        {
            // 各種ボタンで内容遷移
            switch (m_menuPhase)
            {
                case MenuPhase.None:
                    m_menuPhase = MenuPhase.Enter;
                    break;

                case MenuPhase.Enter:
                {
                    Vector3 baseWindowPos = new Vector3(0, 0, WindowBaseZ);
                    // The created fade screen is kept in fadeScreen, because window is reused
                    // below for the menu board.
                    window = AbstractManager<ScreenFactory>.GetInstance().CreateFadeScreen();
                    AbstractManager<StageBoardFactory>.GetInstance().SetLayerRecursively(window, WindowCameraLayer);
                    window.transform.position = baseWindowPos;
                    window.transform.SetParent(gameObject.transform, true);
                    window.name = "BattleMenuFadeScreen(Clone)";
                    fadeScreen = window;
                    fade = fadeScreen.GetComponent<FadeController>();

                    GameObject tap = fadeScreen.transform.Find("FadeBG").gameObject;
                    tap.transform.localPosition = new Vector3(0, 0, 0);
                    // Gives the backdrop a collider so it can be hit by touch raycasts.
                    BoxCollider coll = tap.AddComponent<BoxCollider>();

                    // コールバック
                    window = null;
                    // window is cleared and then set by this callback, so the loop below polls it
                    // until the board exists; if the callback never fires, this phase keeps
                    // waiting.
                    SetupMenuWindow(stageInfo, (GameObject obj) =>
                    {
                        window = obj;
                    });
                    while (window == null)
                    {
                        yield return 0;
                    }

                    // Wraps the board in a new root named "_" plus its name, places the root at z
                    // 5 and parents it here keeping that world position; later lookups therefore
                    // go through dialog.transform.GetChild(0).
                    GameObject root = new GameObject();
                    root.name = "_" + window.name;
                    window.transform.SetParent(root.transform);
                    window = root;
                    window.transform.position = new Vector3(0, 0, 5);
                    window.transform.SetParent(gameObject.transform, true);

                    dialog = window;
                    // The board stays hidden while the backdrop darkens.
                    dialog.SetActive(false);

                    for (int a = 0; a < Step; a++)
                    {
                        // Alpha climbs linearly: with Step 8 and MaxAlpha 0.75, a = 0 gives 0 and
                        // a = 7 gives 0.65625, so the last frame stops one step short of MaxAlpha.
                        float Alpha = (MaxAlpha - MinAlpha) * a / Step + MinAlpha;
                        Color col = new Color(0, 0, 0, Alpha);
                        tk2dSprite sr = fade.FadeBGObject.GetComponent<tk2dSprite>();
                        sr.color = col;
                        yield return 0;
                    }
                    dialog.SetActive(true);

                    // Both buttons test touches against the UI camera found under this object's
                    // StageUIScreenHexLeft(Clone) child.
                    GameObject uiRoot = gameObject.transform.Find("StageUIScreenHexLeft(Clone)/ViewCamera3").gameObject;
                    Camera uiCamera = uiRoot.GetComponent<Camera>();

                    GameObject screenRoot = dialog.transform.GetChild(0).Find("ScreenRoot").gameObject;
                    tk2dButton Button = screenRoot.transform.Find("BackButton").GetComponent<tk2dButton>();
                    // Back only raises m_bExit; retire switches m_menuPhase directly.
                    Button.ButtonDownEvent += IngameMenuBackButtonEvent;
                    Button.viewCamera = uiCamera;
                    //------------------------------
                    Button = screenRoot.transform.Find("RetireButton").GetComponent<tk2dButton>();
                    Button.ButtonDownEvent += IngameMenuRetireButtonEvent;
                    Button.viewCamera = uiCamera;

                    // Reset here so an exit flag left from an earlier run does not close the new
                    // menu at once.
                    m_bExit = false;
                    m_menuPhase = MenuPhase.InMenu;
                    break;
                }

                // Polls the back-button flag each frame; Exit begins on the pass after the press.
                case MenuPhase.InMenu:
                    if (m_bExit)
                    {
                        m_menuPhase = MenuPhase.Exit;
                    }
                    break;

                // Entered only from the retire button handler. The menu stays on screen while the
                // retire dialog waits; a result of 1 moves on to the tips dialog, any other value
                // returns to InMenu.
                case MenuPhase.QuestionRetireSure:
                {
                    int Result = -1;
                    bool loop = true;
                    StageGameOverController gameOver = GetComponent<StageGameOverController>();
                    gameOver.StartRetireDialog((int r) =>
                    {
                        loop = false;
                        Result = r;
                    });
                    while (loop)
                    {
                        yield return 0;
                    }

                    if (Result == 1)
                    {
                        m_menuPhase = MenuPhase.TipsMessage;
                    }
                    else
                    {
                        m_menuPhase = MenuPhase.InMenu;
                    }
                    break;
                }

                // Shows the tips dialog and ignores its result; reply becomes 1, and setting None
                // ends the loop without passing through Exit.
                case MenuPhase.TipsMessage:
                {
                    int Result = -1;
                    bool loop = true;
                    StageGameOverController gameOver = GetComponent<StageGameOverController>();
                    gameOver.StartTipsDialog((int r) =>
                    {
                        loop = false;
                        Result = r;
                    });
                    while (loop)
                    {
                        yield return 0;
                    }

                    reply = 1;
                    m_menuPhase = MenuPhase.None;
                    break;
                }

                case MenuPhase.Exit:
                {
                    // Removes the board first, then fades the backdrop out over Step frames.
                    GameObject.Destroy(dialog);

                    dialog = null;
                    for (int a = 0; a < Step; a++)
                    {
                        // Mirror of the fade-in: with Step 8, a = 0 gives 0.75 and a = 7 gives
                        // 0.09375.
                        float Alpha = (MinAlpha - MaxAlpha) * a / Step + MaxAlpha;
                        Color col = new Color(0, 0, 0, Alpha);
                        tk2dSprite sr = fade.FadeBGObject.GetComponent<tk2dSprite>();
                        sr.color = col;
                        yield return 0;
                    }
                    // The fade screen is destroyed only once the current touch is no longer held.
                    while (AbstractManager<InputManager>.GetInstance().TouchInfo.Hold)
                    {
                        yield return 0;
                    }
                    Destroy(fadeScreen);
                    m_menuPhase = MenuPhase.None;
                    break;
                }
            }

            if (m_menuPhase == MenuPhase.None)
            {
                break;
            }

            yield return 0;
        }

		Finalize();

        // コールバック呼び出し
        finish(reply);
    }

    public void Finalize()
    {
    }

    /// <summary>
    /// Builds the menu board asynchronously; finish receives the filled board, and
    /// StageMenuCoroutine waits for it.
    /// </summary>
    public void SetupMenuWindow(MenuStageInfo stageInfo, HandlerObject finish)
    {
        StartCoroutine(_SetupMenuWindowCoroutine(stageInfo, finish));
    }

    /// <summary>
    /// Creates the BattleMenu board, polls until the factory callback delivers it, fills each
    /// section from stageInfo and the manager singletons, and hands the board to finish as the last
    /// step.
    /// </summary>
    private System.Collections.IEnumerator _SetupMenuWindowCoroutine(MenuStageInfo stageInfo, HandlerObject finish)
    {
		GameObject Menu = null;
		AbstractManager<StageBoardFactory>.GetInstance().CreateBoard(StageBoardFactory.BoardId.BattleMenu, 
		(GameObject obj) =>
		{
			Menu = obj;
		},-1,-1,null,null);
		while(Menu == null)
		{ 
			yield return 0;
		}

		GameObject ScreenRoot = Menu.transform.FindChild("ScreenRoot").gameObject;

        GameObject part;
        GameObject go;

        // タイトル
        part = ScreenRoot.transform.FindChild("StageTitle").gameObject;
        {
            // Title shape: areaText, a line break, then stageText between wave dashes.
            string title = stageInfo.areaText + "\n～" + stageInfo.stageText + "～";
            go = part.transform.FindChild("QuestNameText01").gameObject;
            // Renaming the found child means a later FindChild("QuestNameText01") on part no
            // longer matches it and reaches another child of that name.
            go.name = go.name + "_";
            // Each text here is written to the text mesh and to the one on its first child.
            tk2dTextMesh textMesh = go.GetComponent<tk2dTextMesh>();
            textMesh.text = title;
            textMesh = go.transform.GetChild(0).GetComponent<tk2dTextMesh>();
            textMesh.text = title;
        }

        {
            string count = stageInfo.currentWav.ToString() + "/" + stageInfo.totalWav.ToString();
            // This lookup reaches the QuestNameText01 child that the rename above left matchable,
            // and it receives the wave counter.
            go = part.transform.FindChild("QuestNameText01").gameObject;
            tk2dTextMesh textMesh = go.GetComponent<tk2dTextMesh>();
            textMesh.text = count;
            textMesh = go.transform.GetChild(0).GetComponent<tk2dTextMesh>();
            textMesh.text = count;
        }
        {
            int nBtlPoint = AbstractManager<StagePlayerManager>.GetInstance().GetRankingPoint();
            string sPoint = nBtlPoint.ToString();
        }

		// コイン
        part = ScreenRoot.transform.FindChild("MoneyPlate2").gameObject;
        {
            int nCoin = AbstractManager<StagePlayerManager>.GetInstance().GetCoin();
            string sCoin = nCoin.ToString();
            go = part.transform.FindChild("MoneyText01").gameObject;
            // As with the title, the rename makes the second lookup return a different MoneyText01
            // child, which receives the coin count.
            go.name = go.name + "_";
            go = part.transform.FindChild("MoneyText01").gameObject;
			tk2dTextMesh textMesh = go.GetComponent<tk2dTextMesh>();
            textMesh.text = sCoin;
            textMesh = go.transform.GetChild(0).GetComponent<tk2dTextMesh>();
            textMesh.text = sCoin;
		}
		
		// ドロップキャラ
		int unitNo = 0;
        part = ScreenRoot.transform.FindChild("GetUnit").gameObject;
        GameObject unitBase = part.transform.FindChild("Base").gameObject;

		// ドロップアイテム
		int itemNo = 0;
        part = ScreenRoot.transform.FindChild("GetItem").gameObject;
        GameObject itemBase = part.transform.FindChild("Base").FindChild("ItemBase").gameObject;
        GameObject itemRoot = part.transform.FindChild("Base").FindChild("ItemRoot").gameObject;
        // The icon template is taken from ItemAnchor1 before the loop below renames the anchors to
        // the two-digit form.
        GameObject iconTemplateGo = itemBase.transform.FindChild("ItemAnchor1").FindChild("ItemIcon").gameObject;

		// ドロップアイテム：初期化
		{
			// Needs at least ten children under itemBase; the first ten have their frame, base and
			// icon hidden and are renamed ItemAnchor01 to ItemAnchor10, the name form that the
			// item drop lookup uses.
			for(int i = 0; i < 10; i++)
			{
				part = itemBase.transform.GetChild(i).gameObject;
				go = part.transform.FindChild("ItemFrame").gameObject;
				go.SetActive(false);
				go = part.transform.FindChild("ItemBase").gameObject;
				go.SetActive(false);
				go = part.transform.FindChild("ItemIcon").gameObject;
				go.SetActive(false);
				part.name = "ItemAnchor" + (i+1).ToString("00");
			}
		}

        // キャラ　Iconの作成
        {
            // Puts one copy of the icon template under each of Anchor01 to Anchor10, so a unit
            // drop can take GetChild(0) of its anchor; unit drops are numbered 1..10 to match.
            for (int i = 0; i < 10; i++)
            {
                go = (GameObject)Instantiate(iconTemplateGo);
				part = unitBase.transform.FindChild("Anchor" + (i + 1).ToString("00")).gameObject;
				go.transform.SetParent(part.transform, false);
            }
        }

        // アイテムフレーム
        GameObject itemFrame = Resources.Load("Item/Frame/ItemFrame") as GameObject;

		// エネミードロップ
		for (int edc = 0; edc < AbstractManager<StagePlayerManager>.GetInstance().GetEnemyDropCount(StagePlayerManager.EEnemyDropKind.All); edc++)
		{
			// 個々の要素
			StagePlayerManager.EnemyDrop ed = AbstractManager<StagePlayerManager>.GetInstance().GetEnemyDropByIdx(edc);

			int no;
			int rarity;
			tk2dSprite spr;
			string sprName;

			// Drops are walked in index order, and unit and item drops keep separate counters, so
			// the n-th unit drop goes to Anchor0n and the n-th item drop to ItemAnchor0n. Other
			// kinds are skipped.
			switch (ed.m_kind)
			{
				// キャラ
				case StagePlayerManager.EEnemyDropKind.Unit:
				{
					unitNo++;
					no = unitNo;
					// Example: m_rarity 3 gives rarity 2, which selects "Gatya_f3_gin".
					rarity = ed.m_rarity - 1;	// 聖堂レアリティをキャラレアリティに合わせる

					part = unitBase.transform.FindChild("Anchor" + no.ToString("00")).gameObject;
					go = part.transform.GetChild(0).gameObject;
					System.Diagnostics.Debug.Assert(go != null, "Enemy Unit Drop Icon 不正" + ed.ToString());
					spr = go.GetComponent<tk2dSprite>();
					sprName = m_unitIconNames[rarity];
					spr.SetSprite(spr.Collection.GetSpriteIdByName(sprName));
					go.SetActive(true);

					// Any unit drop hides the GetItemMessText under the unit base.
					go = unitBase.transform.FindChild("GetItemMessText").gameObject;
					go.SetActive(false);
					break;
				}

				// アイテム
				case StagePlayerManager.EEnemyDropKind.Item:
				{
					itemNo++;
					no = itemNo;
					rarity = ed.m_rarity - 1;   // 聖堂レアリティをアイテムレアリティに合わせる

					part = itemBase.transform.FindChild("ItemAnchor" + no.ToString("00")).gameObject;

					// Each item drop gets its own instance of the ItemFrame prefab, and part then
					// refers to that instance.
					go = Instantiate(itemFrame) as GameObject;
					go.transform.SetParent(part.transform, false);
					part = go;
			
					go = part.transform.FindChild("UnitRareStar").gameObject;
					// All six stars are hidden and then only star number m_rarity is shown, e.g.
					// m_rarity 2 shows UnitRareStar2.
					for (int idx2 = 0; idx2 < 6; idx2++ )
					{
						go.transform.FindChild("UnitRareStar" + (idx2+1).ToString("0")).gameObject.SetActive(false);
					}
					go = go.transform.FindChild("UnitRareStar" + (rarity+1).ToString("0")).gameObject;
					go.SetActive(true);

					// Icon, plate and frame sprites are chosen from the three item tables by the
					// same rarity index.
					go = Instantiate(iconTemplateGo) as GameObject;
					go.transform.SetParent(part.transform.FindChild("ItemAnchor").FindChild("ThumbnailAnchor"), false);
					System.Diagnostics.Debug.Assert(go != null, "Enemy Item Drop Icon 不正" + ed.ToString());
					spr = go.GetComponent<tk2dSprite>();
					sprName = m_itemIconNames[rarity];
					spr.SetSprite(spr.Collection.GetSpriteIdByName(sprName));
					go.SetActive(true);

					go = part.transform.FindChild("ItemAnchor").FindChild("ItemBase").gameObject;
					System.Diagnostics.Debug.Assert(go != null, "Enemy Item Drop Icon 不正");
					tk2dSlicedSprite sspr = go.GetComponent<tk2dSlicedSprite>();
					sprName = m_itemIconPlateNames[rarity];
					sspr.SetSprite(sspr.Collection.GetSpriteIdByName(sprName));

					go = part.transform.FindChild("ItemAnchor").FindChild("ItemFrame").gameObject;
					System.Diagnostics.Debug.Assert(go != null, "Enemy Item Drop Icon 不正");
					sspr = go.GetComponent<tk2dSlicedSprite>();
					sprName = m_itemIconFrameNames[rarity];
					sspr.SetSprite(sspr.Collection.GetSpriteIdByName(sprName));

					// Moves the new frame instance and its children onto WindowCameraLayer.
					AbstractManager<StageBoardFactory>.GetInstance().SetLayerRecursively(part, WindowCameraLayer);

					go = itemBase.transform.FindChild("GetItemMessText").gameObject;
					go.SetActive(false);

					break;
				}
			}
		}

        // ミッション取得
        StageInfo nowStage = AbstractManager<QuestManager>.GetInstance().GetNowSelectStageInfo();
        // Mission rows are filled from the currently selected stage, one SetMissionInfo call per
        // mission in row order 0, 1, 2.
        GameObject missionRoot = ScreenRoot.transform.FindChild("Mission").gameObject;
        int idx = 0;
        string missionText;
        bool bCleared;

        // ミッション1
        idx = 0;
        missionText = AbstractManager<MissionManager>.GetInstance().GetMissionName(nowStage.Mission1ID);
        bCleared = nowStage.Mission1Clear;
        SetMissionInfo(missionRoot, idx, missionText, bCleared);
         
        // ミッション2
        idx = 1;
        missionText = AbstractManager<MissionManager>.GetInstance().GetMissionName(nowStage.Mission2ID);
        bCleared = nowStage.Mission2Clear;
        SetMissionInfo(missionRoot, idx, missionText, bCleared);

        // ミッション3
        idx = 2;
        missionText = AbstractManager<MissionManager>.GetInstance().GetMissionName(nowStage.Mission3ID);
        bCleared = nowStage.Mission3Clear;
        SetMissionInfo(missionRoot, idx, missionText, bCleared);

        // Handing over the board releases the wait loop in StageMenuCoroutine.
        finish(Menu);
    }

    /// <summary>
    /// Writes the mission text into row idx and shows that row's Achievement child only when
    /// bCleared is true.
    /// </summary>
    private void SetMissionInfo(GameObject missionRoot, int idx, string txt, bool bCleared)
    {
        GameObject go1;
        GameObject go2;

        go1 = missionRoot.transform.FindChild(MissionOrderTopGoName[idx]).gameObject;
        go2 = go1.transform.FindChild(MissionOrderTextGoName[idx]).gameObject;

        tk2dTextMesh textMesh = go2.GetComponent<tk2dTextMesh>();

		textMesh.text = txt;
		go2 = go1.transform.FindChild("Achievement").gameObject;
		if (bCleared)
        {
			go2.SetActive(true);
		}
		else
        {
			go2.SetActive(false);
		}
    }

    /// <summary>
    /// Runs on button down; the coroutine closes the menu on its next InMenu pass.
    /// </summary>
    private void IngameMenuBackButtonEvent(tk2dButton button)
    {
        AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);
       m_bExit = true;
    }

    /// <summary>
    /// Switches the phase from outside the coroutine; the next loop pass runs the retire dialog.
    /// </summary>
    private void IngameMenuRetireButtonEvent(tk2dButton button)
    {
        AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);
       m_menuPhase = MenuPhase.QuestionRetireSure;
    }

    /// <summary>
    /// Opens an OK-only simple window with a fixed message, waits for its callback, closes the
    /// window and forwards the callback's value to Finish.
    /// </summary>
    public void StartMenuDialog(HandlerINT Finish)
    {
        StartCoroutine(_MenuDialogCoroutine(Finish));
    }

    private System.Collections.IEnumerator _MenuDialogCoroutine(HandlerINT Finish)
    {
        string msg = "あきらめますか？";
        int result = -1;
        bool loop = true;
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(1, msg, SimpleWindowManager.ButtonType.OK_Only, (int x) =>
         {
             loop = false;
             result = x;
         });
        while (loop)
        {
            yield return 0;
        }
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
        Finish(result);
    }


}
