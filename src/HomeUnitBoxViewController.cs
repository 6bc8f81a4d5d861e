/*
 * Drives the unit box list screen. AddModel pairs each view model with a HomeVariableBoxController
 * over its variable area and records its sale panel. ViewUpdate runs the base update, then a
 * coroutine that gathers the sorted box contents into parallel arrays, writes the unit count and
 * sale totals, and fills each variable controller in turn, waiting for its callback and then
 * adjusting scrolling. The caller's Finish runs only after all controllers report back, and
 * Destroy and Update reach the variable controllers before the base class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;



/// <summary>
/// 母艦のユニット一覧画面の処理を行うクラスです
/// </summary>
public class HomeUnitBoxViewController : HomeViewControllerBase {
	
	/// <summary>
	/// マスターとビュークラスとの参照を持つビューモデルのリストです
	/// </summary>
	private List<HomeUnitBoxViewModel> ViewModels;

	/// <summary>
	/// 可変領域のモデルの様々な操作を行うクラスのリストです
	/// </summary>
	private List<HomeVariableBoxController> VariableControllers;

	private List<HomeBoxSaleModel> HomeBoxSaleList;
	
	/// <summary>
	/// コンストラクタです、インスタンスで生成したときに必ず呼び出されます
	/// </summary>
	public HomeUnitBoxViewController( PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj ) : base( type, CoroutineObj ) {
		ViewModels = new List<HomeUnitBoxViewModel>();
		VariableControllers = new List<HomeVariableBoxController>();
		HomeBoxSaleList = new List<HomeBoxSaleModel>();
	}
	
	/// <summary>
	/// ビューとマスターデータとの参照を作成し、管理リストに登録します
	/// </summary>
	/// <param name="m">マスターで検索してセットするべきデータです</param>
	public override void AddModel( HomeInnerUIStatusValueModel m ) {
		base.AddModel( m );
		
		//オブジェクトから固有のスクリプトへの参照を作成
		HomeUnitBoxViewModel View = m.ValueObject.GetComponent<HomeUnitBoxViewModel>();
		
		//自分のリストに追加
		ViewModels.Add( View );

		// The controller, the view model and the sale panel are added together, so the three lists
		// share an index for each registered view.
		VariableControllers.Add( new HomeVariableBoxController( View.VariableModel, CoroutineObject ) );

		HomeBoxSaleList.Add( View.SaleModel );
	}
	
	
	/// <summary>
	/// オブジェクトを削除します
	/// </summary>
	public override void Destroy() {
		
		AbstractManager<SaleManager>.GetInstance().SaleInit( true );

		for( int i = 0; i < VariableControllers.Count; i++ ) {
			VariableControllers[ i ].Destroy();
		}
		VariableControllers.Clear();


		base.Destroy();
	}
	
	public override void ObjectDelete() {
		base.ObjectDelete();
	}
	
	
	/// <summary>
	/// ビューを処理します、強制リフレッシュオプションが存在します
	/// </summary>
	/// <param name="GraphicReflesh">強制リフレッシュのオプションです(表示を強制更新するかしないか)</param>
	public override void ViewUpdate( bool GraphicReflesh, Handler Finish ) {
		
		//情報をビューに反映
		base.ViewUpdate( GraphicReflesh, null );
		
		//ビューの中のオブジェクトに対して初期化処理を加え、更新をかける
		CoroutineObject.StartCoroutine( ViewUpdateCoroutine( GraphicReflesh, Finish ) );		
	}
	
	IEnumerator ViewUpdateCoroutine( bool GraphicReflesh, Handler Finish ) {
		List<int> BoxIDList = new List<int>();
		List<int> PartsTypeList = new List<int>();
		List<int> SaleNumList = new List<int>();
		List<MonsterStatusInfo> MonsterStatusInfoList = new List<MonsterStatusInfo>();

		BoxMonsterStatusInfo[] BoxInfo = AbstractManager<BoxManager>.GetInstance().GetNowBoxInfo( BoxManager.SortCalledScreenType.UnitBox );


		int boxCount = AbstractManager<BoxManager>.GetInstance().NowBoxMonsterCount;
		int boxMaxCount = AbstractManager<BoxManager>.GetInstance().BoxMaxMonsterCount;

		// The four lists stay parallel: entry k of each describes the k-th box entry in the
		// UnitBox sort order, and they are handed to every controller as arrays.
		for( int i = 0; i < BoxInfo.Length; i++ ) {
			if( i < BoxInfo.Length ) {
				PartsTypeList.Add( AbstractManager<BoxManager>.GetInstance().GetBoxMonsterPartsTypeforBoxID_Sale( BoxInfo[ i ].BoxID ) );

				SaleNumList.Add( AbstractManager<SaleManager>.GetInstance().GetSelectCountforBoxID( BoxInfo[ i ].BoxID ) );
				BoxIDList.Add( BoxInfo[ i ].BoxID );
				MonsterStatusInfoList.Add( BoxInfo[ i ].MonsterStatus );
			}
		}

		for( int i = 0; i < ViewModels.Count; i++ ) {
			//ユニット所持数
			for( int j = 0; j < ViewModels[ i ].BoxCount.Length; j++ ) {
				ViewModels[ i ].BoxCount[ j ].text = boxCount.ToString() + "/" + boxMaxCount.ToString();
			}
		}

		// The sale panels show selection count over limit plus the money and trade-point totals
		// only while the sale manager's SaleFlg is set; otherwise all of them are hidden.
		if( AbstractManager<SaleManager>.GetInstance().SaleFlg ) {
			SetSaleInfo( AbstractManager<SaleManager>.GetInstance().SelectCount,
						 AbstractManager<SaleManager>.GetInstance().MaxSaleCount,
						 AbstractManager<SaleManager>.GetInstance().TotalMoney,
						 AbstractManager<SaleManager>.GetInstance().TotalTradePoint );
		} else {
			SetSaleInfoOff();
		}

		for( int i = 0 ; i < VariableControllers.Count ; i++ ) {
			bool loop = true;
			// Controllers are filled one at a time; the completion callback clears the flag, and
			// until then the coroutine yields one frame per check.
			VariableControllers[i].SetCreateObjects( MonsterStatusInfoList.ToArray(), BoxIDList.ToArray(), PartsTypeList.ToArray(), SaleNumList.ToArray(), VariableReflesh, () => { loop = false; } );
			while( loop ) yield return 0;

			// The same index i picks the controller and the entries of model and
			// ScrollTouchIDDict, so those collections must be kept in the same order; the scroll
			// limit comes from the height the controller reports after filling.
			if( model[ i ].ScrollMoveFlg ) {
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition( ScrollTouchIDDict[ i ], VariableControllers[ i ].GetNowVariableModelHeight() );
			}
		}

		Finish();
	}

	private void SetSaleInfoOff() {
		for( int i = 0; i < HomeBoxSaleList.Count; i++ ) {
			HomeBoxSaleList[ i ].gameObject.SetActive( false );
		}
	}

	private void SetSaleInfo( int SelectCount ,  int MaxSelectCount , int TotalMoney , int TotalTrade ) {
		for( int i = 0; i < HomeBoxSaleList.Count; i++ ) {
			HomeBoxSaleList[ i ].gameObject.SetActive( true );

			HomeBoxSaleList[ i ].SelectNumText.text		= SelectCount.ToString() + "/" + MaxSelectCount.ToString();
			HomeBoxSaleList[ i ].TotalMoney.text		= TotalMoney.ToString();
			HomeBoxSaleList[ i ].TradePoint.text		= TotalTrade.ToString();
		}
	}

	public override void Update() {
		for( int i = 0; i < VariableControllers.Count; i++ ) {
			VariableControllers[ i ].ActiveUpdate( 0.0f, 1.0f, 0.0f, 1.0f );
		}
		base.Update();
	}
}
