using UnityEngine;
/// <summary>
/// ガチャ詳細取得API通信処理
/// HTTP Method: POST
/// End Point: /gacha/get_detail.php
/// </summary>
public class GachaGetDetailAPI : VirtualAPI
{
	private HandlerGachaGetDetailReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerGachaGetDetailReceive Finish,HandlerINT Error,GachaGetDetailPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((GachaGetDetailReceived)ReceiveModel);
		}
	}
}
