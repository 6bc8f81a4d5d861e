using UnityEngine;
/// <summary>
/// ロッド　強化API通信処理
/// HTTP Method: POST
/// End Point: /rod/upgrade.php
/// </summary>
public class RodUpgradeAPI : VirtualAPI
{
	private HandlerRodUpgradeReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerRodUpgradeReceive Finish,HandlerINT Error,RodUpgradePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((RodUpgradeReceived)ReceiveModel);
		}
	}
}
