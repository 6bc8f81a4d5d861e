/*
 * Fills the box screen where synthesis materials are picked. It collects the eligible box monsters
 * from the join manager into four parallel lists, updates the box count and selection count texts,
 * and then hands those lists to each view model's child controller. After a child finishes, the
 * scroll range is updated if the model allows scrolling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ホーム画面:内部画面４－１　合成元選択（BOXから）
/// </summary>
public class HomeJoinBoxViewController : HomeViewControllerBase
{
	//ビューモデル
	List<HomeJoinBoxViewModel> ViewModels;
	
	//可変物の子コントローラ
	List<HomeVariableJoinBoxController> VariableControllers;
	
	public HomeJoinBoxViewController( PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj ) : base( type, CoroutineObj )
	{
		ViewModels = new List<HomeJoinBoxViewModel>();
		VariableControllers = new List<HomeVariableJoinBoxController>();
	}
	
	public override void AddModel( HomeInnerUIStatusValueModel m )
	{
		base.AddModel( m );
		HomeJoinBoxViewModel model = m.ValueObject.GetComponent<HomeJoinBoxViewModel>();
		ViewModels.Add( model );
		// A child controller is created for the model's VariableModel at the same index as the
		// model, so VariableControllers[i] pairs with ViewModels[i].
		VariableControllers.Add( new HomeVariableJoinBoxController( model.VariableModel, CoroutineObject ) );
	}
	
	public override void Destroy()
	{
		// The child list is cleared before the base teardown.
		VariableControllers.Clear();
		base.Destroy();
	}
	
	public override void ViewUpdate( bool GraphicReflesh, Handler Finish )
	{
		base.ViewUpdate( GraphicReflesh, null );
		CoroutineObject.StartCoroutine( ViewUpdateCoroutine( GraphicReflesh, Finish ) );
	}
	
	IEnumerator ViewUpdateCoroutine( bool GraphicReflesh, Handler Finish )
	{
		//使用するデータの収集
		List<int> BoxIDList = new List<int>();
		List<int> PartsTypeList = new List<int>();
		List<int> SaleNumList = new List<int>();
		List<MonsterStatusInfo> MonsterStatusInfoList = new List<MonsterStatusInfo>();
		
		//所持BOXモンスター情報取得
		BoxMonsterStatusInfo[] BoxInfo = AbstractManager<MonsterJoinManager>.GetInstance().CheckBoxInfoForJoinMaterial();
			
		//BOX数
		int boxCount = AbstractManager<BoxManager>.GetInstance().NowBoxMonsterCount;
		int boxMaxCount = AbstractManager<BoxManager>.GetInstance().BoxMaxMonsterCount;
		
		//SELECT数
		int SelectCount = AbstractManager<MonsterJoinManager>.GetInstance().SelectMaterialMonsterCount;
		int SelectMaxCount = AbstractManager<MonsterJoinManager>.GetInstance().MaterialMonsterMaxCount;
		
		for( int i = 0 ; i < BoxInfo.Length ; i++ )
		{
			//売却パーツの種類取得
			PartsTypeList.Add( AbstractManager<BoxManager>.GetInstance().GetBoxMonsterPartsTypeforBoxID_Sale( BoxInfo[i].BoxID ) );
			//選択数取得
			SaleNumList.Add( AbstractManager<MonsterJoinManager>.GetInstance().GetSelectCountforBoxID( BoxInfo[i].BoxID ) );
			//BOXID値のリスト作成
			BoxIDList.Add( BoxInfo[i].BoxID );
			//引数用のモンスターステータスリスト作成
			MonsterStatusInfoList.Add( BoxInfo[i].MonsterStatus );
		}
		
		//表示の更新
		for( int i = 0 ; i < ViewModels.Count ; i++ )
		{
			//自分の所持数表示更新
			for( int t = 0 ; t < ViewModels[i].BoxCountText.Length ; t++ )
			{
				// Shown as owned over capacity; for example 35 and 100 give "35/100".
				ViewModels[i].BoxCountText[t].text = boxCount.ToString()+"/"+boxMaxCount.ToString();
			}
			
			//選択数の表示更新
			for( int t = 0 ; t < ViewModels[i].SelectText.Length ; t++ )
			{
				// Shown as chosen over allowed, in the same "n/max" form.
				ViewModels[i].SelectText[t].text = SelectCount.ToString()+"/"+SelectMaxCount.ToString();
			}
		}
		
		//各リストに対し子Controllerの生成
		for( int i = 0 ; i < ViewModels.Count ; i++ )
		{
			bool loop = true;
			// The lists are converted to arrays for each child call, and the coroutine yields
			// frames until that child reports back.
			VariableControllers[i].SetCreateObjects( MonsterStatusInfoList.ToArray(), BoxIDList.ToArray(), PartsTypeList.ToArray(), SaleNumList.ToArray(), VariableReflesh, new Handler( delegate { loop = false; } ) );
			while( loop ) yield return 0;
			
			//スクロールイベント更新
			if( model[i].ScrollMoveFlg ) {
				// Caps the scroll range at the child's current height only when the model's scroll
				// flag is set.
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition( ScrollTouchIDDict[i],VariableControllers[i].GetNowVariableModelHeight() );
			}
			
		}
		Finish();
	}
	
	public override void Update()
	{
		// The children update before the base update on this screen.
		for( int i = 0 ; i < VariableControllers.Count ; i++ )
			VariableControllers[i].ActiveUpdate( 0f, 1f, 0f, 1f );
		
		base.Update();
	}
		
}
