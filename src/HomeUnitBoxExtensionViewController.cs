/*
 * Fills the unit box extension screen with the stone cost, the number of slots each extension
 * adds, the current box usage and the expansion ceiling. ViewUpdate writes these into every
 * registered view model and only then calls the base update with the caller's Finish.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 母艦のユニットボックス拡張画面の処理を行うクラスです
/// </summary>
public class HomeUnitBoxExtensionViewController : HomeViewControllerBase {
	
	
	/// <summary>
	/// マスターとビュークラスとの参照を持つビューモデルのリストです
	/// </summary>
	private List<HomeUnitBoxExtensionViewModel> ViewModels;


	/// <summary>
	/// [フレーバーテキスト] [個数][拡張枠数]
	/// </summary>
	private readonly string Flavor = "緋石{0}個を使って、\nユニットBOXを{1}枠拡張できます。";

	private readonly string BoxText = "現在  {0}/{1}";

	private readonly string MaxWarningText = "※最大{0}枠まで拡張できます。";
	
	/// <summary>
	/// コンストラクタです、インスタンスで生成したときに必ず呼び出されます
	/// </summary>
	public HomeUnitBoxExtensionViewController( PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj ) : base( type, coroutineObj ) {
		ViewModels = new List<HomeUnitBoxExtensionViewModel>();
	}
	
	/// <summary>
	/// ビューとマスターデータとの参照を作成し、管理リストに登録します
	/// </summary>
	/// <param name="m">マスターで検索してセットするべきデータです</param>
	public override void AddModel( HomeInnerUIStatusValueModel m ) {
		base.AddModel( m );
		
		//オブジェクトから固有のスクリプトへの参照を作成
		HomeUnitBoxExtensionViewModel View = m.ValueObject.GetComponent<HomeUnitBoxExtensionViewModel>();
		
		//自分のリストに追加
		ViewModels.Add( View );
	}

	
	/// <summary>
	/// ビューを処理します、強制リフレッシュオプションが存在します
	/// </summary>
	/// <param name="GraphicReflesh">強制リフレッシュのオプションです(表示を強制更新するかしないか)</param>
	public override void ViewUpdate( bool GraphicReflesh, Handler Finish ) {
		int StoneNum = 0;
		int AddBoxNum = 0;
		int BoxMaxNum = 0;

		for( int i = 0; i < ViewModels.Count; i++ ) {
		
			//必要数とボックス上限数を取得
			ConstantMasters MasterData = AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters();
			// All three values come from the constant master table and are the same on every pass;
			// StoneNum also fills every SpendValue label on the buttons.
			StoneNum = MasterData.SpendStoneInventoryExtension;
			AddBoxNum = MasterData.UserUnitIncremental;
			BoxMaxNum = MasterData.UserCardMax;
			
			//フレーバーテキスト
			ViewModels[ i ].FlavorText.text = string.Format( Flavor, StoneNum, AddBoxNum );
		
			//ボックスの使用数の掲示
			int BoxMax = AbstractManager<BoxManager>.GetInstance().BoxMaxMonsterCount;
			// BoxText shows used count over current capacity from BoxManager, e.g. "現在  40/100",
			// while MaxWarningText uses UserCardMax from the master data, the ceiling rather than
			// today's capacity.
			ViewModels[ i ].UnitBoxText.text = string.Format( BoxText, AbstractManager<BoxManager>.GetInstance().NowBoxMonsterCount, BoxMax );
			
			ViewModels[ i ].MaxWarningText.text = string.Format( MaxWarningText, BoxMaxNum );
			
			//ボタンの数値
			for( int j = 0; j < ViewModels[ i ].SpendValue.Length; j++ ) {
				ViewModels[ i ].SpendValue[ j ].text = StoneNum.ToString();
			}
		}
		
		base.ViewUpdate( GraphicReflesh, Finish );
	}
}
