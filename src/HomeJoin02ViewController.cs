/*
 * Shows the passive skill slots of the synthesis base monster, one per base or addable passive.
 * Each slot gets an icon per view model with press and hold touch events, and the currently
 * selected add slot is marked. Each view model has a child controller, created in AddModel at the
 * same index, which then builds the list of removable skills and sets the scroll limit from its
 * height. Update passes the frame on to every child after the base update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ホーム画面(内部):合成[３－２]
/// </summary>
public class HomeJoin02ViewController : HomeViewControllerBase
{
	//ViewModelリスト
	List<HomeJoin02ViewModel> ViewModels;
	
	//子Controllerリスト
	List<HomeVariableJoin02ViewController> VariableController;
	Dictionary<int, List<HomePassiveIconSubModel>> PassiveIconSubList;	//スクロール用に作成したパッシブアイコンサブオブジェクトのList.Dictionaryのキーは合成対象のインデックス.
	
	public HomeJoin02ViewController( PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj ) : base( type, CoroutineObj )
	{
		ViewModels = new List<HomeJoin02ViewModel>();
		VariableController = new List<HomeVariableJoin02ViewController>();
		PassiveIconSubList = new Dictionary<int, List<HomePassiveIconSubModel>>();
	}
	
	public override void AddModel( HomeInnerUIStatusValueModel m )
	{
		base.AddModel( m );
		HomeJoin02ViewModel model = m.ValueObject.GetComponent<HomeJoin02ViewModel>();
		// The child controller is built around the model's VariableObject and added at the same
		// index as the model, so VariableController[i] pairs with ViewModels[i].
		VariableController.Add( new HomeVariableJoin02ViewController( model.VariableObject, CoroutineObject ) );
		ViewModels.Add( model );
	}
	
	public override void ObjectDelete()
	{
		PassiveIconSubList.Clear();
		base.ObjectDelete();
	}
	
	public override void ViewUpdate( bool GraphicReflesh, Handler Finish )
	{
		base.ViewUpdate( GraphicReflesh, null );
		CoroutineObject.StartCoroutine( ViewUpdateCoroutine( GraphicReflesh, Finish ) );
	}
	
	IEnumerator ViewUpdateCoroutine( bool GraphicReflesh, Handler Finish )
	{
		//メインモンスター情報取得
		BoxMonsterStatusInfo Info = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID( AbstractManager<MonsterJoinManager>.GetInstance().JoinMonsterBoxID );
		
		//スキル取得
		List<int> SkillIDList = new List<int>();
		List<int> AddIDList = new List<int>();
		// AddIDList runs parallel to SkillIDList: the base slot gets -1, filled slots get the join
		// skill's AddID, and empty slots get -2, -3 and so on, so each empty slot has its own
		// value. Example: base 12, MaxAddCount 3, one join skill with ID 5 and AddID 40 gives
		// 12,5,0,0 and -1,40,-2,-3.
		if( Info.MonsterStatus.baseStatus.PassiveSkillID != 0 ) {
			SkillIDList.Add( Info.MonsterStatus.baseStatus.PassiveSkillID );
			AddIDList.Add( -1 );
		}
		JoinPassiveSkillInfo[] SkillID =  AbstractManager<MonsterJoinManager>.GetInstance().GetAddPassiveSkillID();
		int MaxAddCount = Info.MonsterStatus.GetNowAddPossiblePassiveCount();
		int MinusAddID = -2;
		for( int i = 0 ; i < MaxAddCount ; i++ )
		{
			if( i < SkillID.Length ) {
				SkillIDList.Add( SkillID[i].SkillID );
				AddIDList.Add( SkillID[i].AddID );
			}else{
				SkillIDList.Add( 0 );
				AddIDList.Add( MinusAddID );
				MinusAddID--;
			}
		}
		
		//表示の更新
		for( int i = 0 ; i < ViewModels.Count ; i++ )
		{
			//パッシブスキルアイコンの表示作成
			for( int t = 0 ; t < SkillIDList.Count ; t++ )
			{
				int ID = SkillIDList[t];

				bool loop = true;
				SetCreateObject_TypeIcon( ID, ViewModels[i].PassiveIconSelectSlotAnchors[t], GraphicReflesh, new Handler( delegate{ loop = false; } ) );
				while( loop ) yield return 0;
				
				//フレッシュ時の追加処理
				if( GraphicReflesh )
				{
					//タッチイベント
					tk2dButton button = ViewModels[i].PassiveIconSelectSlotAnchors[t].GetComponent<tk2dButton>();
					button.viewCamera = AbstractManager<HomeInnerScreenManager>.GetInstance().ScreenCamera;
					HomeInnerTransitionModel TouchModel = new HomeInnerTransitionModel();
					TouchModel.Button = button;
					TouchModel.DownStateID = 0;
					TouchModel.DownType = HomeFactory.HomeScreenType.none;
					TouchModel.DownButtonSpecialCommandID = 80;
					TouchModel.DownButtonSpecialArguments = new int[]{AddIDList[t]};
					TouchModel.HoldStateID = 0;
					TouchModel.HoldType = HomeFactory.HomeScreenType.none;
					TouchModel.HoldButtonSpecialCommandID = 81;
					TouchModel.HoldButtonSpecialArguments = new int[]{SkillIDList[t]};
					AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonEvent( TouchModel );
					
					loop = true;//パッシブアイコンサブの作成
					GameObject obj = null;
					
					AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel( HomePartsPfefabsModel.PartsName.PassiveIconSub, delegate( GameObject o ) { obj = o;  loop = false; } );
					while( loop ) yield return 0;
					
					if( obj != null )
					{
						obj.transform.parent = ViewModels[i].PassiveIconSelectSlotAnchors[t].transform;
						obj.ChangeLayer( ViewModels[i].PassiveIconSelectSlotAnchors[t].layer );
						obj.transform.localPosition = Vector3.zero;
						obj.transform.localScale = Vector3.one;
						ala.Add( obj );
						HomePassiveIconSubModel m = obj.GetComponent<HomePassiveIconSubModel>();
						// Overlay and selection markers start hidden; the selection marker is set
						// for the chosen slot further down.
						m.PassiveIconOver.SetActive( false );
						m.PassiveIConSel.SetActive( false );
						
						//固定パッシブの表示
						if( Info.MonsterStatus.CheckFixingPassive() ) {
							m.PassiveIConFix.SetActive( t == 0 );
						}else{
							m.PassiveIConFix.SetActive( false );
						}
						
						if( !PassiveIconSubList.ContainsKey( i ) ) {
							PassiveIconSubList.Add( i, new List<HomePassiveIconSubModel>() );
						}
						PassiveIconSubList[i].Add( m );
					}
				}
			}
			
			//選択アイコンのエフェクト更新
			if( PassiveIconSubList.ContainsKey( i ) )
			{
				// Positions in the sub model list follow creation order. With SelectIndex -1 every
				// selection marker is hidden; otherwise only the one at that position is shown.
				HomePassiveIconSubModel[] passiveIconSubs = PassiveIconSubList[i].ToArray();
				int SelectIndex = AbstractManager<MonsterJoinManager>.GetInstance().GetNowSelectAddPassiveSkillNum();
				for( int t = 0 ; t < passiveIconSubs.Length ; t++ ) {
					if( SelectIndex == -1 ) {
						passiveIconSubs[t].PassiveIConSel.SetActive( false );
					}else{
						if( SelectIndex == t ) {
							passiveIconSubs[t].PassiveIConSel.SetActive( true );
						}else{
							passiveIconSubs[t].PassiveIConSel.SetActive( false );
						}
					}
				}
			}
			
			
			//そもそも追加追加パッシブスキルを設定できるかどうか
			ViewModels[i].NonSetPassiveSkill.SetActive( MaxAddCount == 0 );
		}
		
		// The removable skill info is fetched once and handed to every child controller.
		JoinPassiveSkillInfo[] R_SkillID =  AbstractManager<MonsterJoinManager>.GetInstance().GetRemovePassiveSkillInfo();
		//各リストに対し子Controllerの生成
		for( int i = 0 ; i < ViewModels.Count ; i++ )
		{
			bool loop = true;
			// Waits for each child to finish building. When the model's scroll flag is set, its
			// scroll range is then capped at the child's current height.
			VariableController[i].SetCreateObjects( R_SkillID, VariableReflesh, new Handler( delegate{ loop = false; } ) );
			while( loop ) yield return 0;
		
			//スクロールイベント更新
			if( model[i].ScrollMoveFlg ) {
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition( ScrollTouchIDDict[i],VariableController[i].GetNowVariableModelHeight() );
			}
		}
		
		Finish();
	}
	
	public override void Update()
	{
		base.Update();
		for( int i = 0 ; i < VariableController.Count ; i++ )
		{
			// Each child controller gets its per-frame update after the base update.
			VariableController[i].ActiveUpdate( 0f, 1f, 0f, 1f );
		}
	}
	
}
