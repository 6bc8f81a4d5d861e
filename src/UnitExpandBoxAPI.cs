using UnityEngine;
/// <summary>
/// ボックス　拡張API通信処理
/// HTTP Method: POST
/// End Point: /unit/expand_box.php
/// </summary>
public class UnitExpandBoxAPI : VirtualAPI
{
	private HandlerUnitExpandBoxReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUnitExpandBoxReceive Finish,HandlerINT Error,UnitExpandBoxPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UnitExpandBoxReceived)ReceiveModel);
		}
	}
}
