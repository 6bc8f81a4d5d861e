using UnityEngine;
/// <summary>
/// ユニット配合API通信処理
/// HTTP Method: POST
/// End Point: /unit/combine.php
/// </summary>
public class UnitCombineAPI : VirtualAPI
{
	private HandlerUnitCombineReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUnitCombineReceive Finish,HandlerINT Error,UnitCombinePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UnitCombineReceived)ReceiveModel);
		}
	}
}
