/*
 * Shows the player's own profile: name, MyOpenUserID, the two point balances, total stones and
 * total login days, all read from PlayerInfoManager.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 母艦の自分の情報画面の処理を行うクラスです
/// </summary>
public class HomeUserDataViewController : HomeViewControllerBase {
	
	
	/// <summary>
	/// マスターとビュークラスとの参照を持つビューモデルのリストです
	/// </summary>
	private List<HomeUserDataViewModel> ViewModels;
	
	
	/// <summary>
	/// コンストラクタです、インスタンスで生成したときに必ず呼び出されます
	/// </summary>
	public HomeUserDataViewController( PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj ) : base( type, coroutineObj ) {
		ViewModels = new List<HomeUserDataViewModel>();
	}
	
	/// <summary>
	/// ビューとマスターデータとの参照を作成し、管理リストに登録します
	/// </summary>
	/// <param name="m">マスターで検索してセットするべきデータです</param>
	public override void AddModel( HomeInnerUIStatusValueModel m ) {
		base.AddModel( m );
		
		//オブジェクトから固有のスクリプトへの参照を作成
		HomeUserDataViewModel View = m.ValueObject.GetComponent<HomeUserDataViewModel>();
		
		//自分のリストに追加
		ViewModels.Add( View );
	}
	
	
	/// <summary>
	/// ビューを処理します、強制リフレッシュオプションが存在します
	/// </summary>
	/// <param name="GraphicReflesh">強制リフレッシュのオプションです(表示を強制更新するかしないか)</param>
	public override void ViewUpdate( bool GraphicReflesh, Handler Finish ) {
		// Every registered view model gets the same values, read fresh from the manager on each
		// call and written as text; the base update, which receives the caller's Finish, runs only
		// after all texts are set.
		for( int i = 0; i < ViewModels.Count; i++ ) {
			ViewModels[ i ].MyName.text				= AbstractManager<PlayerInfoManager>.GetInstance().MyUserName;
			ViewModels[ i ].MyOpenID.text			= AbstractManager<PlayerInfoManager>.GetInstance().MyOpenUserID;
			ViewModels[ i ].MyPriestessPointText.text   = AbstractManager<PlayerInfoManager>.GetInstance().MyExtraPoint.ToString();
			ViewModels[ i ].MyBondsPointText.text   = AbstractManager<PlayerInfoManager>.GetInstance().MyFriendPoint.ToString();
			ViewModels[ i ].MyStoneText.text		= AbstractManager<PlayerInfoManager>.GetInstance().MyStone_All.ToString();
			ViewModels[ i ].TotalLoginText.text		= AbstractManager<PlayerInfoManager>.GetInstance().MyTotalLoginDays.ToString();
		}
		
		base.ViewUpdate( GraphicReflesh, Finish );
	}
}
