using UnityEngine;
/// <summary>
/// アルバム(ブック)取得(一覧)API通信処理
/// HTTP Method: POST
/// End Point: /album/get_list
/// </summary>
public class AlbumGetListAPI : VirtualAPI
{
	private HandlerAlbumGetListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerAlbumGetListReceive Finish,HandlerINT Error,AlbumGetListPost post)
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
			OnSuccessHandler((AlbumGetListReceived)ReceiveModel);
		}
	}
}
