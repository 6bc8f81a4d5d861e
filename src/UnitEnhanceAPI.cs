using UnityEngine;
/// <summary>
/// ユニット強化API通信処理
/// HTTP Method: POST
/// End Point: /unit/enhance.php
/// </summary>
public class UnitEnhanceAPI : VirtualAPI
{
	private HandlerUnitEnhanceReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUnitEnhanceReceive Finish,HandlerINT Error,UnitEnhancePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UnitEnhanceReceived)ReceiveModel);
		}
	}
}
