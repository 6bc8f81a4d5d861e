/*
 * Fills the home unit detail screen for the monster that UnitViewManager currently has in view.
 * ViewUpdate writes every text, icon, skill tab and effect on each registered view model in one
 * synchronous pass, using fixed fallbacks when no monster is selected. It then hands the slower
 * graphic work to ViewUpdateCoroutine, which builds the standing card and the thumbnail one after
 * another and calls the caller's Finish last. SetCreateObject_Stand and SetCreateEffect share the
 * CreateCoroutineData and CreateCoroutineFinish fields, so starting either one stops whatever
 * creation coroutine is still recorded there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 母艦のユニット個別表示画面の処理を行うクラスです
/// </summary>
public class HomeUnit4ViewController : HomeViewControllerBase {

	/// <summary>
	/// マスターとビュークラスとの参照を持つビューモデルのリストです
	/// </summary>
	private List<HomeUnit4ViewModel> ViewModels;


	/// <summary>
	/// 参照の中でデータの生成中のコルーチンの参照を持ちます
	/// </summary>
	private Coroutine CreateCoroutineData;

	/// <summary>
	/// 生成中のコルーチンが終了時に呼び出すハンドラです
	/// </summary>
	private Handler CreateCoroutineFinish;

	/// <summary>
	/// コンストラクタです、インスタンスで生成したときに必ず呼び出されます
	/// </summary>
	public HomeUnit4ViewController( PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj ) : base( type, CoroutineObj ) {
		ViewModels = new List<HomeUnit4ViewModel>();
	}

	/// <summary>
	/// ビューとマスターデータとの参照を作成し、管理リストに登録します
	/// </summary>
	/// <param name="m">マスターで検索してセットするべきデータです</param>
	public override void AddModel( HomeInnerUIStatusValueModel m ) {
		// Assumes m.ValueObject carries a HomeUnit4ViewModel; the view is appended after the base
		// registration and is written on every later ViewUpdate.
		base.AddModel( m );

		//オブジェクトから固有のスクリプトへの参照を作成
		HomeUnit4ViewModel View = m.ValueObject.GetComponent<HomeUnit4ViewModel>();

		//自分のリストに追加
		ViewModels.Add( View );
	}

	/// <summary>
	/// ビューを処理します、強制リフレッシュオプションが存在します
	/// </summary>
	/// <param name="GraphicReflesh">強制リフレッシュのオプションです(表示を強制更新するかしないか)</param>
	public override void ViewUpdate( bool GraphicReflesh, Handler Finish ) {

		//情報をビューに反映
		base.ViewUpdate( GraphicReflesh, null );

		//ビューの中のオブジェクトに対して初期化処理を加え、更新をかける
		MonsterStatusInfo ViewInfo = AbstractManager<UnitViewManager>.GetInstance().GetViewMonsterInfo();


		// Read once per update and applied to every view model, so all copies of the screen show
		// or hide the subject button root together.
		bool SubjButtonOn = AbstractManager<UnitViewManager>.GetInstance().SubjButtonOn;
		for( int i = 0; i < ViewModels.Count; i++ ) {

			ViewModels[ i ].SubjButtonRoot.SetActive( SubjButtonOn );

			//属性セット
			if( ViewInfo != null ) {
				SetElement( ViewModels[ i ].ElementModel, ViewInfo.baseStatus.Attribute );
			} else {
				// When no monster is in view, -1 is passed to the element, race and attack-type
				// setters and rarity gets 0, so the fallback display is left to those setters.
				SetElement( ViewModels[ i ].ElementModel, -1 );
			}

			//種族セット
			SetRace( ViewModels[ i ].RaceModels[ 0 ], ViewInfo != null ? ViewInfo.baseStatus.Tribe1 : -1 );
			SetRace( ViewModels[ i ].RaceModels[ 1 ], ViewInfo != null ? ViewInfo.baseStatus.Tribe2 : -1 );
			// The third race slot is always cleared; only Tribe1 and Tribe2 come from the monster.
			SetRace( ViewModels[ i ].RaceModels[ 2 ], -1 );

			//図鑑ナンバーNO.\{0:0000}
			for( int j = 0; j < ViewModels[ i ].NumberText.Length; j++ ) {
				if( ViewInfo != null ) {
					// The picture-book ID is zero-padded to four digits, e.g. 12 becomes
					// "No.0012"; with nothing in view the text reads "No.0000".
					ViewModels[ i ].NumberText[ j ].text = string.Format( "No.{0:0000}", ViewInfo.baseStatus.PictureBookID );
				} else {
					ViewModels[ i ].NumberText[ j ].text = "No.0000";
				}
			}

			//ユニット名
			for( int j = 0; j < ViewModels[ i ].MonsterName.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].MonsterName[ j ].text = ViewInfo.baseStatus.MonsterName;
				} else {
					ViewModels[ i ].MonsterName[ j ].text = string.Empty;
				}
			}

			//取得経験値
			for( int j = 0; j < ViewModels[ i ].Exp.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].Exp[ j ].text = ViewInfo.Exp.ToString();
				} else {
					ViewModels[ i ].Exp[ j ].text = string.Empty;
				}

			}

			//コストを設定
			for( int j = 0; j < ViewModels[ i ].Cost.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].Cost[ j ].text = ViewInfo.baseStatus.Cost.ToString();
				} else {
					ViewModels[ i ].Cost[ j ].text = string.Empty;
				}
			}

			//レベルを設定
			for( int j = 0; j < ViewModels[ i ].Level.Length; j++ ) {
				if( ViewInfo != null ) {
					// Shown as current over maximum, e.g. Level 5 with MaxLevel 30 gives "5/30".
					ViewModels[ i ].Level[ j ].text = ViewInfo.Level.ToString() + "/" + ViewInfo.baseStatus.MaxLevel.ToString();
				} else {
					ViewModels[ i ].Level[ j ].text = string.Empty;
				}
			}


			//HP
			for( int j = 0; j < ViewModels[ i ].HP.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].HP[ j ].text = ViewInfo.NowHP().ToString();
				} else {
					ViewModels[ i ].HP[ j ].text = "0";
				}
			}
			//攻撃力
			for( int j = 0; j < ViewModels[ i ].ATK.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].ATK[ j ].text = ViewInfo.NowATK().ToString();
				} else {
					ViewModels[ i ].ATK[ j ].text = "0";
				}
			}
			//回復力
			for( int j = 0; j < ViewModels[ i ].Rec.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].Rec[ j ].text = ViewInfo.NowREC().ToString();
				} else {
					ViewModels[ i ].Rec[ j ].text = "0";
				}
			}

			//攻撃属性
			if( ViewInfo != null ) {
				SetAttackAttribute( ViewModels[ i ].AttackAttribute, ViewInfo.baseStatus.AttackType );
			} else {
				SetAttackAttribute( ViewModels[ i ].AttackAttribute, -1 );
			}

			//レア度
			if( ViewInfo != null ) {
				SetRare( ViewModels[ i ].RareModel, ViewInfo.baseStatus.Rare );
			} else {
				SetRare( ViewModels[ i ].RareModel, 0 );
			}


			//アクティブスキルコスト
			for( int j = 0; j < ViewModels[ i ].ActiveSkillCost.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].ActiveSkillCost[ j ].text = ViewInfo.GetActiveSkillCost().ToString();
				} else {
					ViewModels[ i ].ActiveSkillCost[ j ].text = "0";
				}
			}

			//アクティブスキル説明
			for( int j = 0; j < ViewModels[ i ].ActiveSkillFlaver.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].ActiveSkillFlaver[ j ].text = ViewInfo.GetActiveSkillDescription();
				} else {
					ViewModels[ i ].ActiveSkillFlaver[ j ].text = string.Empty;
				}
			}

			//アクティブスキルレベル
			for( int j = 0; j < ViewModels[ i ].ActiveSkillLevel.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].ActiveSkillLevel[ j ].text = ViewInfo.ActiveSkillLevel.ToString() + "/" + ViewInfo.GetActiveSkillMaxLevel().ToString();
				} else {
					ViewModels[ i ].ActiveSkillLevel[ j ].text = "1/1";
				}
			}

			//アクティブスキル名
			for( int j = 0; j < ViewModels[ i ].ActiveSkillName.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].ActiveSkillName[ j ].text = ViewInfo.GetActiveSkillName();
				} else {
					ViewModels[ i ].ActiveSkillName[ j ].text = string.Empty;
				}
			}
			//必殺スキル名
			for( int j = 0; j < ViewModels[ i ].BombSkillName.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].BombSkillName[ j ].text = ViewInfo.GetBombSkillName();
				} else {
					ViewModels[ i ].BombSkillName[ j ].text = string.Empty;
				}
			}
			//必殺スキル説明
			for( int j = 0; j < ViewModels[ i ].BombSkillFlaver.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].BombSkillFlaver[ j ].text = ViewInfo.GetBombSkillDescription();
				} else {
					ViewModels[ i ].BombSkillFlaver[ j ].text = string.Empty;
				}
			}
			//必殺スキル威力
			for( int j = 0; j < ViewModels[ i ].BombSkillPower.Length; j++ ) {
				if( ViewInfo != null ) {
					ViewModels[ i ].BombSkillPower[ j ].text = ViewInfo.NowBOMBPOW().ToString();
				} else {
					ViewModels[ i ].BombSkillPower[ j ].text = string.Empty;
				}
			}

			// Runs for every view model whether or not ViewInfo is set, since the visible tab
			// depends only on the manager's NowSkillTabType.
			SetShowSkillTab( ViewModels[ i ] );

			if( ViewInfo != null ) {
				// Called once per view model; each call stops the creation coroutine recorded by
				// the previous one, although the effect object itself is created before that
				// coroutine first yields.
				SetCreateEffect( ViewInfo.baseStatus.Attribute, ViewModels[ i ].EffectAnchor, GraphicReflesh );
			}

			// Both of these are hidden on every update whatever SubjButtonOn says; only
			// SubjButtonRoot follows the flag.
			ViewModels[ i ].SubjButtonOff.SetActive( false );
			ViewModels[ i ].SubjEffectObject.SetActive( false );

			//必殺スキルレンジの表示
			if( ViewInfo != null ) {
				AbstractManager<PlayerBombSkillManager>.GetInstance().ConfigureBombRangeMap( ViewInfo.baseStatus.BomSkillID, ViewModels[ i ].BombSkillRoot, 0 );
			}

		}


		// The caller's Finish goes only to this coroutine, because base.ViewUpdate received null,
		// so completion is reported after the card and thumbnail exist; Finish is invoked without
		// a null check, so callers must pass one.
		CoroutineObject.StartCoroutine( ViewUpdateCoroutine( GraphicReflesh, Finish ) );

	}

	IEnumerator ViewUpdateCoroutine( bool GraphicReflesh, Handler Finish ) {
		// Waits one frame before building graphics, then reads the viewed monster again rather
		// than reusing ViewUpdate's value, so a selection change in between is honoured.
		yield return 0;

		MonsterStatusInfo Info = AbstractManager<UnitViewManager>.GetInstance().GetViewMonsterInfo();


		for( int i = 0; i < ViewModels.Count; i++ ) {
			// The flag is reset before each request and cleared by its completion callback, so the
			// card and the thumbnail are built strictly in sequence, one view model at a time.
			bool loop = true;
			if( Info != null ) {
				loop = true;
				// If another SetCreateObject_Stand or SetCreateEffect call cancels this creation,
				// the stored handler is still invoked, so this wait ends either way.
				SetCreateObject_Stand( ViewModels[ i ].UnitAnchor, Info, GraphicReflesh, () => { loop = false; } );
				while( loop ) yield return 0;

				loop = true;
				SetCreateObject_MonsterThumbNail( Info.MonsterGraphicID, Info.baseStatus.Attribute, ViewModels[ i ].UnitIconAnchor, GraphicReflesh, () => { loop = false; } );
				while( loop ) yield return 0;
			}
		}

		Finish();
	}

	/// <summary>
	/// ビューの表示に利用するオブジェクトを生成します、生成コルーチン使用中にコルーチンがかぶった場合キャンセルされます
	/// </summary>
	/// <param name="Anchor">ビューの表示に使用するアンカーオブジェクトです</param>
	/// <param name="b_info">生成するオブジェクトのモンスターステータスを記載します</param>
	public void SetCreateObject_Stand( GameObject Anchor, MonsterStatusInfo b_info, bool GraphicReflesh, Handler Finish ) {
		//もし生成コルーチンが稼働中であればキャンセル
		if( CreateCoroutineData != null ) {
			// A stopped coroutine never reaches its own Finish call, so the stored handler is
			// taken, cleared and invoked here; clearing it before the call means it cannot run
			// twice.
			CoroutineObject.StopCoroutine( CreateCoroutineData );
			Handler Pending = CreateCoroutineFinish;
			CreateCoroutineFinish = null;
			if( Pending != null ) Pending();
		}

		//生成コルーチンを実行しリストに追加
		CreateCoroutineFinish = Finish;
		CreateCoroutineData = CoroutineObject.StartCoroutine( CreateObject( b_info, Anchor, GraphicReflesh, Finish ) );
	}

	/// <summary>
	/// ビューから利用するオブジェクトを引数で受け取ったステータスに合わせて生成するコルーチンです
	/// </summary>
	/// <param name="Anchor">生成したオブジェクトをセットするアンカーオブジェクトです</param>
	private IEnumerator CreateObject( MonsterStatusInfo status, GameObject Anchor, bool GraphicReflesh, Handler Finish ) {
		GameObject Obj = null;

		bool loop = true;

		// Without a status, or with GraphicReflesh false, nothing is built, but the shared fields
		// are still cleared and Finish still runs.
		if( status != null && GraphicReflesh ) {
			int ID = status.baseStatus.GraphicID;
			int Attribute = status.baseStatus.Attribute;

			// CreateCard reports through one of two callbacks: success stores the object, failure
			// leaves Obj null; either one ends the wait below.
			AbstractManager<MonsterFactory>.GetInstance().CreateCard( ID,
																	  ( GameObject a ) => { Obj = a; loop = false; },
																	  () => { loop = false; }

																	   );


			while( loop ) {
				yield return 0;
			}

			if( Obj != null ) {
				// The card is wrapped in an empty holder placed at the anchor's origin with unit
				// scale and the anchor's layer; the holder is what gets added to ala, and the
				// object CreateCard returned is destroyed because only its instantiated copy is
				// kept.
				GameObject AddObj = new GameObject();
				AddObj.transform.parent = Anchor.transform;
				AddObj.transform.localPosition = Vector3.zero;
				AddObj.transform.localScale = Vector3.one;
				AddObj.layer = Anchor.layer;

				GameObject addobj1 = (GameObject)Object.Instantiate( Obj );
				addobj1.transform.parent = AddObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;

				// The holder is registered in ala, the base class's list of created objects.
				ala.Add( AddObj );

				//ローカルデータに臨時で格納したオブジェクトを削除
				Object.Destroy( Obj );
			}
		}
		//オブジェクト生成コルーチンのリストを初期化
		CreateCoroutineData = null;
		// Both shared fields are cleared before Finish so that, when the caller resumes, no
		// creation is recorded as in progress.
		CreateCoroutineFinish = null;

		Finish();
	}

	/// <summary>
	/// Uses the same cancellation as SetCreateObject_Stand but stores no finish handler of its own;
	/// its completion only clears CreateCoroutineData.
	/// </summary>
	public void SetCreateEffect( int Attribute, GameObject Anchor, bool GraphicReflesh ) {
		//もし生成コルーチンが稼働中であればキャンセル
		if( CreateCoroutineData != null ) {
			CoroutineObject.StopCoroutine( CreateCoroutineData );
			Handler Pending = CreateCoroutineFinish;
			CreateCoroutineFinish = null;
			if( Pending != null ) Pending();
		}

		//生成コルーチンを実行しリストに追加
		CreateCoroutineData = CoroutineObject.StartCoroutine( CreateEffect( Attribute, Anchor, GraphicReflesh, () => { CreateCoroutineData = null; } ) );
	}

	/// <summary>
	/// The effect is built synchronously before the single yield, so it already exists when
	/// StartCoroutine returns; the one-frame wait only delays Finish.
	/// </summary>
	private IEnumerator CreateEffect( int Attribute, GameObject Anchor, bool GraphicReflesh, Handler Finish ) {

		if( GraphicReflesh ) {
			GameObject Obj = AbstractManager<HomeEffectFactory>.GetInstance().CreateElementEffect( Attribute );

			if( Obj != null ) {
				GameObject AddObj = new GameObject();
				AddObj.transform.parent = Anchor.transform;
				AddObj.transform.localPosition = Vector3.zero;
				AddObj.transform.localScale = Vector3.one;
				AddObj.layer = Anchor.layer;

				GameObject addobj1 = (GameObject)Object.Instantiate( Obj );
				addobj1.transform.parent = AddObj.transform;
				addobj1.transform.localPosition = Vector3.zero;
				addobj1.transform.localScale = Vector3.one;
				addobj1.layer = Anchor.layer;

				ala.Add( AddObj );

				//ローカルデータに臨時で格納したオブジェクトを削除
				Object.Destroy( Obj );
			}
		}
		yield return 0;



		Finish();
	}

	private void SetShowSkillTab( HomeUnit4ViewModel ViewModel ) {
		SkillTabStructure[] Elements = new SkillTabStructure[ 3 ];
		Elements[ 0 ] = ViewModel.UnitLeaderSkill;
		Elements[ 1 ] = ViewModel.ActiveSkill;
		Elements[ 2 ] = ViewModel.BombSkill;

		for( int i = 0; i < 3; i++ ) {
			if( Elements[ i ] == null ) continue;

			// Tab index 0 is the leader skill, 1 the active skill and 2 the bomb skill; when
			// NowSkillTabType casts to 1, only the active skill's root and ButtonOn are shown and
			// the other two tabs show ButtonOff. Null tabs and null parts are skipped.
			bool Switch = ( int )AbstractManager<UnitViewManager>.GetInstance().NowSkillTabType == i;

			if( Elements[ i ].ObjectRoot != null ) {
				Elements[ i ].ObjectRoot.SetActive( Switch );
			}

			if( Elements[ i ].ButtonOn != null ) {
				Elements[ i ].ButtonOn.SetActive( Switch );
			}
			if( Elements[ i ].ButtonOff != null ) {
				Elements[ i ].ButtonOff.SetActive( !Switch );
			}
		}
	}

}
