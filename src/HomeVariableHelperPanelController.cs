/*
 * Builds and refreshes helper panels, one per anchor. Each panel holds a monster frame and a box
 * showing either a level or a stat total. SetCreateObjects stores the status array and a target
 * state ID, then on the first graphic refresh creates anchors and waits for InitCreateCoroutine to
 * build a panel, frame, sprite holder and box per anchor. ActiveUpdate runs the base update, then
 * CreateObjectThumbnail and ObjectViewRefresh. Both pair position index a with Status[a] and
 * AnchorID with ViewObject. Tap arguments, texts, frame colours and the box are rewritten only for
 * positions whose ChengeViewReflash is set. After that, ViewReflashFinish is called for each such
 * position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeVariableHelperPanelController : HomeVariableControllerBase
{
	List<tk2dButton> PlateInfoButtons;	//ページ遷移ボタン

	FriendHelperStatusModel[] Status;	//helper情報

	/// <summary>
	/// Put into each panel's tap arguments by CreateObjectThumbnail.
	/// </summary>
	int nextStateID;	//座標セット後の画面ID

//初期化
	public HomeVariableHelperPanelController(HomeVariableModel m, MonoBehaviour CoroutineObj) : base(m, CoroutineObj)
	{
		PlateInfoButtons = new List<tk2dButton>();

		SetActiveCheckCamera( AbstractManager<WindowManager>.GetInstance().GetInnerCamera() );
	}

	public override void ObjectDelete()
	{
		if( PlateInfoButtons != null )
		{
			PlateInfoButtons.Clear();
		}

		base.ObjectDelete();
	}

//外部からobjectの作成
	public void SetCreateObjects( FriendHelperStatusModel[] Status, int nextStateID, bool GraphicReflesh, Handler Finish )
	{
		CoroutineObject.StartCoroutine( GraphicRefleshCoroutine( Status, nextStateID, GraphicReflesh, Finish ) );
	}

	IEnumerator GraphicRefleshCoroutine( FriendHelperStatusModel[] Status, int nextStateID, bool GraphicReflesh, Handler Finish )
	{
		this.Status = Status;
		this.nextStateID = nextStateID;

		// The view count is updated on every call, even when GraphicReflesh is false and no
		// graphics are rebuilt.
		SetViewCount( Status.Length );

		SetGraphicReflash( GraphicReflesh );

		if( GraphicReflesh )
		{
			//ObjectAnchorを作成
			if( AnchorList == null )
			{
				// Anchors are created once, sized to the first list. Later calls reuse them.
				AnchorCreate( Status.Length, model.PlacementRevers, 10 );

				//objectの作成
				bool loop = true;
				// The nested build is turned into a blocking step by polling a local flag one
				// frame at a time. This way AddButtons and ActiveUpdate see a complete ViewObject
				// list.
				CoroutineObject.StartCoroutine( InitCreateCoroutine( new Handler( () =>
				{
					loop = false;
				} ) ) );
				while( loop )
				{
					yield return 0;
				}

				//ボタンの追加
				AddButtons();

				//アンカーアップデート
				ActiveUpdate();
			}
			else
			{
				AddButtons();
			}
		}
		Finish();
	}

	//必要数だけ作成し、あらかじめ非表示にしておく
	IEnumerator InitCreateCoroutine( Handler Finish )
	{
		// Cleared so ViewObject[i] belongs to AnchorList[i], which the AnchorID lookups rely on.
		ViewObject.Clear();

		GameObject PartsPanel = null;
		GameObject MonsterThumbnail = null;

        GameObject UnitSaleParts = null;

        bool MakePartsPanelLoop;
		bool MakeMonsterThumbnail;
        bool MakeUnitSaleParts;

        PlayerUnitAttackFrameModel MonsterFrameModel = null;

		for( int create_count = 0; create_count < AnchorList.Count; create_count++ )
		{
			MakePartsPanelLoop = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel( HomePartsPfefabsModel.PartsName.HelperPanelParts,
						new HandlerObject( ( GameObject b ) =>
						{
							PartsPanel = b;
							MakePartsPanelLoop = false;
						} ) );

			// Reset per pass so a failed frame request leaves null instead of the previous
			// anchor's frame.
			MonsterThumbnail = null;
			MonsterFrameModel = null;
			MakeMonsterThumbnail = true;
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame( true, new HandlerObject( ( GameObject obADS ) =>
			{
				MonsterThumbnail = obADS;
				MakeMonsterThumbnail = false;
			}
			), new Handler( () =>
			{
				//ファクトリで状態が使用不可になっていたらこちら
				MakeMonsterThumbnail = false;
			}
			) );

            // A third request builds the box. The loop below waits for all three, and a frame
            // failure still ends its wait with MonsterThumbnail null.
            MakeUnitSaleParts = true;
            AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel( HomePartsPfefabsModel.PartsName.UnitSaleParts,
                        new HandlerObject( ( GameObject b ) =>
                        {
                            UnitSaleParts = b;
                            MakeUnitSaleParts = false;
                        } ) );

            while( MakePartsPanelLoop || MakeMonsterThumbnail || MakeUnitSaleParts )
			{
				yield return 0;
			}

			HomeHelperPanel2InfoModel PartsPanelStatus = null;
            HomeUnitBoxPartsModel UnitSaleStatus = null;

            //生成オブジェクトの設定
            if ( PartsPanel != null )
			{
				PartsPanelStatus = PartsPanel.GetComponent<HomeHelperPanel2InfoModel>();

				//どのアンカーで使用するか設定
				PartsPanel.transform.parent = AnchorList[ create_count ].transform;
				PartsPanel.transform.localPosition = Vector3.zero;
				PartsPanel.transform.localScale = Vector3.one;
			}

			//画像鯛役モンスターサムネ
			if ( MonsterThumbnail != null )
			{
				MonsterThumbnail.ChangeLayer( AnchorList[ create_count ].layer );
				MonsterThumbnail.transform.parent = PartsPanelStatus.IconAnchor.transform;
				MonsterThumbnail.transform.localPosition = new Vector3( 0, 0, 0 );
				MonsterThumbnail.transform.localScale = Vector3.one;

                MonsterFrameModel = MonsterThumbnail.GetComponent<PlayerUnitAttackFrameModel>();

				MonsterThumbnail.GetComponent<tk2dButton>().enabled = false;
				MonsterThumbnail.GetComponent<BoxCollider>().enabled = false;
			}

            //モンスターサムネ初期化
            GameObject ThumbObject = new GameObject();
            ThumbObject.AddComponent<tk2dSprite>();
            if ( MonsterThumbnail != null )
            {
                ThumbObject.transform.parent = MonsterThumbnail.transform;
            }

            if ( UnitSaleParts != null ) 
            {
                UnitSaleParts.ChangeLayer( AnchorList[ create_count ].layer );
                // The box shares the frame's icon anchor. It is hidden here, and ObjectViewRefresh
                // later decides what to show.
                UnitSaleParts.transform.parent = PartsPanelStatus.IconAnchor.transform;
                UnitSaleParts.transform.localPosition = Vector3.zero;
                UnitSaleParts.transform.localScale = Vector3.one;

                UnitSaleStatus = UnitSaleParts.GetComponent<HomeUnitBoxPartsModel>();
                UnitSaleStatus.HideAllGameObjects();
            }

            ViewObject.Add( new VariableObjectStatus() );
			ViewObject[ ViewObject.Count - 1 ].VariableObject = MonsterThumbnail;
			ViewObject[ ViewObject.Count - 1 ].HelperPanelInfo = PartsPanelStatus;
			ViewObject[ ViewObject.Count - 1 ].MonsterFrameModel = MonsterFrameModel;
            ViewObject[ ViewObject.Count - 1 ].UnitBoxParts = UnitSaleStatus;
            ViewObject[ ViewObject.Count - 1 ].ThumbObject = ThumbObject;


			PartsPanelStatus.PanelCollider.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			// The collider stays disabled until CreateObjectThumbnail enables it for a refreshed
			// row.
			PartsPanelStatus.PanelCollider.enabled = false;

			//母船遷移コマンドを設定

			HomeInnerTransitionModel model = new HomeInnerTransitionModel();

			model = new HomeInnerTransitionModel();
			// This is the panel's only transition, so CreateObjectThumbnail reads it as
			// TransModel[0]. Its arguments are null until then.
			model.Button = PartsPanelStatus.PanelCollider;
			model.DownStateID = 0;
			model.DownType = HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID = (int)HomeFactory.KeriCommand.FriendReFlash;
			model.DownButtonSpecialArguments = null;
			model.HoldStateID = 0;
			model.HoldType = HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID = (int)HomeFactory.KeriCommand.HoldView;
			model.HoldButtonSpecialArguments = null;
			ViewObject[ ViewObject.Count - 1 ].TransModel.Add( model );
		}
		Finish();
	}

	//helper画像サムネイル作成
	void CreateObjectThumbnail( FriendHelperStatusModel[] Status )
	{
		// a indexes both AnchorPositionList and Status, so Status must be at least as long as the
		// position list.
		for( int a = 0; a < AnchorPositionList.Count; a++ )
		{
			if( AnchorPositionList[ a ].GetActive )
			{
				int anchorID = AnchorPositionList[ a ].AnchorID;
				VariableObjectStatus EindObj = ViewObject[ anchorID ];

				//モンサムネ後からのモンスターサムネイル生成
				if( Status[ a ].MainUnitMasterID != -1 )
				{
					int thumbnailMasterID = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus( Status[ a ].MainUnitMasterID ).GraphicID;

					//画像が未生成の時
					if( AnchorPositionList[ a ].ThumbnailLoadCoroutine == null && !AnchorPositionList[ a ].SetObject )
					{
						//キャラのサムネ生成
						AnchorPositionList[ a ].SetCoroutineData( CoroutineObject.StartCoroutine( ThumbnailLoadCoroutine( AnchorPositionList[ a ], thumbnailMasterID ) ) );
					}
					//例外処理　未設定ではないが読込し終わったらこちら
					else if( AnchorPositionList[ a ].ThumbnailLoadCoroutine == null && AnchorPositionList[ a ].ChengeAnchorFlg )
					{
						//サムネをアンカーに張り付け
						if( EindObj.ThumbObject != null )
						{
							AnchorPositionList[ a ].AnchorChenge( EindObj.ThumbObject.GetComponent<tk2dSprite>() );

							//今までいた場所の張り付け解除
							if( EindObj.SetThumbID != a && EindObj.SetThumbID != -1 )
							{
								//離脱しきるまでフラグOFFにしない
								AnchorPositionList[ EindObj.SetThumbID ].ChengeAnchorFinish();

							}
							//情報を今アンカーのに
							EindObj.SetThumbID = a;
						}
					}
					//設置変更時にダミー画像にする
					else if( AnchorPositionList[ a ].ChengeAnchorFlg && EindObj.ThumbObject != null )
					{
						tk2dSprite sprite = EindObj.ThumbObject.GetComponent<tk2dSprite>();

						MonsterThumbnailGraphicModel model = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
						sprite.SetSprite( model.Collection, model.ThumbnailGraphicName );
					}

					//変更できる時
					if ( AnchorPositionList[ a ].ChengeViewReflash )
					{
						//母船遷移コマンドを設定
						ViewObject[ anchorID ].HelperPanelInfo.PanelCollider.enabled = true;

						var button = ViewObject[ anchorID ].TransModel[ 0 ];
						// The tap carries the position index and the stored nextStateID, not a
						// user number. The hold carries only the index.
						button.DownButtonSpecialArguments = new int[] { a , nextStateID };
						button.HoldButtonSpecialArguments = new int[] { a };
					}
					
				}
			}
		}
	}

	//Objectの表示のリフレッシュ
	void ObjectViewRefresh( FriendHelperStatusModel[] Status )
	{
		//変更できるか見分けるのに使う
		int StateID = 0;
		if( Status.Length > 0 )
		{
			StateID = Status[ 0 ].FriendState;
		}

		for( int a = 0; a < AnchorPositionList.Count; a++ )
		{
			if( AnchorPositionList[ a ].GetActive )
			{
				int anchorID = AnchorPositionList[ a ].AnchorID;
				if( anchorID != -1 )
				{
					//情報変更時のみ
					if ( AnchorPositionList[ a ].ChengeViewReflash )
					{
						//ユーザー名、リーダー、友人ptに総合力
						HomeHelperPanel2InfoModel panel = ViewObject[ anchorID ].HelperPanelInfo;
						for( int b = 0; b < panel.Name.Length; b++ )
						{
							panel.Name[ b ].text = Status[ a ].Name;
						}

						for( int b = 0; b < panel.Rank.Length; b++ )
						{
							panel.Rank[ b ].text = Status[ a ].UserRank.ToString();
						}

						for( int b = 0; b < panel.Point.Length; b++ )
						{
							panel.Point[ b ].text = Status[ a ].BondsPoint.ToString();
						}

						//友達申請状態を変える
						panel.FriendType1.SetActive( Status[ a ].FriendFlg );
						panel.FriendPointPanel.SetActive( Status[ a ].FriendFlg );
						panel.FriendType2.SetActive( !Status[ a ].FriendFlg );
						panel.NoFriendPointPanel.SetActive( !Status[ a ].FriendFlg );

						//属性取得
						int attribute = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus( Status[ a ].MainUnitMasterID ).Attribute;

						//フレーム属性、デコぬり替え
						PlayerUnitAttackFrameModel MonsterFrameModel = ViewObject[ anchorID ].MonsterFrameModel;
						// The frame may be null if its factory request failed. Recolouring is then
						// skipped, but the rest of the row is still filled.
						if( MonsterFrameModel != null )
						{
							MonsterFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite( MonsterFrameModel.UnitFrameSpriteNames[ attribute ] );
							MonsterFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite( MonsterFrameModel.UnitDecoSpriteNames[ attribute ] );
						}

						//表示終了する
						AnchorPositionList[ a ].ViewReflashFinish();

						//枠内モンスター情報スペースを初期化
						HomeUnitBoxPartsModel UnitSubIcon = ViewObject[ anchorID ].UnitBoxParts;

						if ( UnitSubIcon != null )
						{
							FriendHelperManager HelperManagerInstance = AbstractManager<FriendHelperManager>.GetInstance();

							// Everything is hidden first. Only the level and stat helpers below
							// turn LevelObject back on.
							UnitSubIcon.HideAllGameObjects();

							MonsterStatusInfo MainMonsterInfo = null;
							MonsterStatusInfo SubMonsterInfo = null;

							// A master ID of -1 means no unit, and its info stays null.
							if ( Status[ a ].MainUnitMasterID != -1 )
							{
								MainMonsterInfo = new MonsterStatusInfo( Status[ a ].MainUnitLevel,
																		 Status[ a ].MainUnitHPPlus,
																		 Status[ a ].MainUnitATKPlus,
																		 Status[ a ].MainUnitRecoveryPlus,
																		 Status[ a ].MainActiveSkillLv,
																		 Status[ a ].MainUnitMasterID, null );
							}

							if ( Status[ a ].SubUnitMasterID != -1 )
							{
								SubMonsterInfo = new MonsterStatusInfo( Status[ a ].SubUnitLevel,
																		Status[ a ].SubUnitHPPlus,
																		Status[ a ].SubUnitATKPlus,
																		Status[ a ].SubUnitRecoveryPlus,
																		0,
																		Status[ a ].SubUnitMasterID, null );
							}

							// The totals add the main unit's full values to the sub unit's share.
							// For example, if NowAllATK returns 1000 and NowAllATKSub returns 200,
							// AllAttack is 1200. With no main unit, only the sub share is counted.
							int AllAttack = 0;
							int AllHP = 0;
							int AllRecovery = 0;

							if ( MainMonsterInfo != null )
							{
								AllAttack = MainMonsterInfo.NowAllATK();
								AllHP = MainMonsterInfo.NowAllHP();
								AllRecovery = MainMonsterInfo.NowAllREC();
							}

							if ( SubMonsterInfo != null )
							{
								AllAttack += SubMonsterInfo.NowAllATKSub();
								AllHP += SubMonsterInfo.NowAllHPSub();
								AllRecovery += SubMonsterInfo.NowAllRECSub();
							}
							
							// Recovery, HP and Attack sorts show the matching total. The other
							// listed sorts show the main unit's level. A sort value not listed
							// leaves the box as HideAllGameObjects left it.
							switch( HelperManagerInstance.NowFriendSortAttribute )
							{
								case FriendListComparer.FriendSortAttribute.Friend:
								case FriendListComparer.FriendSortAttribute.RegistTime:
									ShowHelperMonsterLevel( UnitSubIcon, MainMonsterInfo );
									break;
								case FriendListComparer.FriendSortAttribute.LogInTime:
									ShowHelperMonsterLevel( UnitSubIcon, MainMonsterInfo );
									break;
								case FriendListComparer.FriendSortAttribute.Recovery:
									ShowHelperNumericStatus( UnitSubIcon, AllRecovery );
									break;
								case FriendListComparer.FriendSortAttribute.HP:
									ShowHelperNumericStatus( UnitSubIcon, AllHP );
									break;
								case FriendListComparer.FriendSortAttribute.Attack:
									ShowHelperNumericStatus( UnitSubIcon, AllAttack );
									break;
								case FriendListComparer.FriendSortAttribute.Rank:
									ShowHelperMonsterLevel( UnitSubIcon, MainMonsterInfo );
									break;
								case FriendListComparer.FriendSortAttribute.Attribute:
									ShowHelperMonsterLevel( UnitSubIcon, MainMonsterInfo );
									break;
								case FriendListComparer.FriendSortAttribute.Level:
									ShowHelperMonsterLevel( UnitSubIcon, MainMonsterInfo );
									break;
							}
						}
					}
				}
			}
		}

	}

	//モンスターの枠内に表示するモンスター情報をレベルに変更
	void ShowHelperMonsterLevel( HomeUnitBoxPartsModel partsModel, MonsterStatusInfo info )
	{
		// If the info or its master status is missing, control falls through to the loop below.
		// Every label then reads "LV.0", and LevelObject is not activated.
		if( info != null )
		{
			df_MonsterStatus MainStatus = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus( info.MonsterID );
			if( MainStatus != null )
			{
				partsModel.LevelObject.SetActive( true );

				for( int view = 0; view < partsModel.LevelCount.Length; view++ )
				{
					// Only the first label gets the inline-styled text with MaxLevel, and only
					// once the level reaches or passes it. For example, with MaxLevel 99 and Level
					// 99, label 0 gets the styled text and label 1 reads "LV.99". With Level 50,
					// every label reads "LV.50".
					if( view == 0 && info.Level >= MainStatus.MaxLevel )
					{
						partsModel.LevelCount[ view ].inlineStyling = true;
						partsModel.LevelCount[ view ].text = "^m09LV." + MainStatus.MaxLevel.ToString();
					}
					else
					{
						partsModel.LevelCount[ view ].text = "LV." + info.Level.ToString();
					}
				}

				// Returning here skips the "LV.0" fallback below.
				return;
			}
		}

		for( int view = 0; view < partsModel.LevelCount.Length; view++ )
		{
			partsModel.LevelCount[ view ].text = "LV.0";
		}
	}

	//モンスターの枠内に表示するモンスター情報を任意の数値に変更
	void ShowHelperNumericStatus( HomeUnitBoxPartsModel partsModel, int num )
	{
		// The raw number is written to every label with no prefix.
		partsModel.LevelObject.SetActive( true );

		for( int view = 0; view < partsModel.LevelCount.Length; view++ )
		{
			partsModel.LevelCount[ view ].text = num.ToString();
		}
	}

	public override void ActiveUpdate( float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		// The base update runs first so GetActive and AnchorID are current. CreateObjectThumbnail
		// must run before ObjectViewRefresh, because ObjectViewRefresh calls ViewReflashFinish on
		// the same positions it checks.
		base.ActiveUpdate( minX, maxX, minY, maxY );

		//サムネイル作成
		CreateObjectThumbnail( Status );

		//HPなど情報更新(リーダースキル、ソート変更時)
		ObjectViewRefresh( Status );

	}
}
