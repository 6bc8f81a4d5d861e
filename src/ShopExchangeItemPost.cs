/*
 * Sends an item exchange from a shop and parses the user state that results. The caller names the
 * shop type, the exchange entry and a count. The reply refreshes the item, status, units, rods,
 * exchange restrictions and rod materials, each built by its own type from the reply body.
 */
using System.Collections;
public class ShopExchangeItemPost:WWWPostBaseModel , IWWWOperator , IWWWPostReceiver{
	public ShopExchangeItemPost():base(new ShopExchangeItemReceived(),true,true){}
	public override string ApiName{ get { return "shop/exchange_item.php";}}
	public string RequestURL {
		get{ return ApiName;}
	}
	public void SetShopType(int _shopType ){
		 AddParam( "shop_type",_shopType);
	}
	public void SetShopXxxPointExchangeMastersId(int _shop_xxx_point_exchange_masters_id ){
		 AddParam( "shop_xxx_point_exchange_masters_id",_shop_xxx_point_exchange_masters_id);
	}
	/// <summary>
	/// The count is sent as given; this class does not check it against any limit.
	/// </summary>
	public void SetExchangeCount(int _exchange_count){
		 AddParam( "exchange_count",_exchange_count);
	}
	System.Action<HttpTransaction , WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent {
		get {return OnReceivedResponseEvent;}
		set {OnReceivedResponseEvent = value;}
	}
}
public class ShopExchangeItemReceived:WWWReceivedBaseModel{
	/// <summary>
	/// Read as a single object with ConvertToModelSingle, whereas the trial reward reply reads an
	/// array of the same type.
	/// </summary>
	protected CItemList item_list;
	public CItemList ItemList {
		get { return item_list;}
	}
	protected CUserStatus user_status;
	public CUserStatus UserStatus {
		get { return user_status;}
	}
	protected CUserUnits[] user_units;
	public CUserUnits[] UserUnits {
		get { return user_units;}
	}
	protected CMergeUserRods[] merge_user_rods;
	public CMergeUserRods[] MergeUserRods {
		get { return merge_user_rods;}
	}
	protected CUserShopExchangeRestrictionManagers[] user_shop_exchange_restriction_managers;
	public CUserShopExchangeRestrictionManagers[] UserShopExchangeRestrictionManagers {
		get { return user_shop_exchange_restriction_managers;}
	}
	protected CMergeUserRodMaterials[] merge_user_rod_materials;
	public CMergeUserRodMaterials[] MergeUserRodMaterials {
		get { return merge_user_rod_materials;}
	}
	protected override void ConvertToModel (IDictionary body)
	{
		item_list = CItemList.ConvertToModelSingle (body);
		user_status = CUserStatus.ConvertToModelSingle (body);
		user_units = CUserUnits.ConvertToModel(body);
		merge_user_rods = CMergeUserRods.ConvertToModel(body);
		user_shop_exchange_restriction_managers = CUserShopExchangeRestrictionManagers.ConvertToModel(body);
		merge_user_rod_materials = CMergeUserRodMaterials.ConvertToModel(body);
	}
}
