/*
 * Builds and refreshes a list of quest area plates from parallel arrays indexed by position.
 * SetCreateObjects starts a coroutine that copies the arrays into fields. When no anchors exist
 * yet, it creates them and waits for InitCreateCoroutine to make a plate, a unit frame and a
 * holder object per anchor. It then registers buttons and runs ActiveUpdate before calling Finish.
 * Each row keeps two transitions to the quest screen, one for the plate button and one for the
 * frame button. ActiveUpdate runs the thumbnail step, which also reparents each holder by index
 * parity and enables both buttons, and then the text step that fills names, clear marks and
 * periods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

//エリア可変用コントローラー
public class HomeVariableAreaController : HomeVariableControllerBase
{
	/// <summary>
	/// Area kind: 3 selects event plates and quest state 6; any other value behaves like 1, with
	/// world plates and state 2.
	/// </summary>
	private int type;
	/// <summary>
	/// Area IDs; the length sets the view count, and -1 marks a blank entry that gets no thumbnail,
	/// reparenting or button work.
	/// </summary>
	private int[] ID;
	private int[] Attribute;
	private string[] Name;
	private QuestManager.WorldClearType[] ClearType;
	private bool[] Ranking;
	/// <summary>
	/// Period per area, either empty to hide the period display or two colon-separated integers.
	/// </summary>
	private string[] Day;
	/// <summary>
	/// Passed as the third transition argument for each area.
	/// </summary>
	private int[] SectionID;

    public HomeVariableAreaController(HomeVariableModel m, MonoBehaviour CoroutineObj) : base(m, CoroutineObj)
    {
		// The current screen camera drives visibility checks and is also given to both buttons of
		// every row.
		SetActiveCheckCamera(AbstractManager<ScreenManager>.GetInstance().NowScreenCamera);
    }


	/// <summary>
	/// Returns at once; Finish is called from the coroutine once any creation has finished.
	/// </summary>
	public void SetCreateObjects(int type, int[] ID,int[] Attribute, string[] Name, QuestManager.WorldClearType[] ClearType , bool[] Ranking, string[] Day,int[] SectionID ,bool GraphicReflesh , Handler Finish)
	{
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(type,ID,Attribute,Name,ClearType,Ranking,Day,SectionID,GraphicReflesh , Finish));
	} 

	private IEnumerator GraphicRefleshCoroutine(int type,int[] ID,int[] Attribute, string[] Name, QuestManager.WorldClearType[] ClearType , bool[] Ranking, string[] Day,int[] SectionID, bool GraphicReflesh ,Handler Finish)
	{
		// Every array is stored before the first yield, because ActiveUpdate reads the fields
		// rather than its own arguments.
		this.type = type;
		this.ID = ID;
		this.Attribute = Attribute;
		this.Name = Name;
		this.ClearType = ClearType;
		this.Ranking = Ranking;
		this.Day = Day;
		this.SectionID = SectionID;

		if(GraphicReflesh)
		{
			//画像を作成する前に枚数をセットしておく
			SetViewCount(ID.Length);
			//まだアンカーが無い時はpanelを作成して
			//アンカーを追加する
			if(AnchorList == null)
			{
				//アンカーの作成
				AnchorCreate_Area(ID.Length , 10);
				// Lowered by the inner coroutine's callback; the wait below checks it once per
				// frame.
				bool loop = true;
				//いったんこのプレートを作る
				CoroutineObject.StartCoroutine(InitCreateCoroutine(type, delegate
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
	//ペラペラ変わるオブジェクトは作成しない
	private IEnumerator InitCreateCoroutine(int type, Handler Finish)
	{
		//削除する
		ViewObject.Clear();

		//エリアオブジェクト作成--------------
		GameObject EriaPlate = null;
        GameObject GUnit = null;
        GameObject ViewObj = null;
        bool CreateEriaPlateEnd = false;
        bool CreateGUnitEnd = false;

        //ユニットフレームのモデル-----
        PlayerUnitAttackFrameModel MonsterFrameModel = null;

		for(int i = 0 ; i < AnchorList.Count ; i++)
		{
			HomePartsPfefabsModel.PartsName parts;
			// With type 2, for example, the default case applies and a world plate is made, the
			// same as type 1.
			switch(type)
			{
				case 1:
					parts = HomePartsPfefabsModel.PartsName.WorldAreaParts;
					break;
				case 3:
					parts = HomePartsPfefabsModel.PartsName.EventAreaParts;		
					break;
				default:
				parts = HomePartsPfefabsModel.PartsName.WorldAreaParts;
				break;
			}

			//エリアプレート作成----------
			CreateEriaPlateEnd = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(parts,delegate(GameObject b)
			{
				EriaPlate = b;
				CreateEriaPlateEnd = false;
			});


            //ユニットフレーム作成--------------
            CreateGUnitEnd = true;
            // The second handler also lowers the flag, so a failed frame creation still ends the
            // wait below.
            AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,new HandlerObject(delegate(GameObject b)
            {
                GUnit = b;
                CreateGUnitEnd = false;

            }),new Handler(delegate()
            {
                CreateGUnitEnd = false;

            }));

			//作成待ち（＝この処理をすべての作成が終わるまで止める）
            while( CreateGUnitEnd || CreateEriaPlateEnd)
			{
				yield return 0;
			}

            //空のオブジェクトをひとつ用意してそれの親にする
            ViewObj = new GameObject();
            ViewObj.transform.localPosition = Vector3.zero;

            //サムネイル表示用にダミーオブジェクトを配置する
            GameObject ThumbObject = new GameObject();
            ThumbObject.AddComponent<tk2dSprite>();
            ThumbObject.transform.parent = ViewObj.transform;


            //作成されたオブジェクトを初期化させておく(位置とか)
			HomeWorldStagePanelInfoModel panel = null;
			if(EriaPlate != null)
			{
				panel = EriaPlate.GetComponent<HomeWorldStagePanelInfoModel>();
				EriaPlate.transform.parent = AnchorList[i].transform;
				EriaPlate.transform.localPosition = Vector3.zero;
				EriaPlate.transform.localScale = Vector3.one;


			}
            if(GUnit != null)
            {
                GUnit.ChangeLayer(AnchorList[i].layer);
                GUnit.transform.parent = ViewObj.transform;

                GUnit.transform.localPosition = new Vector3(0,0,0);
                GUnit.transform.localScale = Vector3.one;

                //ハイタッチレイヤーにすることだけが責務
                MonsterFrameModel = GUnit.GetComponent<PlayerUnitAttackFrameModel>();
                // Only the frame's button is disabled here; its camera and transition are set up
                // further down.
                GUnit.GetComponent<tk2dButton>().enabled = false;
            }

            //ビューオブジェクトはパネルかアンカーの親になる
            //コレに移動するようにする
            if(panel != null)
            {
                // The holder starts on the left half's icon anchor; CreateObjectThumbnail later
                // moves odd-indexed rows to the right half.
                ViewObj.transform.parent = panel.LeftPanel.EnemyIconAnchor.transform;
            } 
            else
            {
                ViewObj.transform.parent = AnchorList[i].transform;
            }
            ViewObj.transform.localScale = Vector3.one;
            ViewObj.transform.localPosition = Vector3.zero;
            ViewObj.ChangeLayer(AnchorList[i].layer);

			//値を記憶しておく
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count - 1].WorldStagePanelInfo = panel;
            ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;
            ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;

			//いつまでもActiveのままだとタッチイベントが恒常的に起こるのであらかじめアクティブにしない
			panel.PanelButton.viewCamera = AbstractManager<ScreenManager>.GetInstance().NowScreenCamera;
			// Both buttons start disabled; CreateObjectThumbnail enables them only for rows whose
			// ID is not -1.
			panel.PanelButton.enabled = false;

            //フレームボタンはカメラをここで指定してやるのとボタンを一旦offに設定
            tk2dButton frame_button = MonsterFrameModel.GetComponent<tk2dButton>();
            frame_button.viewCamera = AbstractManager<ScreenManager>.GetInstance().NowScreenCamera;
            frame_button.enabled = false;

            // The state chosen here is shared by both transitions, so plate and frame taps open
            // the same quest state.
            int down_state = 2;
			switch(type)
			{
				case 1:
					down_state = 2;
					break;
				case 3:
					down_state = 6;
					break;
				default:
					down_state = 2;
					break;
			}

            //画面遷移情報の登録-----------
            HomeInnerTransitionModel model = new HomeInnerTransitionModel();
			// A press opens the quest screen with command 12; hold is made inert with state 0,
			// type none and command -1.
			model.Button = panel.PanelButton;
			model.DownStateID = down_state;//クエスト
			model.DownType = HomeFactory.HomeScreenType.Quest;
			model.DownButtonSpecialCommandID = 12;
			model.DownButtonSpecialArguments = null;
			model.HoldStateID = 0;//Holdは何もしない
			model.HoldType = HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID = -1;
			model.HoldButtonSpecialArguments = null;

            //フレームボタンも必要
            HomeInnerTransitionModel model_frame = new HomeInnerTransitionModel();
            model_frame.Button = frame_button;
            model_frame.DownStateID = down_state;
            model_frame.DownType = HomeFactory.HomeScreenType.Quest;
            model_frame.DownButtonSpecialCommandID = 12;
            model_frame.DownButtonSpecialArguments = null;
            model_frame.HoldStateID = 0;
            model_frame.HoldType = HomeFactory.HomeScreenType.none;
            model_frame.HoldButtonSpecialCommandID = -1;
            model_frame.HoldButtonSpecialArguments = null;


            // Plate transition goes in at index 0 and frame transition at index 1, the order
            // CreateObjectThumbnail relies on.
            if(ViewObject[ViewObject.Count - 1].TransModel == null)
			{
				ViewObject[ViewObject.Count - 1].TransModel = new List<HomeInnerTransitionModel>();
			}
			ViewObject[ViewObject.Count - 1].TransModel.Add(model);
			ViewObject[ViewObject.Count - 1].TransModel.Add(model_frame);
		}

		Finish();
	}



	//サムネイルを生成して表示させる
	private void CreateObjectThumbnail(int type,int[] SectionID)
	{
		for(int i = 0 ; i < AnchorPositionList.Count ; i++)
		{
			if(AnchorPositionList[i].GetActive == true)
			{
				int NumberID = AnchorPositionList[i].AnchorID;
				VariableObjectStatus Model = ViewObject[NumberID];
				
				//-1は空欄だと解釈する
				if(this.ID[i] != -1)
				{
					//サムネイルオブジェクトを割り当てる処理
					//そもそもロードしてない場合はコルーチンを開始する
					//コルーチンがすでに作動している場合は何もしない
					if(AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].SetObject == false)
					{
						AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine(AnchorPositionList[i],this.ID[i])));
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
						
					//左右に分けて親を決め直す
					if(i % 2 == 0)
					{
						Model.VariableObject.transform.parent = Model.WorldStagePanelInfo.LeftPanel.EnemyIconAnchor.transform;
						Model.VariableObject.transform.localPosition = Vector3.zero;
					} 
					else
					{
						Model.VariableObject.transform.parent = Model.WorldStagePanelInfo.RightPanel.EnemyIconAnchor.transform;
						Model.VariableObject.transform.localPosition = Vector3.zero;
					}

					//ボタンは有効にする
					Model.WorldStagePanelInfo.PanelButton.enabled = true;

                    tk2dButton frame_button = Model.MonsterFrameModel.GetComponent<tk2dButton>();
                    frame_button.enabled = true;


					//画面遷移パラメータを連結する
					HomeInnerTransitionModel l_model = Model.TransModel[0];
					// Both transitions get position, type and section: i = 2, type 1 and
					// SectionID[2] = 40 give {2, 1, 40}.
					l_model.DownButtonSpecialArguments = new int[]{i,type,SectionID[i]};
					l_model.HoldButtonSpecialArguments = null;

					HomeInnerTransitionModel l_model2 = Model.TransModel[1];
					l_model2.DownButtonSpecialArguments = new int[]{i,type,SectionID[i]};
					l_model2.HoldButtonSpecialArguments = null;

				}
			}
		}
	}


	//生成した画像の表示切替や名前変更など
	private void ObjectViewRefresh(int type ,string[] Name, QuestManager.WorldClearType[] ClearType , bool[] Ranking, string[] Day,int[] Attribute)
	{
		for(int i = 0 ; i < AnchorPositionList.Count ; i++)
		{
			if(AnchorPositionList[i].GetActive == true)
			{
				int NumberID = AnchorPositionList[i].AnchorID;
				if(NumberID != -1)
				{
					HomeWorldStagePanelInfoModel w = ViewObject[NumberID].WorldStagePanelInfo;

					//どちらも更新させる
					for(int J = 0 ; J < w.PanelText.Length;J++)
					{
						// Every text object on the panel shows the same area name.
						w.PanelText[J].text = Name[i];
					}

					//左右に分けて情報を入れる
					HomeWorldStagePanelStatus active;
					HomeWorldStagePanelStatus passive;
					if(i % 2 == 0)
					{
						active = w.LeftPanel;
						passive = w.RightPanel;
					} 
					else 
					{
						active = w.RightPanel;
						passive = w.LeftPanel;
					}
					// The half matching the index parity is shown and the other hidden; the clear
					// type and period below only touch the shown half.
					SetAreaPanelStatus(active,true);
					SetAreaPanelStatus(passive,false);

					//クリアタイプの決定
					SetAreaPanelClearType(active,ClearType[i]);

					//期間判定
					if(Day[i] == string.Empty)
					{
						if(active.PeriodRoot != null)
						{
							active.PeriodRoot.SetActive(false);
						}
					} 
					else
					{
						if(active.PeriodRoot != null)
						{
							active.PeriodRoot.SetActive(true);
						}
						for(int J = 0 ; J < active.PeriodText.Length;J++)
						{
							// Each text is filled from the same split: a nonzero first number
							// shows with the day suffix, otherwise the second number shows with
							// the hour suffix, so "3:05" gives 3 and "0:05" gives 5.
							string[] day = Day[i].Split(':');
							int Hour = int.Parse(day[0]);
							int Minite = int.Parse(day[1]);

							if(Hour != 0)
							{
								active.PeriodText[J].text = Hour.ToString() + "日";
							}
							else
							{
								active.PeriodText[J].text = Minite.ToString() + "時間";
							}
						}
					}

					//先頭で距離のとこに行くのでコレイラナイ
					if(i == 0)
					{
						active.PointRoot.SetActive(false);
					} 

					//イベントは0
					active.StaminaHalfRoot.SetActive(false);
					passive.StaminaHalfRoot.SetActive(false);

                    //ユニットフレームの属性変更
                    PlayerUnitAttackFrameModel m = ViewObject[NumberID].MonsterFrameModel;

                    //唯一の画像は強制設定
                    m.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(m.UnitFrameSpriteNames[Attribute[i]]);
                    m.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(m.UnitDecoSpriteNames[Attribute[i]]);

				}
			}
		}
	}

	/// <summary>
	/// Base visibility runs first so both steps see current positions; they read the stored fields.
	/// </summary>
	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		base.ActiveUpdate(minX,maxX,minY,maxY);

		//サムネイルを生成して表示させる
		CreateObjectThumbnail(type,SectionID);

		//生成した画像の表示切替や名前変更など
		ObjectViewRefresh(type,Name,ClearType,Ranking,Day,Attribute);
	}

	/// <summary>
	/// Toggles icon, point and clear roots; the period root is optional and only touched when
	/// present.
	/// </summary>
	private void SetAreaPanelStatus(HomeWorldStagePanelStatus PanelInfoModel,bool flg)
	{
		PanelInfoModel.EnemyIconAnchor.SetActive(flg);
		PanelInfoModel.PointRoot.SetActive(flg);
		PanelInfoModel.ClearRoot.SetActive(flg);
		if(PanelInfoModel.PeriodRoot != null)
		{
			PanelInfoModel.PeriodRoot.SetActive(flg);
		}
	}

	//クリアタイプを設定して、その他はOFFにする
	private void SetAreaPanelClearType(HomeWorldStagePanelStatus PanelInfoModel,QuestManager.WorldClearType type)
	{
		// All three marks are cleared first, so at most one shows, and any clear type other than
		// New, Clear or AllClear leaves all hidden.
		PanelInfoModel.ClearType1.SetActive(false);
		PanelInfoModel.ClearType2.SetActive(false);
		PanelInfoModel.ClearType3.SetActive(false);

		//汎用化してもいいのであるがままに
		if(type == QuestManager.WorldClearType.New)
		{
			PanelInfoModel.ClearType1.SetActive(true);
		} 
		else if(type == QuestManager.WorldClearType.Clear)
		{
			PanelInfoModel.ClearType2.SetActive(true);
		} 
		else if(type == QuestManager.WorldClearType.AllClear)
		{
			PanelInfoModel.ClearType3.SetActive(true);
		}
	}
}
