using UnityEngine;
/// <summary>
/// トライアルリストAPI通信処理
/// HTTP Method: POST
/// End Point: /trial/get_list.php
/// </summary>
public class TrialGetListAPI : VirtualAPI
{
	private HandlerTrialGetListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerTrialGetListReceive Finish,HandlerINT Error,TrialGetListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((TrialGetListReceived)ReceiveModel);
		}
	}
}
