using UnityEngine;
/// <summary>
/// スタミナの回復API通信処理
/// HTTP Method: POST
/// End Point: /quest/recovery_stamina.php
/// </summary>
public class QuestRecoveryStaminaAPI : VirtualAPI
{
	private HandlerQuestRecoveryStaminaReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestRecoveryStaminaReceive Finish,HandlerINT Error,QuestRecoveryStaminaPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestRecoveryStaminaReceived)ReceiveModel);
		}
	}
}
