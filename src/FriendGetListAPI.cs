using UnityEngine;
/// <summary>
/// フレンドリストAPI通信処理
/// HTTP Method: POST
/// End Point: /friend/get_list.php
/// </summary>
public class FriendGetListAPI : VirtualAPI
{
	private HandlerFriendGetListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerFriendGetListReceive Finish,HandlerINT Error,FriendGetListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((FriendGetListReceived)ReceiveModel);
		}
	}
}
