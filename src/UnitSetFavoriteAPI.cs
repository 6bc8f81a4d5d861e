using UnityEngine;
/// <summary>
/// お気に入り登録API通信処理
/// HTTP Method: POST
/// End Point: /unit/set_favorite.php
/// </summary>
public class UnitSetFavoriteAPI : VirtualAPI
{
	private HandlerUnitSetFavoriteReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerUnitSetFavoriteReceive Finish,HandlerINT Error,UnitSetFavoritePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((UnitSetFavoriteReceived)ReceiveModel);
		}
	}
}
