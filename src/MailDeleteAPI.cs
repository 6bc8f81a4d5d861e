using UnityEngine;
/// <summary>
/// メール削除API通信処理
/// HTTP Method: POST
/// End Point: /mail/delete.php
/// </summary>
public class MailDeleteAPI : VirtualAPI
{
	private HandlerMailDeleteReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerMailDeleteReceive Finish,HandlerINT Error,MailDeletePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((MailDeleteReceived)ReceiveModel);
		}
	}
}
