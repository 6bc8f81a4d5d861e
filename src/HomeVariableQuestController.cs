/*
 * Builds and refreshes the quest list panels for the current dungeon on top of
 * HomeVariableControllerBase. SetCreateObjects stores the per-position ID, Attribute and
 * SetVariableStageInfo arrays plus the next state ID, then runs a coroutine. On a graphic refresh
 * with no anchors yet, that coroutine creates anchors, waits for InitCreateCoroutine to build one
 * quest panel and unit frame per anchor, adds buttons and calls ActiveUpdate. The part prefab
 * depends on whether the current dungeon is Main or Event. ActiveUpdate lets the base pick the
 * visible positions, then starts thumbnail loads, arms each visible panel button with nextStateID
 * and its position index, and fills the panel from that position's stage info.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HomeVariableQuestController : HomeVariableControllerBase
{
	/// <summary>
	/// The I.
	/// </summary>
	int[] ID;
	/// <summary>
	/// The attribute.
	/// </summary>
	int[] Attribute;
	/// <summary>
	/// The info.
	/// </summary>
	SetVariableStageInfo[] Info;

	/// <summary>
	/// The next state I.
	/// </summary>
	int nextStateID;

	//コンストラクタ
	public HomeVariableQuestController(HomeVariableModel m, MonoBehaviour CoroutineObj) : base( m, CoroutineObj )
	{
		//カメラを外側に
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());

	}


	//オブジェクトの作成
	public void SetCreateObjects(int[] ID, int[] Attribute, SetVariableStageInfo[] Info, int nextStateID, bool GraphicReflesh, Handler Finish)
	{
		// Returns at once; Finish is called from the coroutine when the refresh ends.
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(ID, Attribute, Info, nextStateID, GraphicReflesh, Finish));
	}

	/// <summary>
	/// All four values are stored before the GraphicReflesh check, so a call with false only
	/// changes what the next ActiveUpdate uses; the view count here comes from ID.Length.
	/// </summary>
	IEnumerator GraphicRefleshCoroutine(int[] ID, int[] Attribute, SetVariableStageInfo[] Info, int nextStateID, bool GraphicReflesh, Handler Finish)
	{
		//描画の更新に必要な情報をメンバにコピー
		this.ID = ID;
		this.Attribute = Attribute;
		this.Info = Info;
		this.nextStateID = nextStateID;

		if (GraphicReflesh)
		{
			//対象オブジェクトの数設定
			SetViewCount(ID.Length);

			//アンカーポイント更新
			if (AnchorList == null)
			{
				//アンカーポイントが0の場合はアンカーポイントの作成
				AnchorCreate(ID.Length, model.PlacementRevers, 10);

				//オフスクリーンの初期化コルーチン
				bool loop = true;
				// The callback clears loop, which the loop below polls once per frame until every
				// view exists.
				CoroutineObject.StartCoroutine(InitCreateCoroutine(() =>
				{
					loop = false;
				}));

				while (loop)
				{
					yield return 0;
				}

				// Buttons and then ActiveUpdate run only after ViewObject is filled, because
				// ActiveUpdate reads ViewObject by anchor ID.
				AddButtons();

				//アクティブの更新はコルーチン外から
				ActiveUpdate();
			}
			else
			{
				//ボタンのタッチ判定をアンカー毎に登録(ボタンを複数作成)
				AddButtons();
			}
		}
		// Called in both branches, including when GraphicReflesh is false.
		Finish();

	}


	//オブジェクトの初期化
	protected IEnumerator InitCreateCoroutine( Handler Finish )
	{
		//オフスクリーンヌに表示するオブジェクトの作成
		ViewObject.Clear();

		GameObject CreateObj = null;

		GameObject UnitView = null;
		bool loopUnit = false;

		bool loop1 = false;

		//パーツ作成処理
		HomePartsPfefabsModel.PartsName PartsName = HomePartsPfefabsModel.PartsName.WorldQuestParts;

		// Main uses WorldQuestParts and Event uses EventQuestParts; any other dungeon type keeps
		// the WorldQuestParts default.
		switch (AbstractManager<QuestManager>.GetInstance().GetNowDugeonType())
		{
			case QuestManager.WorldType.Main:
				PartsName = HomePartsPfefabsModel.PartsName.WorldQuestParts;
				break;
			case QuestManager.WorldType.Event:
				PartsName = HomePartsPfefabsModel.PartsName.EventQuestParts;
				break;

		}
		PlayerUnitAttackFrameModel MonsterFrameModel = null;
		// ViewObject was cleared above and gets one entry per pass, so ViewObject[a] belongs to
		// AnchorList[a].
		for (int a = 0; a < AnchorList.Count ; a++)
		{
			loop1 = true;

			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(PartsName,
			ret =>
			{
				CreateObj = ret;
				loop1 = false;
			});

			//ユニットをビュー用に変更
			loopUnit = true;
			// Reset for each anchor, so a failed frame load leaves these null instead of holding
			// the previous anchor's frame.
			UnitView = null;
			MonsterFrameModel = null;
			// The failure callback also clears loopUnit, so a failed load cannot stall the wait.
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,
			 ret =>
			 {
				 UnitView = ret;
				 loopUnit = false;
			 }, () =>
			 {
				 loopUnit = false;
			 });

			// The part and frame requests are both issued before waiting, so they load together
			// and placement starts once both callbacks have run.
			while (loop1 || loopUnit)
			{
				yield return 0;
			}


			//------------------------------------------------------
			//サムネイルなどの配置

			HomeStageQuestPanelInfoModel TempPanelModel = null;
			if (CreateObj != null)
			{
				TempPanelModel = CreateObj.GetComponent<HomeStageQuestPanelInfoModel>();
				// The panel is attached directly to the anchor with zero offset and unit scale; no
				// wrapper object is made here.
				CreateObj.transform.parent = AnchorList[a].transform;
				CreateObj.transform.localPosition = Vector3.zero;
				CreateObj.transform.localScale = Vector3.one;
			}


			if (UnitView != null)
			{
				// The frame takes the anchor's layer so the camera that renders the anchor also
				// renders it.
				UnitView.ChangeLayer(AnchorList[a].layer);
				UnitView.transform.parent = TempPanelModel.MonsterAnchor.transform;
				UnitView.transform.localPosition = new Vector3(0, 0, 0);
				UnitView.transform.localScale = Vector3.one;

				// Kept so ObjectViewRefresh can set frame and decoration sprites; it stays null if
				// the frame failed to load.
				MonsterFrameModel = UnitView.GetComponent<PlayerUnitAttackFrameModel>();

				//メンバーを使えなくしておく
				UnitView.GetComponent<tk2dButton>().enabled = false;
				UnitView.GetComponent<BoxCollider>().enabled = false;

			}

			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			// If the monster frame failed to load, MonsterFrameModel is null and the thumbnail
			// stays unparented.
			if (MonsterFrameModel != null)
			{
				ThumbObject.transform.parent = MonsterFrameModel.MonsterAnchor.transform;
			}

			ViewObject.Add(new VariableObjectStatus());
			// The stored VariableObject is the unit frame, not the panel, and is null when the
			// frame failed to load.
			ViewObject[ViewObject.Count - 1].VariableObject = UnitView;

			ViewObject[ViewObject.Count - 1].StageQuestPanelInfo = TempPanelModel;
			ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;

			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;

			//-------------------------
			//状態遷移の追加
			TempPanelModel.PanelButton.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			// The button starts disabled; CreateObjectThumbnail enables it once its view is shown
			// at a visible position.
			TempPanelModel.PanelButton.enabled = false;
			HomeInnerTransitionModel TransModel = new HomeInnerTransitionModel();
			TransModel.Button = TempPanelModel.PanelButton;
			// DownStateID, DownType and the press arguments set here are overwritten by
			// CreateObjectThumbnail with nextStateID, Quest and the position index.
			TransModel.DownStateID = 0;
			TransModel.DownType = HomeFactory.HomeScreenType.none;
			TransModel.DownButtonSpecialCommandID = 13;
			TransModel.DownButtonSpecialArguments = null;
			TransModel.HoldStateID = 0;
			TransModel.HoldType = HomeFactory.HomeScreenType.none;
			TransModel.HoldButtonSpecialCommandID = -1;
			TransModel.HoldButtonSpecialArguments = null;
			ViewObject[ViewObject.Count-1].TransModel.Add(TransModel);

		}

		Finish();
	}


	//サムネイル画像の作成
	void CreateObjectThumbnail(int[] ID)
	{
		for (int a = 0; a < AnchorPositionList.Count; a++)
		{
			if (AnchorPositionList[a].GetActive)
			{
				int ActiveAnchor = AnchorPositionList[a].AnchorID;
				// Positions whose AnchorID is not below the number of built views are skipped, so
				// ViewObject is not indexed past its end.
				if (ViewObject.Count > ActiveAnchor)
				{

					VariableObjectStatus TempObj = ViewObject[ActiveAnchor];

					// An ID of -1 skips all thumbnail work but still arms the button below.
					if (ID[a] != -1)
					{
						// A load starts only when none is running and nothing was set; otherwise
						// an anchor change either moves the loaded sprite here or, while a load
						// still runs, shows the dummy thumbnail.
						if (AnchorPositionList[a].ThumbnailLoadCoroutine == null && !AnchorPositionList[a].SetObject)
						{
							//サムネイルがリストにない場合はリクエスト
							AnchorPositionList[a].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine(AnchorPositionList[a], ID[a])));
						}
						else if (AnchorPositionList[a].ThumbnailLoadCoroutine == null && AnchorPositionList[a].ChengeAnchorFlg)
						{
							//アンカーポイントの変更
							if (TempObj.ThumbObject != null)
							{
								AnchorPositionList[a].AnchorChenge(TempObj.ThumbObject.GetComponent<tk2dSprite>());
								// When this view previously served another position, that
								// position's anchor change is finished before SetThumbID moves to
								// a.
								if (TempObj.SetThumbID != a && TempObj.SetThumbID != -1)
								{
									AnchorPositionList[TempObj.SetThumbID].ChengeAnchorFinish();
								}
								TempObj.SetThumbID = a;
							}
						}
						else if (AnchorPositionList[a].ChengeAnchorFlg)
						{
							if (TempObj.ThumbObject != null)
							{
								tk2dSprite Temp = TempObj.ThumbObject.GetComponent<tk2dSprite>();
								MonsterThumbnailGraphicModel DummyThumb = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
								Temp.SetSprite(DummyThumb.Collection, DummyThumb.ThumbnailGraphicName);
							}
						}
					}
					//ボタンを押せるようにする
					ViewObject[ActiveAnchor].StageQuestPanelInfo.PanelButton.enabled = true;
					// A press then carries position a and targets nextStateID on the Quest screen;
					// these values exist only after ActiveUpdate has run for this view.
					ViewObject[ActiveAnchor].TransModel[0].DownButtonSpecialArguments = new int[] { a };
					ViewObject[ActiveAnchor].TransModel[0].DownStateID = nextStateID;
					ViewObject[ActiveAnchor].TransModel[0].DownType = HomeFactory.HomeScreenType.Quest;
				}
			}


		}
	}


	//オブジェクトの表示更新
	private void ObjectViewRefresh(SetVariableStageInfo[] Info, int[] Attribute)
	{

		for (int a = 0; a < AnchorPositionList.Count; a++)
		{
			if (AnchorPositionList[a].GetActive)
			{
				int ActiveAnchor = AnchorPositionList[a].AnchorID;
				if (ActiveAnchor != -1)
				{

					HomeStageQuestPanelInfoModel TempPanelInfo = ViewObject[ActiveAnchor].StageQuestPanelInfo;


					// InfoOn picks the side: the on side shows name, rank, wave count, stamina and
					// the first mission, and the off side shows all three missions with clear or
					// not-clear icons.
					TempPanelInfo.InfoOnRoot.SetActive(Info[a].InfoOn);
					TempPanelInfo.InfoOffRoot.SetActive(!Info[a].InfoOn);

					if (Info[a].InfoOn)
					{
						TempPanelInfo.QuestName.text = Info[a].Name;
						TempPanelInfo.RankText.text = Info[a].RankName;
						TempPanelInfo.WaveCount.text = Info[a].WaveCount.ToString();
						TempPanelInfo.StaminaText.text = Info[a].Stamina.ToString();
						TempPanelInfo.Mission1.MissionText.text = Info[a].MissionText1;

					}
					else
					{
						TempPanelInfo.Mission1.MissionText.text = Info[a].MissionText1;
						TempPanelInfo.Mission2.MissionText.text = Info[a].MissionText2;
						TempPanelInfo.Mission3.MissionText.text = Info[a].MissionText3;

						TempPanelInfo.Mission1.MisiionIcon_On.SetActive(Info[a].Mission1Clear);
						TempPanelInfo.Mission1.MisiionIcon_Off.SetActive(!Info[a].Mission1Clear);
						TempPanelInfo.Mission2.MisiionIcon_On.SetActive(Info[a].Mission2Clear);
						TempPanelInfo.Mission2.MisiionIcon_Off.SetActive(!Info[a].Mission2Clear);
						TempPanelInfo.Mission3.MisiionIcon_On.SetActive(Info[a].Mission3Clear);
						TempPanelInfo.Mission3.MisiionIcon_Off.SetActive(!Info[a].Mission3Clear);

					}


					// All clear markers are reset first; New, Clear and AllClear each turn on one,
					// and any other ClearType leaves all three hidden.
					TempPanelInfo.ClearType1.SetActive(false); TempPanelInfo.ClearType2.SetActive(false); TempPanelInfo.ClearType3.SetActive(false);
					if (Info[a].ClearType == QuestManager.WorldClearType.New)
					{
						TempPanelInfo.ClearType1.SetActive(true);
					}
					else if (Info[a].ClearType == QuestManager.WorldClearType.Clear)
					{
						TempPanelInfo.ClearType2.SetActive(true);
					}
					else if (Info[a].ClearType == QuestManager.WorldClearType.AllClear)
					{
						TempPanelInfo.ClearType3.SetActive(true);
					}

					// StaminaHalf is hidden on every refresh.
					TempPanelInfo.StaminaHalf.SetActive(false);

					// The null checks let part prefabs without these roots pass; when present, the
					// quest side is shown and the appearance side hidden.
					if (TempPanelInfo.AppearanceRoot != null)
					{
						TempPanelInfo.AppearanceRoot.SetActive(false);
					}
					if (TempPanelInfo.QuestRoot != null)
					{
						TempPanelInfo.QuestRoot.SetActive(true);
					}

					// Outside Main, the event section ID picks the panel: 3 daily, 4 period, 5
					// single, 6 weekday, so ID 4 shows only PeriodEventPanel and any other ID
					// hides all four; in Main they keep their current state.
					if (AbstractManager<QuestManager>.GetInstance().GetNowDugeonType() != QuestManager.WorldType.Main)
					{
						int GetID = AbstractManager<QuestManager>.GetInstance().GetNowEventSectionID;

						TempPanelInfo.DailyEventPanel.SetActive(GetID == 3);
						TempPanelInfo.PeriodEventPanel.SetActive(GetID == 4);
						TempPanelInfo.WeekDayPanel.SetActive(GetID == 6);
						TempPanelInfo.SingleEventPanel.SetActive(GetID == 5);
					}


					PlayerUnitAttackFrameModel TempFrameModel = ViewObject[ActiveAnchor].MonsterFrameModel;
					// Skipped when the frame failed to load; otherwise Attribute[a] indexes both
					// sprite name arrays.
					if (TempFrameModel != null)
					{
						TempFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(TempFrameModel.UnitFrameSpriteNames[Attribute[a]]);
						TempFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(TempFrameModel.UnitDecoSpriteNames[Attribute[a]]);
					}



				}
			}
		}
	}



	//アクティブの入れ替え
	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		//アクティブ更新
		base.ActiveUpdate(minX, maxX, minY, maxY);

		// The base update always runs; the thumbnail and text refresh wait until anchor positions
		// exist.
		if (AnchorPositionList != null)
		{
			CreateObjectThumbnail(ID);
			ObjectViewRefresh(Info, Attribute);
		}
	}
}
