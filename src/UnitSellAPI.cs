using UnityEngine;
/// <summary>
/// ユニット売却API通信処理
/// HTTP Method: POST
/// End Point: /unit/sell.php
/// </summary>
public class UnitSellAPI : VirtualAPI
{
	private HandlerUnitSellReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUnitSellReceive Finish,HandlerINT Error,UnitSellPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UnitSellReceived)ReceiveModel);
		}
	}
}
