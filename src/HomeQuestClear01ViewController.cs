/*
 * Drives the quest-clear result screen: each added view model gets its stage name, money, mission
 * rows and helper card filled in, and the screen then reacts to experience, friend-request and
 * animation events. ViewUpdate starts a coroutine that walks the view models in order and waits on
 * each asynchronous step (item thumbnails, helper icon) before starting the next. Every wait uses
 * a flag that a callback clears. Events are hooked in InitializeEvent and detached in Destroy. The
 * admission and first-clear animations report back through FinishAdmission and FinishAnimation,
 * which set the flags that AnimationWait polls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//-------------------------------------------------------
// ステージクリアモデルコントローラ
//-------------------------------------------------------
public class HomeQuestClear01ViewController : HomeViewControllerBase {

	private Coroutine CreateCoroutineData;
    /// <summary>
    /// Filled by AddModel, one entry per added model, and walked in order by every update and event
    /// handler below.
    /// </summary>
    private List<HomeQuestClear01ViewModel> ViewModels = new List<HomeQuestClear01ViewModel>();
    /// <summary>
    /// Holds each view model's EXP block in the same order as ViewModels, so experience updates
    /// reach every block without going through the view models.
    /// </summary>
    private List<HomeResultNextEXPModel> ResultNextExpModelList = new List<HomeResultNextEXPModel>();

    /// <summary>
    /// Set once the admission animation of any added model reports finished, and never reset, so
    /// later type-0 AnimationEvent calls return at once.
    /// </summary>
    private bool admissionAnimEnd = false;
    /// <summary>
    /// Shared across view models: AnimationWait clears it before each first-clear effect, so the
    /// effects play one after another.
    /// </summary>
    private bool firstClearAnimEnd = false;

    // コンストラクタ
    public HomeQuestClear01ViewController( PlayerInfoManager.UIStatusParameter type,
		MonoBehaviour CoroutineObj ) : base ( type, CoroutineObj ) {
	}
	
	// 追加
	public override void AddModel( HomeInnerUIStatusValueModel m ) {
		base.AddModel( m );

		// The added object must carry both this view model and a SoundTriggerPack; GetComponent
		// returns null when either is missing, and the accesses below would then throw.
		HomeQuestClear01ViewModel VM = m.ValueObject.GetComponent<HomeQuestClear01ViewModel>();

		SoundTriggerPack pack = m.ValueObject.GetComponent<SoundTriggerPack>();

		for (int i = 0; i < pack.Triggers.Length; i++ )
		{
			// Routes every sound trigger on the object to the base PlaySound.
			pack.Triggers[i].PlaySoundDirectEvent += PlaySound;
		}

        VM.AdmissionAnimation.AnimationFinish += FinishAdmission;

        ViewModels.Add( VM );
        ResultNextExpModelList.Add( VM.EXPModel );
	}

	// 破棄
	public override void Destroy() {
		// Assigning null removes every handler on these events, not only this controller's, before
		// the base teardown runs.
		ViewEvents.ResultNextExpEffectEvent = null;
        ViewEvents.ResultFriendApplicationActive = null;
        ViewEvents.Clear01PlayAnimeEvent = null;
		base.Destroy();
	}
	
	// 通知のイベント登録
	public override void InitializeEvent( HomeViewCommandEvent e ) {
		base.InitializeEvent( e );
		// Uses +=, so calling InitializeEvent twice without Destroy would run each handler twice.
		ViewEvents.ResultNextExpEffectEvent += SetResultNextExpUpdate;
        ViewEvents.ResultFriendApplicationActive += SetFriendApplicationActive;
        ViewEvents.Clear01PlayAnimeEvent += AnimationEvent;
    }

	// 画面更新通知
	public override void ViewUpdate( bool GraphicReflesh, Handler Finish ) {
		// The base is given no finish handler; Finish is called only when the coroutine below has
		// finished every view model.
		base.ViewUpdate( GraphicReflesh, null );

		CoroutineObject.StartCoroutine(ViewUpdateCoroutine( GraphicReflesh, Finish ));
    }

	private IEnumerator ViewUpdateCoroutine( bool GraphicReflesh, Handler Finish ) {
		// Shared by every lambda below: each step sets it true before starting the call, and the
		// matching callback sets it false. When the callback runs synchronously (GraphicReflesh
		// false), the flag is already false when the wait loop is reached, so no frame is spent.
		bool Loop = false;
		
		// One stage record feeds all view models; the money value is read from QuestManager again
		// for each label.
		StageInfo clearstage = AbstractManager<QuestManager>.GetInstance().GetNowSelectStageInfo();

        // ステージ名設定
        for (int i = 0; i < ViewModels.Count; i++)
        {
            for( int j = 0 ; j < ViewModels[i].QuestName.Length ; j++ ) {
								ViewModels[i].QuestName[j].text = clearstage.StageName;
						}
            for (int j = 0; j < ViewModels[i].Money.Length; j++)
            {
                ViewModels[i].Money[j].text = AbstractManager<QuestManager>.GetInstance().GetResultMoney().ToString();
            }

            Loop = false;

            HomeMissionInfoModel[] models = new HomeMissionInfoModel[]
            {
                ViewModels[i].Mission1,
                ViewModels[i].Mission2,
                ViewModels[i].Mission3,
            };

            // A stage without Master data has no mission rows: all three are hidden and the code
            // goes straight on to the helper block.
            if (clearstage.Master != null)
            {
                Loop = true;
                SetMissionState(ViewModels[i].Mission1,
                    AbstractManager<MissionManager>.GetInstance().GetMissionName(clearstage.Mission1ID),
                    clearstage.Mission1Clear,
                    clearstage.Mission1ItemTypeID,
                    clearstage.Mission1ItemID,
                    clearstage.Mission1Value,
                    GraphicReflesh,
                    () =>
                    {
                        Loop = false;
                    });
                // The already-clear marker is shown only when the mission is cleared and was not a
                // first clear. For example, Mission1Clear true and Mission1FirstClear false shows
                // it, while both true hides it. It is set before the thumbnail wait finishes.
                ViewModels[i].MissionAlreadyClears[0].SetActive(!clearstage.Mission1FirstClear && clearstage.Mission1Clear);
                while (Loop)
                {
                    yield return 0;
                }

                Loop = true;
                SetMissionState(ViewModels[i].Mission2,
                    AbstractManager<MissionManager>.GetInstance().GetMissionName(clearstage.Mission2ID),
                    clearstage.Mission2Clear,
                    clearstage.Mission2ItemTypeID,
                    clearstage.Mission2ItemID,
                    clearstage.Mission2Value,
                    GraphicReflesh,
                    () =>
                    {
                        Loop = false;
                    });
                ViewModels[i].MissionAlreadyClears[1].SetActive(!clearstage.Mission2FirstClear && clearstage.Mission2Clear);
                while (Loop)
                {
                    yield return 0;
                }

                Loop = true;
                SetMissionState(ViewModels[i].Mission3,
                    AbstractManager<MissionManager>.GetInstance().GetMissionName(clearstage.Mission3ID),
                    clearstage.Mission3Clear,
                    clearstage.Mission3ItemTypeID,
                    clearstage.Mission3ItemID,
                    clearstage.Mission3Value,
                    GraphicReflesh,
                    () =>
                    {
                        Loop = false;
                    });
                ViewModels[i].MissionAlreadyClears[2].SetActive(!clearstage.Mission3FirstClear && clearstage.Mission3Clear);
                while (Loop)
                {
                    yield return 0;
                }
            }
            else
            {
                ViewModels[i].Mission1.Root.SetActive(false);
                ViewModels[i].Mission2.Root.SetActive(false);
                ViewModels[i].Mission3.Root.SetActive(false);
            }

            // The helper block is filled for every view model, whether or not mission rows exist.
            Loop = true;
            SetFriendInfomation(ViewModels[i].FriendApplicationModel,
                GraphicReflesh,
                () =>
                {
                    Loop = false;
                }
            );
            while (Loop)
            {
                yield return 0;
            }
        }

        // Reached only after every view model has finished all its waits.
        Finish();    
    }

    //ミッションの状態をセットする
    private void SetMissionState( HomeMissionInfoModel model, string name, bool flg, int itemtype, int itemid, int count , bool GraphicReflesh, Handler Finish)
    {
        // The mission name is always written. The item thumbnail and count are only built when
        // graphics are being refreshed; otherwise Finish runs at once.
        model.Text.text = name;

        if (GraphicReflesh)
        {
            CoroutineObject.StartCoroutine(ItemCreate(model, itemtype, itemid, count, Finish));
        }
        else
        {
            Finish();
        }
    }

    private void MissionStateOff( HomeMissionInfoModel model )
    {
        if( model.Root != null ) {
			model.Root.SetActive(false);
		}
    }

    /// <summary>
    /// Writes the count to every count label, then asks ItemDefineManager for a thumbnail under
    /// ClearItemObj and yields once per frame until its callback fires. Finish is never called if
    /// that callback never comes.
    /// </summary>
    IEnumerator ItemCreate( HomeMissionInfoModel model, int itemtype, int itemid, int Count, Handler Finish)
    {
        bool loop = true;

        // 所持数設定
        for( int i = 0 ; i < model.ItemCount.Length ; i++ ) {
			model.ItemCount[i].text = Count.ToString();
		}

		AbstractManager<ItemDefineManager>.GetInstance().CreateItemThumbnail( itemtype, itemid, model.ClearItemObj, ( GameObject obj ) => { loop = false; } );

        while(loop)
        {
            yield return 0;
        }

        Finish();
    }

	// リザルトの獲得経験値などの情報を更新
	private void SetResultNextExpUpdate( int GetEXP, int NEXTEXP, float GaugeParcent, int NowRank ) {
		for (int i = 0; i < ResultNextExpModelList.Count; i++)
		{
			for( int j = 0 ; j < ResultNextExpModelList[i].NowRank.Length ; j++ ) {
				ResultNextExpModelList[i].NowRank[j].text = NowRank.ToString();
			}
			for( int j = 0 ; j < ResultNextExpModelList[i].GetEXPText.Length ; j++ ) {
				ResultNextExpModelList[i].GetEXPText[j].text = GetEXP.ToString();
			}
			for( int j = 0 ; j < ResultNextExpModelList[i].NextEXPText.Length ; j++ ) {
				ResultNextExpModelList[i].NextEXPText[j].text = NEXTEXP.ToString();
			}
			
			// Maps the 0–1 fill ratio onto the model's scale range: MinSize 0.1, MaxSize 1.1 and
			// GaugeParcent 0.5 give (1.0 × 0.5) + 0.1 = 0.6. The value is not clamped, so a ratio
			// outside 0–1 scales past the ends of the range.
			float Size = ResultNextExpModelList[i].MaxSize - ResultNextExpModelList[i].MinSize;
			Size *= GaugeParcent;
			Size += ResultNextExpModelList[i].MinSize;
			
			// Only the x scale changes; y and z keep their current values.
			Vector3 TargetScale = ResultNextExpModelList[i].EXPGauge.transform.localScale;
			
			TargetScale.x = Size;

			ResultNextExpModelList[i].EXPGauge.transform.localScale = TargetScale;
		}
	}

	// ステージの フレンド申請の表示状態変更
	private void SetFriendApplicationActive( int Active, int FriendApply ) {
		bool IsActive = false;
		// Any value other than 1, including 0 or 2, hides the plate and point roots.
		if( Active == 1 ) {
			IsActive = true;
		}

		for (int i = 0; i < ViewModels.Count; i++)
		{
	        ViewModels[i].FriendApplicationModel.PlateRoot.SetActive( IsActive );
	        ViewModels[i].FriendApplicationModel.PointRoot.SetActive( IsActive );
	        SetFriendApply(  ViewModels[i].FriendApplicationModel.ButtonRoot, FriendApply );
		}
    }

    public void SetFriendApply( HomeInnerFriendCheckModel model, int FriendApplyType ) {
		for (int i = 0; i < model.FriendApplyFinishedObjects.Length; i++)
		{
			// Type 2 shows only the finished objects, type 1 shows only the apply objects, and any
			// other value hides both sets.
			model.FriendApplyFinishedObjects[i].SetActive( ( FriendApplyType == 2 ) );
		}
        for ( int i = 0 ; i < model.FriendApplyObjects.Length ; i++ ) {
			model.FriendApplyObjects[i].SetActive( ( FriendApplyType == 1 ) );
		}
    }

    //フレンドヘルパの情報を取得
    private void SetFriendInfomation(HomeQuestClear01FriendApplication Application, bool GraphicReflesh, Handler Finish)
    {
        FriendHelperStatusModel friend = AbstractManager<FriendHelperManager>.GetInstance().GetSelectHelperInfo();
        string FriendName = friend.Name;
        int FriendRank = friend.UserRank;
        // Exactly one of the friend and non-friend type objects ends up active, based on this
        // flag.
        bool FriendFlg = friend.GetInfo().FriendFlg;
        int FriendGetPoint = AbstractManager<QuestManager>.GetInstance().GetResultFriendPoint();
        // The icon is built from the helper's main monster status in PlayerInfoManager, not from
        // the FriendHelperManager record that supplied the name and rank.
        BoxMonsterStatusInfo FriendHelperInfo = AbstractManager<PlayerInfoManager>.GetInstance().GetHelperStatus().Main;

		for (int i = 0; i < Application.FriendRank.Length; i++)
		{
	        Application.FriendRank[i].text = FriendRank.ToString();
		}
        Application.FriendType_Friend.SetActive( FriendFlg );
        Application.FriendType_NonFriend.SetActive( !FriendFlg );
		for (int i = 0; i < Application.FriendName.Length; i++)
		{
	        Application.FriendName[i].text = FriendName;
		}
		for (int i = 0; i < Application.FriendGetPoint.Length; i++)
		{
	        Application.FriendGetPoint[i].text = FriendGetPoint.ToString();
		}
        
        // Finish is handed on and called by the CreateObject coroutine once the icons are built or
        // skipped.
        SetCreateObject(
            Application.FriendIconAnchor, Application.UnitIconAnchor, FriendHelperInfo, GraphicReflesh, Finish);
    }

    // ボックス内のモンスターとユニットオブジェクトを作成
    public void SetCreateObject(GameObject Anchors, GameObject UnitAnchor, BoxMonsterStatusInfo Info, bool GraphicReflesh, Handler Finish)
    {
        CoroutineObject.StartCoroutine(CreateObject(Info, Anchors, UnitAnchor, GraphicReflesh, Finish));
    }
    private IEnumerator CreateObject(BoxMonsterStatusInfo status, GameObject Anchor, GameObject UnitAnchor, bool GraphicReflesh, Handler Finish )
    {
        GameObject Object = null;
        GameObject attackParts = null;
        GameObject homeParts = null;
        bool Loop1 = true;
        bool loop2 = false;
        bool loop3 = false;

        // When the monster status is missing or graphics are not being refreshed, nothing is built
        // and Finish is called straight away.
        if (status.MonsterStatus != null && GraphicReflesh)
        {
            int ID = status.MonsterStatus.baseStatus.GraphicID;
            int attribute = status.MonsterStatus.baseStatus.Attribute;


            // The thumbnail is awaited first; the player frame and parts model are then requested
            // together and awaited as a pair.
            AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(ID, null,
                (GameObject a) => { Object = a; Loop1 = false; });

            while (Loop1)
            {
                yield return 0;
            }

            //バトルカードとほぼ同じ状態を作る
            loop2 = true;
            // Both the success and the second callback clear loop2, so the wait ends even when no
            // frame object is delivered.
            AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,
                (GameObject mon) => { attackParts = mon;loop2 = false; }, () => { loop2 = false; });

            loop3 = true;
            AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts, (GameObject ob) => { homeParts = ob; loop3 = false; });

            while(loop2 || loop3)
            {
                yield return 0;
            }

            // Without a thumbnail nothing is attached, and the frame and parts objects are left
            // where they are.
            if (Object != null)
            {
                // An empty container under the anchor takes the anchor's layer and holds the
                // monster copy and, if present, the frame copy.
                GameObject adder = new GameObject();
                adder.transform.parent = Anchor.transform;
                adder.transform.localPosition = Vector3.zero;
                adder.transform.localScale = Vector3.one;
                adder.layer = Anchor.layer;

                GameObject add = UnityEngine.Object.Instantiate(Object) as GameObject;
                add.transform.parent = adder.transform;
                add.transform.localPosition = Vector3.zero;
                add.transform.localScale = Vector3.one;
                add.layer = Anchor.layer;


                //attackがあったら作る
                if (attackParts != null)
                {
                    GameObject attackadd = UnityEngine.Object.Instantiate(attackParts) as GameObject;
                    attackadd.transform.parent = adder.transform;
                    attackadd.transform.localPosition = new Vector3(0, 0, 0);
                    attackadd.transform.localScale = Vector3.one;
                    attackadd.ChangeLayer(Anchor.layer);

                    PlayerUnitAttackFrameModel ParentModel = attackadd.GetComponent<PlayerUnitAttackFrameModel>();

                    // The frame's sprite names are picked by using the monster's attribute as an
                    // index, so the attribute must be within both name arrays.
                    ParentModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(ParentModel.UnitDecoSpriteNames[attribute]);
                    ParentModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(ParentModel.UnitFrameSpriteNames[attribute]);

                    // The monster copy is moved from the container into the frame's MonsterAnchor
                    // and re-zeroed, so it sits inside the frame.
                    add.transform.parent = ParentModel.MonsterAnchor.transform;
                    add.transform.localPosition = Vector3.zero;
                    add.transform.localScale = Vector3.one;

                    // Turning off the button and collider keeps the frame copy from reacting to
                    // touches on this screen.
                    attackadd.GetComponent<tk2dButton>().enabled = false;
                    attackadd.GetComponent<BoxCollider>().enabled = false;
                }

                if (homeParts != null)
                {
                    // Unlike the thumbnail and frame, the parts object is reparented as delivered
                    // rather than copied, so it is not destroyed below.
                    homeParts.transform.parent = UnitAnchor.transform;
                    homeParts.transform.localPosition = Vector3.zero;
                    homeParts.transform.localScale = Vector3.one;
                    homeParts.ChangeLayer(Anchor.layer);

                    HomeUnitBoxPartsModel subicon = homeParts.GetComponent<HomeUnitBoxPartsModel>();
                    if(subicon != null)
                    {
                        UnitMonsterStatusInfo friendStatus = AbstractManager<PlayerInfoManager>.GetInstance().GetHelperStatus();

                        // A new status is built from the helper's main monster values, and
                        // baseStatus.MaxLevel is read from it for the max-level check.
                        MonsterStatusInfo friendMonsterStatus = new MonsterStatusInfo(
                            friendStatus.Main.MonsterStatus.Level,
                            friendStatus.Main.MonsterStatus.HPPlus,
                            friendStatus.Main.MonsterStatus.ATKPlus,
                            friendStatus.Main.MonsterStatus.RECPlus,
                            friendStatus.Main.MonsterStatus.ActiveSkillLevel,
                            friendStatus.Main.MonsterStatus.MonsterID,
                            null
                            );

                        // Every part of the box icon is hidden, then only the level display is
                        // shown.
                        subicon.HideAllGameObjects();
                        subicon.LevelObject.SetActive(true);

                        for (int i = 0; i < subicon.LevelCount.Length; i++)
                        {
                            // Only the first label gets inline styling with a style prefix and the
                            // max level, and only when the level has reached the maximum. Every
                            // other label, and every label below the maximum, shows the plain
                            // current level.
                            if (i == 0 && friendMonsterStatus.Level >= friendMonsterStatus.baseStatus.MaxLevel)
                            {
                                subicon.LevelCount[i].inlineStyling = true;
                                subicon.LevelCount[i].text = "^m09LV." + friendMonsterStatus.baseStatus.MaxLevel; ;
                            }
                            else
                            {
                                subicon.LevelCount[i].text = "LV." + friendMonsterStatus.Level; ;
                            }
                        }
                    }
                }


                    ala.Add(adder);
                    // The thumbnail and frame were only templates for the copies made above, so
                    // they are destroyed once the copies are attached.
                    UnityEngine.Object.Destroy(Object);
                    if (attackParts != null)
                    {
                        UnityEngine.Object.Destroy(attackParts);
                    }
            }
        }

        // Called on every path, including when nothing was built.
        Finish();
    }

    // アニメーションイベント
    void AnimationEvent(int type, int idx,Handler Finish)
    {
        CoroutineObject.StartCoroutine(AnimationWait(type, idx, Finish));
    }

    IEnumerator AnimationWait(int type, int idx, Handler Finish)
    {
        // Type 0 waits for the admission animation. Any other type plays the first-clear effect at
        // slot idx on each view model in turn, and idx must be a valid index into
        // MissionFirstClears.
        if (type == 0)
        {
            while (!admissionAnimEnd)
            {
                yield return 0;
            }
        }
        else
        {
            for (int i = 0; i < ViewModels.Count; i++)
            {
                firstClearAnimEnd = false;

                // Subscribed before activation so the effect's finish cannot be missed.
                ViewModels[i].MissionFirstClears[idx].GetComponent<EffectTrigger>().AnimationFinish += FinishAnimation;

                ViewModels[i].MissionFirstClears[idx].SetActive(true);

                while (!firstClearAnimEnd)
                {
                    yield return 0;
                }

                // Assigning null removes every handler from the trigger, not only FinishAnimation,
                // so the next pass on the same slot starts without earlier subscriptions.
                ViewModels[i].MissionFirstClears[idx].GetComponent<EffectTrigger>().AnimationFinish = null;
            }
        }

        // With no view models the type-1 path waits for nothing and finishes at once.
        Finish();
    }

    void FinishAnimation()
    {
        firstClearAnimEnd = true;
    }

    void FinishAdmission()
    {
        admissionAnimEnd = true;
    }
}
