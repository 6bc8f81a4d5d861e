/*
 * Keeps the state of the point-exchange shops: the Priestess and Bonds item lists, the selected
 * item and quantity, the open shop type, banner pages and birth year and month strings.
 * GetExchangeItemList fetches the lists through APIManager in a coroutine, skips rods the user
 * already owns, then applies exchange counts so that sold-out limited items are removed.
 * ExecutionPointTrade asks for confirmation, sends the exchange with retries decided by
 * ErrorCheck, refreshes player, unit, rod and material data from the reply and closes the popup.
 * CalculateExchangeMax limits the quantity by points, remaining limit and inventory space.
 * InitializeShop creates the lists and banner dictionary, so it must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ShopManager : AbstractManager<ShopManager>
{
	//ショップタイプ
	public enum ShopType
	{
		/// <summary>
		/// These integer values are sent to the server through SetShopType; SetRemain treats 2 as
		/// Priestess and any other value as Bonds.
		/// </summary>
		None		= -1,
		Stone		= 0,
		Bonds		= 1,
		Priestess	= 2,
	}
	//--------------------------------
	//定数
	const int ExchangeCountMax = 999999999;
	public const int ShowLimit_PeriodDays = 30;	//制限日数表示値

	//--------------------------------
	//メンバ変数
	private List<ShopItemInfo> PriestessShopItems;	//巫女ショップ交換品
	private List<ShopItemInfo> BondsShopItems;		//交流杯ショップ交換品
	private CUserShopExchangeRestrictionManagers[] exchangeRestrictionManagers;	//ショップ交換回数制限を管理する為の情報
	private int mPurchaseNum = 0;	//購入アイテム数
	private int mItemSelectIndex = 0;	//アイテム選択時のインデックス
	private ShopType mNowShopType = ShopType.None;	//開いているショップのタイプ
	private string mBirthYear = string.Empty;		//ユーザー誕生年
	private string mBirthMonth = string.Empty;		//ユーザー誕生月
	/// <summary>
	/// Current banner page, kept in range by AddPageIndex.
	/// </summary>
	private int pageIndex;
	/// <summary>
	/// Keys run 0 to n-1 in the order the server sent the banners.
	/// </summary>
	private Dictionary<int , string> BannerDict;

	//--------------------------------
	//プロパティ
	//保持上限
	private int HaveItemMax {
		get {
			// Read from master data on every access, so it follows the current master values.
			return AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters().ItemParTypeMax;
		}
	}
	//保持上限
	private int HaveCoinMax {
		get {
			return AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters().CoinMax;
		}
	}
	/// <summary>
	/// 巫女ショップアイテム（配列変換）
	/// </summary>
	public ShopItemInfo[] GetPriestessShopItemToArray
	{
		get {
			// ToArray returns a new array, so callers cannot change the list through it.
			return PriestessShopItems.ToArray();
		}
	}
	/// <summary>
	/// 交流杯ショップリスト（配列変換）
	/// </summary>
	public ShopItemInfo[] GetBondsShopToArray
	{
		get {
			return BondsShopItems.ToArray();
		}
	}
	/// <summary>
	/// 購入アイテム数
	/// </summary>
	public int PurchaseNum
	{
		get{ return mPurchaseNum; }
	}
	/// <summary>
	/// アイテム選択時のインデックス
	/// </summary>
	public int ItemSelectIndex
	{
		get{ return mItemSelectIndex; }
	}
	/// <summary>
	/// 開いているショップのタイプ
	/// </summary>
	public ShopType NowShopType
	{
		get{ return mNowShopType; }
	}
	/// <summary>
	/// ユーザー誕生年
	/// </summary>
	public string BirthYear
	{
		get { return mBirthYear; }
	}
	/// <summary>
	/// ユーザー誕生月
	/// </summary>
	public string BirthMonth
	{
		get { return mBirthMonth; }
	}

	public bool InputYearMonth { get; set; }

	public int NowPageIndex {
		get {
			return pageIndex;
		}
	}

	public int MaxPage {
		get {
			return BannerDict.Count;
		}
	}

	void Awake()
	{
	}

	//*****************************************************
	// 初期化処理
	//*****************************************************
	public void InitializeShop()
	{
		// Replaces every list, so data fetched earlier is dropped; the purchase count goes back to
		// 1.
		BannerDict = new Dictionary<int , string>();

		PriestessShopItems = new List<ShopItemInfo>();
		BondsShopItems = new List<ShopItemInfo>();
		ResetPurchaseNum();
		mItemSelectIndex = 0;
		pageIndex = 0;
		mNowShopType = ShopType.None;
		mBirthYear = string.Empty;
		mBirthMonth = string.Empty;
	}

	//*****************************************************
	// 購入アイテム数を初期化（1で初期化）
	//*****************************************************
	public void ResetPurchaseNum()
	{
		SetPurchaseNum(1);
	}

	//*****************************************************
	// 購入アイテム数を設定
	//*****************************************************
	public void SetPurchaseNum(int num)
	{
		mPurchaseNum = num;
	}

	//*****************************************************
	// アイテム選択時のインデックスを更新
	//*****************************************************
	public void SetItemSelectIndex(int idx)
	{
		mItemSelectIndex = idx;
	}

	//*****************************************************
	// 開いているショップのタイプを設定
	//*****************************************************
	public void SetNowShopType( ShopType type )
	{
		mNowShopType = type;
	}

	public void SetBirthYear(string s)
	{
		mBirthYear = s;
	}

	public void SetBirthMonth(string s)
	{
		mBirthMonth = s;
	}

	public void AddPageIndex( int add ) {
		// Wraps once in either direction. With 3 pages, 2 + 1 gives 0 and 0 - 1 gives 2; from 0,
		// adding 5 gives 0, not 2.
		pageIndex += add;
		if ( pageIndex >= MaxPage) {
			pageIndex = 0;
		} else if ( pageIndex < 0) {
			pageIndex = MaxPage - 1;
		}

	}

	/// <summary>
	/// 選択しているアイテム情報を返す
	/// </summary>
	/// <returns>The now select item.</returns>
	public ShopItemInfo GetNowSelectItem()
	{
		return GetSelectItem(mItemSelectIndex);
	}

	/// <summary>
	/// 選択しているアイテム情報を返す
	/// </summary>
	/// <returns>The now select item.</returns>
	public ShopItemInfo GetSelectItem(int index)
	{
		// Returns null for None and Stone; the index is not range-checked.
		if (mNowShopType == ShopType.Priestess)
		{
			return PriestessShopItems[index];
		}
		else if (mNowShopType == ShopType.Bonds)
		{
			return BondsShopItems[index];
		}
		return null;
	}

	/// <summary>
	/// 交換できるアイテム一覧を取得
	/// </summary>
	public void GetExchangeItemList(Handler Finish)
	{
		StartCoroutine(GetExchangeItemListCoroutine(Finish));
	}

	private IEnumerator GetExchangeItemListCoroutine(Handler Finish)
	{
		//--------------------------------
		//ローカル変数宣言
		bool loop = true;
		ShopGetExchangeListPost post = new ShopGetExchangeListPost();
		ShopGetExchangeListReceived received = null;
		int error = 0;


		//--------------------------------
		//通信
		//通信中メッセージ
		AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
		
		// Each pass resets the flags, sends the request and waits frame by frame for a callback.
		// On an error, ErrorCheck decides what happens: BackToTitle ends the coroutine without
		// calling Finish, None stops retrying with received still null, and any other result
		// retries.
		while (true)
		{
			//--------------------------------
			//リセット
			loop = true;
			error = 0;
			
			AbstractManager<APIManager>.GetInstance().ShopGetExchangeList( 
				(ShopGetExchangeListReceived r) =>{
				received = r;
				loop = false;
			}, (int x) =>{
				error = x;
				loop = false;
			}, post);
			
			while (loop)
			{
				yield return 0;
			}
			
			//--------------------------------
			//エラー処理
			if(error != 0)
			{
				//エラー処理実行
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				
				bool e_loop = true;
				ErrorExecute retry = ErrorExecute.None;
				
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, (ErrorExecute x) =>{
					retry = x;
					e_loop = false;
				});
				
				while (e_loop)
				{
					yield return 0;
				}
				
				//--------------------------------
				//リトライ判定
				if (retry == ErrorExecute.BackToTitle)
					yield break; //タイトルに戻る

				if (retry == ErrorExecute.None){
					//中断（Modal閉じて処理抜ける
					break;
				}
				
				//通信中メッセージ
				AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}
			else
			{
				break;
			}
		}
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		// A failed fetch skips every list update but still reaches Finish.
		if (received != null)
		{
			if (received.ShopBondsPointExchangeMaster != null)
			{
				for (int i =0;i< received.ShopBondsPointExchangeMaster.Length;i++)
				{
					int Id = received.ShopBondsPointExchangeMaster[i].Id;
					// Rods the user already owns are left out; every other category is added.
					// Items are appended, not replacing earlier entries.
					if ((ItemDefineManager.ItemCategoryType)received.ShopBondsPointExchangeMaster[i].ItemCategoryTypeMastersId == ItemDefineManager.ItemCategoryType.Rod)
					{
						// カテゴリIDが杖（ものによって場合分けが必要）で、ユーザーが持っていない時に加える
						if (!AbstractManager<RodBoxManager>.GetInstance().CheckTakeRod(received.ShopBondsPointExchangeMaster[i].MastersId))
						{
							//取得出来る杖である時
							BondsShopItems.Add(new ShopItemInfo(received.ShopBondsPointExchangeMaster[i]));
						}
						else
						{
							//取得している杖はショップに表示しない
							continue;
						}
					}
					else
					{
						BondsShopItems.Add(new ShopItemInfo(received.ShopBondsPointExchangeMaster[i]));
					}
				}
			}
			if (received.ShopPriestessPointExchangeMaster != null)
			{

				for (int i =0;i< received.ShopPriestessPointExchangeMaster.Length;i++)
				{
					int Id = received.ShopPriestessPointExchangeMaster[i].Id;
					if ((ItemDefineManager.ItemCategoryType)received.ShopPriestessPointExchangeMaster[i].ItemCategoryTypeMastersId == ItemDefineManager.ItemCategoryType.Rod)
					{
						// カテゴリIDが杖（ものによって場合分けが必要）で、ユーザーが持っていない時に加える
						if (!AbstractManager<RodBoxManager>.GetInstance().CheckTakeRod(received.ShopPriestessPointExchangeMaster[i].MastersId))
						{
							//取得出来る杖である時
							PriestessShopItems.Add(new ShopItemInfo(received.ShopPriestessPointExchangeMaster[i]));
						}
						else
						{
							//取得している杖はショップに表示しない
							continue;
						}
					}
					else
					{
						PriestessShopItems.Add(new ShopItemInfo(received.ShopPriestessPointExchangeMaster[i]));
					}
				}
			}

			BannerDict.Clear();
			int cnt = 0;
			if( received.ShopBannerMasters != null ) {
				foreach (var t in received.ShopBannerMasters) {
					BannerDict.Add( cnt , t.BannerReferenceFileName);
					cnt++;
				}
			}

			// 交換回数制限を管理するデータを読み込む
			InitializeRestrictionManagers(received.UserShopExchangeRestrictionManager);
			
			//ポイントを更新する
			AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(received.UserStatus);
		}
		
		Finish();
	}

	/// <summary>
	/// 交換回数制限を管理するデータを読み込む
	/// </summary>
	/// <param name="restrictionManager">Restriction manager.</param>
	private void InitializeRestrictionManagers(CUserShopExchangeRestrictionManagers[] restrictionManager)
	{
		exchangeRestrictionManagers = restrictionManager;
		
		if (exchangeRestrictionManagers != null)
		{
			foreach ( var r in exchangeRestrictionManagers)
			{
				// Each entry is a semicolon-separated list of "id,count" pairs, such as
				// "12,3;15,1", and each pair goes to SetRemain.
				var ssvs = r.MastersIdsSsv.Split(';');
				
				for (int i = 0; i < ssvs.Length; ++i)
				{
					SetRemain(r.ShopType, ssvs[i]);
				}
			}
		}
	}

	/// <summary>
	/// ポイント交換を実行
	/// </summary>
	public void ExecutionPointTrade(Handler Finish)
	{
		StartCoroutine(ExecPointTradeCoroutine(Finish));
	}

	private IEnumerator ExecPointTradeCoroutine(Handler Finish)
	{
		bool loop = false;
		bool exec = false;
		int error = 0;
		// The item is captured before the dialog, so it is the one charged for and sent.
		ShopItemInfo selectItem = GetNowSelectItem();
		
		
		//--------------------------------
		//確認ダイアログ表示
		loop = true;
		
		string type = (NowShopType == ShopType.Priestess) ? "pay_miko_point" : "pay_kizuna_point";
			  
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage( type, 0, (int x)=>
		                                {
			exec = ((SystemMessageManager.Result)x == SystemMessageManager.Result.OK) ? true : false;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			loop = false;
		},(selectItem.Spend * PurchaseNum));
		
		while (loop)
		{
			yield return 0;
		}
		
		// If the user cancels, everything up to Finish is skipped.
		if (exec)
		{
			error = 0;
			
			//--------------------------------
			//ポイント交換実行
			ShopExchangeItemPost post = new ShopExchangeItemPost();
			ShopExchangeItemReceived received = null;
			
			//送信するデータを設定
			post.SetShopType((int)mNowShopType);
			post.SetShopXxxPointExchangeMastersId(selectItem.ID);
			post.SetExchangeCount(mPurchaseNum);
			
			//通信開始
			loop = true;
			//通信中
			AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			
			while (true)
			{
				//通信
				error = 0;
				loop = true;
				
				AbstractManager<APIManager>.GetInstance().ShopExchangeItem((ShopExchangeItemReceived r) => {
					
					received = r;
					loop = false;
				}, (int x) => {
					error = x;
					loop = false;
				}, post);
				
				while (loop)
				{
					yield return 0;
				}
				
				//--------------------------------
				//エラー処理
				if (error != 0)
				{
					//エラー処理実行
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
					
					bool e_loop = true;
					ErrorExecute retry = ErrorExecute.None;

					AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( error, (ErrorExecute x) =>{
						retry = x;
						e_loop = false;
					});
					while (e_loop)
					{
						yield return 0;
					}
					
					//--------------------------------
					//リトライ判定
					if (retry == ErrorExecute.BackToTitle)
						yield break; //タイトルに戻る
					
					if (retry == ErrorExecute.None){
						//中断（Modal閉じて処理抜ける
						break;
					}
					
					//通信中
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				}
				else{
					break;
				}
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			if (received != null)
			{
				AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(received.UserStatus);
				AbstractManager<PlayerInfoManager>.GetInstance().InitializeBoxMonster(received.UserUnits);
				AbstractManager<RodBoxManager>.GetInstance().InitInfo(received.MergeUserRods);
				AbstractManager<ItemPossessionManager>.GetInstance().Initialize(received.MergeUserRodMaterials);
				// Re-applying the counts to the current lists removes an item that has just
				// reached its limit.
				InitializeRestrictionManagers(received.UserShopExchangeRestrictionManagers);
				
				//交換結果をダイアログ表示
				string get_item_name = AbstractManager<ItemDefineManager>.GetInstance().GetItemName(received.ItemList.ItemCategoryTypeMastersId, received.ItemList.MastersId);

				loop = true;
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("point_exchange_completion", 0, (int x)=>{

					loop = false;

					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				},get_item_name, received.ItemList.Value);

				AbstractManager<SoundManager>.GetInstance().PlaySound(5);

				while (loop)
				{
					yield return 0;
				}
			}

			// error is zero after a successful exchange; it stays nonzero when ErrorCheck returned
			// None. In that case the Shop screen is reloaded, but only if a transition event
			// exists.
			if(error == 0) {
				//エラーが無かったのでダイアログだけ削除する
				loop = true;
				AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(() => {
					
					//フラグOFF
					loop = false;
				});
				//終了まで待機
				while (loop)
				{
					yield return 0;
				}
			}
			else {
				//イベント存在しないとき画面遷移ができないので、ホーム画面に戻す
				if (AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransEvent != null)
				{
					//クリア処理
					loop = true;
					AbstractManager<HomeInnerScreenManager>.GetInstance().Event.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Shop, 0, -1, null,true,() => {
						
						//フラグOFF
						loop = false;
					});
					//終了まで待機
					while (loop)
					{
						yield return 0;
					}
				}
			}
		}
		// Finish is reached on every path except BackToTitle.
		Finish();
	}
	
	/// <summary>
	/// 残りの購入数を計算する
	/// </summary>
	/// <param name="shop_type">Shop type.</param>
	/// <param name="ssv">Ssv.</param>
	public void SetRemain(int shop_type, string ssv)
	{
		// ssv is one "id,count" pair, where count is how many have already been exchanged; a part
		// that fails to parse becomes 0. Every entry with a matching ID is updated, and i-- keeps
		// the loop from skipping the element after a RemoveAt.
		int id;
		int remain;
		var ssaa = ssv.Split(',');
		
		int.TryParse(ssaa[0], out id);
		int.TryParse(ssaa[1], out remain);
		
		if (shop_type == 2)
		{
			for (int i = 0; i < PriestessShopItems.Count; ++i)
			{
				if (PriestessShopItems[i].ID == id)
				{
					if (PriestessShopItems[i].CalcRemain(remain))
					{
						PriestessShopItems.RemoveAt(i);
						i--;
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < BondsShopItems.Count; ++i)
			{
				if (BondsShopItems[i].ID == id)
				{
					if ( BondsShopItems[i].CalcRemain(remain) )
					{
						BondsShopItems.RemoveAt(i);
						i--;
					}
				}
			}
		}
	}


	/// <summary>
	/// 交換できる最大数を計算
	/// </summary>
	/// <returns>The exchange max.</returns>
	/// <param name="index">Index.</param>
	public int CalculateExchangeMax(int index)
	{
		// Trace: 1000 points and Spend 150 give 6. With LimitCount 5 and Remain 2 the value
		// becomes 2, and the category caps below may lower it further.
		int value = 0;
		ShopItemInfo shopItem = GetSelectItem(index);

		//所持ポイント
		int haveShopPoint = (NowShopType == ShopType.Priestess)? 
			AbstractManager<PlayerInfoManager>.GetInstance().MyExtraPoint : AbstractManager<PlayerInfoManager>.GetInstance().MyFriendPoint;

		//選択しているアイテムの交換可能数
		int col_val =  haveShopPoint / shopItem.Spend;
		
		if( shopItem.LimitCount != 0) {
			//交換上限あるアイテムは 残り購入可能数と交換可能数の小さいほう
			value = (col_val < shopItem.Remain) ? col_val : shopItem.Remain;
		} else {
			//そうでないなら交換可能数の小さいほう
			value = (col_val < ExchangeCountMax) ? col_val : ExchangeCountMax;
		}


		//--------------------------------
		//　交換カテゴリタイプに応じて値のチェック検証
		switch ( (ItemDefineManager.ItemCategoryType)shopItem.CategoryId ) {
			
		case ItemDefineManager.ItemCategoryType.Unit:
			
			//モンスター（不思議な魂）の時
			//所持可能数を取得
			int check_limit;
			// When this reports that the unit box would overflow, the amount it returns through
			// check_limit is subtracted.
			if(ConditionsManager.IsPermissionLimitOverUnitBox(value , out check_limit)){
				value -= check_limit; //空き分
			}
			break;
		case ItemDefineManager.ItemCategoryType.Rod:
			//杖の時
			value = value > 0 ? 1 : 0; //1を限度に
			break;
		case ItemDefineManager.ItemCategoryType.RodMaterial:
			//ロッド素材の時
			int item_limit = (HaveItemMax- AbstractManager<ItemPossessionManager>.GetInstance().GetMaterialCount( shopItem.MasterId)) / shopItem.Value;
			//空き分
			if( value > item_limit) {
				value = item_limit;
			}
			break;
		case ItemDefineManager.ItemCategoryType.FreeCurrency:
			
			//Gem交換の時
			//最大所持数チェック
			int coin_limit = (HaveCoinMax - AbstractManager<PlayerInfoManager>.GetInstance().MyMoney ) 
				/ shopItem.Value;
			
			//残り(上限-現在の所持数)分
			if( value > coin_limit ) {
				value = coin_limit;
			}
			break;
			
		}
		
		return value;
		
	}

	/// <summary>
	/// An unknown idx falls back to the current page; with no banners the result is an empty
	/// string.
	/// </summary>
	public string GetBannerName( int idx ) {
		if (BannerDict.Count > 0) {
			if (BannerDict.ContainsKey (idx) ) {
				return BannerDict [idx];
			}

			return BannerDict [pageIndex];
		}

		return string.Empty;
	}

	/// <summary>
	/// サムネイル読み込み
	/// </summary>
	public void LoadThumbnail(ShopType type, Handler Finish)
	{
		// Only thumbnails for Unit items are loaded. The loading message is closed before Finish
		// is called.
		AbstractManager<DialogMessageManager>.GetInstance().Message_Loading();

		List<int> loading = new List<int>();
		// Any type other than Bonds uses the Priestess list.
		ShopItemInfo[] items = (type == ShopType.Bonds)? GetBondsShopToArray : GetPriestessShopItemToArray;
		
		for (int i = 0; i < items.Length; ++i)
		{
			if (items[i].CategoryId == (int) ItemDefineManager.ItemCategoryType.Unit)
			{
				loading.Add(items[i].GraphicID);
			}
		}
		
		AbstractManager<MonsterFactory>.GetInstance().LoadThumbnail(loading.ToArray(), 
			() => 
			{ 
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				Finish();
			});
	}
}

/// <summary>
/// One exchangeable entry, built from either shop's master record. When one exchange gives more
/// than one item, the name gets a "×Value" suffix, so name N with Value 3 becomes N×3.
/// </summary>
public class ShopItemInfo
{
	public int ID;

	public ShopItemInfo(ShopPriestessPointExchangeMasters master)
	{
		ID = master.Id;
		CategoryId = master.ItemCategoryTypeMastersId;
		MasterId = master.MastersId;
		Spend = master.SpendPoint;
		Value = master.Value;
		LimitCount = master.LimitCount;
		CloseDateTime = master.CloseDatetime;
		// Time left until close, measured against server time when the entry is built; it is not
		// updated afterwards.
		ClosedTime = master.CloseDatetime - AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
		// Remain starts equal to LimitCount; a LimitCount of 0 means the item has no exchange
		// limit.
		Remain = master.LimitCount;

		var model = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(CategoryId, MasterId);
		ItemName =  model.Name;
		GraphicID = model.GraphicID;
		Rarity = model.Rarity;

		if (Value > 1)
		{
			ItemName += "×" + Value;
		}
	}

	public ShopItemInfo(ShopBondsPointExchangeMasters master)
	{
		ID = master.Id;
		CategoryId = master.ItemCategoryTypeMastersId;
		MasterId = master.MastersId;
		Spend = master.SpendPoint;
		Value = master.Value;
		LimitCount = master.LimitCount;
		ClosedTime = master.CloseDatetime - AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
		Remain = master.LimitCount;

		var model = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(CategoryId, MasterId);
		ItemName =  model.Name;
		GraphicID = model.GraphicID;
		Rarity = model.Rarity;

		if (Value > 1)
		{
			ItemName += "×" + Value;
		}
	}

	public string ItemName { get; private set; }
	public int CategoryId { get; private set; }
	public int MasterId { get; private set; }
	public int Spend { get; private set; }
	public int Value { get; private set; }
	public int GraphicID { get; private set; }
	public int Rarity { get; private set; }
	public int LimitCount { get; private set; }
	public int Remain { get; set; }
	
	public TimeSpan ClosedTime { get; private set; }

	public DateTime CloseDateTime { get; private set; }

	/// <summary>
	/// 残り購入数を計算する
	/// </summary>
	/// <returns><c>true</c>, if remain was calced, <c>false</c> otherwise.</returns>
	/// <param name="count">Count.</param>
	public bool CalcRemain(int count)
	{
		// Example: LimitCount 5 and count 5 give Remain 0 and true, so the caller removes the
		// item; count 2 gives Remain 3 and false. Items with no limit never report sold out and
		// keep Remain unchanged.
		if (LimitCount > 0)
		{
			Remain = LimitCount - count;
			return (Remain <= 0)? true : false;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// 交換期限表示
	/// </summary>
	public string GetLimitTimeText()
	{
		// Shows only the largest nonzero unit: 1 day 5 hours shows "1日", 3 h 20 min shows "3時間",
		// 45 min shows "45分". After the close time the parts are negative, so the minutes branch
		// is used.
		if (this.ClosedTime.Days > 0)
		{
			return this.ClosedTime.Days + "日";
		}
		else if (this.ClosedTime.Hours > 0)
		{
			return this.ClosedTime.Hours + "時間";
		}
		else
		{
			return this.ClosedTime.Minutes + "分";
		}
	}
}

public class ShopBanner
{
	/// <summary>
	/// Copies the banner master's transition type, open and close times and file name into
	/// read-only properties.
	/// </summary>
	public ShopBanner(CShopBannerMasters masters)
	{
		this.TransitionId = masters.TransitionType;
		this.OpenDateTime = masters.OpenDatetime;
		this.CloseDateTime = masters.CloseDatetime;
		this.BannerName = masters.BannerReferenceFileName;
	}

	public int TransitionId { get; private set; }
	public DateTime OpenDateTime { get; private set; }
	public DateTime CloseDateTime { get; private set; }
	public string BannerName { get; private set; }
}

public class ShopBannerComparer : IComparer<ShopBanner>
{
	public int Compare(ShopBanner x, ShopBanner y)
	{
		return 1;
	}
}
