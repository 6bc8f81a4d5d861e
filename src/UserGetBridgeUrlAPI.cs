using UnityEngine;
/// <summary>
/// ブリッジURL取得API通信処理
/// HTTP Method: POST
/// End Point: /user/get_bridge_url.php
/// </summary>
public class UserGetBridgeUrlAPI : VirtualAPI
{
	private HandlerUserGetBridgeUrlReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUserGetBridgeUrlReceive Finish,HandlerINT Error,UserGetBridgeUrlPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UserGetBridgeUrlReceived)ReceiveModel);
		}
	}
}
