using UnityEngine;
/// <summary>
/// ホーム画面バナー情報リストAPI通信処理
/// HTTP Method: POST
/// End Point: /info/get_home_banner_list.php
/// </summary>
public class InfoGetHomeBannerListAPI : VirtualAPI
{
	private HandlerInfoGetHomeBannerListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerInfoGetHomeBannerListReceive Finish,HandlerINT Error,InfoGetHomeBannerListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((InfoGetHomeBannerListReceived)ReceiveModel);
		}
	}
}
