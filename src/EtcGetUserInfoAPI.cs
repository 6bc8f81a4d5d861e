using UnityEngine;
/// <summary>
/// ユーザー情報API通信処理
/// HTTP Method: POST
/// End Point: /etc/get_user_info.php
/// </summary>
public class EtcGetUserInfoAPI : VirtualAPI
{
	private HandlerEtcGetUserInfoReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerEtcGetUserInfoReceive Finish,HandlerINT Error,EtcGetUserInfoPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((EtcGetUserInfoReceived)ReceiveModel);
		}
	}
}
