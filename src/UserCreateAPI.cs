using UnityEngine;
/// <summary>
/// ユーザー作成処理API通信処理
/// HTTP Method: POST
/// End Point: /user/create.php
/// </summary>
public class UserCreateAPI : VirtualAPI
{
	private HandlerUserCreateReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUserCreateReceive Finish,HandlerINT Error,UserCreatePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UserCreateReceived)ReceiveModel);
		}
	}
}
