using UnityEngine;
/// <summary>
/// 受け取っていないプレゼントを受け取るAPI通信処理
/// HTTP Method: POST
/// End Point: /mail/get_present.php
/// </summary>
public class MailGetPresentAPI : VirtualAPI
{
	private HandlerMailGetPresentReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerMailGetPresentReceive Finish,HandlerINT Error,MailGetPresentPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((MailGetPresentReceived)ReceiveModel);
		}
	}
}
