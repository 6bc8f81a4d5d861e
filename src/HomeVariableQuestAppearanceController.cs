/*
 * Builds and refreshes a scrolling list of quest-appearance panels on top of
 * HomeVariableControllerBase, which supplies the anchors, anchor positions, recycled ViewObject
 * entries and thumbnail loading. SetCreateObjects stores the per-position ID, Attribute and
 * StageInfo arrays and starts a coroutine. On a graphic refresh with no anchors yet, that
 * coroutine creates anchors, waits for InitCreateCoroutine to build one panel-and-frame view per
 * anchor, registers buttons and runs ActiveUpdate. ActiveUpdate lets the base decide which
 * positions are visible, then loads thumbnails and writes stage text into the view each visible
 * position points at. All three arrays are read by position index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HomeVariableQuestAppearanceController : HomeVariableControllerBase
{

	/// <summary>
	/// Thumbnail ID per position; -1 skips the thumbnail request for that position.
	/// </summary>
	int[] ID;
	/// <summary>
	/// Per-position index into the frame's UnitFrameSpriteNames and UnitDecoSpriteNames, so each
	/// value must lie inside those arrays.
	/// </summary>
	int[] Attribute;
	/// <summary>
	/// Stage data per position; on a graphic refresh its length sets the view count and the anchor
	/// count.
	/// </summary>
	StageInfo[] Infos;

	/// <summary>
	/// Points the base's visibility check at the window manager's inner camera, the same camera
	/// later given to each panel button.
	/// </summary>
	public HomeVariableQuestAppearanceController(HomeVariableModel m, MonoBehaviour CoroutineObj) : base( m, CoroutineObj )
	{
		//カメラを外側に
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());

	}



	/// <summary>
	/// Returns at once; the refresh runs as a coroutine on CoroutineObject, and Finish is the only
	/// signal that it has completed.
	/// </summary>
	public void SetCreateObjects(int[] ID, int[] Attribute, StageInfo[] Infos, bool GraphicReflesh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(ID, Attribute, Infos, GraphicReflesh, Finish));
	}


	/// <summary>
	/// The arrays are assigned before the GraphicReflesh check, so a call with false still changes
	/// what the next ActiveUpdate shows without rebuilding anything.
	/// </summary>
	IEnumerator GraphicRefleshCoroutine(int[] ID, int[] Attribute, StageInfo[] Infos, bool GraphicReflesh, Handler Finish)
	{
		//--------------------------------------------------------------
		//表示やデータの更新処理
		this.ID = ID;
		this.Attribute = Attribute;
		this.Infos = Infos;

		// When false, nothing is rebuilt and control drops straight to Finish.
		if (GraphicReflesh)
		{
			//対象オブジェクトの数設定
			SetViewCount(Infos.Length);

			//アンカーポイント更新
			if (AnchorList == null)
			{
				//アンカーポイントが0の場合はアンカーポイントの作成
				AnchorCreate(Infos.Length, model.PlacementRevers, 10);

				//オフスクリーンの初期化コルーチン
				bool loop = true;
				// The callback clears the local flag, and the loop below polls it once per frame,
				// so this coroutine resumes only after every view object exists.
				CoroutineObject.StartCoroutine(InitCreateCoroutine(() =>
				{
					loop = false;
				}));

				while (loop)
				{
					yield return 0;
				}

				// Buttons and then ActiveUpdate run only after the views exist, because
				// ActiveUpdate reads ViewObject entries by anchor ID.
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
		// Reached in both branches, including when GraphicReflesh is false.
		Finish();

	}


	//オブジェクトの初期化
	protected IEnumerator InitCreateCoroutine( Handler Finish )
	{
		//オフスクリーンヌに表示するオブジェクトの作成
		ViewObject.Clear();

		GameObject CreateObj = null, ViewObj = null;
		bool loop1 = false;

		GameObject UnitView = null;
		bool loopUnit = false;




		PlayerUnitAttackFrameModel MonsterFrameModel = null;

		// Anchors are filled one after another; ViewObject is cleared first and gets one entry per
		// pass, so ViewObject[a] belongs to AnchorList[a].
		for (int a = 0; a < AnchorList.Count ; a++)
		{
			loop1 = true;

			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.WorldQuestParts,
			ret =>
			{
				CreateObj = ret;
				loop1 = false;
			});

			while (loop1)
			{
				yield return 0;
			}

			//モンスターをビュー用に変更
			loopUnit = true;
			// Both the success and the failure callback clear loopUnit, so a failed frame load
			// does not stall the wait below.
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,
			 ret =>
			 {
				 UnitView = ret;
				 loopUnit = false;
			 }, () =>
			 {
				 loopUnit = false;
			 });



			while (loopUnit)
			{
				yield return 0;
			}

			//------------------------------------------------------
			//サムネイルなどの配置


			ViewObj = new GameObject();
			ViewObj.transform.localPosition = Vector3.zero;


			// Empty sprite holder under the wrapper; its sprite is set later by the thumbnail load
			// or by the dummy thumbnail.
			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			ThumbObject.transform.parent = ViewObj.transform;

			//画像の配置
			HomeStageQuestPanelInfoModel StageQuestPanelInfo = null;
			if (CreateObj != null)
			{
				StageQuestPanelInfo = CreateObj.GetComponent<HomeStageQuestPanelInfoModel>();
				CreateObj.transform.parent = ViewObj.transform;
				CreateObj.transform.localPosition = Vector3.zero;
				CreateObj.transform.localScale = Vector3.one;
			}

			if (UnitView != null)
			{
				// The frame takes the anchor's layer so the camera that renders that anchor also
				// renders it.
				UnitView.ChangeLayer(AnchorList[a].layer);
				UnitView.transform.parent = StageQuestPanelInfo.MonsterAnchor.transform;
				UnitView.transform.localPosition = new Vector3(0, 0, 0);
				UnitView.transform.localScale = Vector3.one;

				// Kept so ObjectViewRefresh can set frame and decoration sprites from the
				// attribute.
				MonsterFrameModel = UnitView.GetComponent<PlayerUnitAttackFrameModel>();

				//メンバーを使えなくしておく
				UnitView.GetComponent<tk2dButton>().enabled = false;
				UnitView.GetComponent<BoxCollider>().enabled = false;

			}


			ViewObj.transform.parent = AnchorList[a].transform;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;

			ViewObj.ChangeLayer(AnchorList[a].layer);


			// The new entry's index equals a, matching the anchor it was built for.
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count - 1].StageQuestPanelInfo = StageQuestPanelInfo;
			ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;
			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;


			//-------------------------
			//状態遷移の追加
			HomeInnerTransitionModel TransModel = new HomeInnerTransitionModel();

			StageQuestPanelInfo.PanelButton.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			TransModel.Button = StageQuestPanelInfo.PanelButton;
			TransModel.DownStateID = -1;
			TransModel.DownType = HomeFactory.HomeScreenType.none;
			// A press runs special command 101; its arguments stay null here and
			// CreateObjectThumbnail later fills them with the position index.
			TransModel.DownButtonSpecialCommandID = 101;
			TransModel.DownButtonSpecialArguments = null;
			TransModel.HoldStateID = -1;
			TransModel.HoldType = HomeFactory.HomeScreenType.none;
			TransModel.HoldButtonSpecialCommandID = -1;
			TransModel.HoldButtonSpecialArguments = null;

			// Stays disabled until CreateObjectThumbnail enables it for a visible position.
			StageQuestPanelInfo.PanelButton.enabled = false;
			ViewObject[ViewObject.Count - 1].TransModel.Add(TransModel);
		}

		Finish();
	}




	//サムネイル画像の作成
	void CreateObjectThumbnail(int[] ID)
	{
		// a is the data position and AnchorID the recycled view currently showing it, so one view
		// serves different positions as the list scrolls.
		for (int a = 0; a < AnchorPositionList.Count; a++)
		{
			if (AnchorPositionList[a].GetActive)
			{
				int ActiveAnchor = AnchorPositionList[a].AnchorID;

				VariableObjectStatus TempObj = ViewObject[ActiveAnchor];

				// With no load running and nothing set, a load starts for ID[a]; with no load
				// running but an anchor change, the loaded sprite moves to this position; with a
				// load still running during a change, the dummy thumbnail is shown meanwhile.
				if (ID[a] != -1)
				{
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
							// Example: view 2 last showed position 5 and now shows position 9, so
							// position 5's change is finished and SetThumbID becomes 9.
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

				//表示中のアンカーポイントに表示しているオブジェクトは選択出来る
				TempObj.TransModel[0].DownButtonSpecialArguments = new int[]{ a };
				// The press argument is the position index a, not the view index, so the handler
				// receives the data entry that was chosen.
				TempObj.TransModel[0].Button.enabled = true;

			}
		}
	}

	//オブジェクトの表示更新
	void ObjectViewRefresh(StageInfo[] Info, int[] Attribute)
	{

		// Positions whose AnchorID is -1 are skipped; the others get their StageInfo written into
		// the panel of their current view.
		for (int a = 0; a < AnchorPositionList.Count; a++)
		{
			if (AnchorPositionList[a].GetActive)
			{
				int ActiveAnchor = AnchorPositionList[a].AnchorID;
				if (ActiveAnchor != -1)
				{
					HomeStageQuestPanelInfoModel TempPanelInfo = ViewObject[ActiveAnchor].StageQuestPanelInfo;

					// This panel always shows the info side and an empty rank text.
					TempPanelInfo.InfoOnRoot.SetActive(true); TempPanelInfo.InfoOffRoot.SetActive(false);

					TempPanelInfo.QuestName.text = Info[a].StageName;
					TempPanelInfo.RankText.text = string.Empty;
					TempPanelInfo.WaveCount.text = Info[a].BattleCount.ToString();
					TempPanelInfo.StaminaText.text = Info[a].UseStaminaCount.ToString();

					TempPanelInfo.AppearanceRoot.SetActive(true);
					// StageTypeID 1 shows AppearanceQuestType1, 2 shows AppearanceQuestType3, and
					// any other value shows AppearanceQuestType2.
					if (Info[a].StageTypeID == 1)
					{
						TempPanelInfo.AppearanceQuestType1.SetActive(true);
						TempPanelInfo.AppearanceQuestType2.SetActive(false);
						TempPanelInfo.AppearanceQuestType3.SetActive(false);
					}
					else if (Info[a].StageTypeID == 2)
					{
						TempPanelInfo.AppearanceQuestType1.SetActive(false);
						TempPanelInfo.AppearanceQuestType2.SetActive(false);
						TempPanelInfo.AppearanceQuestType3.SetActive(true);
					}
					else
					{
						TempPanelInfo.AppearanceQuestType1.SetActive(false);
						TempPanelInfo.AppearanceQuestType2.SetActive(true);
						TempPanelInfo.AppearanceQuestType3.SetActive(false);
					}

					TempPanelInfo.QuestRoot.SetActive(false);

					// All clear markers are reset first; New, Clear and AllClear each turn on one,
					// and any other ClearType leaves all three hidden.
					TempPanelInfo.ClearType1.SetActive(false);
					TempPanelInfo.ClearType2.SetActive(false);
					TempPanelInfo.ClearType3.SetActive(false);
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



					PlayerUnitAttackFrameModel TempFrameModel = ViewObject[ActiveAnchor].MonsterFrameModel;
					// Attribute[a] picks the sprite name; an attribute of 2 uses
					// UnitFrameSpriteNames[2] and UnitDecoSpriteNames[2].
					TempFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(TempFrameModel.UnitFrameSpriteNames[Attribute[a]]);
					TempFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(TempFrameModel.UnitDecoSpriteNames[Attribute[a]]);



				}
			}
		}


	}


	//アクティブの入れ替え
	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		//アクティブ更新
		base.ActiveUpdate(minX, maxX, minY, maxY);
		// Runs after the base update so active flags and AnchorID values are current, and reads
		// the arrays stored by the last SetCreateObjects call.
		CreateObjectThumbnail(ID);
		ObjectViewRefresh(Infos, Attribute);
	}


}
