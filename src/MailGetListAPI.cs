using UnityEngine;
/// <summary>
/// メールリストAPI通信処理
/// HTTP Method: POST
/// End Point: /mail/get_list.php
/// </summary>
public class MailGetListAPI : VirtualAPI
{
	private HandlerMailGetListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerMailGetListReceive Finish,HandlerINT Error,MailGetListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((MailGetListReceived)ReceiveModel);
		}
	}
}
