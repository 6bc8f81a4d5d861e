/*
 * Fetches the shop's exchange lists with no parameters. It parses the reply into two exchange
 * master arrays, the user's exchange restrictions, the user's status and shop banners.
 */
using System.Collections;
public class ShopGetExchangeListPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public ShopGetExchangeListPost():base(new ShopGetExchangeListReceived(),true,true){}
	public override string ApiName{ get { return "shop/get_exchange_list.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class ShopGetExchangeListReceived:WWWReceivedBaseModel{
	/// <summary>
	/// Field names here are singular, but each holds an array built by its type's ConvertToModel.
	/// Only user_status is a single object, read with ConvertToModelSingle.
	/// </summary>
	protected ShopPriestessPointExchangeMasters[] shop_priestess_point_exchange_master;
	public ShopPriestessPointExchangeMasters[] ShopPriestessPointExchangeMaster {
		get { return shop_priestess_point_exchange_master;}
	}
	protected CUserShopExchangeRestrictionManagers[] user_shop_exchange_restriction_manager;
	public CUserShopExchangeRestrictionManagers[] UserShopExchangeRestrictionManager {
		get { return user_shop_exchange_restriction_manager;}
	}
	protected ShopBondsPointExchangeMasters[] shop_bonds_point_exchange_master;
	public ShopBondsPointExchangeMasters[] ShopBondsPointExchangeMaster {
		get { return shop_bonds_point_exchange_master;}
	}
	protected CUserStatus user_status;
	public CUserStatus UserStatus {
		get { return user_status;}
	}
	protected CShopBannerMasters[] shop_banner_masters;
	public CShopBannerMasters[] ShopBannerMasters {
		get { return shop_banner_masters;}
	}
	protected override void ConvertToModel (IDictionary body)
	{
		shop_priestess_point_exchange_master = ShopPriestessPointExchangeMasters.ConvertToModel(body);
		user_shop_exchange_restriction_manager = CUserShopExchangeRestrictionManagers.ConvertToModel(body);
		shop_bonds_point_exchange_master = ShopBondsPointExchangeMasters.ConvertToModel(body);
		user_status = CUserStatus.ConvertToModelSingle (body);
		shop_banner_masters = CShopBannerMasters.ConvertToModel(body);
	}
}
