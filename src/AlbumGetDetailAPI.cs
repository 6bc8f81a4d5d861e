using UnityEngine;
/// <summary>
/// アルバム(ブック)取得(詳細)API通信処理
/// HTTP Method: POST
/// End Point: /album/get_detail
/// </summary>
public class AlbumGetDetailAPI : VirtualAPI
{
	private HandlerAlbumGetDetailReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerAlbumGetDetailReceive Finish,HandlerINT Error,AlbumGetDetailPost post)
	{
		// Handlers are stored before Exec, so the response callback finds them. A null success
		// handler is skipped when the reply arrives.
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);//ここはそのまま
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			// Casts the shared receive model to this endpoint's received type before passing it
			// on.
			OnSuccessHandler((AlbumGetDetailReceived)ReceiveModel);
		}
	}
}
