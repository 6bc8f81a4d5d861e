using UnityEngine;
/// <summary>
/// ユニット進化API通信処理
/// HTTP Method: POST
/// End Point: /unit/evolve.php
/// </summary>
public class UnitEvolveAPI : VirtualAPI
{
	private HandlerUnitEvolveReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUnitEvolveReceive Finish,HandlerINT Error,UnitEvolvePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UnitEvolveReceived)ReceiveModel);
		}
	}
}
