using UnityEngine;
/// <summary>
/// ユニット交換リストAPI通信処理
/// HTTP Method: POST
/// End Point: /shop/get_exchange_list.php
/// </summary>
public class ShopGetExchangeListAPI : VirtualAPI
{
	private HandlerShopGetExchangeListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerShopGetExchangeListReceive Finish,HandlerINT Error,ShopGetExchangeListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((ShopGetExchangeListReceived)ReceiveModel);
		}
	}
}
