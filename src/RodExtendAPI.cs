using UnityEngine;
/// <summary>
/// ロッドボックス拡張API通信処理
/// HTTP Method: POST
/// End Point: /rod/extend.php
/// </summary>
public class RodExtendAPI : VirtualAPI
{
	private HandlerRodExtendReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerRodExtendReceive Finish,HandlerINT Error,RodExtendPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((RodExtendReceived)ReceiveModel);
		}
	}
}
