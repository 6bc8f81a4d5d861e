/*
 * Builds and refreshes a scrolling ranking list on top of HomeVariableControllerBase, one panel
 * per ranking entry. CreatePanel stores the entries, turning a null list into an empty one, and
 * starts a coroutine. On a graphic refresh with no anchors yet, that coroutine creates anchors,
 * waits for InitCreateCoroutine to build a ranking panel, unit frame and unit box part under each
 * anchor, adds buttons and calls ActiveUpdate. ActiveUpdate lets the base pick visible positions,
 * then loads each visible entry's unit thumbnail by its master data graphic ID and writes rank,
 * name, points, level, crown, background colour and order text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HomeVariableRankingController : HomeVariableControllerBase
{
	/// <summary>
	/// Starts empty and is replaced by each CreatePanel call; ActiveUpdate reads it by position
	/// index.
	/// </summary>
	RankingList[] ranking_list = new RankingList[0];

	public HomeVariableRankingController(HomeVariableModel m, MonoBehaviour CoroutineObj) : base( m, CoroutineObj )
	{
		//カメラを外側に
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());

	}

	public void CreatePanel(RankingList[] list, bool GraphicRefresh, Handler Finish)
	{
		// A null list is treated as empty, which sets a view count of zero and, on first use,
		// creates zero anchors.
		if (list == null)
		{
			list = new RankingList[0];
		}
		ranking_list = list;
		// Returns at once; Finish is called from the coroutine when the refresh ends.
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(list , GraphicRefresh, Finish));
	}


	//描画の更新
	IEnumerator GraphicRefleshCoroutine(RankingList[] list , bool GraphicReflesh, Handler Finish)
	{
		//--------------------------------------------------------------
		//表示やデータの更新処理
		SetGraphicReflash(GraphicReflesh); 

		// When false, nothing is rebuilt and control drops straight to Finish.
		if (GraphicReflesh)
		{
			//対象オブジェクトの数設定
			SetViewCount( list.Length);

			//アンカーポイント更新
			if (AnchorList == null)
			{
				//アンカーポイントが0の場合はアンカーポイントの作成
				AnchorCreate( list.Length , model.PlacementRevers , 10);

				//オフスクリーンの初期化コルーチン
				bool loop = true;
				// The callback clears loop, which is polled once per frame until every view
				// exists.
				CoroutineObject.StartCoroutine(InitCreateCoroutine(() =>
				{
					loop = false;
				}));

				while (loop)
				{
					yield return 0;
				}

				// ActiveUpdate runs after ViewObject is filled, because it reads ViewObject by
				// anchor ID.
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
		Finish();

	}


	//オブジェクトの初期化
	IEnumerator InitCreateCoroutine( Handler Finish)
	{
		//オフスクリーンヌに表示するオブジェクトの作成
		ViewObject.Clear();

		GameObject UnitBoxPartsObj = null, RankingPanelObj = null;
		GameObject ViewObj = null, UnitView = null;

		bool loop1 = false, loop2 = false , loopUnit = false;
			

		PlayerUnitAttackFrameModel l_FrameModel = null;
		HomeUnitBoxPartsModel UnitBoxPartsModel = null;
		// ViewObject was cleared above and gets one entry per pass, so ViewObject[a] belongs to
		// AnchorList[a].
		for (int a = 0; a < AnchorList.Count ; a++)
		{
			//ユニットボックスパーツ作成

			loop1 = true;
			// The unit box part is requested here. The loop below waits for it, the panel and
			// the frame.
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts ,
			ret =>
			{
				UnitBoxPartsObj = ret;
				loop1 = false;
			});
			
			//ランキングパネルの作成
			
			loop2 = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.RankingPanel,
			ret =>
			{
				RankingPanelObj = ret;
				loop2 = false;
			});
			
			//ユニットをビュー用に変更
			loopUnit = true;
			// The failure callback also clears loopUnit, so a failed frame load cannot stall the
			// wait.
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,
			 ret =>
			 {
				 UnitView = ret;
				 loopUnit = false;
			 }, () =>
			 {
				 loopUnit = false;
			 });
			



			// All three loads finish before placement runs.
			while (loop1 || loop2 || loopUnit )
			{
				yield return 0;
			}


			//------------------------------------------------------
			//サムネイルなどの配置


			ViewObj = new GameObject();
			ViewObj.transform.localPosition = Vector3.zero;


			// Empty sprite holder under the wrapper; its sprite is set by the thumbnail load or by
			// the dummy thumbnail.
			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			ThumbObject.transform.parent = ViewObj.transform;

			//画像の配置
			RankingInfoPanelModel Panel = null;
			if (RankingPanelObj != null)
			{
				Panel = RankingPanelObj.GetComponent<RankingInfoPanelModel>();
				// The panel sits at the wrapper's origin with unit scale, so the wrapper's
				// placement on the anchor decides where it appears.
				RankingPanelObj.transform.parent = ViewObj.transform;
				RankingPanelObj.transform.localPosition = Vector3.zero;
				RankingPanelObj.transform.localScale = Vector3.one;
			}


			if (UnitView != null)
			{
				UnitView.ChangeLayer(AnchorList[a].layer);
				// The unit frame and the unit box part both hang under the panel's UnitAnchor at
				// zero offset, so they overlap there.
				UnitView.transform.parent = Panel.UnitAnchor.transform;
				UnitView.transform.localPosition = new Vector3(0, 0, 0);
				UnitView.transform.localScale = Vector3.one;

				l_FrameModel = UnitView.GetComponent<PlayerUnitAttackFrameModel>();

				//メンバーを使えなくしておく
				UnitView.GetComponent<tk2dButton>().enabled = false;
				UnitView.GetComponent<BoxCollider>().enabled = false;

			}
			if (UnitBoxPartsObj != null)
			{
				UnitBoxPartsObj.ChangeLayer(AnchorList[a].layer);
				UnitBoxPartsObj.transform.parent = Panel.UnitAnchor.transform;
				UnitBoxPartsObj.transform.localPosition =	new Vector3(0, 0, 0);
				UnitBoxPartsObj.transform.localScale =	Vector3.one;

				UnitBoxPartsModel = UnitBoxPartsObj.GetComponent<HomeUnitBoxPartsModel>();

			}

			// The wrapper is attached last, at the anchor's origin, and takes the anchor's layer.
			ViewObj.transform.parent = AnchorList[a].transform;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;

			ViewObj.ChangeLayer(AnchorList[a].layer);


			// Unlike the quest controllers, no transition model is added for ranking entries.
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count - 1].RankingPanel = Panel;



			ViewObject[ViewObject.Count - 1].MonsterFrameModel = l_FrameModel;

			ViewObject[ViewObject.Count - 1].UnitBoxParts = UnitBoxPartsModel;

			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;

		}

		Finish();
	}

	//サムネイル画像の作成
	void CreateObjectThumbnail(RankingList[] rankList)
	{
		for (int a = 0; a < AnchorPositionList.Count; a++)
		{
			if (AnchorPositionList[a].GetActive)
			{
				int ActiveAnchor = AnchorPositionList[a].AnchorID;

				VariableObjectStatus TempObj = ViewObject[ActiveAnchor];

				// Every visible position gets a thumbnail request, with no -1 skip as in the quest
				// lists; the graphic ID comes from master data looked up by UnitMasterId.
				if (AnchorPositionList[a].ThumbnailLoadCoroutine == null && !AnchorPositionList[a].SetObject)
				{
					//サムネイルがリストにない場合はリクエスト
					df_MonsterStatus monsterStatus = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(rankList[a].UnitMasterId);
					// グラフィックIDは取得できないことがあるので0フォールバックを入れる
					int graphicID = monsterStatus != null ? monsterStatus.GraphicID : 0;
					AnchorPositionList[a].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine(AnchorPositionList[a], graphicID)));
				}
				else if (AnchorPositionList[a].ThumbnailLoadCoroutine == null && AnchorPositionList[a].ChengeAnchorFlg)
				{
					//アンカーポイントの変更
					if (TempObj.ThumbObject != null)
					{
						// Otherwise an anchor change either moves the loaded sprite to this
						// position, finishing the change for the position the view showed before,
						// or, while a load runs, shows the dummy thumbnail.
						AnchorPositionList[a].AnchorChenge(TempObj.ThumbObject.GetComponent<tk2dSprite>());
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
		}
	}

	//オブジェクトの表示更新
	void ObjectViewRefresh(RankingList[] rankList)
	{

		string OrderText = string.Empty;
		for (int a = 0; a < AnchorPositionList.Count; a++)
		{
			if (AnchorPositionList[a].GetActive)
			{
				int ActiveAnchor = AnchorPositionList[a].AnchorID;
				if (ActiveAnchor != -1)
				{
					RankingInfoPanelModel TempPanelInfo = ViewObject[ActiveAnchor].RankingPanel;
					HomeUnitBoxPartsModel TempUnitBoxModel = ViewObject[ActiveAnchor].UnitBoxParts;
					PlayerUnitAttackFrameModel TempFrameModel = ViewObject[ActiveAnchor].MonsterFrameModel;


					// Each text array holds several labels that all get the same value.
					TempPanelInfo.PointValueText.text = rankList[a].PointStr;

					for (int b = 0; b < TempPanelInfo.RankText.Length; b++)
					{
						TempPanelInfo.RankText[b].text = rankList[a].UserRank.ToString();
					}
					for (int b = 0; b < TempPanelInfo.PlayerNameText.Length; b++)
					{
						TempPanelInfo.PlayerNameText[b].text = rankList[a].UserName;
					}

					//ユニットボックスパーツのレアリティアイコンなどを非表示にして変更
					TempUnitBoxModel.gameObject.SetActiveAllChilds(false);
					TempUnitBoxModel.LevelObject.SetActive(true);
					for (int b = 0; b < TempUnitBoxModel.LevelCount.Length; b++)
					{
						TempUnitBoxModel.LevelCount[b].text = "Lv." + rankList[a].UnitLevel.ToString();
					}
					//モンスターの属性を貰う
					df_MonsterStatus monsterStatus = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(rankList[a].UnitMasterId);
					// The attribute falls back to 0 when master data has no entry, and then
					// indexes both sprite name arrays.
					int attribute = monsterStatus != null ? monsterStatus.Attribute : 0;
					TempFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(TempFrameModel.UnitFrameSpriteNames[attribute]);
					TempFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(TempFrameModel.UnitDecoSpriteNames[attribute]);

					//王冠の表示(1～3だけチェック)
					for (int b = 0; b < TempPanelInfo.Crowns.Length; b++)
					{
						// With OrderNo 2 only Crowns[1] is active; an OrderNo beyond the crown
						// count leaves every crown hidden.
						int ActiveCrownIndex = rankList[a].OrderNo - 1; // rankList[a].OrderNo は 1 スタート
						TempPanelInfo.Crowns[b].SetActive(b == ActiveCrownIndex);
					}

					//4件目以降は背景变化するため4番目のパターンで
					if (rankList[a].OrderNo >= 4)
					{
						// OrderNo 7 uses BasePanelColor[3] and OrderNo 2 uses BasePanelColor[1];
						// the lower branch needs an OrderNo of at least 1.
						TempPanelInfo.BasePanelSprite.color = TempPanelInfo.BasePanelColor[3];
					}
					else
					{
						TempPanelInfo.BasePanelSprite.color = TempPanelInfo.BasePanelColor[rankList[a].OrderNo - 1];
					}

					//ユーザーの順位背景を表示切替
					if (TempPanelInfo.MyRankingRoot != null)
					{
						// The highlight shows only on the entry whose UserId equals the current
						// user's ID.
						bool isMine = rankList[a].UserId == WWWPostBaseModel.GetUserId();
						TempPanelInfo.MyRankingRoot.SetActive(isMine);
					}

					//最後にオーダーを決める
					OrderText = string.Format(AbstractManager<RankingManager>.GetInstance().RankFormat, rankList[a].OrderNo);
					for (int b = 0; b < TempPanelInfo.OrderText.Length; b++)
					{
						TempPanelInfo.OrderText[b].text = OrderText;
					}
				}
			}

		}
	}



	//アクティブの入れ替え
	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		// Unlike the quest controller, the base update is also skipped while anchor positions do
		// not exist.
		if (AnchorPositionList != null)
		{
			//アクティブ更新
			base.ActiveUpdate(minX, maxX, minY, maxY);
			
			CreateObjectThumbnail(ranking_list);
			ObjectViewRefresh(ranking_list);

		}
	}

	/// <summary>
	/// スクロールの大きさを取得
	/// </summary>
	public float GetScroll(int count)
	{
		// Returns the base class's scroll height for count entries.
		return GetScrollHeight(count);
	}


}
