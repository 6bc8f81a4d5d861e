using UnityEngine;
/// <summary>
/// 課金 初回の問い合わせAPI通信処理
/// HTTP Method: POST
/// End Point: /deposit/get_charge_info
/// </summary>
public class DepositGetChargeInfoAPI : VirtualAPI
{
	private HandlerDepositGetChargeInfoReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerDepositGetChargeInfoReceive Finish,HandlerINT Error,DepositGetChargeInfoPost post)
	{
		// Handlers are stored before Exec, so the response callback finds them. A null success
		// handler is skipped on reply.
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);//ここはそのまま
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			// Casts the shared receive model to this endpoint's received type before passing it on
			// to the caller.
			OnSuccessHandler((DepositGetChargeInfoReceived)ReceiveModel);
		}
	}
}
