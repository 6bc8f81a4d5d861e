/*
 * Reports two conversion events through FoxPlugin, each tagged with the player's open user ID from
 * PlayerInfoManager. The purchase report also looks the bought product up in
 * PurchaseConnectionManager's list, so it can send a purchase event and its price.
 */
using UnityEngine;

public class AdvertisementSDKManager : AbstractManager<AdvertisementSDKManager> {

	private const int TutorialClearID = 8007;
	private const int AccountingFinishID= 8008;

	public AdvertisementSDKManager(){}

	public void TutorialClearReport()
	{
		string mId = AbstractManager<PlayerInfoManager>.GetInstance().MyOpenUserID;

		FoxPlugin.sendLtv(TutorialClearID,mId);
	}

	public void AccountingFinishReport(string ProductId = "")
	{
	
		 CProductList[] list = AbstractManager<PurchaseConnectionManager>.GetInstance().GetProductList();
		CProductList target = null;

		for(int i = 0;i < list.Length;i++)
		{	
			if(list[i].ProductId == ProductId)
			{
				target = list[i];
				break;
			}
		}

		// With no matching product, which includes the default empty ProductId unless some product
		// has an empty ID, no purchase event or parameters are sent and only the LTV event
		// follows.
		if(target != null)
		{
			AccountingReport(target);
		
			FoxPlugin.addParameter("_currency", "JPY");
			FoxPlugin.addParameter("_price", target.Price.ToString());
		}
		


		string mId = AbstractManager<PlayerInfoManager>.GetInstance().MyOpenUserID;

		
		FoxPlugin.sendLtv(AccountingFinishID,mId);
	}
	

	private void AccountingReport(CProductList targht)
	{
		if(targht != null)
		{
			FoxPlugin.sendEventPurchase("Purchase", null, null, null,targht.ProductId, targht.Name, targht.Price, 1,"JPY");
		}
	}
}
