using UnityEngine;
/// <summary>
/// フレンド許可API通信処理
/// HTTP Method: POST
/// End Point: /friend/permit.php
/// </summary>
public class FriendPermitAPI : VirtualAPI
{
	private HandlerFriendPermitReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerFriendPermitReceive Finish,HandlerINT Error,FriendPermitPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((FriendPermitReceived)ReceiveModel);
		}
	}
}
