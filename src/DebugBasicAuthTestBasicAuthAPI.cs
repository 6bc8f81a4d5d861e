using UnityEngine;
/// <summary>
/// BASIC認証検証API通信処理
/// HTTP Method: POST
/// End Point: /debug/basic_auth/test_basic_auth
/// </summary>
public class DebugBasicAuthTestBasicAuthAPI : VirtualAPI
{
	private HandlerDebugBasicAuthTestBasicAuthReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerDebugBasicAuthTestBasicAuthReceive Finish,HandlerINT Error,DebugBasicAuthTestBasicAuthPost post)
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
			OnSuccessHandler((DebugBasicAuthTestBasicAuthReceived)ReceiveModel);
		}
	}
}
