using UnityEngine;
/// <summary>
/// ネイティヴ向けトークン取得API通信処理
/// HTTP Method: POST
/// End Point: /user/get_native_token.php
/// </summary>
public class UserGetNativeTokenAPI : VirtualAPI
{
	private HandlerUserGetNativeTokenReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUserGetNativeTokenReceive Finish,HandlerINT Error,UserGetNativeTokenPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UserGetNativeTokenReceived)ReceiveModel);
		}
	}
}
