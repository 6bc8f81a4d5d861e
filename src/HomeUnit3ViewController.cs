/*
 * Fills every registered unit-detail view with the main and sub unit's stats, names, skills and
 * graphics, then calls the caller's handler when done. ViewUpdate starts one coroutine that fills
 * all text and icon state at once, then loads graphics one at a time, waiting on each loader's
 * callback before the next. The graphic helpers each run as their own coroutine on CoroutineObject
 * and report through a Handler. Created objects go into ala, and passive sub-icon models are
 * stored per view index in PassiveIconSubList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeUnit3ViewController : HomeViewControllerBase
{
	/// <summary>
	/// One entry per AddModel call, in call order; the index k used below for a view is also its
	/// key in PassiveIconSubList.
	/// </summary>
	private List<HomeUnit3ViewModel> ViewModels = new List<HomeUnit3ViewModel>();

	/// <summary>
	/// Keyed by the view's index in ViewModels. Entries are only appended, one per created passive
	/// sub-icon, and are dropped only by ObjectDelete, so each refresh with graphics on adds to the
	/// existing lists.
	/// </summary>
	private Dictionary<int, List<HomePassiveIconSubModel>> PassiveIconSubList = new Dictionary<int, List<HomePassiveIconSubModel>>();

	public HomeUnit3ViewController( PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj )
		: base( type, CoroutineObj )
	{
	}

	/// <summary>
	/// The base registers the model first; the value object must carry a HomeUnit3ViewModel
	/// component, or a null is stored and the update loop fails on it.
	/// </summary>
	public override void AddModel( HomeInnerUIStatusValueModel m )
	{
		base.AddModel( m );
		HomeUnit3ViewModel viewModel = m.ValueObject.GetComponent<HomeUnit3ViewModel>();
		ViewModels.Add( viewModel );
	}
	
	/// <summary>
	/// The base update is given a null handler, so only this class's coroutine reports completion
	/// through Finish.
	/// </summary>
	public override void ViewUpdate( bool GraphicReflesh, Handler Finish )
	{
		base.ViewUpdate( GraphicReflesh, null );
		CoroutineObject.StartCoroutine( ViewUpdateCoroutine( GraphicReflesh, Finish ) );
	}

	public override void ObjectDelete()
	{
		PassiveIconSubList.Clear();
		base.ObjectDelete();
	}

	/// <summary>
	/// Finish is called directly at the end with no null check, so callers must pass a handler.
	/// </summary>
	private IEnumerator ViewUpdateCoroutine( bool GraphicReflesh, Handler Finish )
	{
		MonsterStatusInfo Info = AbstractManager<UnitViewManager>.GetInstance().GetViewMonsterInfo();
		MonsterStatusInfo Info_Sub = AbstractManager<UnitViewManager>.GetInstance().GetViewMonsterInfo_Sub();
		int ATK;
		int ATK_Sub;
		
		int Hp;
		int TotalHPPlus;
		int HpSubPlus;
		
		int Rec;
		int TotalRECPlus;
		int RecSubPlus;
		
		ATK = 0;
		ATK_Sub = 0;

		Hp = 0;
		TotalHPPlus = 0;
		HpSubPlus = 0;

		Rec = 0;
		TotalRECPlus = 0;
		RecSubPlus = 0;

		// Main unit values. ATK is kept apart from the sub's, while HP and recovery are summed
		// with it below.
		if ( Info != null ) {
			ATK += Info.NowAllATK();
			
			Hp += Info.NowAllHP();
			TotalHPPlus += Info.HPPlus;
			HpSubPlus += Info.NowHPPlus();

			Rec += Info.NowAllREC();
			TotalRECPlus += Info.RECPlus;
			RecSubPlus += Info.NowRECPlus();
		}

		// Example: a main NowAllHP of 1000 and a sub NowAllHPSub of 300 give Hp 1300. With no sub
		// unit, only the main values remain.
		if ( Info_Sub != null ) {
			ATK_Sub += Info_Sub.NowAllATKSub();

			Hp += Info_Sub.NowAllHPSub();
			TotalHPPlus += Info_Sub.HPPlus;
			HpSubPlus += Info_Sub.NowHPPlus();

			Rec += Info_Sub.NowAllRECSub();
			TotalRECPlus += Info_Sub.RECPlus;
			RecSubPlus += Info_Sub.NowRECPlus();
		}

		// Element, race, rarity, attack type, bomb skill and stand image all come from the main
		// unit.
		MonsterStatusInfo baseInfo = Info;

		// First pass, with no waiting: text and icon state for every view, so all views are filled
		// before any graphic loads.
		for( int k = 0; k < ViewModels.Count; ++k ) {
			// Both max-level marks are reset here so a unit that is no longer at max level loses
			// its mark; lines further down turn them back on.
			ViewModels[ k ].MainLevelMaxObject.SetActive( false );
			ViewModels[ k ].SubLevelMaxObject.SetActive ( false );

			if ( baseInfo != null ) {
				SetElement( ViewModels[ k ].ElementModel, baseInfo.baseStatus.Attribute );
			} else {
				SetElement( ViewModels[ k ].ElementModel, -1 );
			}

			// RaceModels needs at least three entries. The third slot is always cleared with -1.
			SetRace( ViewModels[ k ].RaceModels[ 0 ], baseInfo != null ? baseInfo.baseStatus.Tribe1 : -1 );
			SetRace( ViewModels[ k ].RaceModels[ 1 ], baseInfo != null ? baseInfo.baseStatus.Tribe2 : -1 );
			SetRace( ViewModels[ k ].RaceModels[ 2 ], -1 );
			
			for( int i = 0; i < ViewModels[ k ].NumberText.Length; ++i ) {
				if ( baseInfo != null ) {
					// The ID is zero-padded to four digits, for example 42 gives "No.0042".
					ViewModels[ k ].NumberText[ i ].text = string.Format( "No.{0:0000}", baseInfo.baseStatus.PictureBookID );
				} else {
					ViewModels[ k ].NumberText[ i ].text = "No.0000";
				}
			}
			
			for( int i = 0; i < ViewModels[ k ].MonsterName.Length; ++i ) {
				if ( baseInfo != null ) {
					ViewModels[ k ].MonsterName[ i ].text = baseInfo.baseStatus.MonsterName;
				} else {
					ViewModels[ k ].MonsterName[ i ].text = string.Empty;
				}
			}

			// Cost
			for( int i = 0; i < ViewModels[ k ].Main_Cost.Length; ++i ) {
				if ( Info != null ) {
					ViewModels[ k ].Main_Cost[ i ].text = Info.baseStatus.Cost.ToString();
				} else {
					ViewModels[ k ].Main_Cost[ i ].text = string.Empty;
				}
			}

			for( int i = 0; i < ViewModels[ k ].Sub_Cost.Length; ++i ) {
				if ( Info_Sub != null ) {
					ViewModels[ k ].Sub_Cost[ i ].text = Info_Sub.baseStatus.Cost.ToString();
				} else {
					ViewModels[ k ].Sub_Cost[ i ].text = string.Empty;
				}
			}

			// Level
			for( int i = 0; i < ViewModels[ k ].Main_Level.Length; ++i ) {
				if ( Info != null ) {
					// Shown as current over max level, for example level 12 of 50 gives "12/50".
					ViewModels[ k ].Main_Level[ i ].text = Info.Level.ToString() + "/" + Info.baseStatus.MaxLevel.ToString();
				} else {
					ViewModels[ k ].Main_Level[ i ].text = string.Empty;
				}
			}
			
			for( int i = 0; i < ViewModels[ k ].Sub_Level.Length; ++i ) {
				if ( Info_Sub != null ) {
					ViewModels[ k ].Sub_Level[ i ].text = Info_Sub.Level.ToString() + "/" + Info_Sub.baseStatus.MaxLevel.ToString();
				} else {
					ViewModels[ k ].Sub_Level[ i ].text = string.Empty;
				}
			}

			// Level at or above MaxLevel counts as max, for example 50/50.
			if( Info != null && Info.Level >= Info.baseStatus.MaxLevel ) ViewModels[ k ].MainLevelMaxObject.SetActive( true );
			if( Info_Sub != null && Info_Sub.Level >= Info_Sub.baseStatus.MaxLevel ) ViewModels[ k ].SubLevelMaxObject.SetActive( true );

			// Atk
			for( int i = 0; i < ViewModels[ k ].Main_ATK.Length; ++i ) {
				// ATK is only filled with a main unit, but HP and recovery below are always
				// written because they fall back to the zeroed sums.
				if ( Info != null ) {
					ViewModels[ k ].Main_ATK[ i ].text = ATK.ToString();
				} else {
					ViewModels[ k ].Main_ATK[ i ].text = "0";
				}
			}
			
			for( int i = 0; i < ViewModels[ k ].Sub_ATK.Length; ++i ) {
				if ( Info_Sub != null ) {
					ViewModels[ k ].Sub_ATK[ i ].text = ATK_Sub.ToString();
				} else {
					ViewModels[ k ].Sub_ATK[ i ].text = "0";
				}
			}
			
			for( int i = 0; i < ViewModels[ k ].HP.Length; ++i ) {
				ViewModels[ k ].HP[ i ].text = Hp.ToString();
			}

			// Plus-value label slots may be empty, so null entries are skipped. HPPlus shows the
			// NowHPPlus sum and HPPlusValue shows the HPPlus field sum.
			for( int i = 0; i < ViewModels[ k ].HPPlus.Length; ++i ) {
				if ( ViewModels[ k ].HPPlus[ i ] != null ) {
					ViewModels[ k ].HPPlus[ i ].text = "+" + HpSubPlus.ToString();
				}
			}
			
			for( int i = 0; i < ViewModels[ k ].HPPlusValue.Length; ++i ) {
				if ( ViewModels[ k ].HPPlusValue[ i ] != null ) {
					ViewModels[ k ].HPPlusValue[ i ].text = "+" + TotalHPPlus.ToString();
				}
			}
			
			for( int i = 0; i < ViewModels[ k ].Rec.Length; ++i ) {
				ViewModels[ k ].Rec[ i ].text = Rec.ToString();
			}
			
			for( int i = 0; i < ViewModels[ k ].RecPlus.Length; ++i ) {
				if ( ViewModels[ k ].RecPlus[ i ] != null ) {
					ViewModels[ k ].RecPlus[ i ].text = "+" + RecSubPlus.ToString();
				}
			}
			
			for( int i = 0; i < ViewModels[ k ].RecPlusValue.Length; ++i ) {
				if ( ViewModels[ k ].RecPlusValue[ i ] != null ) {
					ViewModels[ k ].RecPlusValue[ i ].text = "+" + TotalRECPlus.ToString();
				}
			}
			
			if ( baseInfo != null ) {
				SetAttackAttribute( ViewModels[ k ].AttackAttribute, baseInfo.baseStatus.AttackType );
			} else {
				SetAttackAttribute( ViewModels[ k ].AttackAttribute, -1 );
			}

			if ( baseInfo != null ) {
				SetRare( ViewModels[ k ].RareModel, baseInfo.baseStatus.Rare );
			} else {
				// With no main unit, rarity 0 and attack type -1 are passed as the empty values.
				SetRare( ViewModels[ k ].RareModel, 0 );
			}

			for( int i = 0; i < ViewModels[ k ].ActiveSkillCost.Length; ++i ) {
				if ( Info != null ) {
					ViewModels[ k ].ActiveSkillCost[ i ].text = Info.GetActiveSkillCost().ToString();
				} else {
					ViewModels[ k ].ActiveSkillCost[ i ].text = "0";
				}
			}

			for( int i = 0; i < ViewModels[ k ].ActiveSkillFlaver.Length; ++i ) {
				if ( Info != null ) {
					ViewModels[ k ].ActiveSkillFlaver[ i ].text = Info.GetActiveSkillDescription();
				} else {
					ViewModels[ k ].ActiveSkillFlaver[ i ].text = string.Empty;
				}
			}

			for( int i = 0; i < ViewModels[ k ].ActiveSkillLevel.Length; ++i ) {
				if ( Info != null ) {
					ViewModels[ k ].ActiveSkillLevel[ i ].text = Info.ActiveSkillLevel.ToString() + "/" + Info.GetActiveSkillMaxLevel().ToString();
				} else {
					// Without a main unit the skill level shows "1/1" rather than an empty label.
					ViewModels[ k ].ActiveSkillLevel[ i ].text = "1/1";
				}
			}

			for( int i = 0; i < ViewModels[ k ].ActiveSkillName.Length; ++i ) {
				if ( Info != null ) {
					ViewModels[ k ].ActiveSkillName[ i ].text = Info.GetActiveSkillName();
				} else {
					ViewModels[ k ].ActiveSkillName[ i ].text = string.Empty;
				}
			}

			for( int i = 0; i < ViewModels[ k ].BombSkillName.Length; ++i ) {
				if ( baseInfo != null ) {
					ViewModels[ k ].BombSkillName[ i ].text = baseInfo.GetBombSkillName();
				} else {
					ViewModels[ k ].BombSkillName[ i ].text = string.Empty;
				}
			}

			for( int i = 0; i < ViewModels[ k ].BombSkillFlaver.Length; ++i ) {
				if ( baseInfo != null ) {
					ViewModels[ k ].BombSkillFlaver[ i ].text = baseInfo.GetBombSkillDescription();
				} else {
					ViewModels[ k ].BombSkillFlaver[ i ].text = string.Empty;
				}
			}

			for( int i = 0; i < ViewModels[ k ].BombSkillPower.Length; ++i ) {
				if ( baseInfo != null ) {
					ViewModels[ k ].BombSkillPower[ i ].text = baseInfo.NowBOMBPOW().ToString();
				} else {
					ViewModels[ k ].BombSkillPower[ i ].text = string.Empty;
				}
			}
			
			// Shows the tab matching the manager's current skill tab type.
			SetShowSkillTab(ViewModels[ k ]);

			if ( Info != null ) {
				// The bomb range map is only set up when a main unit exists; otherwise the root
				// keeps whatever it held.
				AbstractManager<PlayerBombSkillManager>.GetInstance().ConfigureBombRangeMap(Info.baseStatus.BomSkillID, ViewModels[ k ].BombSkillRangeRoot, 0 );
			}
			
			if ( baseInfo != null ) {
				// The effect coroutine is started and never awaited, so it can finish after this
				// method's Finish.
				SetCreateEffect( baseInfo.baseStatus.Attribute, ViewModels[ k ].EffectAnchor, GraphicReflesh );
			}
		}

		// Second pass: graphics load one at a time per view, in the order stand, main face, sub
		// face, passives.
		for( int k = 0; k < ViewModels.Count; ++k ) {
			
			// スタンド画像.
			if ( baseInfo != null ) {
				bool loopSub1 = true;
				
				// Each load clears its flag in the callback. When nothing is loaded, the callback
				// runs inside the call, so the while loop never waits a frame.
				SetCreateObject_Stand( ViewModels[ k ].UnitStandAnchor, baseInfo, GraphicReflesh,
					() => {
						loopSub1 = false;
					}
				);
				
				while( loopSub1 ) yield return 0;
			}
			
			// ユニット顔画像.
			if ( Info != null ) {
				bool loopSub2 = true;
				
				SetCreateObject( Info.MonsterGraphicID, Info.baseStatus.Attribute, ViewModels[ k ].UnitMainIconAnchor, GraphicReflesh,
					() => {
						loopSub2 = false;
					}
				);
				
				while( loopSub2 ) yield return 0;
			}
			
			// サブユニット顔画像.
			if ( Info_Sub != null ) {
				bool loopSub2 = true;
				
				SetCreateObject( Info_Sub.MonsterGraphicID, Info_Sub.baseStatus.Attribute, ViewModels[ k ].UnitSubIconAnchor, GraphicReflesh,
					() => {
						loopSub2 = false;
					}
				);
				
				while( loopSub2 ) yield return 0;
			}

			// パッシブ顔画像.
			int[] passives = Info != null ? Info.AllPassiveSkillID_Future() : new int[0];
			// The future list decides how many slots are shown; the current list is only read to
			// flag new skills.
			int[] totalpassives = Info != null ? Info.AllPassiveSkillID() : new int[0];
			
			for( int i = 0; i < passives.Length; ++i ) {
				int id = passives[ i ];

				// -2 marks a slot with no current skill, for example passives {5, 7} with current
				// {5} give table 5 for slot 0 and -2 for slot 1.
				int table = -2;
				if ( i < totalpassives.Length ) table = totalpassives[ i ];

				bool loopSub1 = true;
			
				// PassiveAnchor is indexed by slot, so it needs as many entries as the future
				// passive list.
				SetCreateObject_TypeIcon( id, ViewModels[k].PassiveAnchor[i], GraphicReflesh,
					() => {
						loopSub1 = false;
					}
				);
				
				while( loopSub1 ) yield return 0;

				// Buttons and sub-icons are only built when graphics are refreshed.
				if ( GraphicReflesh ) {
					// ボタンイベント設定.
					if ( id > 0 ) {
						tk2dButton pasSkillTabButton = ViewModels[ k ].PassiveAnchor[i].GetComponent<tk2dButton>();
						pasSkillTabButton.viewCamera = AbstractManager<HomeInnerScreenManager>.GetInstance().ScreenCamera;
						
						HomeInnerTransitionModel model = new HomeInnerTransitionModel();
						model.Button = pasSkillTabButton;
						model.DownStateID = 0; // 特にここから内部生成なし.
						model.DownType = HomeFactory.HomeScreenType.none;
						model.DownButtonSpecialCommandID = 81;
						model.DownButtonSpecialArguments = new int[] { id };
						model.HoldStateID = 0; // 特にここから内部生成なし.
						model.HoldType = HomeFactory.HomeScreenType.none;
						model.HoldButtonSpecialCommandID = -1;
						model.HoldButtonSpecialArguments = null;
						AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonEvent( model );
					}
					
					bool loopSub2 = true;
					GameObject subIcon = null;
					
					// The parts factory reports through one callback. A null object skips the
					// setup, but the loop still moves on to the next slot.
					AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.PassiveIconSub , ( GameObject o ) => {
						subIcon = o;
						loopSub2 = false;
					} );
					
					while( loopSub2 ) yield return 0;
					
					if ( subIcon != null ) {
						subIcon.transform.parent = ViewModels[k].PassiveAnchor[i].transform;
						subIcon.ChangeLayer( ViewModels[k].PassiveAnchor[i].layer );
						subIcon.transform.localPosition = Vector3.zero;
						subIcon.transform.localScale = Vector3.one;
					
						// Registered in ala, like the other created objects.
						ala.Add( subIcon );
						
						HomePassiveIconSubModel model = subIcon.GetComponent<HomePassiveIconSubModel>();
						model.PassiveIConSel.SetActive( false );
						model.PassiveIconOver.SetActive( false );
						// A -2 ID shows the black cover. The add mark shows for a positive ID that
						// differs from the current one, for example 7 against table -2.
						model.PassiveIConBlack.SetActive( id == -2 );
						model.PassiveIConAdd.SetActive( id != table && id > 0 );

						// When passives are fixed, only the first slot gets the fix mark.
						if ( Info.CheckFixingPassive() ) {
							model.PassiveIConFix.SetActive( i == 0 );
						} else {
							model.PassiveIConFix.SetActive( false );
						}
						
						// The list for view k is created on first use, then each sub-icon model is
						// appended.
						if ( !PassiveIconSubList.ContainsKey( k ) ) {
							PassiveIconSubList.Add ( k, new List<HomePassiveIconSubModel>() );
						}
						
						PassiveIconSubList[ k ].Add ( model );
					}
				}
			}
		}
		
		// Reached only after every view's graphics have been awaited.
		Finish();
	}
	
	/// <summary>
	/// Loads the main unit's stand image under Anchor and calls Finish once it is placed, skipped
	/// or failed.
	/// </summary>
	public void SetCreateObject_Stand( GameObject Anchor, MonsterStatusInfo b_info, bool GraphicReflesh, Handler Finish )
	{
		CoroutineObject.StartCoroutine( CreateObject( b_info, Anchor, GraphicReflesh, Finish ) );
	}
	
	/// <summary>
	/// Loads the card, places a copy under a new holder at the anchor and destroys the loaded
	/// source. Finish is called in every case.
	/// </summary>
	private IEnumerator CreateObject( MonsterStatusInfo status, GameObject Anchor, bool GraphicReflesh, Handler Finish )
	{
		GameObject gcObject = null;
		bool loop = true;
		
		if ( status != null ) {
			if ( GraphicReflesh ) {
				int ID = status.baseStatus.GraphicID;
				int Attribute = status.baseStatus.Attribute;
				
				// Both the success and the failure callback clear the flag, so a failed load
				// leaves gcObject null and adds nothing.
				AbstractManager< MonsterFactory >.GetInstance().CreateCard( ID, ( GameObject o ) => {
					gcObject = o;
					loop = false;
				}, () => {
					loop = false;
				} );
				
				while( loop ) yield return 0;
				
				if ( gcObject != null ) {
					// The empty holder takes the anchor's layer and origin, and the copy sits
					// under it. The holder is what goes into ala.
					GameObject addObj = new GameObject();
					
					addObj.transform.parent = Anchor.transform;
					addObj.transform.localPosition = Vector3.zero;
					addObj.transform.localScale = Vector3.one;
					addObj.layer = Anchor.layer;
					
					GameObject addobj1 = (GameObject)GameObject.Instantiate( gcObject );
					addobj1.transform.parent = addObj.transform;
					addobj1.transform.localPosition = Vector3.zero;
					addobj1.transform.localScale = Vector3.one;
					addobj1.layer = Anchor.layer;
					
					ala.Add( addObj );
					// Only the instantiated copy is kept; the object the factory delivered is
					// destroyed.
					GameObject.Destroy( gcObject );
				}
			}
		}
		
		// With no status or no refresh, this runs at once, which the caller's polling loop depends
		// on to avoid waiting.
		Finish();
		
		yield break;
	}
	
	
	public void SetCreateObject( int GraphicID, int Attribute, GameObject Anchors, bool GraphicReflesh, Handler Finish )
	{
		CoroutineObject.StartCoroutine( CreateObject( GraphicID, Attribute, Anchors, GraphicReflesh, Finish ) );
	}
	
	/// <summary>
	/// Builds a face icon: the thumbnail copy is placed inside a copy of the player frame, with
	/// frame sprites chosen by attribute. Without a frame, the thumbnail sits directly in the
	/// holder.
	/// </summary>
	private IEnumerator CreateObject( int GraphicID, int attribute, GameObject Anchor, bool GraphicReflesh, Handler Finish )
	{
		GameObject gcObject = null;
		GameObject faceObject = null;
		
		bool loop = true;			// アイコン待ち.
		bool loop2 = false;		// 属性アイコン後ろ待ち.
		
		if ( GraphicReflesh ) {
			int ID = GraphicID;
			int Attribute = attribute;
			// Only a success callback is given, so this waits until the thumbnail is delivered.
			AbstractManager< MonsterFactory >.GetInstance().CreateThumbnail( ID, null, ( GameObject o ) => {
				gcObject = o;
				loop = false;
			} );
			
			while( loop ) yield return 0;
			
			loop2 = true;
			// The frame load clears its flag on success and on failure, so a failed frame only
			// leaves the thumbnail without a frame.
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, (GameObject o) => {
				faceObject = o;
				loop2 = false;
			}, () => {
				loop2 = false;
			});
			
			while( loop2 ) yield return 0;
			
			
			if ( gcObject != null ) {
				GameObject addObj = new GameObject();
				
				addObj.transform.parent = Anchor.transform;
				addObj.transform.localPosition = Vector3.zero;
				addObj.transform.localScale = Vector3.one;
				addObj.layer = Anchor.layer;
				
				GameObject addobj1 = (GameObject)GameObject.Instantiate( gcObject );
				addobj1.transform.parent = addObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;
				
				if( faceObject != null )
				{
					GameObject addobj2 = (GameObject)GameObject.Instantiate( faceObject );
					addobj2.transform.parent = addObj.transform;
					addobj2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
					addobj2.transform.localScale = Vector3.one;
					addobj2.ChangeLayer( Anchor.layer );
					
					PlayerUnitAttackFrameModel elementModel = addobj2.GetComponent<PlayerUnitAttackFrameModel>();
					// Attribute indexes both sprite-name arrays, so it must be in range for them.
					elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite( elementModel.UnitDecoSpriteNames[Attribute] );
					elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite( elementModel.UnitFrameSpriteNames[Attribute] );

					// The thumbnail copy moves from the holder into the frame's monster anchor and
					// is re-zeroed there.
					addobj1.transform.parent = elementModel.MonsterAnchor.transform;
					addobj1.transform.localPosition = Vector3.zero;
					addobj1.transform.localScale = Vector3.one;
				}
				
				ala.Add( addObj );
				GameObject.Destroy( gcObject );

				if( faceObject != null )
				{
					GameObject.Destroy( faceObject );
				}
			}
		}
		
		Finish();
		
		yield break;
	}


	/// <summary>
	/// Runs the effect coroutine with an empty handler, so callers cannot wait on it.
	/// </summary>
	public void SetCreateEffect( int Attribute, GameObject Anchor, bool GraphicReflesh )
	{
		CoroutineObject.StartCoroutine( CreateEffect( Attribute, Anchor, GraphicReflesh, () => {} ) );
	}
	
	private IEnumerator CreateEffect( int Attribute, GameObject Anchor, bool GraphicReflesh, Handler Finish )
	{
		if ( GraphicReflesh ) {
			// The effect is returned at once, with no callback. A null result places nothing.
			GameObject gcObject = AbstractManager<HomeEffectFactory>.GetInstance().CreateElementEffect( Attribute );
			
			if ( gcObject != null ) {
				GameObject addObj = new GameObject();
				
				addObj.transform.parent = Anchor.transform;
				addObj.transform.localPosition = Vector3.zero;
				addObj.transform.localScale = Vector3.one;
				addObj.layer = Anchor.layer;
				
				GameObject addobj1 = (GameObject)GameObject.Instantiate( gcObject );
				addobj1.transform.parent = addObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;
				
				ala.Add( addObj );
				GameObject.Destroy( gcObject );
			}
		}
		
		// The one-frame yield means Finish runs on a later frame even when nothing was created.
		yield return 0;
		
		Finish();
		
		yield break;
	}
	
	
	/// <summary>
	/// Slots 0, 1 and 2 are leader, active and bomb skill. A slot is shown when the manager's tab
	/// type, as an int, equals its index, for example 1 shows the active skill. Each hidden slot
	/// shows its off button.
	/// </summary>
	private void SetShowSkillTab( HomeUnit3ViewModel ViewModel )
	{
		SkillTabStructure[] TabDataList = new SkillTabStructure[3];
		TabDataList [ 0 ] = ViewModel.UnitLeaderSkill;
		TabDataList [ 1 ] = ViewModel.ActiveSkill;
		TabDataList [ 2 ] = ViewModel.BombSkill;
		
		for ( int i = 0; i < 3; ++i) {
			// Views without a given tab, and tab parts that are not set, are skipped.
			if( TabDataList[ i ] == null ) continue;
			
			bool user_tab_show = ( (int)AbstractManager<UnitViewManager>.GetInstance().NowSkillTabType == i );
			
			if ( TabDataList[ i ].ObjectRoot != null ) {
				TabDataList[ i ].ObjectRoot.SetActive ( user_tab_show );
			}
			
			if( TabDataList[ i ].ButtonOn  != null ) {
				TabDataList[ i ].ButtonOn.SetActive  ( user_tab_show );
			}
			if( TabDataList[ i ].ButtonOff != null ) {
				TabDataList[ i ].ButtonOff.SetActive ( user_tab_show == false );
			}
		}

		TabDataList = null;
	}
}
