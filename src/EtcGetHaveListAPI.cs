using UnityEngine;
/// <summary>
/// ユーザーが所持している、アイテム、ウェア、ジュエルのリストを返すAPI通信処理
/// HTTP Method: POST
/// End Point: /etc/get_have_list.php
/// </summary>
public class EtcGetHaveListAPI : VirtualAPI
{
	private HandlerEtcGetHaveListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerEtcGetHaveListReceive Finish,HandlerINT Error,EtcGetHaveListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((EtcGetHaveListReceived)ReceiveModel);
		}
	}
}
