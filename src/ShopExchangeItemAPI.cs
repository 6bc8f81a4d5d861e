using UnityEngine;
/// <summary>
/// アイテムと交換するAPI通信処理
/// HTTP Method: POST
/// End Point: /shop/exchange_item.php
/// </summary>
public class ShopExchangeItemAPI : VirtualAPI
{
	private HandlerShopExchangeItemReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerShopExchangeItemReceive Finish,HandlerINT Error,ShopExchangeItemPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((ShopExchangeItemReceived)ReceiveModel);
		}
	}
}
