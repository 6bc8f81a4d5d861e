using UnityEngine;
/// <summary>
/// フレンド削除API通信処理
/// HTTP Method: POST
/// End Point: /friend/remove.php
/// </summary>
public class FriendRemoveAPI : VirtualAPI
{
	private HandlerFriendRemoveReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerFriendRemoveReceive Finish,HandlerINT Error,FriendRemovePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((FriendRemoveReceived)ReceiveModel);
		}
	}
}
