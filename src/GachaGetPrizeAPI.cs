using UnityEngine;
/// <summary>
/// ガチャ引くAPI通信処理
/// HTTP Method: POST
/// End Point: /gacha/get_prize.php
/// </summary>
public class GachaGetPrizeAPI : VirtualAPI
{
	private HandlerGachaGetPrizeReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerGachaGetPrizeReceive Finish,HandlerINT Error,GachaGetPrizePostBase post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((GachaGetPrizeReceived)ReceiveModel);
		}
	}
}
