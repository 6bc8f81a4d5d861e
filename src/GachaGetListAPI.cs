using UnityEngine;
/// <summary>
/// ガチャリスト取得API通信処理
/// HTTP Method: POST
/// End Point: /gacha/get_list.php
/// </summary>
public class GachaGetListAPI : VirtualAPI
{
	private HandlerGachaGetListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerGachaGetListReceive Finish,HandlerINT Error,GachaGetListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((GachaGetListReceived)ReceiveModel);
		}
	}
}
