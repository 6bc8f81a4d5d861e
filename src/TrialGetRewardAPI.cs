using UnityEngine;
/// <summary>
/// トライアル報酬受け取りAPI通信処理
/// HTTP Method: POST
/// End Point: /trial/get_reward.php
/// </summary>
public class TrialGetRewardAPI : VirtualAPI
{
	private HandlerTrialGetRewardReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerTrialGetRewardReceive Finish,HandlerINT Error,TrialGetRewardPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((TrialGetRewardReceived)ReceiveModel);
		}
	}
}
