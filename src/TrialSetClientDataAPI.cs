using UnityEngine;
/// <summary>
/// クライアント保持のデータを送るAPI通信処理
/// HTTP Method: POST
/// End Point: /trial/set_client_data.php
/// </summary>
public class TrialSetClientDataAPI : VirtualAPI
{
	private HandlerTrialSetClientDataReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerTrialSetClientDataReceive Finish,HandlerINT Error,TrialSetClientDataPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((TrialSetClientDataReceived)ReceiveModel);
		}
	}
}
