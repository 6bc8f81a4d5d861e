using UnityEngine;
/// <summary>
/// 課金 商品リスト取得API通信処理
/// HTTP Method: POST
/// End Point: /deposit/get_product_list
/// </summary>
public class DepositGetProductListAPI : VirtualAPI
{
	private HandlerDepositGetProductListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerDepositGetProductListReceive Finish,HandlerINT Error,DepositGetProductListPost post)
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
			OnSuccessHandler((DepositGetProductListReceived)ReceiveModel);
		}
	}
}
