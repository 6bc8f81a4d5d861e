using UnityEngine;
/// <summary>
/// セキュリティを元に戻す処理API通信処理
/// HTTP Method: POST
/// End Point: /user/fix_security_key.php
/// </summary>
public class UserFixSecurityKeyAPI : VirtualAPI
{
	private HandlerUserFixSecurityKeyReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUserFixSecurityKeyReceive Finish,HandlerINT Error,UserFixSecurityKeyPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UserFixSecurityKeyReceived)ReceiveModel);
		}
	}
}
