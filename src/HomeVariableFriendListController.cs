/*
 * Builds and refreshes a list of friend panels, one per anchor owned by the base controller.
 * SetCreateObjects runs GraphicRefleshCoroutine on the supplied MonoBehaviour, which stores the
 * status array. On the first graphic refresh it creates the anchors and waits for
 * InitCreateCoroutine to build a panel, monster frame and sprite holder for each anchor, then adds
 * buttons and calls ActiveUpdate. ActiveUpdate runs the base update, then CreateObjectThumbnail
 * and ObjectViewRefresh. Both pair anchor position index a with Status[a], and the position's
 * AnchorID with ViewObject[AnchorID].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeVariableFriendListController : HomeVariableControllerBase
{
	List<tk2dButton> PlateInfoButtons;	//ページ遷移ボタン

	/// <summary>
	/// Kept so that ActiveUpdate, which takes no arguments, can read the last list passed in. It is
	/// indexed by anchor position, so it needs at least as many entries as AnchorPositionList.
	/// </summary>
	FriendHelperStatusModel[] Status;	//helper情報

//初期化
	public HomeVariableFriendListController( HomeVariableModel m, MonoBehaviour CoroutineObj ) : base( m, CoroutineObj )
	{
		PlateInfoButtons = new List<tk2dButton>();

		// Active checks use the window manager's inner camera, the same camera assigned to every
		// panel button below.
		SetActiveCheckCamera( AbstractManager<WindowManager>.GetInstance().GetInnerCamera() );
	}

//外部からobjectの作成
	public void SetCreateObjects( FriendHelperStatusModel[] Status, bool GraphicReflesh, Handler Finish )
	{
		// The work runs as a coroutine on the MonoBehaviour given to the constructor, so it spans
		// frames. Finish is the only signal that it has completed.
		CoroutineObject.StartCoroutine( GraphicRefleshCoroutine( Status, GraphicReflesh, Finish ) );
	}

	IEnumerator GraphicRefleshCoroutine( FriendHelperStatusModel[] Status, bool GraphicReflesh, Handler Finish )
	{
		// Stored first so the ActiveUpdate call below, and any later one from outside, fills rows
		// from this list.
		this.Status = Status;

		SetGraphicReflash( GraphicReflesh );

		if( GraphicReflesh )
        {
			SetViewCount( Status.Length );

			//ObjectAnchorを作成
			if( AnchorList == null )
            {
				// Anchors are built only when none exist, sized to this call's list. Later
				// refreshes reuse them and only go through the else branch.
				AnchorCreate( Status.Length, model.PlacementRevers, 10 );

				//objectの作成
				bool loop = true;
				// The callback clears a local flag and the loop below yields one frame at a time
				// until it does. This makes the nested build a blocking step, so AddButtons and
				// ActiveUpdate only run once every ViewObject entry is filled.
				CoroutineObject.StartCoroutine( InitCreateCoroutine( new Handler(()=>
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
				//ボタンの追加
				AddButtons();
			}
        }
		// Reached on every path, including when GraphicReflesh is false and nothing is rebuilt.
		Finish();
	}

	//必要数だけ作成し、あらかじめ非表示にしておく
	IEnumerator InitCreateCoroutine( Handler Finish )
	{
		// Cleared so entry i is created for AnchorList[i]. The later ViewObject[AnchorID] lookups
		// depend on that alignment.
		ViewObject.Clear();

		GameObject PartsPanel = null;
		GameObject MonsterThumbnail = null;

		bool MakePartsPanelLoop;
		bool MakeMonsterThumbnail;

		PlayerUnitAttackFrameModel MonsterFrameModel = null;

		for ( int create_count = 0; create_count < AnchorList.Count; create_count++ )
		{
			MakePartsPanelLoop = true;
			// Both factory requests are issued before the wait below, so they can complete in the
			// same frames.
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel( HomePartsPfefabsModel.PartsName.FriendPanelParts,
						new HandlerObject( ( GameObject b ) =>
						{
							PartsPanel = b;
							MakePartsPanelLoop = false;
						} ) );

			MakeMonsterThumbnail = true;
			// Reset on each pass so a failed frame request leaves null rather than the previous
			// anchor's frame.
			MonsterThumbnail = null;
			MonsterFrameModel = null;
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

			// Both factory requests must answer before the panel can be wired. The thumbnail
			// factory's failure callback also ends the wait, leaving MonsterThumbnail null.
			while( MakePartsPanelLoop || MakeMonsterThumbnail )
			{
				yield return 0;
			}

			FriendListPartsModel PartsPanelStatus = null;

			//生成オブジェクトの設定
			if( PartsPanel != null )
            {
				PartsPanelStatus = PartsPanel.GetComponent<FriendListPartsModel>();

				//どのアンカーで使用するか設定
				GameObjectExtension.ChangeLayer( PartsPanel, AnchorList[create_count].layer );
				PartsPanel.transform.parent = AnchorList[create_count].transform;
				PartsPanel.transform.localPosition = Vector3.zero;
				PartsPanel.transform.localScale = Vector3.one;
			}

			//画像鯛役モンスターサムネ
			if( MonsterThumbnail != null  )
			{
				GameObjectExtension.ChangeLayer( MonsterThumbnail, AnchorList[create_count].layer );
				MonsterThumbnail.transform.parent = PartsPanelStatus.IconAnchor.transform;
				MonsterThumbnail.transform.localPosition = new Vector3( 0, 0, 0 );
				MonsterThumbnail.transform.localScale = Vector3.one;

				MonsterFrameModel = MonsterThumbnail.GetComponent<PlayerUnitAttackFrameModel>();

				// The frame's own button and collider are switched off. Input for the row goes
				// through the panel buttons configured below.
				MonsterThumbnail.GetComponent<tk2dButton>().enabled = false;
				MonsterThumbnail.GetComponent<BoxCollider>().enabled = false;
			}

			//モンスターサムネ初期化
			GameObject ThumbObject = null;
			if( MonsterThumbnail != null )
			{
				// A bare sprite child of the frame is created here. CreateObjectThumbnail later
				// hands its tk2dSprite to an anchor position or swaps it to the dummy graphic.
				ThumbObject = new GameObject();
				ThumbObject.AddComponent<tk2dSprite>();
				ThumbObject.transform.parent = MonsterThumbnail.transform;
				ThumbObject.transform.localPosition = Vector3.zero;
				ThumbObject.transform.localScale = Vector3.one;
			}

			ViewObject.Add( new VariableObjectStatus() );
			ViewObject[ViewObject.Count - 1].VariableObject = MonsterThumbnail;
			ViewObject[ViewObject.Count - 1].FriendPanelInfo = PartsPanelStatus;
			ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;
			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;

			PartsPanelStatus.PlateButton.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			// The plate stays disabled until CreateObjectThumbnail finds a main unit for the row.
			PartsPanelStatus.PlateButton.enabled = false;

			//母船遷移コマンドを設定

			HomeInnerTransitionModel model = new HomeInnerTransitionModel();
			// TransModel order is fixed: 0 accept, 1 cancel, 2 plate. CreateObjectThumbnail writes
			// arguments by these indices, so reordering breaks it. Arguments stay null here and
			// are filled per row later.
			model.Button = ViewObject[ViewObject.Count - 1].FriendPanelInfo.FriendOk;
			model.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			model.DownStateID = 0;
			model.DownType = HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID = (int)HomeFactory.KeriCommand.FriendApplyOk;
			model.DownButtonSpecialArguments = null;
			model.HoldStateID = 0;
			model.HoldType = HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID = -1;
			model.HoldButtonSpecialArguments = null;
			ViewObject[ViewObject.Count - 1].TransModel.Add( model );

			model = new HomeInnerTransitionModel();
			model.Button = ViewObject[ViewObject.Count - 1].FriendPanelInfo.FriendCancel;
			model.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			model.DownStateID = 0;
			model.DownType = HomeFactory.HomeScreenType.none;
			// Accept and cancel share a command ID. The second value in their arguments, 0 or 1,
			// is what tells them apart.
			model.DownButtonSpecialCommandID = (int)HomeFactory.KeriCommand.FriendApplyOk;
			model.DownButtonSpecialArguments = null;
			model.HoldStateID = 0;
			model.HoldType = HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID = -1;
			model.HoldButtonSpecialArguments = null;
			ViewObject[ViewObject.Count - 1].TransModel.Add( model );

			model = new HomeInnerTransitionModel();
			model.Button = ViewObject[ViewObject.Count - 1].FriendPanelInfo.PlateButton;
			model.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			model.DownStateID = 0;
			model.DownType = HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID = (int)HomeFactory.KeriCommand.UserDetailsWindow;
			model.DownButtonSpecialArguments = null;
			model.DownSoundID = 2;
			model.HoldStateID = 0;
			model.HoldType = HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID = (int)HomeFactory.KeriCommand.HoldView;
			model.HoldButtonSpecialArguments = null;
			ViewObject[ViewObject.Count - 1].TransModel.Add( model );
		}
		Finish();
	}

	//helper画像サムネイル作成
	void CreateObjectThumbnail( FriendHelperStatusModel[] Status )
	{
		// Each active position is handled independently. Positions whose row has no main unit
		// (MainUnitMasterID -1) get no thumbnail, frame colour or argument update.
		for( int a = 0; a < AnchorPositionList.Count; a++ )
        {
			if( AnchorPositionList[a].GetActive )
            {
				int anchorID = AnchorPositionList[a].AnchorID;
				VariableObjectStatus EindObj = ViewObject[anchorID];


				//モンサムネ後からのモンスターサムネイル生成
				if ( Status[a].MainUnitMasterID != -1 )
				{
					int thumbnailMasterID = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus( Status[a].MainUnitMasterID ).GraphicID;

					bool FrameRefleshFlg = false;

					//画像が未生成の時
					if ( AnchorPositionList[a].ThumbnailLoadCoroutine == null && !AnchorPositionList[a].SetObject )
					{
						//キャラのサムネ生成
						AnchorPositionList[a].SetCoroutineData( CoroutineObject.StartCoroutine( ThumbnailLoadCoroutine( AnchorPositionList[a], thumbnailMasterID ) ) );
						FrameRefleshFlg = true;
					}
					//例外処理　未設定ではないが読込し終わったらこちら
					else if( AnchorPositionList[a].ThumbnailLoadCoroutine == null && AnchorPositionList[a].ChengeAnchorFlg )
					{
						//サムネをアンカーに張り付け
						if( EindObj.ThumbObject != null )
						{
							AnchorPositionList[a].AnchorChenge( EindObj.ThumbObject.GetComponent<tk2dSprite>() );

							//今までいた場所の張り付け解除
							if( EindObj.SetThumbID != a && EindObj.SetThumbID != -1 )
							{
								//離脱しきるまでフラグOFFにしない
								AnchorPositionList[EindObj.SetThumbID].ChengeAnchorFinish();

							}
							//情報を今アンカーのに
							EindObj.SetThumbID = a;
						}
						FrameRefleshFlg = true;
					}
					//設置変更時にダミー画像にする
					else if( AnchorPositionList[a].ChengeAnchorFlg && EindObj.ThumbObject != null )
					{
						tk2dSprite sprite = EindObj.ThumbObject.GetComponent<tk2dSprite>();

						MonsterThumbnailGraphicModel Thumbnailmodel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
						sprite.SetSprite( Thumbnailmodel.Collection, Thumbnailmodel.ThumbnailGraphicName );
					}

					// The frame is recoloured only when a load started or the sprite was
					// reattached, not for dummy updates. The attribute must be a valid index into
					// both sprite-name arrays.
					if( FrameRefleshFlg && ViewObject[anchorID].MonsterFrameModel != null )
                    {
						//属性取得
						int attribute = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus( Status[a].MainUnitMasterID ).Attribute;

						//フレーム属性、デコぬり替え
						PlayerUnitAttackFrameModel MonsterFrameModel = ViewObject[anchorID].MonsterFrameModel;
						MonsterFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite( MonsterFrameModel.UnitFrameSpriteNames[attribute] );
						MonsterFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite( MonsterFrameModel.UnitDecoSpriteNames[attribute] );
					}

					//母船遷移コマンドを設定
					ViewObject[anchorID].FriendPanelInfo.PlateButton.enabled = true;

					var button = ViewObject[anchorID].TransModel[0];
					// Each row's buttons carry that user's number. The plate uses it for both tap
					// and hold.
					button.DownButtonSpecialArguments = new int[] { Status[a].UserNumber , 0 };

					button = ViewObject[anchorID].TransModel[1];
					button.DownButtonSpecialArguments = new int[] { Status[a].UserNumber , 1 };

					button = ViewObject[anchorID].TransModel[2];
					button.DownButtonSpecialArguments = new int[] { Status[a].UserNumber };
					button.HoldButtonSpecialArguments = new int[] { Status[a].UserNumber };
				}
			}
		}
	}

	//Objectの表示のリフレッシュ
	void ObjectViewRefresh( FriendHelperStatusModel[] Status )
	{
		//変更できるか見分けるのに使う
		int StateID = 0;
		// The state comes from the first entry only and applies to every row. With state 3, the
		// login time shows and accept/cancel are hidden. With state 2, it is the reverse. Any
		// other value, including 0 for an empty list, hides all three.
		if( Status.Length > 0 )
        {
			StateID = Status[0].FriendState;
        }

		for( int a = 0; a < AnchorPositionList.Count; a++ )
		{
			if ( AnchorPositionList[ a ].GetActive )
			{
				int anchorID = AnchorPositionList[a].AnchorID;
				// -1 marks a position with no view object assigned.
				if( anchorID != -1 )
                {
					//ユーザー名、リーダー
					FriendListPartsModel panel = ViewObject[ anchorID ].FriendPanelInfo;
					for( int b = 0; b < panel.Name.Length; b++ )
					{
						panel.Name[b].text = Status[a].Name;
					}

					for( int b = 0; b < panel.Rank.Length; b++ )
					{
						panel.Rank[b].text = Status[a].UserRank.ToString();
					}

					for( int b = 0; b < panel.LastLoginText.Length; b++ )
					{
						// The relative login text is recomputed on every refresh.
						panel.LastLoginText[b].text = Status[a].LastLoginForNowTime();
					}

					//ログイン時間表示を変更可能の時でのみ
					panel.LastLoginAnchor.SetActive( StateID == 3 );

					panel.FriendOk.gameObject.SetActive( StateID == 2 );
					panel.FriendCancel.gameObject.SetActive( StateID == 2 );
				}
			}
		}
	}

	public override void ActiveUpdate( float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		// The base update runs first so GetActive and AnchorID reflect the current view range
		// before rows are filled.
		base.ActiveUpdate(minX, maxX, minY, maxY);

		//サムネイル作成
		CreateObjectThumbnail( Status );

		//HPなど情報更新(リーダースキル、ソート変更時)
		ObjectViewRefresh( Status );
	}

	public override void ObjectDelete()
	{
		// The button list is emptied before the base teardown.
		if( PlateInfoButtons != null )
		{
			PlateInfoButtons.Clear();
		}

		base.ObjectDelete();
	}
}
