using UnityEngine;
/// <summary>
/// メールを開くAPI通信処理
/// HTTP Method: POST
/// End Point: /mail/open.php
/// </summary>
public class MailOpenAPI : VirtualAPI
{
	private HandlerMailOpenReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerMailOpenReceive Finish,HandlerINT Error,MailOpenPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((MailOpenReceived)ReceiveModel);
		}
	}
}
