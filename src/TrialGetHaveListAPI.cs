using UnityEngine;
/// <summary>
/// トライアルリストのユニットに関して、所持チェックAPI通信処理
/// HTTP Method: POST
/// End Point: /trial/get_have_list.php
/// </summary>
public class TrialGetHaveListAPI : VirtualAPI
{
	private HandlerTrialGetHaveListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerTrialGetHaveListReceive Finish,HandlerINT Error,TrialGetHaveListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((TrialGetHaveListReceived)ReceiveModel);
		}
	}
}
