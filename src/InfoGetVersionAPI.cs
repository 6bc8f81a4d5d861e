using UnityEngine;
/// <summary>
/// クライアントのバージョンを取得するAPI通信処理
/// HTTP Method: POST
/// End Point: /info/get_version.php
/// </summary>
public class InfoGetVersionAPI : VirtualAPI
{
	private HandlerInfoGetVersionReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerInfoGetVersionReceive Finish,HandlerINT Error,InfoGetVersionPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((InfoGetVersionReceived)ReceiveModel);
		}
	}
}
