using UnityEngine;
/// <summary>
/// フレンドリクエスト拒否API通信処理
/// HTTP Method: POST
/// End Point: /friend/reject_request.php
/// </summary>
public class FriendRejectRequestAPI : VirtualAPI
{
	private HandlerFriendRejectRequestReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerFriendRejectRequestReceive Finish,HandlerINT Error,FriendRejectRequestPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((FriendRejectRequestReceived)ReceiveModel);
		}
	}
}
