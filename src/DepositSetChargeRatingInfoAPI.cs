using UnityEngine;
/// <summary>
/// 課金 評価の有無情報を設定するAPI通信処理
/// HTTP Method: POST
/// End Point: /deposit/set_charge_rating_info
/// </summary>
public class DepositSetChargeRatingInfoAPI : VirtualAPI
{
	private HandlerDepositSetChargeRatingInfoReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerDepositSetChargeRatingInfoReceive Finish,HandlerINT Error,DepositSetChargeRatingInfoPost post)
	{
		// Handlers are stored before Exec, so the response callback can find them. A null success
		// handler is skipped when the reply arrives.
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);//ここはそのまま
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			// Casts the shared receive model to this endpoint's received type before handing it to
			// the caller.
			OnSuccessHandler((DepositSetChargeRatingInfoReceived)ReceiveModel);
		}
	}
}
