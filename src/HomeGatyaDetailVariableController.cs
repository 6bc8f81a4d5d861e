/*
 * Builds and refreshes a scrolling list of gacha detail rows, one per GachaDetailInfo entry.
 * CreateVariablePlates starts a coroutine that stores the array. When a refresh finds no anchors
 * or views, the coroutine creates anchors and waits for InitCreateCoroutine to place a detail
 * panel, a unit frame and a thumbnail sprite under each one. It then registers buttons and runs
 * ActiveUpdate before calling the finish handler. Each later ActiveUpdate, after the base pass,
 * drives the thumbnail of every active position and writes stars, open or closed plates, name,
 * rate and frame attribute from the stored array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

//生成可変機能ガチャ詳細用コントローラー
public class HomeGatyaDetailVariableController : HomeVariableControllerBase
{
	/// <summary>
	/// Last array given to CreateVariablePlates; both ActiveUpdate steps read it, so it must be set
	/// before the first ActiveUpdate runs.
	/// </summary>
	private GachaDetailInfo[] infos;

    public HomeGatyaDetailVariableController(HomeVariableModel m, MonoBehaviour CoroutineObj) : base(m, CoroutineObj)
    {
		// Visibility checks use the window manager's inner camera, the same camera later handed to
		// every panel button.
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
    }


    /// <summary>
    /// Returns at once; Finish runs later from the coroutine, after any plate creation has
    /// completed.
    /// </summary>
    public void CreateVariablePlates(GachaDetailInfo[] infos, bool Refresh, Handler Finish)
    {
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(infos, Refresh, Finish));
	}

	private IEnumerator GraphicRefleshCoroutine(GachaDetailInfo[] infos, bool Refresh, Handler Finish)
	{
		// Stored before anything yields, so the ActiveUpdate call at the end of the creation
		// branch already sees this array.
		this.infos = infos;

		//画像をリフレッシュさせる
		SetGraphicReflash(Refresh);
		// When Refresh is false nothing is rebuilt or re-registered, but Finish is still called
		// below.
		if(Refresh)
		{
			//画像を作成する前に枚数をセットしておく
			SetViewCount(infos.Length);
			//まだアンカーが無い時はpanelを作成して
			//アンカーを追加する
			if(AnchorList == null || ViewObject.Count == 0)
			{
				//アンカーの作成
				AnchorCreate(infos.Length , this.model.PlacementRevers , 10);
				// Flag lowered by the inner coroutine's callback; this coroutine polls it once per
				// frame instead of yielding the inner coroutine directly.
				bool loop = true;
				//いったんこのプレートを作る
				CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate
				{
					loop = false;
				}));
				//この処理が終わるまで待つ
				while(loop)
				{
					yield return 0;
				}

				//セットされた画像に対してボタンを登録する
				AddButtons();

				//とりあえず画像だけでもアクティブにしておいて
				//スクロールした時に見えないという処理を防ぐ
				ActiveUpdate();
			}
			else
			{
				//セットされた画像に対してボタンを登録する
				AddButtons();
			}
		}

		//どっちにしても終わったら終了コールバックよんでやる
		Finish();
	} 

	//いったん全部のオブジェクトを作成する
	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		//削除する
		ViewObject.Clear();

		//エリアオブジェクト作成--------------
		GameObject Gatya = null;
		GameObject Unit = null;
		bool CreateGatyaEnd = false;
		bool CreateUnitEnd = false;

		//ユニットフレームのモデル-----
		PlayerUnitAttackFrameModel MonsterFrameModel = null;

		// One row is built per anchor, so the row count follows AnchorList, which was just created
		// from infos.Length.
		for(int i = 0 ; i < AnchorList.Count ; i++)
		{
			//ガチャ詳細作成----------
			CreateGatyaEnd = true;
			// The flag is raised before the request and lowered in the callback; if the factory
			// calls back at once, the wait loop below exits without yielding.
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.GatyaDetailPanelParts,delegate(GameObject b)
			{
				Gatya = b;
				CreateGatyaEnd = false;
			});

			//ユニットフレーム作成--------------
			CreateUnitEnd = true;
			Unit = null;
			MonsterFrameModel = null;
			// The second handler lowers the flag without a frame, so a failed creation still ends
			// the wait and Unit stays null for this row.
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,new HandlerObject(delegate(GameObject b)
			{
				Unit = b;
				CreateUnitEnd = false;

			}),new Handler(delegate()
			{
				CreateUnitEnd = false;

			}));

			//作成待ち（＝この処理をすべての作成が終わるまで止める）
			while( CreateGatyaEnd || CreateUnitEnd)
			{
				yield return 0;
			}

			//作成されたオブジェクトを初期化させておく(位置とか)
			GatyaDetailVariableModel panel = null;
			if(Gatya != null)
			{
				panel = Gatya.GetComponent<GatyaDetailVariableModel>();
				Gatya.transform.parent = AnchorList[i].transform;
				Gatya.transform.localPosition = Vector3.zero;
				Gatya.transform.localScale = Vector3.one;
			}
			if(Unit != null)
			{
				// The frame first takes the anchor's layer, then the unit anchor's layer when a
				// panel exists, so it matches the parent it ends up under.
				Unit.ChangeLayer(AnchorList[i].layer);
				if(panel != null)
				{
					Unit.transform.parent = panel.UnitAnchor.transform;
					Unit.ChangeLayer(panel.UnitAnchor.layer);
				}

				Unit.transform.localPosition = new Vector3(0,0,0);
				// The frame is drawn at 1.2 times the scale of its new parent.
				Unit.transform.localScale = Vector3.one * 1.2f;

				//まあここはついでに
				MonsterFrameModel = Unit.GetComponent<PlayerUnitAttackFrameModel>();
				Unit.GetComponent<tk2dButton>().enabled = false;
				Unit.GetComponent<BoxCollider>().enabled = false;//リストの中だとおされる恐れがある
			}

			//サムネイル表示用にダミーオブジェクトを配置する
			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			if(MonsterFrameModel != null)
			{
				ThumbObject.transform.parent = MonsterFrameModel.MonsterAnchor.transform;
				ThumbObject.transform.localPosition = Vector3.zero;
				ThumbObject.transform.localScale = Vector3.one;
				ThumbObject.ChangeLayer(MonsterFrameModel.MonsterAnchor.layer);
			}

			//値を記憶しておく
			ViewObject.Add(new VariableObjectStatus());
			// Count - 1 is the entry just added, so view entries stay in the same order as
			// anchors.
			ViewObject[ViewObject.Count - 1].VariableObject = Gatya;
			ViewObject[ViewObject.Count - 1].GatyaDetailPanel = panel;
			ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;
			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;

			if(panel != null)
			{
				panel.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
				panel.Button.enabled = true;
			}

			//画面遷移情報の登録-----------
			HomeInnerTransitionModel model = new HomeInnerTransitionModel();
			// Holding the panel plays sound 2 and runs special command 100; the arguments stay
			// null until CreateObjectThumbnail writes the album ID.
			model.Button = (panel != null) ? panel.Button : null;
			model.HoldSoundID = 2;
			model.HoldButtonSpecialCommandID = 100;
			model.HoldButtonSpecialArguments = null;
			ViewObject[ViewObject.Count - 1].TransModel.Add(model);
		}

		Finish();
	}



	//サムネイルを生成して表示させる
	private void CreateObjectThumbnail(GachaDetailInfo[] infos)
	{
		// Each active position moves through three states: start a thumbnail load, then attach the
		// row's sprite to the position, then set the factory's dummy thumbnail sprite.
		for(int i = 0 ; i < AnchorPositionList.Count ; i++)
		{
			if(AnchorPositionList[i].GetActive == true)
			{
				int NumberID = AnchorPositionList[i].AnchorID;
				// NumberID selects the view entry, while i indexes both infos and the position
				// list.
				VariableObjectStatus Model = ViewObject[NumberID];
	
				// A GraphicID of -1 skips all thumbnail work and leaves the row's transition
				// arguments unchanged.
				if(infos[i].GraphicID != -1)
				{
					int GraphicID = infos[i].GraphicID;
					//サムネイルオブジェクトを割り当てる処理
					//そもそもロードしてない場合はコルーチンを開始する
					//コルーチンがすでに作動している場合は何もしない
					if(AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].SetObject == false)
					{
						// The running coroutine is stored on the position, so this branch is not
						// taken again while that load runs.
						AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine(AnchorPositionList[i],GraphicID)));
					}
					//ロードを行っていて,セットをしてない場合は次にセットをする
					else if(AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg == true)
					{
						//番号の場所に移動する
						if(Model.ThumbObject != null)
						{
							AnchorPositionList[i].AnchorChenge(Model.ThumbObject.GetComponent<tk2dSprite>());

							//古いのが残存してたらApppeal終わり
							if(Model.SetThumbID != i && Model.SetThumbID != -1)
							{
								// A view can move between positions while scrolling. With
								// SetThumbID 3 and i now 5, position 3 is finished and SetThumbID
								// becomes 5; -1 means none was held yet.
								AnchorPositionList[Model.SetThumbID].ChengeAnchorFinish(); 
							}
							//今回セットしたので記憶しておく
							Model.SetThumbID = i;
						}
					}
					//飛んでくるTweenが終わったら、本当のキャラサムネにする
					else if(AnchorPositionList[i].ChengeAnchorFlg == true && Model.ThumbObject != null)
					{
						tk2dSprite dummy = Model.ThumbObject.GetComponent<tk2dSprite>();
						MonsterThumbnailGraphicModel DefModel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
						dummy.SetSprite(DefModel.Collection,DefModel.ThumbnailGraphicName);
					}
	
					//画面遷移パラメータを連結する
					Model.TransModel[0].HoldButtonSpecialArguments = new int[]{infos[i].AlbumID};
				} 
			}
		}
	}


	//生成した画像の表示切替や名前変更など
	private void ObjectViewRefresh(GachaDetailInfo[] infos)
	{
		for(int i = 0 ; i < AnchorPositionList.Count ; i++)
		{
			if(AnchorPositionList[i].GetActive == true)
			{
				int NumberID = AnchorPositionList[i].AnchorID;
				// Positions with no view (-1) or with no detail panel are left untouched.
				if(NumberID != -1 && ViewObject[NumberID].GatyaDetailPanel != null)
				{
					GatyaDetailVariableModel w = ViewObject[NumberID].GatyaDetailPanel;

					//レア数
					for(int J = 0 ; J < w.RareStar.RareObject.Length ; J++)
					{
						// Star J shows while J < Rarity; with Rarity 3 and five stars, stars 0–2
						// show and 3–4 hide.
						w.RareStar.RareObject[J].SetActive(( J < infos[i].Rarity ));
					}

					//期限付きならば開催中の表示をしてランダムガチャ項目
					if(infos[i].IsOpen == true)
					{
						//開催中
						w.OpenPlate.SetActive(true);
						w.OpenTextPlate.SetActive(true);

						//キャラクター名
						w.NameText.text = infos[i].UnitName;

						//キャラクター排出率
						w.ProbabillityPanel.SetActive(true);
						// The "%" format multiplies by 100, so 0.0125 displays as 1.250%.
						w.ProbabillityText.text = infos[i].Probabillity.ToString("0.000%");

						//非開催中
						w.ClosePlate.SetActive(false);
						w.CloseTextPlate.SetActive(false);
					}
					else
					{
						//非開催中
						w.ClosePlate.SetActive(true);
						w.CloseTextPlate.SetActive(true);

						//開放条件
						w.ConditionsText.text = GetConditionText( infos[i].OpenConditionWorldNumber);

						//開催中
						w.OpenPlate.SetActive(false);
						w.OpenTextPlate.SetActive(false);

						//キャラクター排出率
						w.ProbabillityPanel.SetActive(false);
					}


					//ユニットフレームの属性変更
					PlayerUnitAttackFrameModel m = ViewObject[NumberID].MonsterFrameModel;

					//唯一の画像は強制設定
					if(m != null)
					{
						// Attribute indexes both sprite-name arrays, so it must be in range for
						// each.
						m.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(m.UnitFrameSpriteNames[infos[i].Attribute]);
						m.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(m.UnitDecoSpriteNames[infos[i].Attribute]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Base visibility runs first so both steps below see the current active positions, then
	/// thumbnails are handled before text.
	/// </summary>
	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		base.ActiveUpdate(minX,maxX,minY,maxY);

		//サムネイルを生成して表示させる
		CreateObjectThumbnail(infos);

		//生成した画像の表示切替や名前変更など
		ObjectViewRefresh(infos);
	}

	private string GetConditionText(int condition)
	{
		StringBuilder builder = new StringBuilder();
		// With no section for condition, the builder stays empty and an empty string is returned.
		// Otherwise the result joins a fixed prefix, the section name, the rank name and an unlock
		// suffix, separated by spaces.
		SectionInfo info = AbstractManager<QuestManager>.GetInstance().GetSectionInfo(condition);
		if(info != null)
		{
			builder.Append("１章 ");
			builder.Append(info.SectionName + " ");
			string RankText = AbstractManager<QuestManager>.GetInstance().GetRankName(info.RankType,info.QuestLevel);
			builder.Append(RankText + " クリアで開放！");
		}

		return builder.ToString();
	}
}
