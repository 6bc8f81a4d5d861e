using UnityEngine;
/// <summary>
/// 端末DB情報登録API通信処理
/// HTTP Method: POST
/// End Point: /Download/GetDataBase
/// </summary>
public class DownloadGetDataBaseAPI : VirtualAPI
{
	private HandlerDownloadGatDataBaseReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerDownloadGatDataBaseReceive Finish,HandlerINT Error,DownloadGetDataBasePost post)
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
			OnSuccessHandler((DownloadGetDataBaseReceived)ReceiveModel);
		}
	}
}
