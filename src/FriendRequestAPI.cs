using UnityEngine;
/// <summary>
/// フレンドリクエストAPI通信処理
/// HTTP Method: POST
/// End Point: /friend/request.php
/// </summary>
public class FriendRequestAPI : VirtualAPI
{
	private HandlerFriendRequestReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerFriendRequestReceive Finish,HandlerINT Error,FriendRequestPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((FriendRequestReceived)ReceiveModel);
		}
	}
}
