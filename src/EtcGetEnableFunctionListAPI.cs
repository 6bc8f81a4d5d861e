using UnityEngine;
/// <summary>
/// 使える機能リストAPI通信処理
/// HTTP Method: POST
/// End Point: /etc/get_enable_function_list.php
/// </summary>
public class EtcGetEnableFunctionListAPI : VirtualAPI
{
	private HandlerEtcGetEnableFunctionListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerEtcGetEnableFunctionListReceive Finish,HandlerINT Error,EtcGetEnableFunctionListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((EtcGetEnableFunctionListReceived)ReceiveModel);
		}
	}
}
